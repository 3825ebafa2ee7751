/*
 * Drives the form end to end through its private handlers, in the order a user would: load, pick
 * the patient, pick the therapy, draw the trajectory, then make the report. The one patient 4 has
 * a single type-2 therapy 9 with twenty samples. The report must leave an image named after the
 * therapy under the form's Ruta path.
 */
using System.IO;
using System.Windows.Forms;
using TFG_señales;
using Xunit;

namespace Tests
{
    public class TfgFormularioTests
    {
        [Fact]
        public void FromLoadToSavedImageOfTheChosenTherapy()
        {
            Database.Reset();
            Database.Run(@"INSERT INTO dbo.""Nom_Terapias"" VALUES (1), (2); INSERT INTO dbo.""PacientesBM"" (""IdPaciente"") VALUES (4);
                INSERT INTO dbo.""TerapiaBM"" (""IdTerapia"", ""IdPaciente"", ""IdExperimento"", ""TipoTerapia"") VALUES (9, 4, 1, 2);
                INSERT INTO dbo.""Muestra"" (""IdTerapia"", ""PosicionX"", ""PosicionY"", ""PuntoDeseadoX"", ""PuntoDeseadoY"")
                SELECT 9, i, i, i, i FROM generate_series(1, 20) i;");
            using (var form = new Formulario())
            {
                FormHandlers.Raise(form, "Form1_Load");
                FormHandlers.Field<ComboBox>(form, "cbPaciente").SelectedIndex = 0;
                FormHandlers.Raise(form, "cbPaciente_SelectionChangeCommitted_1");
                FormHandlers.Field<ComboBox>(form, "cbTerapia").SelectedIndex = 0;
                FormHandlers.Raise(form, "cbTerapia_SelectionChangeCommitted_1");
                FormHandlers.Raise(form, "botonTrayectoria_Click_1");

                // The expected path is built from Ruta before the report runs, and the file is
                // deleted afterwards so a rerun cannot pass on a leftover image.
                string image = FormHandlers.Field<string>(form, "Ruta") + "Terapia_9.Png";
                FormHandlers.Raise(form, "botonInforme_Click_1");
                Assert.True(File.Exists(image));
                File.Delete(image);
            }
        }
    }
}
