/*
 * Fills Windows Forms controls handed in by the caller: fixed text entries for chart types,
 * therapy types and the chart checklist, plus patient ids and therapy-id ranges read through a
 * bbddDataContext. cargarCbPacientes uses IdPaciente as both display and value, and cargarCbRango
 * reads that SelectedValue, so a patient must be loaded and selected before the ranges are filled.
 * desactivarControles disables the other controls but not the patient combo. The three combo
 * loaders wrapped in try/catch treat any failure as fatal: they show the exception details and ask
 * the application to exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Evolucion
{
    public static class CargaDatos
    {
        /// <summary>
        /// Clears the combo, then adds nine fixed chart entries in the same order as
        /// cargarCbGraficas' counterpart cargarListaCheckBox; SelectedIndex -1 leaves no entry
        /// chosen until the user picks one.
        /// </summary>
        public static void cargarCbGraficas(System.Windows.Forms.ComboBox cbTipoGrafico)
        {
            try
            {
                cbTipoGrafico.Items.Clear();
                cbTipoGrafico.Items.Add("Marcador");
                cbTipoGrafico.Items.Add("Porcentaje de error");
                cbTipoGrafico.Items.Add("Media y desviacón");
                cbTipoGrafico.Items.Add("Facilidad de movimiento");
                cbTipoGrafico.Items.Add("Tiempo de reacción");
                cbTipoGrafico.Items.Add("Número de temblores");
                cbTipoGrafico.Items.Add("Simetría direccional en x e y");
                cbTipoGrafico.Items.Add("Simetria velocidad y ángulo");
                cbTipoGrafico.Items.Add("Evolución de la fuerza");
                cbTipoGrafico.SelectedIndex = -1;
            }
            catch (Exception e)
            {
                // Any exception here is fatal: message, source, stack trace and failing method are
                // shown in one box, then Application.Exit asks every message loop to close.
                MessageBox.Show("Error debido a: " + e.Message +
                                "\r\nError debido a: " + e.Source +
                                "\r\nError debido a: " + e.StackTrace +
                                "\r\nError debido a: " + e.TargetSite);
                Application.Exit();
            }

        }

        public static void cargarCbPacientes(System.Windows.Forms.ComboBox cbPaciente, bbddDataContext bd)
        {
            try
            {
                // The DataSource must be cleared before Items.Clear, because WinForms will not let
                // Items be edited while a data source is bound.
                cbPaciente.DataSource = null;
                cbPaciente.Items.Clear();
                //cargam el combobox de pacientes
                List<PacientesBM> PacientesNombres = bd.PacientesBM.OrderBy(consulta => consulta.IdPaciente).Distinct().OrderBy(consulta => consulta.IdPaciente).ToList();
                // The list holds whole PacientesBM rows ordered by IdPaciente; with IdPaciente as
                // both DisplayMember and ValueMember, SelectedValue is the patient id that
                // cargarCbRango later reads.
                cbPaciente.DataSource = PacientesNombres;
                cbPaciente.DisplayMember = "IdPaciente";
                cbPaciente.ValueMember = "IdPaciente";
                // Binding selects the first patient by default, and -1 undoes that, so no patient
                // counts as chosen until the user picks one.
                cbPaciente.SelectedIndex = -1;
            }
            catch (Exception e)
            {
                MessageBox.Show("error debido a" + e.Message + "\r\n error debido a" + e.Source + "\r\n error debido a" + e.StackTrace + "\r\n error debido a" + e.InnerException);
                Application.Exit();

            }


        }

        /// <summary>
        /// Ten fixed therapy-type entries, cleared first so repeated calls do not duplicate them;
        /// as with the chart combo, a failure shows the exception details and exits.
        /// </summary>
        public static void cargarCbTipoTerapia(System.Windows.Forms.ComboBox cbTipoTerapia)
        {
            try
            {
                cbTipoTerapia.Items.Clear();
                cbTipoTerapia.Items.Add("Activo asistido");
                cbTipoTerapia.Items.Add("Pasivo");
                cbTipoTerapia.Items.Add("AVD Biblioteca");
                cbTipoTerapia.Items.Add("AVD Telefono");
                cbTipoTerapia.Items.Add("AVD Imagenes");
                cbTipoTerapia.Items.Add("GRADIOR ACTIVO");
                cbTipoTerapia.Items.Add("GRADIOR PASIVO");
                cbTipoTerapia.Items.Add("Tunel Horizontal");
                cbTipoTerapia.Items.Add("Piramide");
                cbTipoTerapia.Items.Add("Doble_Piramide");



                cbTipoTerapia.SelectedIndex = -1;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error debido a: " + e.Message +
                                "\r\nError debido a: " + e.Source +
                                "\r\nError debido a: " + e.StackTrace +
                                "\r\nError debido a: " + e.TargetSite);
                Application.Exit();
            }
        
        }

        /// <summary>
        /// Only the controls passed in are disabled; cbPaciente is not among them, so the patient
        /// combo stays usable.
        /// </summary>
        public static void desactivarControles(System.Windows.Forms.ComboBox cbTipoTerapia, System.Windows.Forms.ComboBox cbTipoGrafico, 
                                               System.Windows.Forms.Button BotonCargarGrafica, System.Windows.Forms.ComboBox cbRangoTerapiaInferior, System.Windows.Forms.ComboBox CbRangoTerapiaSuperior, 
                                               System.Windows.Forms.CheckedListBox ListaGraficos, System.Windows.Forms.Button botonGenerarInforme)
        {
            //Desactivamos los botones y combobox hasta cargar un paciente
            cbTipoTerapia.Enabled = false;
            cbTipoGrafico.Enabled = false;
            BotonCargarGrafica.Enabled = false;
            cbRangoTerapiaInferior.Enabled = false;
            CbRangoTerapiaSuperior.Enabled = false;
            ListaGraficos.Enabled = false;
            botonGenerarInforme.Enabled = false;

        }

        /// <summary>
        /// Precondition: cbPaciente must have a selected value, because SelectedValue.ToString()
        /// and int.Parse run with no check and no try/catch, so a missing selection throws to the
        /// caller.
        /// </summary>
        public static void cargarCbRango(System.Windows.Forms.ComboBox CbRangoTerapiaSuperior, System.Windows.Forms.ComboBox cbRangoTerapiaInferior, bbddDataContext bd, System.Windows.Forms.ComboBox cbPaciente)
        {
                
                    //Nos traemos el valor seleccionado del combobox de pacientes
                    string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                    //limpiamos los combobox
                    CbRangoTerapiaSuperior.DataSource = null;
                    CbRangoTerapiaSuperior.Items.Clear();

                    cbRangoTerapiaInferior.DataSource = null;
                    cbRangoTerapiaInferior.Items.Clear();


                    //nos creamos las variables listas de rango
                    List<int> rangoTerapiaInferior = new List<int>();
                    // Two separate lists are used because two combos bound to the same list object
                    // share one position in the form's BindingContext, so picking a lower bound
                    // would also move the upper one.
                    List<int> rangoTerapiaSuperior = new List<int>();

                    //cargamos los combobox del rango de terapias
                    List<int> ListarangoTerapia = bd.TerapiaBM.Where(consulta => consulta.IdPaciente == int.Parse(idPacienteSeleccionado)).
                                                  OrderBy(consulta => consulta.IdTerapia).Select(consulta => consulta.IdTerapia).Distinct().OrderBy(consulta => consulta).ToList();
                    // Example: rows with therapy ids 7, 3, 7 for the patient give
                    // ListarangoTerapia [3, 7] after Distinct and the final OrderBy, and both
                    // combos get [3, 7]. A patient with no therapies leaves both combos empty.
                    foreach (int i in ListarangoTerapia)
                    {
                        rangoTerapiaInferior.Add(i);
                        rangoTerapiaSuperior.Add(i);
                    }

                    //cargamos los combobox
                    CbRangoTerapiaSuperior.DataSource = rangoTerapiaSuperior;
                    cbRangoTerapiaInferior.DataSource = rangoTerapiaInferior;


        }

        /// <summary>
        /// Nine chart entries for multiple selection, with no try/catch, so errors reach the
        /// caller; Items.Clear first keeps repeated calls from duplicating entries.
        /// </summary>
        public static void cargarListaCheckBox(System.Windows.Forms.CheckedListBox ListaGraficos)
        {
            ListaGraficos.Items.Clear();
            ListaGraficos.Items.Add("Marcador");
            ListaGraficos.Items.Add("Porcentaje de error");
            ListaGraficos.Items.Add("Media y desviación");
            ListaGraficos.Items.Add("Facilidad de movimiento");
            ListaGraficos.Items.Add("Tiempo de reacción");
            ListaGraficos.Items.Add("Número de temblores");
            ListaGraficos.Items.Add("Simetría direccional x e y");
            ListaGraficos.Items.Add("Simetría velocidad y ángulo");
            ListaGraficos.Items.Add("Evolución de fuerza");
        }





    }
}
