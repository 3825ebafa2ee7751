/*
 * Checks the patient and therapy combo-box loaders against a freshly seeded database. Patients are
 * loaded into one list, the first is selected, and that patient's therapies are loaded into a
 * second list. The constructor calls Database.Reset, so every test starts with empty tables.
 */
using System.Linq;
using System.Windows.Forms;
using TFG_señales;
using Xunit;

namespace Tests
{
    public class TfgCargaDatosTests
    {
        public TfgCargaDatosTests()
        {
            Database.Reset();
        }

        /// <summary>
        /// The combo is never placed on a form, so it is given its own BindingContext for data
        /// binding to work.
        /// </summary>
        private static ComboBox Combo()
        {
            return new ComboBox { BindingContext = new BindingContext() };
        }

        [Fact]
        public void PatientsFillTheListAndAPatientGetsOnlyItsTypeTwoTherapies()
        {
            // Patients 7 and 3 go in out of order as @p0 and @p1. Patient 3 owns therapies 10, 11
            // and 12, of which 11 is type 1, and patient 7 owns only 13.
            Database.Run(@"INSERT INTO dbo.""Nom_Terapias"" (""IdNombres"") VALUES (1), (2);
                INSERT INTO dbo.""PacientesBM"" (""IdPaciente"", ""Nombre"") VALUES (@p0, 'A'), (@p1, 'B');
                INSERT INTO dbo.""TerapiaBM"" (""IdTerapia"", ""IdPaciente"", ""IdExperimento"", ""TipoTerapia"")
                VALUES (10, @p1, 1, 2), (11, @p1, 1, 1), (12, @p1, 1, 2), (13, @p0, 1, 2);", 7, 3);
            ComboBox pacientes = Combo(), terapias = Combo();

            CargaDatos.cargarCbPacientes(pacientes, new bbddDataContext());
            // The list comes back ordered by id, with 3 before 7, and with nothing selected.
            Assert.Equal(new[] { 3, 7 }, pacientes.Items.Cast<PacientesBM>().Select(p => p.IdPaciente));
            Assert.Equal(-1, pacientes.SelectedIndex);

            // Index 0 is patient 3, so only 10 and 12 qualify. The item texts are sorted because
            // the loader's order is not asserted.
            pacientes.SelectedIndex = 0;
            CargaDatos.cargarCbTerapias(pacientes, new bbddDataContext(), terapias);
            Assert.Equal(new[] { "10", "12" }, terapias.Items.Cast<object>().Select(terapias.GetItemText).OrderBy(t => t));
        }

        [Fact]
        public void AnEmptyTableLeavesThePatientListEmpty()
        {
            ComboBox pacientes = Combo();
            CargaDatos.cargarCbPacientes(pacientes, new bbddDataContext());
            Assert.Empty(pacientes.Items);
        }
    }
}
