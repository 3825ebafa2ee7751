using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evolucion
{
    public static partial class Metodos
    {
        /// <summary>
        /// Comprueba que se ha seleccionado un paciente y el tipo de terapia que 
        /// se quiere realizar
        /// </summary>
        /// <param name="cbPaciente">Cuadro donde se seleccionó el paciente.</param>
        /// <param name="cbTipoTerapia">Cuadro donde se seleccinó el tipo de terapia.</param>
        /// <returns>Devuelve falso en caso de no haberse seleccionado algo.</returns>
        public static bool comprobarSeleccion(ComboBox cbPaciente, ComboBox cbTipoTerapia)
        {
            // SelectedIndex is -1 when nothing is chosen, so any negative value means no
            // selection. The patient is checked first, so only one message shows even when both
            // boxes are empty.
            if(cbPaciente.SelectedIndex < 0)
            {
                MessageBox.Show("Porfavor, elija un paciente.");
                return false;
            }
            else if(cbTipoTerapia.SelectedIndex < 0)
            {
                MessageBox.Show("Porfavor, elija una terapia.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Genera la base del cabecero del documento.
        /// </summary>
        /// <param name="Metrica">Es la métrica seleccionada.</param>
        /// <param name="cbPaciente">Identificador del paciente.</param>
        /// <param name="ValorTipoTerapia">Valor en entero del tipo de terapia.</param>
        public static void generaCabecero(Document Informe, string Metrica, ComboBox cbPaciente, int ValorTipoTerapia)
        {
            // Genero el chunk para poder configurar el cabecero entero.
            Chunk chunkPaciente = new Chunk(" Paciente " + cbPaciente.SelectedValue + "/" + Metrica + " / Terapia tipo " + ValorTipoTerapia, FontFactory.GetFont("ARIAL", 19, iTextSharp.text.Font.BOLD, BaseColor.Red));
            // The whole heading is one red bold Arial 19 chunk, so patient, metric and therapy
            // type share a single style. The patient part uses SelectedValue rather than the
            // displayed text.
            Paragraph parrafoTituloInforme = new Paragraph(chunkPaciente);
            parrafoTituloInforme.Alignment = Element.ALIGN_CENTER;

            // Línea horizontal en el documento que separa el cabecero del informe.
            Paragraph parrafoLineaHorizontal = new Paragraph("------------------------------------------------------------------------------------------------------------");
            parrafoLineaHorizontal.Alignment = Element.ALIGN_CENTER;

            // The same separator paragraph is added twice to frame the title above and below.
            // Line, title, line is the order that appears in the PDF.
            Informe.Add(parrafoLineaHorizontal);
            Informe.Add(parrafoTituloInforme);
            Informe.Add(parrafoLineaHorizontal);
        }
    }
}
