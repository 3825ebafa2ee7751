/*
 * Computes a reaction time for each therapy session of one patient and plots it, and can also
 * write a summary into a PDF report. The method reads the patient, the session range and the
 * therapy type from the combo boxes, joins sessions with their samples through the data context,
 * and walks the samples in session order. In each long enough session it finds moments when the
 * recorded movement turns against the desired trajectory on either axis. It pairs each one with
 * the next moment when both axes agree again, and averages those gaps. The per-session averages
 * are bound to the chart. On request, the chart image, a first/last/max/min table and the overall
 * mean are appended to the open iTextSharp document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Imaging;

namespace Evolucion
{
    public static partial class Metodos
    {
        /// <summary>
        /// Informe must be open when GenerarGrafico is true. Ruta is joined directly to the PNG
        /// file name, so a folder path needs its trailing separator. Failures, including an empty
        /// result, are shown in a message box and are not thrown.
        /// </summary>
        public static void graficaTiempoReacion(bool GenerarGrafico ,Document Informe,int ValorTipoTerapia,ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, String Ruta)
        {
            try
            {
                // SelectedValue must be non-null, and the range values must parse as integers.
                // Otherwise the exception lands in the catch block.
                var idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                var rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
                var rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
                var tipoTerapia = ValorTipoTerapia;

                // Both range bounds are inclusive, so sessions whose id equals the lower or upper
                // selection are included. Rows are also filtered by patient and therapy
                // type.
                var Muestras = from Terapia in bd.TerapiaBM join consulta in bd.Muestra on Terapia.IdTerapia equals consulta.IdTerapia where Terapia.IdPaciente == int.Parse(idPacienteSeleccionado) && Terapia.IdTerapia >= int.Parse(rangoInferior) && Terapia.IdTerapia <= int.Parse(rangoSuperior) && Terapia.TipoTerapia == tipoTerapia orderby consulta.IdTerapia select new
                               {
                                   Terapia.IdTerapia,
                                   consulta.IdMuestra,
                                   consulta.PosicionX,
                                   consulta.PosicionY,
                                   consulta.PuntoDeseadoX,
                                   consulta.PuntoDeseadoY,
                                   consulta.Tiempo,
                                   Terapia.IdPaciente,
                                   Terapia.Fecha
                               };
                // Distinct removes rows that repeat across every selected column, so duplicate
                // join results are stored once.
                Muestras = Muestras.Distinct();
                // The rows are read in recording order and re-sorted in memory by session (a stable
                // sort). The loop treats any change of IdTerapia as the end of a session, so each
                // session's rows must be contiguous.
                var Resultado = Muestras.OrderBy(o => o.IdMuestra).ToList().OrderBy(o => o.IdTerapia).ToList();

                // First throws when no sample matched the filters, so that case shows the
                // exception text, not the "not enough data" message.
                int numTerapia = Resultado.First().IdTerapia;
                string fecha = "";
                var series = new List<Series>();
                List<float> posicionActualX = new List<float>();
                List<float> posicionActualY = new List<float>();
                List<float> puntoDeseadoY = new List<float>();
                List<float> puntoDeseadoX = new List<float>();
                List<float> tiempos = new List<float>();

                float posActualX = 0;
                float posActualY = 0;

                // These minima and maxima are taken over all selected sessions together, so every
                // session's desired points get the same offset.
                float minPosicionX = (float)Resultado.Min(x => x.PosicionX).Value;
                float multiplicador = 1;
                float minPuntoX = Resultado.Min(x => (float)x.PuntoDeseadoX.Value);
                float maxPuntoX = Resultado.Max(x => (float)x.PuntoDeseadoX.Value);
                float posModMuestraX = 0;

                float minPosicionY = (float)Resultado.Min(x => x.PosicionY).Value;
                float maxPuntoY = Resultado.Max(x => (float)x.PuntoDeseadoY.Value);
                float minPuntoY = Resultado.Min(x => (float)x.PuntoDeseadoY.Value);
                float multiplicadorY = 1;
                float posModMuestraY = 0;

                int numMuestras = 0;
                double aux3, aux4, aux5, aux6;
                aux3 = aux4 = aux5= aux6 = 0;

                // Per step, each sentido value is the product of the actual and the desired
                // movement on one axis. Positive means both moved the same way, negative means
                // opposite ways, and zero means one of them did not move.
                float sentidoDeseadox, sentidoActualx, sentidoDeseadoy, sentidoActualy;
                sentidoDeseadox = sentidoActualx = sentidoDeseadoy = sentidoActualy = 0;
                // Set to 1 while a disagreement is open and waiting for both axes to agree again,
                // and 0 otherwise.
                int contadorCambiosSentido = 0;

                // segundos holds the time when the open disagreement began, hora the time it
                // closed, and minuto the sum of accepted gaps for the current session.
                float hora, minuto, segundos;
                hora = minuto = segundos = 0;

                // muestra counts samples stored for the current session. entra counts rows since
                // the session began and decides which rows are stored.
                int muestra = 0;
                int entra = 0;
                // The null row after the last one closes the last session, as a row of another
                // session closes each one before it.
                foreach (var r in Resultado.Append(null))
                {
                    // Rows are stored only once entra exceeds 4. The first five rows of the result
                    // are skipped. After each session change entra is set to 1 and then
                    // incremented to 2, so the row that changed session plus the next three rows
                    // of the new session are skipped.
                    if (entra > 4)
                    {
                        // The null sentinel never matches numTerapia, so when it arrives with
                        // entra above 4 it closes the last session.
                        if (numTerapia == r?.IdTerapia)
                        {
                            fecha = r.Fecha.ToString();
                            // Tiempo must split on colons into at least three numeric fields, or
                            // double.Parse throws.
                            var split = r.Tiempo.Split(':');
                            aux3 = double.Parse(split[0]) * 60 * 60;
                            aux4 = double.Parse(split[1]) * 60;
                            aux5 = double.Parse(split[2]);

                            // The third field is divided by 10,000,000 before adding. So
                            // "1:02:300000000" gives 3600 + 120 + 30 = 3750.
                            aux6 = aux3 + aux4 + (aux5 / 10000000);
                        
                            tiempos.Add((float)aux6);

                            posActualX = float.Parse(r.PosicionX.ToString());
                            posActualY = float.Parse(r.PosicionY.ToString());

                            // Desired points are shifted into the range of recorded positions. For
                            // type 2 they are mirrored, so the largest desired value lands on the
                            // smallest position. Otherwise the smallest desired value does. With
                            // minPosicionX 10, minPuntoX 2, maxPuntoX 8 and a desired X of 3, the
                            // else branch gives 10 + 1 = 11 and type 2 gives 10 - (3 - 8) = 15.
                            // Mirroring flips the sign of every desired step, which the direction
                            // products below use.
                            if (tipoTerapia == 2)
                            {
                                posModMuestraX = (minPosicionX - (multiplicador * (float.Parse(r.PuntoDeseadoX.ToString()) - maxPuntoX)));
                                posModMuestraY = (minPosicionY - (multiplicadorY * (float.Parse(r.PuntoDeseadoY.ToString()) - maxPuntoY)));
                            }
                            else
                            {
                                posModMuestraX = (minPosicionX + (multiplicador * (float.Parse(r.PuntoDeseadoX.ToString()) - minPuntoX)));
                                posModMuestraY = (minPosicionY + (multiplicadorY * (float.Parse(r.PuntoDeseadoY.ToString()) - minPuntoY)));
                            }
                        
                            sentidoDeseadox = posModMuestraX;
                            sentidoDeseadoy = posModMuestraY;
                            posicionActualX.Add(posActualX);
                            posicionActualY.Add(posActualY);
                            puntoDeseadoY.Add(sentidoDeseadoy);
                            puntoDeseadoX.Add(sentidoDeseadox);
                            muestra++;
                        }
                        else
                        {
                            // Only sessions with more than 500 stored samples are measured.
                            // Shorter ones are dropped without adding a point.
                            if (muestra > 500)
                            {
                                // Each pass compares step i to i+1. Disagreement on either axis
                                // opens a gap at tiempos[i] if none is open. Agreement on both
                                // axes closes an open gap at tiempos[i]. A step with a zero
                                // product and no negative one changes nothing.
                                for (int i = 0; i < muestra - 1; i++)
                                {
                                    sentidoActualx = (posicionActualX[i + 1] - posicionActualX[i]) * (puntoDeseadoX[i + 1] - puntoDeseadoX[i]);
                                    sentidoActualy = (posicionActualY[i + 1] - posicionActualY[i]) * (puntoDeseadoY[i + 1] - puntoDeseadoY[i]);

                                    if (sentidoActualx > 0 && sentidoActualy > 0)
                                    {
                                        if (contadorCambiosSentido == 1)
                                        {
                                            contadorCambiosSentido = 0;
                                            hora = tiempos[i];
                                            // Only gaps strictly between 0 and 10 are summed, and
                                            // a NaN difference is rejected. For example, opening
                                            // at 3750.2 and closing at 3750.9 adds 0.7.
                                            if ((hora - segundos) < 10 && !float.IsNaN(hora - segundos) && (hora - segundos) > 0)  
                                            {
                                                minuto = minuto + hora - segundos;
                                            }

                                            // Every closed gap is counted here, including gaps
                                            // rejected above, so rejected gaps still enlarge the
                                            // divisor of the session mean.
                                            numMuestras++;

                                        }
                                    }
                                    else if (sentidoActualx < 0 || sentidoActualy < 0)
                                    {
                                        if (contadorCambiosSentido == 0)
                                        {
                                            contadorCambiosSentido = 1;
                                            segundos = tiempos[i];
                                        }
                                    }
                                }
                                // With no closed gap this is 0f / 0, which is NaN, so the session
                                // gets no point.
                                var media = minuto / numMuestras;
                                if (!float.IsNaN(media))
                                {
                                    series.Add(new Series { Media = media, Fecha = fecha, Terapia = numTerapia });
                                }
                                puntoDeseadoY.Clear();
                                puntoDeseadoX.Clear();
                                posicionActualX.Clear();
                                posicionActualY.Clear();
                                tiempos.Clear();
                                // The lists and counters are cleared so the next session starts
                                // empty. The row that triggered the change is not stored. For the
                                // sentinel, r is null and numTerapia keeps its value.
                                numTerapia = r?.IdTerapia ?? numTerapia;
                                entra = 1;
                                muestra = 0;
                                minuto = 0;
                                numMuestras = 0;
                                segundos = 0;
                                hora = 0;
                            }
                            else
                            {
                                // Same reset as above, for a session too short to measure.
                                puntoDeseadoY.Clear();
                                puntoDeseadoX.Clear();
                                posicionActualX.Clear();
                                posicionActualY.Clear();
                                tiempos.Clear();
                                entra = 1;
                                muestra = 0;
                                numTerapia = r?.IdTerapia ?? numTerapia;
                                minuto = 0;
                                numMuestras = 0;
                                segundos = 0;
                                hora = 0;
                            }
                        }
                    }
                    entra++;
                }

                // Sorting by session id puts the points in x order. It also makes First and Last
                // the lowest and highest measured sessions, which the title and the table use.
                series = series.OrderBy(o => o.Terapia).ToList();
                if (series.Any())
                {
                    GrafTrayectoria.ChartAreas.Clear();
                    GrafTrayectoria.ChartAreas.Add("tiempoReaccion");
                    GrafTrayectoria.Series.Clear();
                    // DataSource is cleared before it is reassigned, so a repeated call rebinds to
                    // the new list. The series reads Terapia for X and the member named media for
                    // Y.
                    GrafTrayectoria.DataSource = null;
                    GrafTrayectoria.DataSource = series;
                    GrafTrayectoria.Series.Add("Tiempo de reacción");
                    GrafTrayectoria.Series["Tiempo de reacción"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Tiempo de reacción"].YValueMembers = "media";
                    GrafTrayectoria.Series["Tiempo de reacción"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Tiempo de reacción"].BorderWidth = 3;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisX.LineColor = System.Drawing.Color.Black;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisY.LineColor = System.Drawing.Color.Black;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].CursorX.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].CursorY.LineWidth = 9;

                    GrafTrayectoria.ChartAreas["tiempoReaccion"].Visible = true;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisX.Title = "Terapias";
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisY.Title = "Tiempo de reaccion(s)";
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisX.TitleForeColor = System.Drawing.Color.Fuchsia;
                    GrafTrayectoria.ChartAreas["tiempoReaccion"].AxisY.TitleForeColor = System.Drawing.Color.Fuchsia;

                    GrafTrayectoria.Titles.Clear();
                    GrafTrayectoria.Titles.Add("Tiempo de reacción");
                    // The range in the subtitle comes from measured sessions. It can be narrower
                    // than the selected bounds when the sessions at either end produced no point.
                    var ruta = ("Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + series.First().Terapia + " hasta " + series.Last().Terapia);
                    GrafTrayectoria.Titles.Add(ruta);
                    
                    // When GenerarGrafico is false, only the on-screen chart changes and Informe
                    // is not touched.
                    if (GenerarGrafico)
                    {
                        float suma = 0;
                        float media;
                        String Titulo = "Tiempo_de_Reaccion_Paciente_";

                        // The chart is written to disk so iTextSharp can load it as an image. The
                        // same path, built from Ruta, the title prefix and the patient id, is
                        // rebuilt below to load and then delete the file.
                        GrafTrayectoria.SaveImage(Ruta + Titulo + cbPaciente.SelectedValue + ".Png", ImageFormat.Png);

                        iTextSharp.text.Chunk UtilidadCaminoChunk = new iTextSharp.text.Chunk("Se denomina tiempo de reacción al tiempo que pasa desde que en la trayectoria deseada se produce un cambio de sentido hasta que en la trayectoria del robot se produce ese cambio de sentido también. Para ello se resta el tiempo en el que se produjo el cambio en el robot menos el tiempo en el que se produzco el cambio en el sentido deseado. \nEl índice que se obtiene será el tiempo de reacción y se medirá en segundos.", FontFactory.GetFont("ARIAL",
                         11));
                        Paragraph UtilidadCamino = new Paragraph(UtilidadCaminoChunk);
                        UtilidadCamino.Alignment = Element.ALIGN_CENTER; // Centramos UtilidadCamino
                        Informe.Add(UtilidadCamino);

                        // The columns are label, reaction time, session id and date. Cells fill
                        // row by row, so each group of four AddCell calls makes one row.
                        PdfPTable tabla = new PdfPTable(4);

                        foreach (var s in series)
                        {
                            suma = suma + s.Media;
                        }

                        tabla.AddCell("Valor");
                        tabla.AddCell("Tiempo de Reacción");
                        tabla.AddCell("Número de terapía");
                        tabla.AddCell("Fecha");
                        // Primero and Último follow the session-id order set above: the lowest and
                        // the highest measured session.
                        tabla.AddCell("Primero");
                        tabla.AddCell(series.First().Media.ToString());
                        tabla.AddCell(series.First().Terapia.ToString());
                        tabla.AddCell(series.First().Fecha.ToString());
                        tabla.AddCell("Último");
                        tabla.AddCell(series.Last().Media.ToString());
                        tabla.AddCell(series.Last().Terapia.ToString());
                        tabla.AddCell(series.Last().Fecha.ToString());

                        // Sorting by Media in ascending order, in place, makes Last the session
                        // with the largest mean and First the one with the smallest. The Máximo
                        // and Mínimo rows report their ids and dates from this order.
                        series.Sort((x, y) => x.Media.CompareTo(y.Media));
                        tabla.AddCell("Máximo");
                        tabla.AddCell(series.Max(x => x.Media).ToString());
                        tabla.AddCell(series.Last().Terapia.ToString());
                        tabla.AddCell(series.Last().Fecha.ToString());
                        tabla.AddCell("Mínimo");
                        tabla.AddCell(series.Min(x => x.Media).ToString());
                        tabla.AddCell(series.First().Terapia.ToString());
                        tabla.AddCell(series.First().Fecha.ToString());

                
                        Informe.Add(new Paragraph(" "));
                        Informe.Add(tabla);

                        // series holds at least one item because series.Any() was true, so the
                        // count is never zero here.
                        media = suma / series.Count();
                        Chunk TipodeTerapia2 = new iTextSharp.text.Chunk(" Media del tiempo de reacción: " + media, FontFactory.GetFont("ARIAL",
                         12, 4, BaseColor.Blue));
                        Paragraph PTipoDeTerapia2 = new Paragraph(TipodeTerapia2);
                        PTipoDeTerapia2.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(PTipoDeTerapia2);
                        iTextSharp.text.Image imagenTE = iTextSharp.text.Image.GetInstance(Ruta + Titulo + cbPaciente.SelectedValue + ".Png");
                        imagenTE.Alignment = Element.ALIGN_CENTER;
                        // Scales the image so its width becomes 500. For example, a width of 1000
                        // gives 50 percent.
                        imagenTE.ScalePercent((500f / imagenTE.Width) * 100);
                        Informe.Add(imagenTE);
                        // The PNG is removed only after its image has been added to the document.
                        System.IO.File.Delete(Ruta + Titulo + cbPaciente.SelectedValue + ".Png");
                    }
                }
                else
                {
                    // Reached when rows were found but no session gave a mean, for example because
                    // every session had 500 or fewer stored samples.
                    MessageBox.Show("No hay suficientes datos para gráficar el tiempo de reacción");
                }

            }
            catch (Exception e)
            {
                // Every exception from parsing, an empty result, or the chart and PDF calls ends
                // here. It is shown with its message, source, stack trace and target method, and
                // is not rethrown. Part of this section may already have been added to Informe.
                MessageBox.Show("Error debido a: " + e.Message + "\r\n" + "Error debido a: " + e.Source + "\r\n" + "Error debido a: " + e.StackTrace + "\r\n" + "Error debido a: " + e.TargetSite);
            }
        }

    }
}
