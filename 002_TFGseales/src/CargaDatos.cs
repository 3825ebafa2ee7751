/*
 * Static helpers that fill and check the combo boxes of a patient-data form from a
 * bbddDataContext. Patients are loaded first, and the selected patient's id then drives which
 * therapies cargarCbTerapias lists. The range and chart-type boxes get fixed values, and
 * comprobarSeleccion confirms that a patient and a therapy are chosen. A failure while loading
 * from the database shows the exception details and closes the application.
 */
namespace TFG_señales{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Linq;
    //CLASE HELPERS, TIENE FUNCIONES ESTATICAS

    public static class CargaDatos{
        public static void cargarCbPacientes(ComboBox cbPaciente, bbddDataContext bd){
            try{
                // LIMPIA LA LISTA DE PACIENTES ANTES DE CARGAR DE NUEVO 
                cbPaciente.DataSource = null;
                cbPaciente.Items.Clear();

                // CARGA DE LA LISTA NO SE PUEDEN REPETIR ID CON EL .DISTINCT() Y ORDENAMIENTO CON EL .ORDERBY()
                List<PacientesBM> l_pacientes = bd.PacientesBM.OrderBy(consulta => consulta.IdPaciente).Distinct().OrderBy(consulta => consulta.IdPaciente).ToList();
                cbPaciente.DataSource = l_pacientes;
                // Display and value are both IdPaciente, so SelectedValue holds the patient id
                // that cargarCbTerapias parses.
                cbPaciente.DisplayMember = "IdPaciente";
                cbPaciente.ValueMember = "IdPaciente";
                cbPaciente.SelectedIndex = -1; // NO SELECCIONA NADA EN EL COMBOBOX
            }catch (Exception e){
                // Any failure, such as an unreachable database, shows message, source, stack trace
                // and inner exception, then ends the application.
                MessageBox.Show("error debido a" + e.Message + "\r\n error debido a" + e.Source 
                    + "\r\n error debido a" + e.StackTrace + "\r\n error debido a" + e.InnerException);
                Application.Exit();
            }
        }

        /// <summary>
        /// The patient combo box is not in this list, so it stays usable.
        /// </summary>
        public static void desactivarControles(Button botonAnalisis, Button botonInforme, Button botonTrayectoria
            , ComboBox cbTerapia, ComboBox cbTipoGrafico, ComboBox cbHasta, ComboBox cbDesde){
            // FUNCION QUE DEASHABILITA TODOS LOS CONTROLES EN DATOS
            botonAnalisis.Enabled = false;
            botonInforme.Enabled = false;
            botonTrayectoria.Enabled = false;
            cbTerapia.Enabled = false;
            cbTipoGrafico.Enabled = false;
            cbHasta.Enabled = false;
            cbDesde.Enabled = false;
        }
        public static void cargarCbTerapias(ComboBox cbPaciente, bbddDataContext bd, ComboBox cbTerapia){
            try{
                // CARGA UN COMBOBOX CON TODAS LAS ID DE TERAPIAS DEL PACIENTE SELECCIONADO
                string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                // For SelectedValue 7, int.Parse gives 7 and only that patient's rows with
                // TipoTerapia 2 remain.
                var l_terapiaAux = bd.TerapiaBM.Where(consulta => consulta.IdPaciente == int.Parse(idPacienteSeleccionado) && consulta.TipoTerapia == 2)
                        .Select(consulta => new {consulta.IdPaciente, consulta.IdTerapia});

                // Distinct compares the anonymous pairs by value, so a repeated (IdPaciente,
                // IdTerapia) pair appears once; binding by the name "IdTerapia" works on these
                // objects.
                List<dynamic> l_terapias = l_terapiaAux.Distinct().ToList<dynamic>();

                cbTerapia.DataSource = l_terapias;
                cbTerapia.DisplayMember = "IdTerapia";
                cbTerapia.ValueMember = "IdTerapia";
                cbTerapia.SelectedIndex = -1;
            }catch (Exception e){
                MessageBox.Show("Error debido a:" + e.Message + "\r\n error debido a" + e.Source + 
                    "\r\n error debido a" + e.StackTrace + "\r\n error debida a" + e.InnerException);
                Application.Exit();
            }
        }
        public static void cargarCbRango(ComboBox cbDesde, ComboBox cbHasta){
            cbDesde.DataSource = null;
            cbDesde.Items.Clear();
            cbHasta.DataSource = null;
            cbHasta.Items.Clear();

            //CARGA LOS COMBOBOX DEL RANGO CON LOS VALORES DEL 0 AL 300
            List<int> l_desde = new List<int>();
            List<int> l_hasta = new List<int>();

            for(int i=0;i <= 300;i++){
                l_desde.Add(i);
                l_hasta.Add(i);
            }
            cbDesde.DataSource = l_desde;
            cbHasta.DataSource = l_hasta;
        }
        public static void cargarCbTipoGrafico(ComboBox cbTipoGrafico){
            // CARGA EL COMBOBOX DE TIPO DE GRAFICO
            cbTipoGrafico.DataSource = null;
            cbTipoGrafico.Items.Clear();
            cbTipoGrafico.Items.Add("1.Velocidad en X");
            cbTipoGrafico.Items.Add("2.Velocidad en Y");
            cbTipoGrafico.Items.Add("3.Fuerza X");
            cbTipoGrafico.Items.Add("4.Fuerza Y");
            // The blank entry is added, selected and then removed, so only the four numbered chart
            // types remain as items.
            cbTipoGrafico.Items.Add(" ");
            cbTipoGrafico.SelectedIndex = 4;
            cbTipoGrafico.Items.Remove(" ");
        }

        /// <summary>
        /// The patient is checked first, so with both empty only the patient message shows.
        /// </summary>
        public static bool comprobarSeleccion(ComboBox cbPaciente, ComboBox cbTerapia){
            // COMRPUEBA SI EL CAMPO DEL COMBOBOX ESTA VACIO
            if (cbPaciente.SelectedIndex < 0){
                MessageBox.Show("Porfavor, elija un paciente.");
                return false;
            }else if (cbTerapia.SelectedIndex < 0){
                MessageBox.Show("Porfavor, elija una terapia.");
                return false;
            }else{
                return true;
            }
        }
    }
}
