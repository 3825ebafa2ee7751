/*
 * Draws a line chart of a patient's per-session score for one therapy type and, when asked,
 * appends a score summary to a PDF report. The patient and session range come from three combo
 * boxes. Matching TerapiaBM rows are filtered to non-zero scores and kept in session order in one
 * list, which both the chart and the report read. The chart is rebuilt on each call and saved as a
 * temporary PNG under Ruta before the report section is written from the same list. Every
 * exception inside the method is shown in a message box instead of being thrown.
 */
namespace Evolucion
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;
    using iTextSharp.text;
    using System.IO;
    using iTextSharp.text.pdf;
    using System.Windows.Forms;
    using System.Linq.Expressions;
    using System.Data;

    /// <summary>
    /// Clase que almacena todos los métodos que se usan repetidamente en visualizacion terapias 
    /// </summary>
    public static partial class Metodos
    {
        /// <summary>
        /// Therapy types above 13 make the method return without touching the chart or the report
        /// and without any message. Informe is only appended to, never opened or closed here. Ruta
        /// is joined to the file name with no separator, so it needs a trailing one.
        /// </summary>
        public static void graficaMarcador(Boolean GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, string Ruta)
        {
            try
            {
                if (ValorTipoTerapia <= 13)
                {
                    // A combo box with no selection gives a null SelectedValue; the resulting
                    // exception ends in the catch message instead of reaching the caller.
                    string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                    string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
                    string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
                    int tipoTerapia = ValorTipoTerapia;
                    string TituloTerapia = "";

                    // Both range bounds are inclusive. For example, choosing 10 and 20 returns
                    // sessions 10 to 20.
                    var GraficaTemporal = from Terapia in bd.TerapiaBM
                                          where Terapia.IdPaciente == int.Parse(idPacienteSeleccionado) && Terapia.IdTerapia >= int.Parse(rangoInferior) && Terapia.IdTerapia <= int.Parse(rangoSuperior) && Terapia.TipoTerapia == tipoTerapia
                                          orderby Terapia.IdTerapia
                                          select new { Terapia.IdTerapia, Terapia.IdPaciente, Terapia.MarcadorTotal, Terapia.Fecha };


                    List<Series> grafica = new List<Series>();

                    int ValorEjeY = 0;
                    int ValorEjeX = 0;
                    string FechaX;
                    // The query is projected again, de-duplicated and sorted by session before it
                    // is materialised, so the list is in ascending session order. The title and
                    // the Primero/Último rows rely on that order when they read the first and last
                    // entries.
                    foreach (var fila in GraficaTemporal.Select(Terapia => new { Terapia.IdTerapia, Terapia.IdPaciente, Terapia.MarcadorTotal, Terapia.Fecha }).Distinct().OrderBy(Terapia => Terapia.IdTerapia).ToList())
                    {
                        ValorEjeX = fila.IdTerapia;
                        FechaX = fila.Fecha.ToString();
                        // Sessions with no score or a score of 0 are left out of the chart and of
                        // every statistic. For example, scores 0, 8 and 12 for sessions 3, 4 and 5
                        // give a chart and report covering sessions 4 and 5 only, with a mean of
                        // 10.
                        if (fila.MarcadorTotal != null && fila.MarcadorTotal != 0)
                        {
                            ValorEjeY = int.Parse(fila.MarcadorTotal.ToString());
                            grafica.Add(new Series { Fecha = FechaX, Marcador = ValorEjeY, Terapia = ValorEjeX });
                        }
                    }
                    // An empty list goes to the else branch, which also keeps the Count division
                    // and the First/Last calls below from running on no data.
                    if (grafica.Any())
                    {
                        // Areas, titles and series are cleared before being added again, so a
                        // repeated call replaces the previous chart instead of adding a second
                        // area or a duplicate series.
                        GrafTrayectoria.ChartAreas.Clear();
                        GrafTrayectoria.ChartAreas.Add("Marcador");

                        GrafTrayectoria.DataSource = grafica;
                        GrafTrayectoria.Titles.Clear();
                        GrafTrayectoria.Titles.Add("Marcador");
                        // The range in the title comes from the first and last plotted sessions,
                        // not from the combo boxes. Choosing 1 to 20 when only sessions 4 to 15
                        // have scores gives "Desde 4 hasta 15".
                        TituloTerapia = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + grafica.First().Terapia + " hasta " + grafica.Last().Terapia;
                        GrafTrayectoria.Titles.Add(TituloTerapia);
                        GrafTrayectoria.Series.Clear();
                        GrafTrayectoria.Series.Add("Puntuación");
                        // The series reads its points from the bound list by property name, so
                        // these strings must match the property names of the list's element type.
                        GrafTrayectoria.Series["Puntuación"].YValueMembers = "Marcador";
                        GrafTrayectoria.Series["Puntuación"].XValueMember = "Terapia";
                        GrafTrayectoria.Series["Puntuación"].ChartType = SeriesChartType.Line;
                        GrafTrayectoria.Series["Puntuación"].BorderWidth = 3;

                        GrafTrayectoria.ChartAreas["Marcador"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                        GrafTrayectoria.ChartAreas["Marcador"].AxisX.LineColor = System.Drawing.Color.Black;
                        GrafTrayectoria.ChartAreas["Marcador"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                        GrafTrayectoria.ChartAreas["Marcador"].AxisY.LineColor = System.Drawing.Color.Black;
                        GrafTrayectoria.ChartAreas["Marcador"].CursorX.LineWidth = 9;
                        GrafTrayectoria.ChartAreas["Marcador"].CursorY.LineWidth = 9;
                        GrafTrayectoria.ChartAreas["Marcador"].Visible = true;
                        GrafTrayectoria.ChartAreas["Marcador"].AxisX.Title = "Terapia";
                        GrafTrayectoria.ChartAreas["Marcador"].AxisY.Title = "Puntuación";
                        if (GenerarGrafico)
                        {
                            // crear la gráfica, se guarda en formato png en la ruta indicada
                            string NombreImagen = "Maracador_Paciente_";
                            // The chart is saved to disk first because the PDF image is read back
                            // from this file further down.
                            GrafTrayectoria.SaveImage(Ruta + NombreImagen + cbPaciente.SelectedValue + ".Png", System.Drawing.Imaging.ImageFormat.Png);
                            Chunk titulochunk = new Chunk("En esta métrica se va a ver la cantidad de puntos que consigue el paciente en el juego del ratón. Cada vez que el paciente atrapa al ratón recibe puntos, de forma que cuantas más veces haya atrapado al ratón, mayor puntuación tendrá. La puntuación puede variar bastante dependiendo de la dificultad.\n El índice de esta métrica son los puntos del juego.", FontFactory.GetFont("ARIAL", 11));
                            Paragraph parrafo = new Paragraph(titulochunk);
                            parrafo.Alignment = Element.ALIGN_CENTER;
                            Informe.Add(parrafo);

                            // Cells fill the four-column table row by row: first the four headers,
                            // then one row each for the first, last, highest and lowest score.
                            PdfPTable Tabla = new PdfPTable(4);
                            // añadir los datos clave a la tabla
                            Single Cantidad = 0;
                            foreach (var Serie in grafica.ToList())
                            {
                                Cantidad += Serie.Marcador;
                            }
                            float Media = 0;
                            Tabla.AddCell("Valor");
                            Tabla.AddCell("Puntuación");
                            Tabla.AddCell("Número de terapía");
                            Tabla.AddCell("Fecha");
                            Tabla.AddCell("Primero");
                            Tabla.AddCell(grafica.First().Marcador.ToString());
                            Tabla.AddCell(grafica.First().Terapia.ToString());
                            Tabla.AddCell(grafica.First().Fecha.ToString());
                            Tabla.AddCell("Último");
                            Tabla.AddCell(grafica.Last().Marcador.ToString());
                            Tabla.AddCell(grafica.Last().Terapia.ToString());
                            Tabla.AddCell(grafica.Last().Fecha.ToString());
                            // Sorting by score must come after the Primero and Último rows, which
                            // rely on session order. After the sort, Last and First supply the
                            // session and date of the highest and lowest score.
                            grafica.Sort((x, y) => x.Marcador.CompareTo(y.Marcador));
                            Tabla.AddCell("Máximo");
                            Tabla.AddCell(grafica.Max(x => x.Marcador).ToString());
                            Tabla.AddCell(grafica.Last().Terapia.ToString());
                            Tabla.AddCell(grafica.Last().Fecha.ToString());
                            Tabla.AddCell("Mínimo");
                            Tabla.AddCell(grafica.Min(x => x.Marcador).ToString());
                            Tabla.AddCell(grafica.First().Terapia.ToString());
                            Tabla.AddCell(grafica.First().Fecha.ToString());
                            Informe.Add(new Paragraph(" "));
                            Informe.Add(Tabla);
                            // Cantidad is a Single, so the division keeps decimals: scores 10 and
                            // 15 give 12.5. Count is at least 1 because the list was checked to be
                            // non-empty.
                            Media = Cantidad / grafica.Count();
                            Chunk MediaChunk = new Chunk(" Puntuación media: " + Media, FontFactory.GetFont("ARIAL", 12, Font.UNDERLINE, BaseColor.Blue));
                            Paragraph MediaParrafo = new Paragraph(MediaChunk);
                            MediaParrafo.Alignment = Element.ALIGN_CENTER;
                            Informe.Add(MediaParrafo);
                            // generar y añadir la grafica al informe
                            Image gif = Image.GetInstance(Ruta + NombreImagen + cbPaciente.SelectedValue + ".Png");
                            gif.Alignment = Image.ALIGN_CENTER;
                            // Scales the picture to 500 units wide whatever its original width; an
                            // image 1000 units wide is scaled to 50 percent.
                            gif.ScalePercent((((500f / gif.Width) * 100)));
                            Informe.Add(gif);
                            // eliminar el archivo imagen creado para evitar acumulacion
                            System.IO.File.Delete(Ruta + NombreImagen + cbPaciente.SelectedValue + ".Png");
                        }
                    }
                    else
                    {
                        // Shown when no session in the selection has a non-zero score; the chart
                        // keeps whatever it showed before and nothing is added to the report.
                        MessageBox.Show("No hay suficientes datos para gráficar Marcador");
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception, including a failure to parse a selected value, is shown with its
                // message, source, stack trace and failing method. The method then returns
                // normally, so the caller cannot tell that the chart or report section is
                // incomplete.
                MessageBox.Show("Error debido a: " + error.Message + "\r\n" + "Error debido a: " + error.Source + "\r\n" + "Error debido a: " + error.StackTrace + "\r\n" + "Error debido a: " + error.TargetSite);
            }

        }
    }
}
