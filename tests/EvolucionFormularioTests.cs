/*
 * Drives the evolution form through its private handlers as a user would. Loading fills the nine
 * metric choices and leaves drawing off. Committing a patient fills the session range and turns
 * drawing on. The draw click then binds one row per chosen session to the chart.
 */
using System.Windows.Forms;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace Tests
{
    public class EvolucionFormularioTests
    {
        [Fact]
        public void APatientChosenAfterLoadOpensTheControlsAndTheChosenMetricIsDrawn()
        {
            Database.Reset();
            // Patient 5 gets four type 2 sessions, ids 1 to 4, scored 10 to 40, so the upper range
            // box lists four sessions.
            Database.Run(@"INSERT INTO dbo.""Nom_Terapias"" VALUES (1), (2); INSERT INTO dbo.""PacientesBM"" (""IdPaciente"") VALUES (5);
                INSERT INTO dbo.""TerapiaBM"" (""IdTerapia"", ""IdPaciente"", ""IdExperimento"", ""TipoTerapia"", ""MarcadorTotal"")
                SELECT i, 5, 1, 2, 10 * i FROM generate_series(1, 4) i;");
            using (var form = new Evolucion.Formulario())
            {
                FormHandlers.Raise(form, "Form1_Load");
                Assert.False(FormHandlers.Field<Button>(form, "BotonCargarGrafica").Enabled);
                Assert.Equal(9, FormHandlers.Field<CheckedListBox>(form, "ListaGraficos").Items.Count);

                FormHandlers.Field<ComboBox>(form, "cbPaciente").SelectedIndex = 0;
                // SelectionChangeCommitted comes only from user input, so setting SelectedIndex
                // alone does not raise it and the handler is raised here directly.
                FormHandlers.Raise(form, "cbPaciente_SelectionChangeCommitted_1");
                Assert.True(FormHandlers.Field<Button>(form, "BotonCargarGrafica").Enabled);
                Assert.Equal(4, FormHandlers.Field<ComboBox>(form, "CbRangoTerapiaSuperior").Items.Count);

                FormHandlers.Field<ComboBox>(form, "cbTipoTerapia").SelectedIndex = 1;
                FormHandlers.Field<ComboBox>(form, "cbRangoTerapiaInferior").SelectedIndex = 0;
                // Range index 0 to 3 spans all four sessions, so the chart's bound list holds four
                // rows.
                FormHandlers.Field<ComboBox>(form, "CbRangoTerapiaSuperior").SelectedIndex = 3;
                FormHandlers.Field<ComboBox>(form, "cbTipoGrafico").SelectedIndex = 0;
                FormHandlers.Raise(form, "BotonCargarGrafica_Click_1");
                Assert.Equal(4, ((System.Collections.IList)FormHandlers.Field<Chart>(form, "GrafTrayectoria").DataSource).Count);
            }
        }
    }
}
