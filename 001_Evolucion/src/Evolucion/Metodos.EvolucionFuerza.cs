/*
 * Reads the samples of one patient's therapies from the data context, splits them into sessions by
 * therapy id, and reduces each long enough session to one point per axis: the patient's share, in
 * percent, of the patient's force plus a force rebuilt from the robot's assistance. The selected
 * values of the three combo boxes drive the query, and all per-session lists and sums are reset
 * whenever a session closes. The resulting points, ordered by therapy id, are bound to
 * GrafTrayectoria as two line series. When GenerarGrafico is set, the chart is saved as a PNG
 * under Ruta, then text, two summary tables, the per-axis means and that saved image are added to
 * Informe. Any exception is caught and shown in a message box.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Evolucion
{
    /// <summary>
    /// Builds the patient-force evolution chart for one patient, one therapy type and a closed range
    /// of therapy ids, and can also append the explanation, summary tables and chart image to the
    /// PDF report.
    /// </summary>
    public static partial class Metodos
    {
        /// <summary>
        /// Each combo box needs a selected value that parses as an integer. Chart areas, series and
        /// titles on GrafTrayectoria are replaced, not added to. With GenerarGrafico set, Informe
        /// receives several elements in sequence, so an error partway through leaves it partly
        /// written.
        /// </summary>
        public static void graficaEvolucionFuerza(bool GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, string Ruta)
        {
            try
            {
                // A missing selection makes SelectedValue null, so ToString throws and control
                // passes to the catch block below.
                string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
                string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
                int tipoTerapia = ValorTipoTerapia;
                // Both range bounds are inclusive: with 10 and 20 selected, therapies 10 to 20
                // are read.
                var consulta1 = bd.TerapiaBM.Join(bd.Muestra,
                                                 Terapia => Terapia.IdTerapia,
                                                 consulta => consulta.IdTerapia,
                                                 (Terapia, consulta) => new { Terapia, consulta }).Where(x => x.Terapia.IdPaciente == int.Parse(idPacienteSeleccionado) && x.Terapia.IdTerapia >= int.Parse(rangoInferior) && x.Terapia.IdTerapia <= int.Parse(rangoSuperior) && x.Terapia.TipoTerapia == tipoTerapia).OrderBy(x => x.consulta.IdTerapia).ThenBy(x => x.Terapia.IdTerapia);
                // Distinct drops rows that match in every projected field, so a sample the join
                // returns more than once is counted once. The list is materialised here, so the
                // Min and Max calls below run in memory.
                var consulta2 = consulta1.Select(c => new { c.Terapia.IdTerapia, c.consulta.IdMuestra, c.consulta.PosicionX, c.consulta.PosicionY, c.consulta.PuntoDeseadoX, c.consulta.PuntoDeseadoY, c.consulta.Tiempo, c.Terapia.IdPaciente, c.consulta.FuerzaX, c.consulta.FuerzaY, c.consulta.FuerzaAsistiva, c.consulta.VelocidadX, c.consulta.VelocidadY, c.Terapia.Fecha }).Distinct().OrderBy(o => o.IdMuestra).ToList();
                // OrderBy is stable in memory, so within one therapy the samples keep the
                // IdMuestra order from the previous step, which the time differences below rely
                // on.
                var consulta3 = consulta2.OrderBy(o => o.IdTerapia).ToList();
                // First throws on an empty result, for example a range holding no therapy of this
                // type, and the catch block then reports the error.
                int terapiaanterior = consulta3.First().IdTerapia;
                string momento = "";
                List<Series> Trayectorias = new List<Series>();
                List<float> posicionx = new List<float>();
                List<float> posiciony = new List<float>();
                List<float> distanciax = new List<float>();
                List<float> distanciay = new List<float>();
                List<float> velocidadx = new List<float>();
                List<float> velocidady = new List<float>();
                List<float> fuerzaasistiva = new List<float>();
                List<float> fuerzax = new List<float>();
                List<float> fuerzay = new List<float>();
                List<float> tiempo = new List<float>();
                float MediaX = 0;
                float MediaY = 0;
                float Correccionx = 0;
                float Correcciony = 0;
                float sumafuerzax = 0;
                float sumafuerzay = 0;
                float sumafuerzatotalx = 0;
                float sumafuerzatotaly = 0;
                // asistencia and velocidad are the fixed weights on acceleration and velocity in
                // the correction formula of the summing loop.
                float asistencia = 1;
                float velocidad = 18;
                float Texy = 0;
                float Tex = 0;
                float Tey = 0;
                // These extremes span every session in the range, not just one. Min on a nullable
                // skips nulls, and Value throws only if every row is null.
                float contadorPuntoInicialX = (float)consulta2.Min(x => x.PosicionX).Value;
                float factorX = 1;
                // Value is read inside the lambda, so a single row without a PuntoDeseadoX throws
                // here.
                float PuntoInicialX = (float)consulta2.Min(x => (float)x.PuntoDeseadoX.Value);
                float PuntoFinalX = (float)consulta2.Max(x => (float)x.PuntoDeseadoX.Value);
                float posicionInicialx = 0;
                float contadorPuntoInicialY = (float)consulta2.Min(x => x.PosicionY).Value;
                // For Y the names are swapped: PuntoInicialY is the largest desired Y and
                // PuntoFinalY the smallest.
                float PuntoInicialY = (float)consulta2.Max(x => (float)x.PuntoDeseadoY.Value);
                float PuntoFinalY = (float)consulta2.Min(x => (float)x.PuntoDeseadoY.Value);
                float factorY = 1;
                float posicionInicialy = 0;
                int Puntos = 0;
                double horatiempo = 0;
                double mintiempo = 0;
                double segtiempo = 0;
                double tiempototal = 0;
                int TerapiaTrayectoria = 0;
                // Rows arrive ordered by therapy, so each session's samples are contiguous and a
                // change of IdTerapia marks the end of the previous one; the null row after the
                // last one closes the last session.
                foreach (var q in consulta3.Append(null))
                {
                    // The counter skips the first rows of each session. At the start, counters 0
                    // to 4 skip five rows. After a session closes, the counter restarts at 1 and
                    // is raised to 2, so the closing row plus the next three (counters 2, 3 and 4)
                    // are skipped.
                    if (TerapiaTrayectoria > 4)
                    {
                        // The null row appended after the last sample never matches, because
                        // q?.IdTerapia is then null, so it always takes the closing branch.
                        if (terapiaanterior == q?.IdTerapia)
                        {
                            momento = q.Fecha.ToString();
                            // Tiempo must hold at least three colon-separated numeric fields.
                            // Otherwise the index or the parse throws.
                            string[] tiempodetallado = q.Tiempo.Split(':');
                            horatiempo = double.Parse(tiempodetallado[0]) * 3600;
                            mintiempo = double.Parse(tiempodetallado[1]) * 60;
                            segtiempo = double.Parse(tiempodetallado[2]);
                            // The third field is divided by 10,000,000 before it is added:
                            // "0:1:25000000" gives 0 + 60 + 2.5 = 62.5.
                            tiempototal = horatiempo + mintiempo + (segtiempo / 10000000);
                            tiempo.Add((float)tiempototal);
                            posicionx.Add(float.Parse(q.PosicionX.ToString()));
                            posiciony.Add(float.Parse(q.PosicionY.ToString()));
                            // Type 2 mirrors the target. The largest desired X and the largest
                            // desired Y map to the minimum measured position, and smaller desired
                            // values land further out. Example for X: minimum X 100, desired X
                            // from 20 to 80, so desired 80 gives 100, 50 gives 130 and 20 gives
                            // 160.
                            if (tipoTerapia == 2)
                            {
                                posicionInicialx = contadorPuntoInicialX - (factorX * ((float.Parse(q.PuntoDeseadoX.ToString())) - PuntoFinalX));
                                posicionInicialy = contadorPuntoInicialY - (factorY * (float.Parse(q.PuntoDeseadoY.ToString()) - PuntoInicialY));
                            }
                            else
                            {
                                // Other types shift instead. The smallest desired value maps to
                                // the minimum measured position: with minimum X 100 and smallest
                                // desired X 20, desired 50 gives 100 + 30 = 130.
                                posicionInicialx = contadorPuntoInicialX + (factorX * (float.Parse(q.PuntoDeseadoX.ToString()) - PuntoInicialX));
                                posicionInicialy = contadorPuntoInicialY + (factorY * (float.Parse(q.PuntoDeseadoY.ToString()) - PuntoFinalY));
                            }
                            distanciax.Add(posicionInicialx);
                            distanciay.Add(posicionInicialy);
                            fuerzax.Add(float.Parse(q.FuerzaX.ToString()));
                            fuerzay.Add(float.Parse(q.FuerzaY.ToString()));
                            // Velocities are divided by 1000 here, so the acceleration and
                            // velocity terms in the correction use these reduced values.
                            velocidadx.Add((float.Parse(q.VelocidadX.ToString())) / 1000);
                            velocidady.Add((float.Parse(q.VelocidadY.ToString())) / 1000);
                            fuerzaasistiva.Add((float.Parse(q.FuerzaAsistiva.ToString())));
                            Puntos++;
                        }
                        else
                        {
                            // Only sessions with more than 4500 kept samples produce a point.
                            // Shorter ones are discarded by the else branch, which resets the same
                            // state without adding to Trayectorias.
                            if (Puntos > 4500)
                            {
                                // Each step pairs sample i with sample i+1, so the last sample of
                                // the session adds nothing to the sums, though Puntos still counts
                                // it.
                                for (int i = 0; i < Puntos - 1; i++)
                                {
                                    // Two samples with the same time give Texy = 0, so the
                                    // divisions below yield NaN or infinity.
                                    Texy = tiempo[i + 1] - tiempo[i];
                                    Tex = (velocidadx[i + 1] - velocidadx[i]) / Texy;
                                    Tey = (velocidady[i + 1] - velocidady[i]) / Texy;
                                    // 0/0 (no change in velocity over no elapsed time) gives NaN,
                                    // and that acceleration is taken as 0.
                                    if (Double.IsNaN(Tex))
                                    {
                                        Tex = 0;
                                    }
                                    if (Double.IsNaN(Tey))
                                    {
                                        Tey = 0;
                                    }
                                    // A non-zero change over zero time gives infinity, and that
                                    // acceleration is set to 1.
                                    if (Double.IsInfinity(Tex))
                                    {
                                        Tex = 1;
                                    }
                                    if (Double.IsInfinity(Tey))
                                    {
                                        Tey = 1;
                                    }
                                    // Rebuilt force: weighted acceleration plus weighted velocity
                                    // plus the stored assistive force times the distance from the
                                    // shifted target to the measured position, divided by 1000.
                                    Correccionx = asistencia * Tex + velocidad * velocidadx[i] + fuerzaasistiva[i] * ((distanciax[i] - posicionx[i]) / 1000);
                                    Correcciony = asistencia * Tey + velocidad * velocidady[i] + fuerzaasistiva[i] * ((distanciay[i] - posiciony[i]) / 1000);
                                    // Absolute values are summed so that corrections in opposite
                                    // directions add up instead of cancelling out.
                                    Correccionx = Math.Abs(Correccionx);
                                    Correcciony = Math.Abs(Correcciony);
                                    sumafuerzatotalx = sumafuerzatotalx + Correccionx;
                                    sumafuerzatotaly = sumafuerzatotaly + Correcciony;
                                    sumafuerzax = sumafuerzax + Math.Abs(fuerzax[i]);
                                    sumafuerzay = sumafuerzay + Math.Abs(fuerzay[i]);
                                }
                                // Puntos cancels out of both ratios, so the percentage is patient
                                // / (patient + correction) summed over the session, with the
                                // patient sum first divided by 1000 for types above 1. Example:
                                // patient sum 2000 and correction sum 3 give 40% for type 2 and
                                // about 99.85% for type 1.
                                if (tipoTerapia > 1)
                                {
                                    // The result lies between 0 and 100 because both sums are
                                    // non-negative. If both sums are 0, the division gives NaN.
                                    MediaX = (100 * ((sumafuerzax / (Puntos * 1000)) / ((sumafuerzax / (Puntos * 1000)) + (sumafuerzatotalx / Puntos))));
                                    MediaY = (100 * ((sumafuerzay / (Puntos * 1000)) / ((sumafuerzay / (Puntos * 1000)) + (sumafuerzatotaly / Puntos))));
                                }
                                else
                                {
                                    MediaX = (100 * ((sumafuerzax / Puntos) / ((sumafuerzax / Puntos) + (sumafuerzatotalx / Puntos))));
                                    MediaY = (100 * ((sumafuerzay / Puntos) / ((sumafuerzay / Puntos) + (sumafuerzatotaly / Puntos))));
                                }
                                // Fecha is the date of the last sample kept from the session, and
                                // Terapia is the id of the session just closed, not of the row
                                // that closed it.
                                Trayectorias.Add(new Series { Fecha = momento, MediaX = MediaX, MediaY = MediaY, Terapia = terapiaanterior });
                                distanciay.Clear();
                                distanciax.Clear();
                                posiciony.Clear();
                                posicionx.Clear();
                                fuerzax.Clear();
                                fuerzay.Clear();
                                fuerzaasistiva.Clear();
                                velocidadx.Clear();
                                velocidady.Clear();
                                tiempo.Clear();
                                // On the appended null row the previous id is kept, so
                                // terapiaanterior never becomes null.
                                terapiaanterior = q?.IdTerapia ?? terapiaanterior;
                                TerapiaTrayectoria = 1;
                                Puntos = 0;
                                sumafuerzatotaly = 0;
                                sumafuerzatotalx = 0;
                                sumafuerzay = 0;
                                sumafuerzax = 0;
                            }
                            else
                            {
                                // A session that is too short is dropped, and all state is reset
                                // so that the next session starts empty.
                                distanciay.Clear();
                                distanciax.Clear();
                                posiciony.Clear();
                                posicionx.Clear();
                                fuerzax.Clear();
                                fuerzay.Clear();
                                fuerzaasistiva.Clear();
                                velocidadx.Clear();
                                velocidady.Clear();
                                tiempo.Clear();
                                TerapiaTrayectoria = 1;
                                Puntos = 0;
                                terapiaanterior = q?.IdTerapia ?? terapiaanterior;
                                sumafuerzatotaly = 0;
                                sumafuerzatotalx = 0;
                                sumafuerzay = 0;
                                sumafuerzax = 0;
                            }
                        }
                    }
                    TerapiaTrayectoria++;
                }
                // Sorting by therapy id gives the chart its left-to-right order, and the first and
                // last rows of the tables below rely on it.
                Trayectorias = Trayectorias.OrderBy(o => o.Terapia).ToList();
                // The list is empty when no session reached the sample threshold, even though the
                // query returned rows.
                if (Trayectorias.Any())
                {
                    GrafTrayectoria.ChartAreas.Clear();
                    GrafTrayectoria.ChartAreas.Add("evoFuerza");
                    GrafTrayectoria.Series.Clear();
                    // Setting DataSource to null first makes the chart drop the previous binding
                    // before the new list is attached.
                    GrafTrayectoria.DataSource = null;
                    GrafTrayectoria.DataSource = Trayectorias;
                    GrafTrayectoria.Series.Add("Evolución de la fuerza del paciente en el eje x");
                    // The member names must match the Series properties by name, because the chart
                    // reads Terapia for X and MediaX or MediaY for Y from each bound item.
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje x"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje x"].YValueMembers = "MediaX";
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje x"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje x"].BorderWidth = 3;
                    GrafTrayectoria.Series.Add("Evolución de la fuerza del paciente en el eje y");
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje y"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje y"].YValueMembers = "MediaY";
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje y"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Evolución de la fuerza del paciente en el eje y"].BorderWidth = 3;
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisX.LineColor = System.Drawing.Color.Black;
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisY.LineColor = System.Drawing.Color.Black;
                    GrafTrayectoria.ChartAreas["evoFuerza"].CursorX.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["evoFuerza"].CursorY.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["evoFuerza"].Visible = true;
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisX.Title = "Terapias";
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisY.Title = "Porcentaje de fuerza (%)";
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisX.TitleForeColor = System.Drawing.Color.Fuchsia;
                    GrafTrayectoria.ChartAreas["evoFuerza"].AxisY.TitleForeColor = System.Drawing.Color.Fuchsia;
                    GrafTrayectoria.Titles.Clear();
                    GrafTrayectoria.Titles.Add("Evolución de fuerza");
                    // The range in the subtitle runs from the first to the last therapy that
                    // produced a point, which can be narrower than the selected bounds.
                    string Informacion = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + Trayectorias.First().Terapia + " hasta " + Trayectorias.Last().Terapia;
                    GrafTrayectoria.Titles.Add(Informacion);
                    if (GenerarGrafico)
                    {
                        float totalmediax = 0;
                        float totalmediay = 0;
                        float mediaX = 0;
                        float mediaY = 0;
                        string nombreInforme = "Evolucion_Fuerza_Paciente_";
                        // The PNG is written before the PDF elements are built, because the same
                        // path is read back as an image at the end.
                        GrafTrayectoria.SaveImage(Ruta + nombreInforme + cbPaciente.SelectedValue + ".Png", System.Drawing.Imaging.ImageFormat.Png);
                        Chunk DatosTabla = new Chunk("Esta medida va a marcar la evolución de la fuerza que tenga el paciente. Para ello lo que valoramos es no solo la fuerza que aplica el paciente, sino también la fuerza con la que le ayuda el robot. Para calcular la evolución vamos a tomar la fuerza que aplica el paciente y la vamos a dividir entre la suma de la fuerza que aplica el robot y la fuerza que aplica el paciente. \nEl índice será un porcentaje de la fuerza en x y en y que realiza el paciente con respecto a la fuerza que hace el paciente y la fuerza asistida que recibe.", FontFactory.GetFont("ARIAL", 11));
                        Paragraph pDatosTabla = new Paragraph(DatosTabla);
                        pDatosTabla.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(pDatosTabla);
                        // Each table has four columns, so every row below takes exactly four
                        // AddCell calls: label, value, therapy and date.
                        PdfPTable tablaX = new PdfPTable(4);
                        PdfPTable tablaY = new PdfPTable(4);
                        foreach (Series q in Trayectorias)
                        {
                            totalmediax = totalmediax + q.MediaX;
                            totalmediay = totalmediay + q.MediaY;
                        }
                        tablaX.AddCell("Valor");
                        tablaX.AddCell("Evolución en X");
                        tablaX.AddCell("Terapia");
                        tablaX.AddCell("Fecha");
                        // First and last here refer to the lowest and highest therapy id, because
                        // the list is still sorted by Terapia.
                        tablaX.AddCell("Primero");
                        tablaX.AddCell(Trayectorias.First().MediaX.ToString());
                        tablaX.AddCell(Trayectorias.First().Terapia.ToString());
                        tablaX.AddCell(Trayectorias.First().Fecha.ToString());
                        tablaX.AddCell("Último");
                        tablaX.AddCell(Trayectorias.Last().MediaX.ToString());
                        tablaX.AddCell(Trayectorias.Last().Terapia.ToString());
                        tablaX.AddCell(Trayectorias.Last().Fecha.ToString());
                        // After an ascending sort by MediaX, the last item holds the maximum and
                        // the first item the minimum, so each row's therapy and date come from the
                        // item that gave its value. Ties are resolved by Sort, which is not
                        // stable.
                        Trayectorias.Sort((x, y) => x.MediaX.CompareTo(y.MediaX));
                        tablaX.AddCell("Máximo");
                        tablaX.AddCell(Trayectorias.Max(x => x.MediaX).ToString());
                        tablaX.AddCell(Trayectorias.Last().Terapia.ToString());
                        tablaX.AddCell(Trayectorias.Last().Fecha.ToString());
                        tablaX.AddCell("Mínimo");
                        tablaX.AddCell(Trayectorias.Min(x => x.MediaX).ToString());
                        tablaX.AddCell(Trayectorias.First().Terapia.ToString());
                        tablaX.AddCell(Trayectorias.First().Fecha.ToString());
                        Informe.Add(new Paragraph(" "));
                        Informe.Add(tablaX);
                        // Count is at least 1 here, since the enclosing branch requires a
                        // non-empty list.
                        mediaX = totalmediax / Trayectorias.Count();
                        Chunk Informe1 = new Chunk(" Media de evolución en X: " + mediaX, FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
                        Paragraph pInforme1 = new Paragraph(Informe1);
                        pInforme1.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(pInforme1);
                        // The list is re-sorted by therapy id because the sort by MediaX changed
                        // the order that the First and Last rows of the Y table rely on.
                        Trayectorias = Trayectorias.OrderBy(o => o.Terapia).ToList();
                        tablaY.AddCell("Valor");
                        tablaY.AddCell("Evolución en Y");
                        tablaY.AddCell("Terapia");
                        tablaY.AddCell("Fecha");
                        tablaY.AddCell("Primero");
                        tablaY.AddCell(Trayectorias.First().MediaY.ToString());
                        tablaY.AddCell(Trayectorias.First().Terapia.ToString());
                        tablaY.AddCell(Trayectorias.First().Fecha.ToString());
                        tablaY.AddCell("Último");
                        tablaY.AddCell(Trayectorias.Last().MediaY.ToString());
                        tablaY.AddCell(Trayectorias.Last().Terapia.ToString());
                        tablaY.AddCell(Trayectorias.Last().Fecha.ToString());
                        // The same sort is done on MediaY, for the same reason as for X.
                        Trayectorias.Sort((x, y) => x.MediaY.CompareTo(y.MediaY));
                        tablaY.AddCell("Máximo");
                        tablaY.AddCell(Trayectorias.Max(x => x.MediaY).ToString());
                        tablaY.AddCell(Trayectorias.Last().Terapia.ToString());
                        tablaY.AddCell(Trayectorias.Last().Fecha.ToString());
                        tablaY.AddCell("Mínimo");
                        tablaY.AddCell(Trayectorias.Min(x => x.MediaY).ToString());
                        tablaY.AddCell(Trayectorias.First().Terapia.ToString());
                        tablaY.AddCell(Trayectorias.First().Fecha.ToString());
                        Informe.Add(new Paragraph(" "));
                        Informe.Add(tablaY);
                        mediaY = totalmediay / Trayectorias.Count();
                        Informe1 = new Chunk(" Media de evolución en Y: " + mediaY, FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
                        pInforme1 = new Paragraph(Informe1);
                        pInforme1.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(pInforme1);
                        // The image is loaded from the file saved above, so Ruta must point to a
                        // writable and readable folder.
                        Image imagen2 = Image.GetInstance(Ruta + nombreInforme + cbPaciente.SelectedValue + ".Png");
                        imagen2.Alignment = Element.ALIGN_CENTER;
                        // The image is scaled to 500 points wide. Width is a float, so the
                        // division keeps its fraction: a 1000-wide image gives 50%.
                        imagen2.ScalePercent(500 / imagen2.Width * 100);
                        Informe.Add(imagen2);
                    }
                }
                else
                {
                    // This is shown when the query returned rows but no session kept more than
                    // 4500 samples.
                    System.Windows.Forms.MessageBox.Show("No hay suficientes datos para gráficar la evolución de la fuerza");
                }
            }
            catch (Exception e)
            {
                // Every failure ends here: an empty query, a missing selection, an unparseable
                // field, or a file or PDF error. Nothing is rethrown, and the chart and report
                // keep whatever was already written.
                System.Windows.Forms.MessageBox.Show("Error debido a: " + e.Message + "\r\nError debido a: " + e.Source + "\r\nError debido a: " + e.StackTrace + "\r\nError debido a: " + e.TargetSite);
            }
        }
    }
}
