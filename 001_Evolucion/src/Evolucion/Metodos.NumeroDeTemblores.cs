/*
 * Counts, for each therapy of one patient, how often the patient's recorded position and the
 * target position come to rest, then plots those counts and can add them to a PDF report. Samples
 * of the selected therapies are loaded and grouped by therapy. The target path is rebuilt from the
 * desired points, relative to the patient's minimum position. When a therapy ends, its step
 * lengths are turned into stop counts and stored as one Series entry. The entries are drawn as
 * three lines against the therapy id. When GenerarGrafico is true, the chart is saved as a PNG
 * under Ruta, and a description, summary table, mean and image are added to Informe.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Evolucion
{
    public static partial class Metodos
    {
        /// <summary>
        /// Fills GrafTrayectoria from the database and, when GenerarGrafico is true, appends
        /// content to Informe. The three combo boxes need a selected value whose text is an
        /// integer. ValorTipoTerapia filters the therapies and also chooses the target formula used
        /// below.
        /// </summary>
        public static void graficaNumeroDeTemblores(bool GenerarGrafico, iTextSharp.text.Document Informe, int ValorTipoTerapia, ComboBox cbPaciente,
            ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, System.Windows.Forms.DataVisualization.Charting.Chart GrafTrayectoria, bbddDataContext bd, String Ruta)
        {
            // A null selection, a non-numeric id, an empty result or a null desired point all
            // raise exceptions. These end up in the catch at the bottom, so the user sees a
            // message box instead of an error reaching the caller.
            try
            {
                string idPacienteSeleccionado = (((ComboBox)cbPaciente).SelectedValue.ToString());
                string rangoSuperior = (((ComboBox)CbRangoTerapiaSuperior).SelectedValue.ToString());
                string rangoInferior = (((ComboBox)cbRangoTerapiaInferior).SelectedValue.ToString());
                int tipoTerapia =  ValorTipoTerapia;

                // Only therapies from the lower to the upper selected id are taken, since both
                // bounds are inclusive. Rows come back ordered by sample id so that each therapy's
                // points are in recording order.
                var Trayectoria = from Terapia in bd.TerapiaBM
                                  join m in bd.Muestra on (Int32?)Terapia.IdTerapia equals m.IdTerapia
                                  where Terapia.IdPaciente == Int32.Parse(idPacienteSeleccionado) &&
                                 Terapia.IdTerapia >= Int32.Parse(rangoInferior) &&
                                 Terapia.IdTerapia <= Int32.Parse(rangoSuperior) &&
                                 Terapia.TipoTerapia == tipoTerapia
                                  orderby m.IdMuestra, Terapia.IdTerapia
                                  select new
                                  {
                                      Terapia.IdTerapia,
                                      m.IdMuestra,
                                      m.PosicionX,
                                      m.PosicionY,
                                      m.PuntoDeseadoX,
                                      m.PuntoDeseadoY,
                                      Terapia.IdPaciente,
                                      Terapia.Fecha

                                  };

                // Distinct drops rows repeated by the join. LINQ's OrderBy is stable, so sorting
                // by IdMuestra and then by IdTerapia leaves rows grouped by therapy, each group in
                // sample order. The loop relies on this grouping to find where a therapy ends.
                var ListaTemblorPaciente = Trayectoria.Distinct().OrderBy(o => o.IdMuestra).ToList().OrderBy(o => o.IdTerapia).ToList();

                List<Series> ListaSeries = new List<Series>();
                // Per-therapy buffers of patient positions and rebuilt target positions, one entry
                // per accepted sample. They are cleared whenever a therapy is closed.
                List<float> TrayectoriaXPaciente = new List<float>(), TrayectoriaYPaciente = new List<float>(), TrayectoriaXProgramada = new List<float>(),
                    TrayectoriaYProgramada = new List<float>();

                // Throws InvalidOperationException when the query found no rows, and the catch
                // turns that into an error message.
                int IdTerapiaParcial = ListaTemblorPaciente.First().IdTerapia;
                String Fecha = "";
                float PosicionXTerapiaActual = 0, PosicionYTerapiaActual = 0;

                // Minimums and maximums are taken over all rows of every therapy in range, not per
                // therapy, so all therapies share one origin. pxlot and pylot are scale factors
                // fixed at 1. .Value throws if any desired point is null.
                float
                   Px0ref = (float)ListaTemblorPaciente.Min(x => x.PosicionX), //Punto (0,0) de la referencia del paciente en X
                   pxlot = 1,
                   MinDeseadoX = ListaTemblorPaciente.Min(x => (float)x.PuntoDeseadoX.Value),
                   MaxDeseadoX = ListaTemblorPaciente.Max(x => (float)x.PuntoDeseadoX.Value),
                   Px0obj = 0,
                   Py0ref = (float)ListaTemblorPaciente.Min(x => x.PosicionY),   //Punto (0,0) de la referencia del paciente en Y
                   MaxDeseadoY = ListaTemblorPaciente.Max(x => (float)x.PuntoDeseadoY.Value),
                   MinDeseadoY = ListaTemblorPaciente.Min(x => (float)x.PuntoDeseadoY.Value),
                   pylot = 1,
                   Py0obj = 0,
                   TrayectoriaObjetivoX = 0,
                   TrayectoriaObjetivoY = 0;

                // contadorIteraciones counts the samples buffered for the current therapy.
                // iteracion counts rows since the start or since the last close, and decides which
                // rows are used.
                int contadorIteraciones = 0;
                List<float> velocidadRobotX = new List<float>();
                List<float> velocidadRobotY = new List<float>();
                int contSeriesObjetivoParado = 0;
                int contSeriesRobotParado = 0;
                int contVecesParado = 0;
                int iteracion = 0;

                // A therapy's counts are only closed when a row with a different IdTerapia
                // arrives. The null row after the last one closes the last therapy.
                foreach (var Posicion in ListaTemblorPaciente.Append(null))
                {
                    // Rows are only handled once iteracion exceeds 4, so the first five rows of
                    // the list are skipped. After a close, iteracion is set to 1 and then
                    // incremented, so the closing row and the next three rows are skipped too.
                    // Skipped rows never change IdTerapiaParcial.
                    if (iteracion > 4)
                    {
                        //Si el id es igual al que estamos calculando
                        if (IdTerapiaParcial == Posicion?.IdTerapia)
                        {
                            // Posicion is not null here, because the null row gives a null
                            // IdTerapia, which never equals an int. Fecha keeps the date of the
                            // therapy's last accepted sample.
                            Fecha = Posicion.Fecha.ToString();

                            // Patient position of this sample, turned into float by formatting it
                            // and parsing the text.
                            PosicionXTerapiaActual = float.Parse(Posicion.PosicionX.ToString());
                            PosicionYTerapiaActual = float.Parse(Posicion.PosicionY.ToString());

                            // Type 2 mirrors the target, measuring its offset back from the
                            // maximum desired point; other types measure forward from the minimum.
                            // Example with Px0ref 10, MinDeseadoX 2, MaxDeseadoX 8 and
                            // PuntoDeseadoX 3: type 2 gives 10 - (3 - 8) = 15, and other types
                            // give 10 + (3 - 2) = 11.
                            if (tipoTerapia == 2)
                            {
                                Px0obj = Px0ref - pxlot * (float.Parse(Posicion.PuntoDeseadoX.ToString()) - MaxDeseadoX); //Punto (0,0) de la referencia en X
                                Py0obj = Py0ref - pylot * (float.Parse(Posicion.PuntoDeseadoY.ToString()) - MaxDeseadoY); //Punto (0,0) de la referencia en Y
                            }
                            else
                            {
                                Px0obj = Px0ref + pxlot * (float.Parse(Posicion.PuntoDeseadoX.ToString()) - MinDeseadoX); //Punto (0,0) de la referencia en X
                                Py0obj = Py0ref + pylot * (float.Parse(Posicion.PuntoDeseadoY.ToString()) - MinDeseadoY); //Punto (0,0) de la referencia en Y
                            }

                            TrayectoriaObjetivoX = Px0obj;
                            TrayectoriaObjetivoY = Py0obj;

                            // The four lists grow together, so index i in each one refers to the
                            // same sample.
                            TrayectoriaXPaciente.Add(PosicionXTerapiaActual);
                            TrayectoriaYPaciente.Add(PosicionYTerapiaActual);
                            TrayectoriaYProgramada.Add(TrayectoriaObjetivoY);
                            TrayectoriaXProgramada.Add(TrayectoriaObjetivoX);

                            contadorIteraciones++;
                        }
                        else
                        {
                            // Only therapies with more than 500 accepted samples produce an entry.
                            // Shorter ones are dropped by the else branch, which clears the
                            // buffers in the same way.
                            if (contadorIteraciones > 500)
                            {
                                // Step lengths: velocidadRobotX holds the Euclidean distance
                                // between consecutive patient positions, and velocidadRobotY the
                                // same for target positions. Each gets n - 1 values for n samples.
                                // Example: a move from (0,0) to (3,4) gives 5.
                                for (int contador = 0; contador < contadorIteraciones - 1; contador++)
                                {
                                    velocidadRobotX.Add((float)(Math.Sqrt(Math.Pow(TrayectoriaXPaciente[contador + 1] - TrayectoriaXPaciente[contador], 2)
                                        + Math.Pow(TrayectoriaYPaciente[contador + 1] - TrayectoriaYPaciente[contador], 2))));

                                    velocidadRobotY.Add((float)(Math.Sqrt(Math.Pow(TrayectoriaXProgramada[contador + 1] - TrayectoriaXProgramada[contador], 2)
                                        + Math.Pow(TrayectoriaYProgramada[contador + 1] - TrayectoriaYProgramada[contador], 2))));
                                }
                                // A stop is counted when a non-zero step is followed by a zero
                                // step, meaning a change from moving to still. The n - 1 steps
                                // give n - 2 pairs.
                                for (int contador = 0; contador < contadorIteraciones - 2; contador++)
                                {
                                    // Example: steps 3, 0, 0, 2, 0 give two stops, at the pairs
                                    // (3,0) and (2,0). A run of zeros is counted once.
                                    if (velocidadRobotX[contador + 1] == 0 & velocidadRobotX[contador] != 0)
                                    {
                                        contSeriesRobotParado++;
                                    }
                                    if (velocidadRobotY[contador + 1] == 0 & velocidadRobotY[contador] != 0)
                                    {
                                        contSeriesObjetivoParado++;
                                    }
                                }
                                // Positive when the patient stopped more often than the target,
                                // negative when less often.
                                contVecesParado = contSeriesRobotParado - contSeriesObjetivoParado;

                                // One entry per closed therapy that passed the 500-sample
                                // threshold.
                                ListaSeries.Add(new Series
                                {
                                    ObjParado = contSeriesObjetivoParado,
                                    RobParado = contSeriesRobotParado,
                                    Compara = contVecesParado,
                                    Fecha = Fecha,
                                    Terapia = IdTerapiaParcial
                                });
                                //Se reinician los contadores y se borran todas las listas
                                contSeriesRobotParado = 0;
                                contSeriesObjetivoParado = 0;
                                contVecesParado = 0;
                                contadorIteraciones = 0;
                                TrayectoriaYPaciente.Clear();
                                TrayectoriaXPaciente.Clear();
                                TrayectoriaXProgramada.Clear();
                                TrayectoriaYProgramada.Clear();
                                velocidadRobotY.Clear();
                                velocidadRobotX.Clear();
                                //Inicializamos de nuevo calculando desde valores nuevos
                                IdTerapiaParcial = Posicion?.IdTerapia ?? IdTerapiaParcial;
                                // The next therapy starts with the id of the row that closed this
                                // one, but that row's own sample is never buffered. On the final
                                // null row the old id is kept, and the loop then ends.
                                iteracion = 1;
                            }
                            else
                            {
                                //Se reinician los contadores y se borran todas las listas
                                contSeriesRobotParado = 0;
                                // Same reset as the branch above, for a therapy with 500 samples
                                // or fewer, which leaves no entry.
                                contSeriesObjetivoParado = 0;
                                contVecesParado = 0;
                                contadorIteraciones = 0;
                                TrayectoriaYPaciente.Clear();
                                TrayectoriaXPaciente.Clear();
                                TrayectoriaXProgramada.Clear();
                                TrayectoriaYProgramada.Clear();
                                velocidadRobotY.Clear();
                                velocidadRobotX.Clear();
                                //Inicializamos de nuevo calculando desde valores nuevos
                                IdTerapiaParcial = Posicion?.IdTerapia ?? IdTerapiaParcial;
                                iteracion = 1;
                            }
                        }
                    }
                    iteracion++;
                }
                // Sorted by therapy id, so the lines run left to right by therapy and First and
                // Last below give the lowest and highest therapy.
                ListaSeries = ListaSeries.OrderBy(o => o.Terapia).ToList();
                //Una vez calculadas las cantidades integradoras de todas las terapias las pintamos
                if (ListaSeries.Any())
                {
                    // The chart area, series and titles are rebuilt on each call, so nothing from
                    // an earlier call remains.
                    GrafTrayectoria.ChartAreas.Clear();
                    GrafTrayectoria.ChartAreas.Add("Número de temblores");
                    GrafTrayectoria.Series.Clear();
                    GrafTrayectoria.DataSource = null;
                    // The chart binds to ListaSeries by property name: each series below reads
                    // Terapia for X and one count property for Y.
                    GrafTrayectoria.DataSource = ListaSeries;
                    // Patient stops (RobParado), target stops (ObjParado) and their difference
                    // (Compara) are drawn as three lines of width 3.
                    GrafTrayectoria.Series.Add("Veces que el paciente está parado");
                    GrafTrayectoria.Series["Veces que el paciente está parado"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Veces que el paciente está parado"].YValueMembers = "RobParado";
                    GrafTrayectoria.Series["Veces que el paciente está parado"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Veces que el paciente está parado"].BorderWidth = 3;
                    GrafTrayectoria.Series.Add("Veces que el objetivo está parado");
                    GrafTrayectoria.Series["Veces que el objetivo está parado"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Veces que el objetivo está parado"].YValueMembers = "ObjParado";
                    GrafTrayectoria.Series["Veces que el objetivo está parado"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Veces que el objetivo está parado"].BorderWidth = 3;
                    GrafTrayectoria.Series.Add("Veces que el paciente está parado respecto al objetivo");
                    GrafTrayectoria.Series["Veces que el paciente está parado respecto al objetivo"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Veces que el paciente está parado respecto al objetivo"].YValueMembers = "Compara";
                    GrafTrayectoria.Series["Veces que el paciente está parado respecto al objetivo"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Veces que el paciente está parado respecto al objetivo"].BorderWidth = 3;
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisX.LineColor = Color.Black;
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisY.LineColor = Color.Black;
                    GrafTrayectoria.ChartAreas["Número de temblores"].CursorX.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["Número de temblores"].CursorY.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["Número de temblores"].Visible = true;
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisX.Title = "Terapias";
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisY.Title = "Número de veces";
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisX.TitleForeColor = Color.Fuchsia;
                    GrafTrayectoria.ChartAreas["Número de temblores"].AxisY.TitleForeColor = Color.Fuchsia;
                    GrafTrayectoria.Titles.Clear();
                    GrafTrayectoria.Titles.Add("Número de temblores");
                    string SubtituloGrafico;
                    // The range shown covers only therapies that have an entry. It can be narrower
                    // than the selected range when therapies were dropped.
                    SubtituloGrafico = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " +
                        tipoTerapia + " Rango = Desde " + ListaSeries.First().Terapia + " hasta " + ListaSeries.Last().Terapia;

                    GrafTrayectoria.Titles.Add(SubtituloGrafico);
                    // The chart is drawn in both cases; only the PDF section depends on
                    // GenerarGrafico.
                    if (GenerarGrafico)
                    {
                        float sumTrayectoria = 0, media = 0;

                        String NombreArchivo = "Velocidad_Paciente_";
                        // The path joins Ruta, a fixed prefix and the patient id with no
                        // separator, so Ruta must end with one if it names a folder.
                        GrafTrayectoria.SaveImage(Ruta + NombreArchivo + cbPaciente.SelectedValue + ".Png", ImageFormat.Png);

                        Chunk ElementoDosGrafico = new Chunk("Se observa cuántas veces ha estado parado el robot cuando era manejado por el fisioterapeuta" +
                            " o cuántas veces el ratón en la pantalla ha estado en una posición fija, " +
                            "y cuántas veces ha estado parado el paciente, así como la comparación de la mismas.\n El índice es el número de" +
                            " veces que el robot está parado.", FontFactory.GetFont("ARIAL", 11));
                        Paragraph ParrafoGrafico = new Paragraph(ElementoDosGrafico);
                        ParrafoGrafico.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(ParrafoGrafico);
                        // Four columns: label, Compara value, therapy id and date. Cells fill row
                        // by row, giving a header and four rows.
                        PdfPTable tableTDS = new PdfPTable(4);

                        // The sum for the mean is taken over all entries before the list is
                        // re-sorted.
                        foreach (var valor in ListaSeries)
                        {
                            sumTrayectoria = sumTrayectoria + valor.Compara;
                        }
                        tableTDS.AddCell("Valor");
                        tableTDS.AddCell("Relación Robot/Paciente");
                        tableTDS.AddCell("Número de terapía");
                        tableTDS.AddCell("Fecha");
                        // First and Last here are the entries with the lowest and highest therapy
                        // id, from the sort by Terapia.
                        tableTDS.AddCell("Primero");
                        tableTDS.AddCell(ListaSeries.First().Compara.ToString());
                        tableTDS.AddCell(ListaSeries.First().Terapia.ToString());
                        tableTDS.AddCell(ListaSeries.First().Fecha.ToString());
                        tableTDS.AddCell("Último");
                        tableTDS.AddCell(ListaSeries.Last().Compara.ToString());
                        tableTDS.AddCell(ListaSeries.Last().Terapia.ToString());
                        tableTDS.AddCell(ListaSeries.Last().Fecha.ToString());
                        // Sorting by Compara in ascending order makes Last the entry with the
                        // maximum and First the one with the minimum, so the therapy and date in
                        // those rows belong to them. List.Sort is not stable, so with ties the
                        // therapy shown among them is not fixed. After this sort the list is no
                        // longer in therapy order.
                        ListaSeries.Sort((x, y) => x.Compara.CompareTo(y.Compara));
                        tableTDS.AddCell("Máximo");
                        tableTDS.AddCell(ListaSeries.Max(x => x.Compara).ToString());
                        tableTDS.AddCell(ListaSeries.Last().Terapia.ToString());
                        tableTDS.AddCell(ListaSeries.Last().Fecha.ToString());
                        tableTDS.AddCell("Mínimo");
                        tableTDS.AddCell(ListaSeries.Min(x => x.Compara).ToString());
                        tableTDS.AddCell(ListaSeries.First().Terapia.ToString());
                        tableTDS.AddCell(ListaSeries.First().Fecha.ToString());
                        Informe.Add(new Paragraph(" "));
                        Informe.Add(tableTDS);
                        // Count is at least 1 here because of the Any check. Example: Compara
                        // values 2, -1 and 5 give a mean of 2.
                        media = sumTrayectoria / ((float)ListaSeries.Count());
                        Chunk ChunkMediaGrafico = new Chunk(" Media del Número de temblores: " + media,
                        FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
                        Paragraph ParagMediaGrafico = new Paragraph(ChunkMediaGrafico);
                        ParagMediaGrafico.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(ParagMediaGrafico);

                        iTextSharp.text.Image GraficoUno = iTextSharp.text.Image.GetInstance(Ruta + NombreArchivo + cbPaciente.SelectedValue + ".Png");
                        GraficoUno.Alignment = iTextSharp.text.Image.ALIGN_CENTER;
                        // Scales the image to 500 units wide whatever the chart's size, so an
                        // image 1000 units wide is shown at 50 percent.
                        GraficoUno.ScalePercent((500f / GraficoUno.Width) * 100);
                        Informe.Add(GraficoUno);
                        // The PNG only carries the chart into the PDF and is deleted once the
                        // image has been added.
                        File.Delete(Ruta + NombreArchivo + cbPaciente.SelectedValue + ".Png");
                    }
                }
                else
                {
                    // Reached when the query returned rows but no therapy kept more than 500
                    // accepted samples.
                    MessageBox.Show("No hay suficientes datos para gráficar el número de temblores");
                }
            }
            catch (Exception e)
            {
                // Any failure in the method ends here. The message, source, stack trace and
                // failing method are shown, and nothing is rethrown to the caller.
                MessageBox.Show("Error debido a: " + e.Message +
                "\r\nError debido a: " + e.Source +
                "\r\nError debido a: " + e.StackTrace +
                "\r\nError debido a: " + e.TargetSite);
            }
        }
    }
}
