/*
 * Plots the mean movement speed for each therapy session of the patient chosen in a combo box and
 * can append the results to a PDF report. One joined query returns that patient's samples for one
 * therapy type within an inclusive range of therapy ids. The loop groups consecutive rows by
 * therapy, skips the first rows of each group and keeps only sessions with enough samples. The
 * kept session means then feed the chart, and optionally a saved chart image, a summary table and
 * an overall average added to the iTextSharp document.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Evolucion;

namespace Evolucion
{

  
    public static partial class Metodos
    {
        /// <summary>
        /// Reads the patient, the range bounds and the therapy type before querying, so each combo
        /// box must have a selection; a null SelectedValue throws, and the catch below reports it.
        /// Informe must already be open for writing when GenerarGrafico is true, and Ruta is used
        /// as a raw prefix for the temporary image path.
        /// </summary>
        public static void graficaMediaVelocidad(bool GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, string Ruta)
        {
            try { 
            string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
            string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
            int tipoTerapia = ValorTipoTerapia;
            string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
            // The query is deferred and runs against the database both at First() and again in the
            // foreach. The results are ordered by sample, and the range bounds are inclusive on
            // both ends.
            var XMuestraMediaMedidas = (
            from Terapia in bd.TerapiaBM
            join m in bd.Muestra on Terapia.IdTerapia equals m.IdTerapia
            orderby m.IdMuestra, Terapia.IdTerapia
            where Terapia.IdPaciente == int.Parse(idPacienteSeleccionado) && Terapia.IdTerapia >= int.Parse(rangoInferior) && Terapia.IdTerapia <= int.Parse(rangoSuperior) &&
            Terapia.TipoTerapia == tipoTerapia
            select new
            {
                IdTerapia = Terapia.IdTerapia,
                IdMuestra = m.IdMuestra,
                VelocidadX = m.VelocidadX,
                VelocidadY = m.VelocidadY,
                IdPaciente = Terapia.IdPaciente,
                Fecha = Terapia.Fecha,
            });
            // Seeds the current session with the first row's therapy. With no matching rows,
            // First() throws InvalidOperationException and the catch shows it, so the "not enough
            // data" branch is never reached in that case.
            int id = XMuestraMediaMedidas.First().IdTerapia;
            string fecha = "";
            var VelocidadX = 0f;
            var VelocidadY = 0f;
            // contador counts the samples summed for the current session; media is a running sum
            // of magnitudes until it is divided at the session's end; cont is a warm-up counter
            // that decides which rows are skipped.
            int contador = 0;
            float media = 0;
            float velocidad = 0;
            int cont = 0;
            List<Series> Lista = new List<Series>();
            // The null row after the last one closes the last session, as a row of another
            // session closes each one before it.
            foreach (var dato in XMuestraMediaMedidas.AsEnumerable().Append(null))
            {
                // Rows are ignored until cont reaches 5. For the first session this skips 5 rows.
                // After each session change cont is reset to 1 and then incremented, so the row
                // that ended the session and the next 3 rows are skipped.
                if (cont > 4)
                {
                    // Rows belong to one session only while they come in an unbroken run with the
                    // same IdTerapia. The null sentinel never matches, so it always takes the
                    // closing branch.
                    if (id == dato?.IdTerapia)
                    {
                        fecha = dato.Fecha.ToString();
                        VelocidadX = float.Parse(dato.VelocidadX.ToString());
                        VelocidadY = float.Parse(dato.VelocidadY.ToString());
                        // Each velocity component is divided by 1000 before taking the Euclidean
                        // magnitude, which is added to the running sum. For example, VelocidadX
                        // 3000 and VelocidadY 4000 give sqrt(3² + 4²) = 5.
                        media = (float)(media + Math.Sqrt((Math.Pow(VelocidadY / 1000,2)) + (Math.Pow(VelocidadX/1000,2))));
                        contador++;
                    }
                    else
                    {
                        // Sessions with 2500 or fewer counted samples are discarded. For example,
                        // a session of 3000 samples whose magnitudes sum to 150 yields a mean of
                        // 0.05, while one of 2500 samples yields nothing.
                        if (contador > 2500)
                        {
                            velocidad = 0;
                            velocidad = media / contador;
                            media = 0;
                            Lista.Add(new Series
                            {
                                Fecha = fecha,
                                Media = velocidad,
                                Terapia = id
                            });
                            // On the null sentinel, the ?? keeps the old id so that id never
                            // becomes null.
                            id = dato?.IdTerapia ?? id;
                            contador = 0;
                            cont = 1;
                        }
                        else
                        {
                            media = 0;
                            id = dato?.IdTerapia ?? id;
                            contador = 0;
                            cont = 1;
                        }
                    }
                }
                cont++;
            }
            // Restores therapy order for the chart and the First/Last rows of the table, because
            // the sessions were collected in sample order.
            Lista = Lista.OrderBy(u => u.Terapia).ToList();
            if (Lista.Any())
            {
                //Borrar gráfico
                GrafTrayectoria.ChartAreas.Clear();
                GrafTrayectoria.ChartAreas.Add("Velocidad");
                GrafTrayectoria.Series.Clear();
                GrafTrayectoria.DataSource = null;
                // The chart is bound to the session list by property name through XValueMember and
                // YValueMembers, so renaming those properties on Series would break the plot.
                GrafTrayectoria.DataSource = Lista;
                GrafTrayectoria.Series.Add("media de la velocidad del paciente");
                GrafTrayectoria.Series["media de la velocidad del paciente"].XValueMember = "Terapia";
                GrafTrayectoria.Series["media de la velocidad del paciente"].YValueMembers = "media";
                GrafTrayectoria.Series["media de la velocidad del paciente"].ChartType = SeriesChartType.Line;
                GrafTrayectoria.Series["media de la velocidad del paciente"].BorderWidth = 3;
                GrafTrayectoria.ChartAreas["Velocidad"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                GrafTrayectoria.ChartAreas["Velocidad"].AxisX.LineColor = System.Drawing.Color.Black;
                GrafTrayectoria.ChartAreas["Velocidad"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                GrafTrayectoria.ChartAreas["Velocidad"].AxisY.LineColor = System.Drawing.Color.Black;
                GrafTrayectoria.ChartAreas["Velocidad"].CursorX.LineWidth = 9;
                GrafTrayectoria.ChartAreas["Velocidad"].CursorY.LineWidth = 9;
                GrafTrayectoria.ChartAreas["Velocidad"].Visible = true;
                GrafTrayectoria.ChartAreas["Velocidad"].AxisX.Title = "Terapias";
                GrafTrayectoria.ChartAreas["Velocidad"].AxisY.Title = "Velocidad(m/s)";
                GrafTrayectoria.ChartAreas["Velocidad"].AxisX.TitleForeColor = System.Drawing.Color.Fuchsia;
                GrafTrayectoria.ChartAreas["Velocidad"].AxisY.TitleForeColor = System.Drawing.Color.Fuchsia;

                
                GrafTrayectoria.Titles.Clear();
                GrafTrayectoria.Titles.Add("Facilidad de movimiento");
                // The range in the title shows the first and last kept therapy, which can be
                // narrower than the range the user selected.
                string str = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + Lista.First().Terapia + " hasta "+Lista.Last().Terapia;
                GrafTrayectoria.Titles.Add(str);
                if (GenerarGrafico)
                {
                    float MediaTotalMedidas = 0;
                    float media2 = 0f;
                    string nombreGrafico = "Velocidad_Paciente_";
                    // Saves the chart as an image so it can be embedded in the PDF. The file name
                    // depends only on the patient, so a file with the same name in Ruta is
                    // overwritten and later deleted.
                    GrafTrayectoria.SaveImage(Ruta + nombreGrafico + cbPaciente.SelectedValue + ".Png", ImageFormat.Png);
                    Chunk chungo1 = new Chunk("Según varios estudios, la facilidad de movimiento se puede relacionar con a velocidad, de forma que cuanto más rápido tengas las capacidad de moverte, menos esfuerzo te costará realizar la tarea, y por lo tanto tendrás una mayor facilidad de movimiento.\n" +
                            "El índice será la velocidad media medida en m/s.", FontFactory.GetFont("ARIAL", 11));
                    Paragraph parrafo1 = new Paragraph(chungo1);
                    parrafo1.Alignment = Element.ALIGN_CENTER;
                    Informe.Add(parrafo1);


                    // Four columns fill row by row: a header, then the first and last sessions by
                    // therapy number, then the maximum and minimum.
                    PdfPTable pdfPTable = new PdfPTable(4);
                    foreach (var dato in Lista)
                    {
                        MediaTotalMedidas += dato.Media;
                    }
                    pdfPTable.AddCell("Valor");
                    pdfPTable.AddCell("Velocidad");
                    pdfPTable.AddCell("Número de terapía");
                    pdfPTable.AddCell("Fecha");
                    pdfPTable.AddCell("Primero");
                    pdfPTable.AddCell(Lista.First().Media.ToString());
                    pdfPTable.AddCell(Lista.First().Terapia.ToString());
                    pdfPTable.AddCell(Lista.First().Fecha.ToString());
                    pdfPTable.AddCell("Último");
                    pdfPTable.AddCell(Lista.Last().Media.ToString());
                    pdfPTable.AddCell(Lista.Last().Terapia.ToString());
                    pdfPTable.AddCell(Lista.Last().Fecha.ToString());
                    // After sorting by mean, Last and First give the therapy and date of the
                    // highest and lowest session. The First and Last rows above must be added
                    // before this sort, because it changes what First and Last return.
                    Lista.Sort((x, y) => x.Media.CompareTo(y.Media));
                    pdfPTable.AddCell("Máximo");
                    pdfPTable.AddCell((Lista.Max(x => x.Media)).ToString());
                    pdfPTable.AddCell(Lista.Last().Terapia.ToString());
                    pdfPTable.AddCell(Lista.Last().Fecha.ToString());
                    pdfPTable.AddCell("Mínimo");
                    pdfPTable.AddCell((Lista.Min(x => x.Media)).ToString());
                    pdfPTable.AddCell(Lista.First().Terapia.ToString());
                    pdfPTable.AddCell(Lista.First().Fecha.ToString());
                    Informe.Add(new Paragraph(" "));
                    Informe.Add(pdfPTable);
                    // Plain average of the per-session means, so every session counts the same
                    // whatever its sample count. The list is non-empty here, so there is no
                    // division by zero.
                    media2 = MediaTotalMedidas / (Lista.Count());
                    Chunk chungo = new Chunk("Velocidad media: " + media2, FontFactory.GetFont("ARIAL", 12, Font.UNDERLINE, iTextSharp.text.BaseColor.Blue));
                    Paragraph parrafo = new Paragraph(chungo);
                    parrafo.Alignment = Element.ALIGN_CENTER;
                    Informe.Add(parrafo);
                    Image image = Image.GetInstance(Ruta + nombreGrafico + cbPaciente.SelectedValue + ".Png");
                    image.Alignment = Element.ALIGN_CENTER;
                    // Scales the image to about 500 points wide. Width is a float, so the division
                    // is not truncated; for example, a 1000-point-wide chart is scaled to 50
                    // percent.
                    image.ScalePercent((500 / image.Width) * 100);
                    Informe.Add(image);
                    // Removes the temporary PNG after the image has been added to the report.
                    File.Delete(Ruta + nombreGrafico + cbPaciente.SelectedValue + ".Png");
                }
            }
            else
            {
                MessageBox.Show("No hay suficientes datos para gráficar la facilidad de movimiento");
            }
            }
            catch (Exception exx)
            {
                // Any failure in the method, including an empty query or a missing selection, ends
                // here and is shown to the user instead of being rethrown.
                MessageBox.Show("Error debido a: " + exx.Message + "\r\nError debido a: " + exx.Source + "\r\nError debido a: " + exx.StackTrace + "\r\nError debido a: " + exx.TargetSite);
            }
        }
    }
}
