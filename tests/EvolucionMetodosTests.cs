/*
 * Checks the nine chart methods of Metodos against sessions generated in the test database. Each
 * test resets the database to one patient, inserts sessions of synthetic samples, and fills the
 * patient and range boxes through the same loaders the form uses. It then calls a metric and reads
 * the rows the metric bound to the chart. Choose reads the database, so it runs only after the
 * sessions are inserted. Report runs a metric with an open PDF document and reads the written text
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Evolucion;
using iTextSharp.text;
using iTextSharp.text.pdf;
using bbddDataContext = TFG_señales.bbddDataContext;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;
using Series = Evolucion.Series;

namespace Tests
{
    public class EvolucionMetodosTests
    {
        /// <summary>
        /// The signature shared by the metric methods: Draw passes false with no document, while
        /// Report passes true with an open PDF document.
        /// </summary>
        private delegate void Grafica(bool GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior,
            ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, string Ruta);

        /// <summary>
        /// The metrics in a fixed order, so the first test can run every one of them over the same
        /// sessions.
        /// </summary>
        private static readonly Grafica[] Metricas =
        {
            Metodos.graficaMarcador, Metodos.graficaError, Metodos.graficaMedia, Metodos.graficaMediaVelocidad, Metodos.graficaTiempoReacion,
            Metodos.graficaNumeroDeTemblores, Metodos.graficaDireccional, Metodos.graficaSimetriaVA, Metodos.graficaEvolucionFuerza
        };

        private readonly Chart chart = new Chart();
        /// <summary>
        /// Each box gets its own BindingContext, which WinForms list binding needs when a control
        /// sits on no form.
        /// </summary>
        private readonly ComboBox paciente = Combo(), superior = Combo(), inferior = Combo();
        /// <summary>
        /// Folder passed as Ruta to every metric; the report test checks that no chart PNG is left
        /// there.
        /// </summary>
        private readonly string ruta = Path.GetTempPath() + "/";

        public EvolucionMetodosTests()
        {
            // Each test starts from empty tables holding only rows 1 and 2 of Nom_Terapias and
            // patient 1, so every session is inserted for patient 1.
            Database.Reset();
            Database.Run(@"INSERT INTO dbo.""Nom_Terapias"" VALUES (1), (2); INSERT INTO dbo.""PacientesBM"" (""IdPaciente"") VALUES (1);");
        }

        private static ComboBox Combo()
        {
            return new ComboBox { BindingContext = new BindingContext() };
        }

        /// <summary>
        /// A session of n samples, 20 ms apart: the target goes round a circle and the position
        /// goes round the mirrored circle, as in a passive (type 2) session, with a small wobble;
        /// a mirrored session puts each position exactly where type 2 maps its target.
        /// </summary>
        private static void Session(int idTerapia, int tipo, int n, int marcador, bool mirrored = false)
        {
            // Sample ids are 10000 × session + i, so sessions under 10000 samples cannot collide;
            // p3 is the score and p4 the mirror flag. Mirrored positions are 5000 minus the
            // target: for i = 1 the target is 4000, 3005 and the mirrored position 1000, 1995.
            Database.Run(@"INSERT INTO dbo.""TerapiaBM"" (""IdTerapia"", ""IdPaciente"", ""IdExperimento"", ""TipoTerapia"", ""MarcadorTotal"", ""Fecha"")
                    VALUES (@p0, 1, 1, @p1, @p3, timestamp '2024-01-01' + @p0 * interval '1 day');
                INSERT INTO dbo.""Muestra"" (""IdMuestra"", ""IdTerapia"", ""PosicionX"", ""PosicionY"", ""PuntoDeseadoX"", ""PuntoDeseadoY"",
                    ""VelocidadX"", ""VelocidadY"", ""FuerzaX"", ""FuerzaY"", ""FuerzaAsistiva"", ""Tiempo"")
                SELECT 10000 * @p0 + i, @p0, CASE WHEN @p4 THEN 5000 - tx ELSE px END, CASE WHEN @p4 THEN 5000 - ty ELSE py END, tx, ty,
                    vx, vy, 500 * sin(i / 50.0), 500 * cos(i / 50.0), 10, '0:' || floor(i / 3000) || ':' || (i % 3000) * 200000
                FROM (SELECT i, round(3000 + 1000 * cos(i / 200.0))::int AS tx, round(3000 + 1000 * sin(i / 200.0))::int AS ty,
                        round(1200 - 1000 * cos(i / 200.0) + 3 * sin(i / 3.0))::int AS px, round(1200 - 1000 * sin(i / 200.0) + 3 * cos(i / 5.0))::int AS py,
                        -20 * sin(i / 200.0) + sin(i / 3.0) AS vx, 20 * cos(i / 200.0) + cos(i / 5.0) AS vy
                    FROM generate_series(1, @p2) i) s;
                ANALYZE dbo.""Muestra"";", idTerapia, tipo, n, marcador, mirrored);
        }

        /// <summary>
        /// A type 2 session of n samples, 20 ms apart, for the rules that read samples in recording
        /// order: the target runs triangle waves (x turns every 100 samples, y 50 samples after
        /// it) and the position follows the mirrored target lag samples late; the velocity in x
        /// alternates 0 and 1, that in y is 0, the patient's force is 41 on both axes and there is
        /// no assistive force.
        /// </summary>
        private static void LaggedSession(int idTerapia, int n, int lag)
        {
            // The position at sample i is 5000 minus the target at sample i − lag. With lag 8,
            // target x at i = 100 is 1000 and position x reaches 4000 only at i = 108. Adding 200
            // before the modulo keeps the operand positive for any lag up to 200.
            Database.Run(@"INSERT INTO dbo.""TerapiaBM"" (""IdTerapia"", ""IdPaciente"", ""IdExperimento"", ""TipoTerapia"", ""MarcadorTotal"")
                    VALUES (@p0, 1, 1, 2, 10);
                INSERT INTO dbo.""Muestra"" (""IdMuestra"", ""IdTerapia"", ""PosicionX"", ""PosicionY"", ""PuntoDeseadoX"", ""PuntoDeseadoY"",
                    ""VelocidadX"", ""VelocidadY"", ""FuerzaX"", ""FuerzaY"", ""FuerzaAsistiva"", ""Tiempo"")
                SELECT 10000 * @p0 + i, @p0, 4000 - 10 * abs((i + 200 - @p2) % 200 - 100), 4000 - 10 * abs((i + 250 - @p2) % 200 - 100),
                    1000 + 10 * abs((i + 200) % 200 - 100), 1000 + 10 * abs((i + 250) % 200 - 100), i % 2, 0, 41, 41, 0,
                    '0:' || floor(i / 3000) || ':' || (i % 3000) * 200000
                FROM generate_series(1, @p1) i;
                ANALYZE dbo.""TerapiaBM"", dbo.""Muestra"";", idTerapia, n, lag);
        }

        /// <summary>
        /// The patient box is filled first because the range boxes are loaded for the selected
        /// patient. desde and hasta must be session ids that the range boxes list, since
        /// SelectedItem is set by value.
        /// </summary>
        private void Choose(int desde, int hasta)
        {
            CargaDatos.cargarCbPacientes(paciente, new bbddDataContext());
            paciente.SelectedIndex = 0;
            CargaDatos.cargarCbRango(superior, inferior, new bbddDataContext(), paciente);
            inferior.SelectedItem = desde;
            superior.SelectedItem = hasta;
        }

        /// <summary>
        /// The cast expects every metric to bind a List&lt;Series&gt; as the chart's DataSource.
        /// </summary>
        private List<Series> Draw(Grafica grafica, int tipo)
        {
            grafica(false, null, tipo, paciente, superior, inferior, chart, new bbddDataContext(), ruta);
            return (List<Series>)chart.DataSource;
        }

        [Fact]
        public void EachOfTheNineMetricsDrawsEverySessionFromTheLowerToTheUpperBound()
        {
            // Six type 2 sessions of 4600 samples, enough for every metric, scored 10 to 60.
            for (int id = 1; id <= 6; id++) Session(id, 2, 4600, 10 * id);
            Choose(1, 6);
            foreach (Grafica grafica in Metricas)
            {
                // Cleared so that the row list left by the previous metric cannot satisfy this
                // metric's check.
                chart.DataSource = null;
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Draw(grafica, 2).Select(r => r.Terapia));
                Assert.NotEmpty(chart.Series);
            }
        }
    
        /// <summary>
        /// The text the PDF shows, one shown string or "<image>" after another, each followed by
        /// "|".
        /// </summary>
        private static string Text(byte[] pdf)
        {
            // Page content is decoded as Windows-1252 and left unparsed, so escape sequences
            // inside shown strings stay as written.
            var reader = new PdfReader(pdf);
            var text = new StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                string content = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page));
                // Group 1 is the string of a Tj operator and group 2 matches an XObject Do, so
                // table cells and images come out in drawing order.
                foreach (Match shown in Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\)\s*Tj|/\w+ (Do)\b")) text.Append(shown.Groups[2].Success ? "<image>" : shown.Groups[1].Value).Append('|');
            }
            return text.ToString();
        }

        [Fact]
        public void AReportHoldsPerMetricItsHeaderTextTablesAndChart()
        {
            // Session 1 scores 0 and is left out (see the next test). First is session 2 with 30,
            // last and highest session 6 with 50, lowest session 3 with 10. The mean of 30, 10,
            // 40, 20 and 50 is 150 / 5 = 30.
            int[] marcadores = { 0, 30, 10, 40, 20, 50 };
            for (int id = 1; id <= 6; id++) Session(id, 2, 2600, marcadores[id - 1]);
            Choose(1, 6);
            var salida = new MemoryStream();
            var informe = new Document();
            PdfWriter.GetInstance(informe, salida);
            informe.Open();
            Metodos.generaCabecero(informe, "Marcador", paciente, 2);
            Metodos.graficaMarcador(true, informe, 2, paciente, superior, inferior, chart, new bbddDataContext(), ruta);
            Metodos.generaCabecero(informe, "Media y desviación", paciente, 2);
            Metodos.graficaMedia(true, informe, 2, paciente, superior, inferior, chart, new bbddDataContext(), ruta);
            // Closing the document writes the pages, so the bytes are read only afterwards.
            informe.Close();

            byte[] pdf = salida.ToArray();
            string text = Text(pdf);
            Assert.Contains(" Paciente 1/Marcador / Terapia tipo 2|", text);
            Assert.Contains("Primero|30|2|", text);
            Assert.Contains("Último|50|6|", text);
            Assert.Contains("Máximo|50|6|", text);
            Assert.Contains("Mínimo|10|3|", text);
            Assert.Contains(" Puntuación media: 30|", text);
            Assert.Contains(" Paciente 1/Media y desviación / Terapia tipo 2|", text);
            Assert.Contains(" Media de desviación: ", text);
            // One chart image per metric, and the image is not written as a file into Ruta.
            Assert.Equal(2, Regex.Matches(text, "<image>").Count);
            Assert.False(File.Exists(ruta + "Maracador_Paciente_1.Png"));
        }

        [Fact]
        public void ScoresComeFromTheSessionsOfTheRangeOfTheChosenTypeWithAScore()
        {
            // Only sessions 2 to 7 are in range. Session 3 is type 1 and session 5 scores 0, so
            // the rows are 2, 4, 6 and 7 with their own scores. Ten samples are enough for the
            // score metric.
            int[] tipos = { 2, 2, 1, 2, 2, 2, 2, 2 }, marcadores = { 10, 20, 30, 40, 0, 60, 70, 80 };
            for (int id = 1; id <= 8; id++) Session(id, tipos[id - 1], 10, marcadores[id - 1]);
            Choose(2, 7);
            Assert.Equal(new[] { 2, 4, 6, 7 }, Draw(Metodos.graficaMarcador, 2).Select(r => r.Terapia));
            Assert.Equal(new[] { 20, 40, 60, 70 }, Draw(Metodos.graficaMarcador, 2).Select(r => r.Marcador));
        }

        [Fact]
        public void SessionsWithoutEnoughSamplesAreLeftOut()
        {
            // By the expected rows, graficaMedia keeps 2600-sample sessions but drops 2400 and 10.
            // graficaEvolucionFuerza also drops the 2600 one, so it needs more samples than the
            // mean.
            int[] muestras = { 4600, 4600, 2600, 2400, 4600, 4600, 10 };
            for (int id = 1; id <= 7; id++) Session(id, 2, muestras[id - 1], 10);
            Choose(1, 7);
            Assert.Equal(new[] { 1, 2, 3, 5, 6 }, Draw(Metodos.graficaMedia, 2).Select(r => r.Terapia));
            Assert.Equal(new[] { 1, 2, 5, 6 }, Draw(Metodos.graficaEvolucionFuerza, 2).Select(r => r.Terapia));
        }

        [Fact]
        public void ReactionTimeAndForceShareReadEachSessionInRecordingOrder()
        {
            // Sessions 1, 4 and 5 have no lag and, as asserted, give no row. Lags of 8 and 4
            // samples at 20 ms give 0.16 and 0.08 s.
            int[] lags = { 0, 8, 4, 0, 0 };
            for (int id = 1; id <= 5; id++) LaggedSession(id, 4600, lags[id - 1]);
            Choose(1, 5);
            Assert.Equal(new[] { 0.16, 0.08 }, Draw(Metodos.graficaTiempoReacion, 2).Select(r => Math.Round(r.Media, 2)));
            // Per step the robot's figure is |a + 18 v| with a = ±50 and v alternating 0 and
            // 0.001: 0.041 on average, as much as the patient's 41 / 1000.
            Assert.All(Draw(Metodos.graficaEvolucionFuerza, 2), r => Assert.Equal(50, r.MediaX, 1));
        }

        [Fact]
        public void SymmetryComparesEachAxisOfTheRobotWithTheSameAxisOfTheTarget()
        {
            // Mirrored sessions put each position where type 2 maps its target, so each of the
            // four symmetry figures is expected to be 99 in all five rows.
            for (int id = 1; id <= 5; id++) Session(id, 2, 2600, 10, mirrored: true);
            Choose(1, 5);
            List<Series> filas = Draw(Metodos.graficaSimetriaVA, 2);
            Assert.Equal(5, filas.Count);
            Assert.All(filas, r => Assert.Equal(new[] { 99f, 99f, 99f, 99f }, new[] { r.MediaX, r.MediaY, r.Angulo, r.Magnitud }));
        }

        /// <summary>
        /// Writes one metric into a fresh in-memory PDF and returns its text, using the same boxes
        /// and chart as Draw.
        /// </summary>
        private string Report(Grafica grafica)
        {
            var salida = new MemoryStream();
            var informe = new Document();
            PdfWriter.GetInstance(informe, salida);
            informe.Open();
            grafica(true, informe, 2, paciente, superior, inferior, chart, new bbddDataContext(), ruta);
            informe.Close();
            return Text(salida.ToArray());
        }

        [Fact]
        public void AReportsSecondTableStartsWithTheFirstSessionAfterTheFirstTableRankedThem()
        {
            // Sessions 1 to 6 are lagged with 4600 samples; sessions 7 to 12 are circular with
            // 2600 to 4600 samples.
            int[] lags = { 0, 6, 2, 10, 0, 0 }, muestras = { 2600, 3800, 4200, 4600, 2600, 2600 };
            for (int id = 1; id <= 6; id++) LaggedSession(id, 4600, lags[id - 1]);
            for (int id = 7; id <= 12; id++) Session(id, 2, muestras[id - 7], 10);
            Choose(2, 5);
            // The expected cells come from Draw's first row, so each report must print exactly the
            // number the chart got for session 2.
            Series error = Draw(Metodos.graficaError, 2).First(), direccional = Draw(Metodos.graficaDireccional, 2).First();
            Series media = Draw(Metodos.graficaMedia, 2).First();
            Assert.Contains("Error en Y|Número de terapía|Fecha|Primero|" + error.ErrorY + "|2|", Report(Metodos.graficaError));
            Assert.Contains("direccional Y|Terapia|Fecha|Primero|" + direccional.MediaY + "|2|", Report(Metodos.graficaDireccional));
            Assert.Contains("Desviación|Número de terapía|Fecha|Primero|" + media.Desviacion + "|2|", Report(Metodos.graficaMedia));
            // The range moves to the circular sessions for symmetry, whose report must start at
            // session 8.
            Choose(8, 11);
            Series simetria = Draw(Metodos.graficaSimetriaVA, 2).First();
            Assert.Contains("Simetría angular|Terapia|Fecha|Primero|" + simetria.Angulo + "|8|", Report(Metodos.graficaSimetriaVA));
        }

        [Fact]
        public void TypeTwoMirrorsTheTargetAndOtherTypesTranslateIt()
        {
            // The same mirrored positions are stored under type 2 for sessions 1 to 4 and under
            // type 1 for sessions 5 to 8.
            for (int id = 1; id <= 4; id++) Session(id, 2, 2600, 10, mirrored: true);
            for (int id = 5; id <= 8; id++) Session(id, 1, 2600, 10, mirrored: true);
            Choose(1, 4);
            // Under type 2 each position lies exactly where the target maps, so the mean deviation
            // is 0. Type 1 maps the target elsewhere, so its mean exceeds 10.
            Assert.All(Draw(Metodos.graficaMedia, 2), r => Assert.Equal(0f, r.Media));
            Choose(5, 8);
            Assert.All(Draw(Metodos.graficaMedia, 1), r => Assert.True(r.Media > 10));
        }
    }
}
