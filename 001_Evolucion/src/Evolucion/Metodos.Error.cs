/*
 * Charts a patient's relative tracking error per therapy session and can append the same figures
 * to a PDF report. One query joins the samples to their sessions for the chosen patient, session
 * range and therapy type. A single pass then maps each desired point into recorded-position space
 * and sums the relative error per axis. It turns each long enough session into one percentage
 * pair, and `Datos` gathers those pairs for the chart binding. When `GenerarGrafico` is set, that
 * list also feeds the report's image and summary tables.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Evolucion
{
    public static partial class Metodos
    {
        /// <summary>
        /// The three combo boxes must have a selected value that parses as an int, and `Ruta` is
        /// prefixed directly to the image file name. Any exception along the way ends in the
        /// message box at the bottom instead of reaching the caller.
        /// </summary>
        public static void graficaError(Boolean GenerarGrafico, iTextSharp.text.Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, String Ruta)
        {
            try
            {

                // A null `SelectedValue` throws here, and a non-numeric one throws inside the
                // query where it is parsed.
                string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
                string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
                int tipoTerapia = ValorTipoTerapia;

                // Session bounds are inclusive on both ends: IdTerapia from the lower to the upper
                // combo value is read. Rows are ordered by IdMuestra first, so
                // the loop below treats each run of consecutive rows with the same IdTerapia as
                // one session.
                var ConjuntoTerapias = bd.Muestra.Join(bd.TerapiaBM, m => m.IdTerapia, Terapia => Terapia.IdTerapia,
                    (m, Terapia) => new { m, Terapia }).Where(h => h.Terapia.IdPaciente == int.Parse(idPacienteSeleccionado) &&
                    h.Terapia.IdTerapia >= int.Parse(rangoInferior) && h.Terapia.IdTerapia <= int.Parse(rangoSuperior) && h.Terapia.TipoTerapia == tipoTerapia).OrderBy(h => h.m.IdMuestra).ThenBy(h => h.Terapia.IdTerapia).Select(h => new
                {
                    h.Terapia.IdTerapia,
                    h.m.IdMuestra,
                    h.m.PosicionX,
                    h.m.PosicionY,
                    h.m.PuntoDeseadoX,
                    h.m.PuntoDeseadoY,
                    h.Terapia.IdPaciente,
                    h.Terapia.Fecha
                }).ToList();

                // Receives one entry per kept session: its mean X and Y error as percentages, its
                // session id and a date.
                List<Series> Datos = new List<Series>();
                // With no matching rows `First` throws, so an empty range is reported through the
                // catch block rather than the "not enough data" message.
                int IdTerapiaPrimera = ConjuntoTerapias.First().IdTerapia;
                string Fecha = "";
                float X = 0, Y = 0, XD = 0, YD = 0;
                // The smallest recorded X over the whole range, not per session, is the origin
                // that desired points are shifted onto. The `Value` call throws if every
                // `PosicionX` is null.
                float PosicionXSinConv = ConjuntoTerapias.Min(x => x.PosicionX).Value;

                // The minimum and maximum desired X also span every session in the range and
                // anchor the two mapping formulas below.
                float PrimeraPosX = (float)ConjuntoTerapias.Min(x => (float)x.PuntoDeseadoX);
                float UltimaPosX = (float)ConjuntoTerapias.Max(x => (float)x.PuntoDeseadoX);
                float PuntoMedioX = 0;
                float PixelesPorCmX = 1; // Esta es la constante que tendremos que guardar en BBDD asociada a la posición de la camara. En este caso sera igual a 1.

                float PosicionYSinConv = ConjuntoTerapias.Min(x => x.PosicionY).Value;
                float PrimeraPosY = (float)ConjuntoTerapias.Min(x => (float)x.PuntoDeseadoY);
                float UltimaPosY = (float)ConjuntoTerapias.Max(x => (float)x.PuntoDeseadoY);
                float PuntoMedioY = 0;
                float PixelesPorCmY = 1; // Esta es la constante que tendremos que guardar en BBDD asociada a la posición de la camara.En este caso sera igual a 1.
                int NumeroMuestras = 0;
                float SumaErrorX = 0, SumaErrorY = 0, ErrorX, ErrorY;
                // Counts rows since the start or since the last session change. Rows are only
                // processed once it exceeds 4, so the first five rows are skipped. After each
                // boundary it is reset to 1, so the boundary row and the next three rows are
                // skipped too.
                int inicial=0;
                // The null row after the last one closes the last session, as a row of another
                // session closes each one before it.
                foreach (var item in ConjuntoTerapias.Append(null))
                {
                    // Rows inside the skip window are neither scored nor checked for a session
                    // change.
                    if (inicial > 4)
                    {


                        // For the trailing null `item?.IdTerapia` is null, so the comparison is
                        // false and the close branch runs.
                        if (IdTerapiaPrimera == item?.IdTerapia)
                        {
                            // For type 2 the desired offset is measured from the largest desired
                            // value and mirrored. With a minimum PosicionX of 100, a desired range
                            // of 0..50 and a desired X of 20, this gives 100 - (20 - 50) = 130.
                            if (tipoTerapia == 2)
                            {
                                PuntoMedioX = PosicionXSinConv - PixelesPorCmX * ((float.Parse(item.PuntoDeseadoX.ToString())) - UltimaPosX);
                                PuntoMedioY = PosicionYSinConv - PixelesPorCmY * ((float.Parse(item.PuntoDeseadoY.ToString())) - UltimaPosY);
                            }
                            else
                            {
                                // Otherwise the offset is measured from the smallest desired
                                // value: the same 100, 0..50 and 20 give 100 + (20 - 0) = 120.
                                PuntoMedioX = PosicionXSinConv + PixelesPorCmX * ((float.Parse(item.PuntoDeseadoX.ToString())) - PrimeraPosX);
                                PuntoMedioY = PosicionYSinConv + PixelesPorCmY * ((float.Parse(item.PuntoDeseadoY.ToString())) - PrimeraPosY);
                            }

                            XD = PuntoMedioX;
                            YD = PuntoMedioY;
                            // Overwritten on every processed row, so a session keeps the date of
                            // its last processed row.
                            Fecha = item.Fecha.ToString();
                            X = float.Parse(item.PosicionX.ToString());
                            Y = float.Parse(item.PosicionY.ToString());

                            if (XD != 0 || YD != 0 || YD != Y || XD != X)
                            {
                                // All four coordinates must be positive. This keeps the
                                // denominator `XD + X` positive and excludes samples where no
                                // position was recorded.
                                if (XD > 0 && YD > 0 && X > 0 && Y > 0)
                                {
                                    // Error is the difference over the sum, not over the desired
                                    // point. XD = 120 and X = 100 give 20 / 220 ≈ 0.091.
                                    ErrorX = Math.Abs((XD - X) / (XD + X));
                                    ErrorY = Math.Abs((YD - Y) / (YD + Y));

                                    if (float.IsNaN(ErrorX) == false && float.IsNaN(ErrorY) == false && float.IsInfinity(ErrorX) == false && float.IsInfinity(ErrorY) == false)
                                    {
                                        // The strict lower bound drops samples that hit the
                                        // desired point exactly, so they add nothing to the sum or
                                        // to the count.
                                        if (ErrorX > 0 && ErrorY > 0 && ErrorX < 1 && ErrorY < 1)
                                        {
                                            SumaErrorX += ErrorX;
                                            SumaErrorY += ErrorY;
                                            NumeroMuestras++;
                                        }

                                    }

                                }

                            }
                        }
                        else
                        {
                            // A session is kept only with more than 2500 accepted samples.
                            // Anything shorter is discarded in the else branch.
                            if (NumeroMuestras>2500)
                            {
                                float PorXTerapia = 0, PorYTerapia = 0;
                                // Mean relative error as a percentage: a sum of 250 over 2501
                                // samples gives about 10.0.
                                PorXTerapia = (100 * SumaErrorX) / NumeroMuestras;
                                PorYTerapia = (100 * SumaErrorY) / NumeroMuestras;
                                SumaErrorX = 0;
                                SumaErrorY = 0;
                                NumeroMuestras = 0;
                                if (float.IsNaN(PorXTerapia) || float.IsNaN(PorYTerapia) || float.IsInfinity(PorXTerapia) || float.IsInfinity(PorYTerapia))
                                {

                                }
                                else
                                {
                                    // A session enters the list only when both axes are finite and
                                    // under 100. Either way, the counters have already been reset
                                    // for the next session.
                                    if (PorXTerapia < 100 && PorYTerapia < 100)
                                    {
                                        Datos.Add(new Series { ErrorX = PorXTerapia, ErrorY = PorYTerapia, Fecha = Fecha, Terapia = IdTerapiaPrimera });
                                    }
                                }
                                // At the trailing null the `??` keeps the last id. Otherwise the
                                // row that broke the run becomes the new current session.
                                IdTerapiaPrimera = item?.IdTerapia ?? IdTerapiaPrimera;
                                inicial = 1;
                            }
                            else
                            {
                                // Short sessions still reset the sums, so their samples never leak
                                // into the next session.
                                SumaErrorX = 0;
                                SumaErrorY = 0;
                                NumeroMuestras = 0;
                                IdTerapiaPrimera = item?.IdTerapia ?? IdTerapiaPrimera;
                                inicial = 1;
                            }
                            
                        }

                    }
                    inicial++;
                }
                // Sessions are plotted in id order on the X axis, whatever order they were closed
                // in.
                Datos = Datos.OrderBy(u => u.Terapia).ToList();
                if (Datos.Any())
                {
                    // Areas, series and titles are cleared before being added, so repeated calls
                    // replace the previous chart instead of stacking onto it.
                    GrafTrayectoria.ChartAreas.Clear();
                    GrafTrayectoria.ChartAreas.Add("Error");

                    GrafTrayectoria.Series.Clear();
                    GrafTrayectoria.DataSource = null;
                    // Resetting to null first makes the chart take the new list even when called
                    // again with a list of the same shape.
                    GrafTrayectoria.DataSource = Datos;

                    GrafTrayectoria.Series.Add("% de error en X");
                    // Both series read `Terapia` for X and one error property for Y from the bound
                    // entries.
                    GrafTrayectoria.Series["% de error en X"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["% de error en X"].YValueMembers = "ErrorX";
                    GrafTrayectoria.Series["% de error en X"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["% de error en X"].BorderWidth = 3;

                    GrafTrayectoria.Series.Add("% de error en Y");
                    GrafTrayectoria.Series["% de error en Y"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["% de error en Y"].YValueMembers = "ErrorY";
                    GrafTrayectoria.Series["% de error en Y"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["% de error en Y"].BorderWidth = 3;

                    //diagrama
                    GrafTrayectoria.ChartAreas["Error"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["Error"].AxisX.LineColor = System.Drawing.Color.Black;
                    GrafTrayectoria.ChartAreas["Error"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["Error"].AxisY.LineColor = System.Drawing.Color.Black;
                    GrafTrayectoria.ChartAreas["Error"].CursorX.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["Error"].CursorY.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["Error"].Visible = true;
                    GrafTrayectoria.ChartAreas["Error"].AxisX.Title = "Terapias";
                    GrafTrayectoria.ChartAreas["Error"].AxisY.Title = "Error(%)";
                    GrafTrayectoria.ChartAreas["Error"].AxisX.TitleForeColor = System.Drawing.Color.Fuchsia;
                    GrafTrayectoria.ChartAreas["Error"].AxisY.TitleForeColor = System.Drawing.Color.Fuchsia;

                    //titulo
                    GrafTrayectoria.Titles.Clear();
                    GrafTrayectoria.Titles.Add("Error Cometido");

                    // The range shown is that of the kept sessions, which can be narrower than the
                    // one selected in the combos.
                    String se = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + Datos.First().Terapia + " hasta " + Datos.Last().Terapia;

                    GrafTrayectoria.Titles.Add(se);
                    // Without this flag only the on-screen chart is updated and nothing is written
                    // to `Informe` or to disk.
                    if (GenerarGrafico)
                    {
                        float MediaErrorX = 0, MediaErrorY = 0, SumaErrorTotalX = 0, SumaErrorTotalY = 0;
                        String Aux = "Error_Paciente_";
                        // The PNG is written as `Ruta` + "Error_Paciente_" + patient id, so `Ruta`
                        // needs its trailing separator.
                        GrafTrayectoria.SaveImage(Ruta + Aux + cbPaciente.SelectedValue + ".Png", System.Drawing.Imaging.ImageFormat.Png);

                       iTextSharp.text.Chunk chunk6 = new iTextSharp.text.Chunk("Se va a visualizar la diferencia que hay en un punto entre x e y realizados por el paciente con respecto a los puntos deseados x e y, con el objetivo de poder observar qué movimiento realiza mejor."+ 
                       " Para ello se hace la media del punto que ha movido el paciente menos el punto deseado, entre el punto deseado tanto en x como en y.\n El índice es el error relativo en “x” y en “y”, y se medirá en %."
                           , iTextSharp.text.FontFactory.GetFont("ARIAL", 11));
                        iTextSharp.text.Paragraph Texto6 = new iTextSharp.text.Paragraph(chunk6);
                        Texto6.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
                        Informe.Add(Texto6);

                        iTextSharp.text.pdf.PdfPTable tablaMedidasX = new iTextSharp.text.pdf.PdfPTable(4);
                        iTextSharp.text.pdf.PdfPTable tablaMedidasY = new iTextSharp.text.pdf.PdfPTable(4);

                        // The totals for both means are summed here, before any sort changes the
                        // list.
                        foreach (Series serie in Datos)
                        {
                            SumaErrorTotalX += serie.ErrorX;
                            SumaErrorTotalY += serie.ErrorY;
                        }

                        // Each table has four columns, so cells fill rows in groups of four: a
                        // header row, then the first, last, maximum and minimum rows.
                        tablaMedidasX.AddCell("Valor");
                        tablaMedidasX.AddCell("Error en X");
                        tablaMedidasX.AddCell("Número de terapía");
                        tablaMedidasX.AddCell("Fecha");

                        tablaMedidasX.AddCell("Primero");
                        tablaMedidasX.AddCell(Datos.First().ErrorX.ToString());
                        tablaMedidasX.AddCell(Datos.First().Terapia.ToString());
                        tablaMedidasX.AddCell(Datos.First().Fecha.ToString());

                        tablaMedidasX.AddCell("Último");
                        tablaMedidasX.AddCell(Datos.Last().ErrorX.ToString());
                        tablaMedidasX.AddCell(Datos.Last().Terapia.ToString());
                        tablaMedidasX.AddCell(Datos.Last().Fecha.ToString());

                        // After this ascending sort the last entry has the largest X error and the
                        // first the smallest. The "Máximo" and "Mínimo" rows read their session
                        // and date from those positions; with ties, `List.Sort` does not fix which
                        // one is chosen.
                        Datos.Sort(delegate (Series x, Series y){return x.ErrorX.CompareTo(y.ErrorX);});

                        tablaMedidasX.AddCell("Máximo");
                        tablaMedidasX.AddCell(Datos.Max(x => x.ErrorX).ToString());
                        tablaMedidasX.AddCell(Datos.Last().Terapia.ToString());
                        tablaMedidasX.AddCell(Datos.Last().Fecha.ToString());

                        tablaMedidasX.AddCell("Mínimo");
                        tablaMedidasX.AddCell(Datos.Min(x => x.ErrorX).ToString());
                        tablaMedidasX.AddCell(Datos.First().Terapia.ToString());
                        tablaMedidasX.AddCell(Datos.First().Fecha.ToString());

                        Informe.Add(new iTextSharp.text.Paragraph(" "));
                        Informe.Add(tablaMedidasX);
                        // Plain mean over kept sessions. Errors of 10 and 20 give 15.
                        MediaErrorX = SumaErrorTotalX/Datos.Count();
                        iTextSharp.text.Chunk chunk = new iTextSharp.text.Chunk(" Media de Error en X: " + MediaErrorX, iTextSharp.text.FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, iTextSharp.text.BaseColor.Blue));
                        iTextSharp.text.Paragraph Texto = new iTextSharp.text.Paragraph(chunk);
                        Texto.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
                        Informe.Add(Texto);

                        // Back in session order, so the Y table's first and last rows show the
                        // first and last session.
                        Datos = Datos.OrderBy(u => u.Terapia).ToList();
                        tablaMedidasY.AddCell("Valor");
                        tablaMedidasY.AddCell("Error en Y");
                        tablaMedidasY.AddCell("Número de terapía");
                        tablaMedidasY.AddCell("Fecha");

                        tablaMedidasY.AddCell("Primero");
                        tablaMedidasY.AddCell(Datos.First().ErrorY.ToString());
                        tablaMedidasY.AddCell(Datos.First().Terapia.ToString());
                        tablaMedidasY.AddCell(Datos.First().Fecha.ToString());

                        tablaMedidasY.AddCell("Último");
                        tablaMedidasY.AddCell(Datos.Last().ErrorY.ToString());
                        tablaMedidasY.AddCell(Datos.Last().Terapia.ToString());
                        tablaMedidasY.AddCell(Datos.Last().Fecha.ToString());

                        // Same pattern for Y: the ascending sort by ErrorY puts the maximum last
                        // and the minimum first.
                        Datos.Sort(delegate (Series x, Series y) { return x.ErrorY.CompareTo(y.ErrorY); });

                        tablaMedidasY.AddCell("Máximo");
                        tablaMedidasY.AddCell(Datos.Max(x => x.ErrorY).ToString());
                        tablaMedidasY.AddCell(Datos.Last().Terapia.ToString());
                        tablaMedidasY.AddCell(Datos.Last().Fecha.ToString());

                        tablaMedidasY.AddCell("Mínimo");
                        tablaMedidasY.AddCell(Datos.Min(x => x.ErrorY).ToString());
                        tablaMedidasY.AddCell(Datos.First().Terapia.ToString());
                        tablaMedidasY.AddCell(Datos.First().Fecha.ToString());

                        Informe.Add(new iTextSharp.text.Paragraph(" "));
                        Informe.Add(tablaMedidasY);
                        // Sorting does not change the count, so this divides by the number of kept
                        // sessions.
                        MediaErrorY = SumaErrorTotalY / Datos.Count();
                        chunk = new iTextSharp.text.Chunk(" Media de Error en Y: " + MediaErrorY, iTextSharp.text.FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, iTextSharp.text.BaseColor.Blue));
                        Texto = new iTextSharp.text.Paragraph(chunk);
                        Texto.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
                        Informe.Add(Texto);

                        // Reads back the PNG saved above so the same chart appears in the report.
                        iTextSharp.text.Image Imagen = iTextSharp.text.Image.GetInstance(Ruta + Aux + cbPaciente.SelectedValue + ".Png");
                        Imagen.Alignment = iTextSharp.text.Image.ALIGN_CENTER;
                        // Scales the image to a width of 500 points. A 1000-pixel-wide image is
                        // scaled to 50 percent.
                        Imagen.ScalePercent(500f / Imagen.Width * 100);
                        Informe.Add(Imagen);
                        // The PNG is removed once it has been added to `Informe`, so no image file
                        // is left in `Ruta`.
                        System.IO.File.Delete(Ruta + Aux + cbPaciente.SelectedValue + ".Png");
                    }
                }
                else
                {
                    // Reached when rows exist but no session passed the sample-count and error
                    // limits. The chart keeps its previous content.
                    System.Windows.Forms.MessageBox.Show("No hay suficientes datos para gráficar el porcentaje de error");
                }
            }
            catch (Exception ex)
            {
                // Catches everything, including the empty query and parse failures, and shows
                // message, source, stack trace and method. The chart may already have been cleared
                // when the exception occurs.
                System.Windows.Forms.MessageBox.Show("Error debido a: " + ex.Message + "\r\nError debido a: " + ex.Source + "\r\nError debido a: " + ex.StackTrace + "\r\nError debido a: " + ex.TargetSite);
            }
        }
    }
}
