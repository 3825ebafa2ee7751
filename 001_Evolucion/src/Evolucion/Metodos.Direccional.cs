/*
 * Computes, for each therapy of one patient, the directional symmetry between recorded positions
 * and desired points, charts it, and can also write it to a PDF report. graficaDireccional reads
 * the patient and therapy range from the combo boxes and loads the joined therapy and sample rows.
 * It walks those rows grouped by therapy to build one pair of X/Y percentages per qualifying
 * therapy, then binds that list to the chart. When GenerarGrafico is set, the chart is saved as a
 * PNG under Ruta, summarised in two tables with means, embedded in Informe, and the file is then
 * deleted. Any exception ends the method with a message box instead of propagating.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

#endregion

namespace Evolucion
{
    public static partial class Metodos
    {
        /// <summary>
        /// Informe is only written to when GenerarGrafico is true. Ruta is joined to the file name
        /// by plain concatenation, so a folder path needs its own trailing separator.
        /// ValorTipoTerapia both filters the rows and chooses how desired points are mapped, with
        /// type 2 mirroring them.
        /// </summary>
        public static void graficaDireccional(Boolean GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, string Ruta)
        {
            // Every failure below lands in the catch at the end, including an empty result, a
            // combo box with no selection, or a null desired point read through .Value.
            try
            {

                // The three selections are kept as strings and parsed with int.Parse inside the
                // query, so a non-numeric value throws.
                string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
                string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
                int tipoTerapia = ValorTipoTerapia;

                // Calcular la simetría direccional
                var consultaDireccional = (from Terapia in bd.TerapiaBM
                                           join m in bd.Muestra
                                           on Terapia.IdTerapia equals m.IdTerapia
                                           where ((Terapia.IdPaciente == int.Parse(idPacienteSeleccionado)) &&
                                           (Terapia.IdTerapia >= int.Parse(rangoInferior) && Terapia.IdTerapia <= int.Parse(rangoSuperior))
                                           && (Terapia.TipoTerapia == tipoTerapia))
                                           orderby m.IdMuestra, Terapia.IdTerapia
                                           //Si se necesita algun dato mas poner en el select el campo que haga falta
                                           select new { Terapia.IdTerapia, m.IdMuestra, m.PosicionX, m.PosicionY, m.PuntoDeseadoX, m.PuntoDeseadoY, Terapia.IdPaciente, Terapia.Fecha }
                                        ).Distinct().OrderBy(o => o.IdMuestra).ToList().OrderBy(o => o.IdTerapia).ToList();

                // The query's last two OrderBy calls are stable, so rows end up grouped by therapy
                // and ascending by sample within each therapy; the loop below depends on each
                // therapy's rows being contiguous. Distinct drops rows whose selected fields are
                // all equal. listSeriesDireccional collects one entry per therapy that qualifies.
                List<Series> listSeriesDireccional = new List<Series>();

                // Per-therapy buffers of real positions and mapped desired positions; index i in
                // each list belongs to the same sample, and all four are cleared whenever a
                // therapy closes.
                List<float> coordenadaReal2X = new List<float>();
                List<float> coordenadaReal2Y = new List<float>();

                List<float> coordenadaDireccionalX = new List<float>();
                List<float> coordenadaDireccionalY = new List<float>();

                // First throws when no rows match, which reaches the catch before the chart is
                // touched.
                int idTerapia = consultaDireccional.First().IdTerapia;

                string fecha = "";

                float posicionRealX = 0;
                float posicionRealY = 0;

                // Minima and maxima are taken across all therapies in the range, not per therapy,
                // so every therapy gets the same offset. multRealX and multRealY stay at 1 and
                // only scale the mapping below.
                float minimoRealX = (float)consultaDireccional.Min(x => x.PosicionX);
                float multRealX = 1f;

                float minimoDeseadoX = consultaDireccional.Min(x => (float)x.PuntoDeseadoX.Value);
                float maximoDeseadoX = consultaDireccional.Max(x => (float)x.PuntoDeseadoX.Value);

                float minimoRealY = (float)consultaDireccional.Min(x => x.PosicionY);
                float multRealY = 1f;

                float minimoDeseadoY = consultaDireccional.Min(x => (float)x.PuntoDeseadoY.Value);
                float maximoDeseadoY = consultaDireccional.Max(x => (float)x.PuntoDeseadoY.Value);

                float puntoDireccionalX = 0f;
                float puntoDireccionalY = 0f;

                float valorCalculadoDireccionalX = 0f;
                float valorCalculadoDireccionalY = 0f;

                // contadorFor counts samples buffered for the current therapy; the two symmetry
                // counters count agreeing consecutive pairs within it.
                int contadorFor = 0;
                double calculoDireccionalX;
                double calculoDireccionalY;

                int contadorSimetriaDireccionalX = 0;
                int contadorSimetriaDireccionalY = 0;

                // contador2 gates which rows are read, since a row is used only once it exceeds 4.
                // It starts at 0, so the first five rows of the first therapy are skipped. After a
                // close it is set to 1 and then incremented, so the closing row and the next three
                // rows, the first four of the new therapy, are skipped too.
                int contador2 = 0;

                // The null row after the last one closes the last therapy, as a row of another
                // therapy closes each one before it.
                foreach (var consulta in consultaDireccional.Append(null))
                {
                    if (contador2 > 4)
                    {
                        // The null sentinel never matches, because an int compared with a null
                        // int? is false, so it falls into the closing branch. If the sentinel
                        // arrives while contador2 is still 4 or less, the last therapy is never
                        // closed and gets no entry.
                        if (idTerapia == consulta?.IdTerapia)
                        {
                            // Overwritten on each used sample, so the entry keeps the date of the
                            // therapy's last used row.
                            fecha = consulta.Fecha.ToString();

                            // ToString and float.Parse both follow the current culture, so the
                            // round trip reads back the same number.
                            posicionRealX = float.Parse(consulta.PosicionX.ToString());
                            posicionRealY = float.Parse(consulta.PosicionY.ToString());

                            // Type 2 mirrors the desired curve, so its maximum lands on the real
                            // minimum and it rises as the desired value falls. Other types shift
                            // it so its minimum lands on the real minimum. Example with
                            // minimoRealX 10, minimoDeseadoX 2, maximoDeseadoX 8 and PuntoDeseadoX
                            // 6: type 2 gives 10 - (6 - 8) = 12, and any other type gives 10 + (6
                            // - 2) = 14.
                            if (tipoTerapia == 2)
                            {
                                valorCalculadoDireccionalX = minimoRealX - multRealX * (float.Parse(consulta.PuntoDeseadoX.ToString()) - maximoDeseadoX);
                                valorCalculadoDireccionalY = minimoRealY - multRealY * (float.Parse(consulta.PuntoDeseadoY.ToString()) - maximoDeseadoY);
                            }
                            else
                            {
                                valorCalculadoDireccionalX = minimoRealX + multRealX * (float.Parse(consulta.PuntoDeseadoX.ToString()) - minimoDeseadoX);
                                valorCalculadoDireccionalY = minimoRealY + multRealY * (float.Parse(consulta.PuntoDeseadoY.ToString()) - minimoDeseadoY);
                            }

                            puntoDireccionalX = valorCalculadoDireccionalX;
                            puntoDireccionalY = valorCalculadoDireccionalY;

                            // Real and mapped values are appended together, so all four lists stay
                            // the same length as contadorFor.
                            coordenadaReal2X.Add(posicionRealX);
                            coordenadaReal2Y.Add(posicionRealY);

                            coordenadaDireccionalY.Add(valorCalculadoDireccionalY);
                            coordenadaDireccionalX.Add(puntoDireccionalX);
                            contadorFor++;
                        }
                        else
                        {
                            // Only therapies with more than 2500 used samples produce an entry;
                            // shorter ones are discarded with their buffers and leave no point on
                            // the chart.
                            if (contadorFor > 2500)
                            {

                                // Each of the contadorFor - 1 consecutive pairs is compared. The
                                // product of the real step and the mapped step is non-negative
                                // when both move the same way or either stays still, and that
                                // counts as symmetric. Example: a real step of +0.5 with a mapped
                                // step of +2 gives +1, which is counted; +0.5 with -2 gives -1,
                                // which is not.
                                for (int i = 0; i < (contadorFor - 1); i++)
                                {
                                    calculoDireccionalX = (coordenadaReal2X[i + 1] - coordenadaReal2X[i]) * (coordenadaDireccionalX[i + 1] - coordenadaDireccionalX[i]);
                                    calculoDireccionalY = (coordenadaReal2Y[i + 1] - coordenadaReal2Y[i]) * (coordenadaDireccionalY[i + 1] - coordenadaDireccionalY[i]);

                                    if (calculoDireccionalX >= 0)
                                    {
                                        contadorSimetriaDireccionalX++;
                                    }
                                    if (calculoDireccionalY >= 0)
                                    {
                                        contadorSimetriaDireccionalY++;
                                    }

                                }

                                // Integer arithmetic truncates the percentage of the contadorFor - 1
                                // pairs. Example: 1800 agreeing pairs out of 2600 samples gives
                                // 180000 / 2599 = 69.
                                listSeriesDireccional.Add(new Series { MediaY = contadorSimetriaDireccionalY * 100 / (contadorFor - 1), MediaX = contadorSimetriaDireccionalX * 100 / (contadorFor - 1), Fecha = fecha, Terapia = idTerapia });

                                // Reset before the next therapy so counts and buffers never carry
                                // over.
                                contadorSimetriaDireccionalX = 0;
                                contadorSimetriaDireccionalY = 0;

                                contadorFor = 0;

                                coordenadaReal2Y.Clear();
                                coordenadaReal2X.Clear();
                                coordenadaDireccionalX.Clear();
                                coordenadaDireccionalY.Clear();
                                // On the null sentinel consulta is null, so the id keeps its old
                                // value, and the loop ends right after.
                                idTerapia = consulta?.IdTerapia ?? idTerapia;

                                contador2 = 1;
                            }
                            else
                            {
                                // Same reset as the branch above, but no entry is added for the
                                // therapy that closed.
                                contadorSimetriaDireccionalX = 0;
                                contadorSimetriaDireccionalY = 0;

                                contadorFor = 0;

                                coordenadaReal2Y.Clear();
                                coordenadaReal2X.Clear();
                                coordenadaDireccionalX.Clear();
                                coordenadaDireccionalY.Clear();
                                idTerapia = consulta?.IdTerapia ?? idTerapia;

                                contador2 = 1;
                            }


                        }
                    }
                    contador2++;


                }

                // Entries were appended in therapy order; sorting again fixes the order that the
                // chart, the title range and the Primero and Último rows rely on.
                listSeriesDireccional = listSeriesDireccional.OrderBy(o => o.Terapia).ToList();
                //Grafica de la simetría direccional
                if (listSeriesDireccional.Any())
                {
                    // Areas, series and titles are cleared first, so a previous call's chart is
                    // fully replaced. Both series bind by name to the Terapia, MediaX and MediaY
                    // members of the list entries.
                    GrafTrayectoria.ChartAreas.Clear();
                    GrafTrayectoria.ChartAreas.Add("Simetría Direccional");
                    GrafTrayectoria.Series.Clear();
                    GrafTrayectoria.DataSource = null;
                    GrafTrayectoria.DataSource = listSeriesDireccional;
                    GrafTrayectoria.Series.Add("Simetría direccional x");
                    GrafTrayectoria.Series["Simetría direccional x"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Simetría direccional x"].YValueMembers = "MediaX";
                    GrafTrayectoria.Series["Simetría direccional x"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Simetría direccional x"].BorderWidth = 3;

                    GrafTrayectoria.Series.Add("Simetría direccional y");
                    GrafTrayectoria.Series["Simetría direccional y"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Simetría direccional y"].YValueMembers = "MediaY";
                    GrafTrayectoria.Series["Simetría direccional y"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Simetría direccional y"].BorderWidth = 3;

                    // The indexer finds the area by name, so it must match the name added above or
                    // the lookup throws.
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisX.LineColor = Color.Black;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisY.LineColor = Color.Black;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].CursorX.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].CursorY.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].Visible = true;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisX.Title = "Terapias";
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisY.Title = "Porcentaje de simetría(%)";
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisX.TitleForeColor = Color.Fuchsia;
                    GrafTrayectoria.ChartAreas["Simetría Direccional"].AxisY.TitleForeColor = Color.Fuchsia;



                    // Two titles: a fixed heading, then a line with the patient, therapy type and
                    // range.
                    GrafTrayectoria.Titles.Clear();

                    GrafTrayectoria.Titles.Add("Simetría direccional en x y en y");

                    // The range in the title runs from the first to the last charted therapy.
                    string Titulo = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " " + "Rango = Desde " + listSeriesDireccional.First().Terapia + " " + "hasta " + listSeriesDireccional.Last().Terapia;

                    GrafTrayectoria.Titles.Add(Titulo);
                    //Generar pdf de los gráficos
                    if (GenerarGrafico)
                    {
                        // Running sums and means of the per-therapy percentages shown in the PDF.
                        float contador2x = 0;
                        float contador2y = 0;
                        float mediay = 0;
                        float mediax = 0;

                        // The PNG path joins Ruta, this prefix and the selected patient id; the
                        // same path is saved, read back into the PDF and deleted below.
                        String nombre = "Simetría_Direccional_Paciente_";
                        //Guarda el grafico en una carpeta
                        GrafTrayectoria.SaveImage(Ruta + nombre + cbPaciente.SelectedValue + ".Png", ImageFormat.Png);

                        //Texto explicativo del pdf
                        Chunk p1 = new Chunk("En el análisis estadístico de una serie temporal y en el procesamiento de la señal, la simetría direccional es una medida estadística de rendimiento de un modelo para predecir el cambio, positivo o negativo, de una serie temporal de un período de tiempo al siguiente. \nEl índice de la simetría direccionales es el porcentaje de simetría direccional(%).", FontFactory.GetFont("ARIAL", 11));
                        Paragraph parrafop1 = new Paragraph(p1);
                        parrafop1.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(parrafop1);

                        //primera tabla del pdf donde tiene los datos de la posición x de las cordenadas
                        PdfPTable Tabla2x = new PdfPTable(4);
                        // segunda tabla del pdf donde tiene los datos de la posición y de las cordenadas
                        PdfPTable Tabla2y = new PdfPTable(4);
                        //Recorre los datos de las listSeriesDireccional
                        foreach (Series datos in listSeriesDireccional)
                        {
                            // Sums are taken before any sort, and their order has no effect on
                            // them.
                            contador2x += datos.MediaX;
                            contador2y += datos.MediaY;
                        }
                        //primera tabla del pdf donde tiene los datos de la posición x de las cordenadas
                        Tabla2x.AddCell("Valor");
                        Tabla2x.AddCell("Simetría direccional X");
                        Tabla2x.AddCell("Terapia");
                        Tabla2x.AddCell("Fecha");

                        // Primero and Último come from therapy order, since the list is still
                        // sorted by Terapia at this point.
                        Tabla2x.AddCell("Primero");
                        Tabla2x.AddCell(listSeriesDireccional.First().MediaX.ToString());
                        Tabla2x.AddCell(listSeriesDireccional.First().Terapia.ToString());
                        Tabla2x.AddCell(listSeriesDireccional.First().Fecha.ToString());

                        Tabla2x.AddCell("Último");
                        Tabla2x.AddCell(listSeriesDireccional.Last().MediaX.ToString());
                        Tabla2x.AddCell(listSeriesDireccional.Last().Terapia.ToString());
                        Tabla2x.AddCell(listSeriesDireccional.Last().Fecha.ToString());

                        // Sorting by MediaX ascending puts the maximum last and the minimum first,
                        // so the Máximo and Mínimo rows take their therapy and date from Last and
                        // First. List.Sort is unstable, so with tied values any of the tied
                        // therapies may be reported.
                        listSeriesDireccional.Sort((x, y) => x.MediaX.CompareTo(y.MediaX));
                        Tabla2x.AddCell("Máximo");
                        Tabla2x.AddCell(listSeriesDireccional.Max(x => x.MediaX).ToString());
                        Tabla2x.AddCell(listSeriesDireccional.Last().Terapia.ToString());
                        Tabla2x.AddCell(listSeriesDireccional.Last().Fecha.ToString());

                        Tabla2x.AddCell("Mínimo");
                        Tabla2x.AddCell(listSeriesDireccional.Min(x => x.MediaX).ToString());
                        Tabla2x.AddCell(listSeriesDireccional.First().Terapia.ToString());
                        Tabla2x.AddCell(listSeriesDireccional.First().Fecha.ToString());


                        // An empty paragraph adds spacing before the table.
                        Informe.Add(new Paragraph(" "));
                        Informe.Add(Tabla2x);

                        // Float division of the summed percentages by the number of therapies; for
                        // example, 69 and 74 give 71.5.
                        mediax = contador2x / listSeriesDireccional.Count();
                        Chunk p1C = new Chunk(" Media de la simetría direccional X: " + mediax, FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
                        Paragraph parrafop1C = new Paragraph(p1C);
                        parrafop1C.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(parrafop1C);

                        //segunda tabla del pdf donde tiene los datos de la posición y de las cordenadas
                        listSeriesDireccional = listSeriesDireccional.OrderBy(o => o.Terapia).ToList();
                        // The list was re-sorted by Terapia just before this, so the Y table's
                        // Primero and Último follow therapy order again rather than the MediaX
                        // order left by the X table.
                        Tabla2y.AddCell("Valor");
                        Tabla2y.AddCell("Simetría direccional Y");
                        Tabla2y.AddCell("Terapia");
                        Tabla2y.AddCell("Fecha");

                        Tabla2y.AddCell("Primero");
                        Tabla2y.AddCell(listSeriesDireccional.First().MediaY.ToString());
                        Tabla2y.AddCell(listSeriesDireccional.First().Terapia.ToString());
                        Tabla2y.AddCell(listSeriesDireccional.First().Fecha.ToString());

                        Tabla2y.AddCell("Último");
                        Tabla2y.AddCell(listSeriesDireccional.Last().MediaY.ToString());
                        Tabla2y.AddCell(listSeriesDireccional.Last().Terapia.ToString());
                        Tabla2y.AddCell(listSeriesDireccional.Last().Fecha.ToString());

                        // Same pattern as the X table, now sorted by MediaY, so Last is the
                        // maximum row and First the minimum.
                        listSeriesDireccional.Sort((x, y) => x.MediaY.CompareTo(y.MediaY));
                        Tabla2y.AddCell("Máximo");
                        Tabla2y.AddCell(listSeriesDireccional.Max(x => x.MediaY).ToString());
                        Tabla2y.AddCell(listSeriesDireccional.Last().Terapia.ToString());
                        Tabla2y.AddCell(listSeriesDireccional.Last().Fecha.ToString());

                        Tabla2y.AddCell("Mínimo");
                        Tabla2y.AddCell(listSeriesDireccional.Min(x => x.MediaY).ToString());
                        Tabla2y.AddCell(listSeriesDireccional.First().Terapia.ToString());
                        Tabla2y.AddCell(listSeriesDireccional.First().Fecha.ToString());


                        Informe.Add(new Paragraph(" "));
                        Informe.Add(Tabla2y);


                        // The sorts leave Count unchanged, so this divides by the same number of
                        // therapies as the X mean.
                        mediay = contador2y /listSeriesDireccional.Count();
                        Chunk p1D = new Chunk(" Media de la simetría direccional Y: " + mediay, FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
                        Paragraph parrafop1D = new Paragraph(p1D);
                        parrafop1D.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(parrafop1D);


                        // Reads back the PNG saved earlier under the same path.
                        iTextSharp.text.Image gifc = iTextSharp.text.Image.GetInstance(Ruta + nombre + cbPaciente.SelectedValue + ".Png"); //Directorio del grafico y nombre
                        gifc.Alignment = iTextSharp.text.Image.ALIGN_MIDDLE;
                        // Scales the image so its width becomes 500 units whatever its original
                        // width; a 1000-wide image is scaled to 50 percent.
                        gifc.ScalePercent((((500f) / gifc.Width) * 100));

                        Informe.Add(gifc);

                        // The PNG is deleted only after the image has been added to Informe.
                        File.Delete(Ruta + nombre + cbPaciente.SelectedValue + ".Png");
                    }
                }
                else
                {
                    // Reached when rows exist but no therapy produced an entry, for example
                    // because each had 2500 or fewer used samples.
                    MessageBox.Show("No hay suficientes datos para gráficar la simetría direccional x e y");
                }

            }
            catch (Exception ex)
            {
                // Shows the exception's message, source, stack trace and failing method. The
                // exception is not rethrown, so the caller continues normally and the chart or
                // Informe may hold partial output.
                MessageBox.Show("Error debido a: " + ex.Message + "\r\nError debido a: " + ex.Source + "\r\nError debido a: " + ex.StackTrace + "\r\nError debido a: " + ex.TargetSite);
            }

        }
    }
}
