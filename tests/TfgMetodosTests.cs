/*
 * Checks the chart builders in Metodos against sessions whose values are exact functions of the
 * sample index, so every expected series can be worked out by hand. The constructor resets the
 * database and adds patient 1 and both therapy names, and Session then writes one therapy with its
 * samples. Each builder receives the therapy id as a string, and the time charts also receive a
 * start and end time. The rows each builder bound are read back from the chart's DataSource.
 */
using System.Collections.Generic;
using System.Linq;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;
using TFG_señales;
using Xunit;

namespace Tests
{
    public class TfgMetodosTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test draws on a fresh chart.
        /// </summary>
        private readonly Chart chart = new Chart();

        public TfgMetodosTests()
        {
            Database.Reset();
            Database.Run(@"INSERT INTO dbo.""Nom_Terapias"" VALUES (1), (2); INSERT INTO dbo.""PacientesBM"" (""IdPaciente"") VALUES (1);");
        }

        /// <summary>
        /// A session of n samples, sample i at i seconds: position (10 + i, 1000 + i), target
        /// (1000 + i, 2000 + 2i), velocity (1000i, 2000i), force (1000i, 3000i). The rows go in
        /// from the last to the first, so only IdMuestra gives the recording order.
        /// </summary>
        private static void Session(int idTerapia, int tipo, int n)
        {
            // The series counts down from n to 1, so later samples get earlier rows. Ids are
            // 10000·idTerapia + i, so therapy 1 sample 7 is 10007. Tiempo is i times 10,000,000
            // ticks, that is i seconds, and ANALYZE refreshes the table statistics after the bulk
            // insert.
            Database.Run(@"INSERT INTO dbo.""TerapiaBM"" (""IdTerapia"", ""IdPaciente"", ""IdExperimento"", ""TipoTerapia"") VALUES (@p0, 1, 1, @p1);
                INSERT INTO dbo.""Muestra"" (""IdMuestra"", ""IdTerapia"", ""PosicionX"", ""PosicionY"", ""PuntoDeseadoX"", ""PuntoDeseadoY"",
                    ""VelocidadX"", ""VelocidadY"", ""FuerzaX"", ""FuerzaY"", ""FuerzaAsistiva"", ""Tiempo"")
                SELECT 10000 * @p0 + i, @p0, 10 + i, 1000 + i, 1000 + i, 2000 + 2 * i, 1000 * i, 2000 * i, 1000 * i, 3000 * i, 1, '0:0:' || i::bigint * 10000000
                FROM generate_series(@p2, 1, -1) i; ANALYZE dbo.""Muestra"";", idTerapia, tipo, n);
        }

        private List<Series> Rows()
        {
            // The builders bind a List<Series> as DataSource, and the cast throws if anything else
            // is bound.
            return (List<Series>)chart.DataSource;
        }

        [Fact]
        public void TrajectoryDrawsTheRealisedAndTheMirroredDesiredPathInRecordingOrder()
        {
            Session(1, 2, 10);
            Metodos.graficoTrayectoria("1", new bbddDataContext(), chart);

            Assert.Equal(new[] { "Trayectoria Realizada", "Trayectoria Deseada" }, chart.Series.Select(s => s.Name));
            // Of ten samples only 6 to 10 are plotted, with Px = 10 + i.
            Assert.Equal(new float[] { 16, 17, 18, 19, 20 }, Rows().Select(r => r.Px));
            Assert.Equal(new float[] { 1006, 1007, 1008, 1009, 1010 }, Rows().Select(r => r.Py));
            // The desired path runs the other way, falling by 1 in x and by 2 in y per sample.
            Assert.Equal(new float[] { 15, 14, 13, 12, 11 }, Rows().Select(r => r.Pxf));
            Assert.Equal(new float[] { 1009, 1007, 1005, 1003, 1001 }, Rows().Select(r => r.Pyf));
        }

        [Fact]
        public void OtherTypesTranslateTheDesiredPathWithoutMirroring()
        {
            Session(1, 1, 10);
            Metodos.graficoTrayectoria("1", new bbddDataContext(), chart);
            // For type 1, Pxf equals Px, and the desired y 2000 + 2i drops by 1001, so i = 6 gives
            // 1011.
            Assert.Equal(new float[] { 16, 17, 18, 19, 20 }, Rows().Select(r => r.Pxf));
            Assert.Equal(new float[] { 1011, 1013, 1015, 1017, 1019 }, Rows().Select(r => r.Pyf));
        }

        [Fact]
        public void VelocityChartKeepsOnlySamplesStrictlyInsideTheWindow()
        {
            Session(1, 2, 10);
            // The window is 2 to 8, yet only t 6 and 7 appear: the first five samples are dropped
            // as in the trajectory, and 8 sits on the edge. Vx = 1000i comes out divided by 1000.
            Metodos.graficoVelocidadX("2", "8", "1", new bbddDataContext(), chart);

            Assert.Equal(new[] { "PlotVelocidad", "PlotPosicion" }, chart.ChartAreas.Select(a => a.Name));
            Assert.Equal(new float[] { 6, 7 }, Rows().Select(r => r.t));
            Assert.Equal(new float[] { 6, 7 }, Rows().Select(r => r.Vx));
        }

        [Fact]
        public void SentinelSamplesAreLeftOutAndOnlyTheXChartsDropTheEdgeTargets()
        {
            Session(1, 2, 10);
            // Samples 7 and 8 get a 200 in one coordinate, while samples 3 and 4 get edited
            // targets.
            Database.Run(@"UPDATE dbo.""Muestra"" SET ""PuntoDeseadoX"" = 200 WHERE ""IdMuestra"" = 10007;
                UPDATE dbo.""Muestra"" SET ""PosicionY"" = 200 WHERE ""IdMuestra"" = 10008;
                UPDATE dbo.""Muestra"" SET ""PuntoDeseadoX"" = 993 WHERE ""IdMuestra"" = 10003;
                UPDATE dbo.""Muestra"" SET ""PuntoDeseadoY"" = 770 WHERE ""IdMuestra"" = 10004;");

            Metodos.graficoTrayectoria("1", new bbddDataContext(), chart);
            Assert.Equal(new float[] { 16, 19, 20 }, Rows().Select(r => r.Px));

            Metodos.graficoVelocidadX("0", "20", "1", new bbddDataContext(), chart);
            // The X chart keeps only sample 10, whose position 20 is stored divided by 1000.
            Assert.Equal(new float[] { 20 }, Rows().Select(r => r.Px * 1000));

            Metodos.graficoVelocidadY("0", "20", "1", new bbddDataContext(), chart);
            // The Y chart keeps samples 7 and 8, which the trajectory dropped.
            Assert.Equal(new float[] { 6, 7, 8, 9, 10 }, Rows().Select(r => r.t));
        }

        [Fact]
        public void ForceIsScaledDownForTypesAboveOneAndTheLastSampleHasNoRow()
        {
            Session(1, 2, 10);
            Session(2, 1, 10);

            Metodos.graficoFuerzaX("0", "20", "1", new bbddDataContext(), chart);
            // For type 2, Fx = 1000i is divided by 1000, and sample 10 yields no row.
            Assert.Equal(new float[] { 6, 7, 8, 9 }, Rows().Select(r => r.Fx));

            Metodos.graficoFuerzaY("0", "20", "2", new bbddDataContext(), chart);
            // For type 1, Fy = 3000i stays unscaled, so i = 6 gives 18000.
            Assert.Equal(new float[] { 18000, 21000, 24000, 27000 }, Rows().Select(r => r.Fy));
        }
    }
}
