using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evolucion
{
    public static partial class Metodos
    {
        /// <summary>
        /// Evaluates the chosen sessions of one patient and therapy type, one session at a time.
        /// Each session must have more than 500 usable samples, and all four symmetry percentages
        /// must be above 30, for it to be charted and, when GenerarGrafico is true, added to the
        /// PDF report. Any exception is caught at the end and shown in a message box, so callers
        /// never see it.
        /// </summary>
        public static void graficaSimetriaVA(bool GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior,
           Chart GrafTrayectoria, bbddDataContext bd, string Ruta)
        {
            // An empty query result, a combo box with no selection or a malformed Tiempo string
            // all throw inside this block. Each of these ends in the error message box below.
            try
            {


                //Variables para consultar la informacion de los pacientes
                string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
                // Both range bounds are inclusive in the query, so the sessions with exactly these
                // ids are included.
                string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
                string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
                int tipoTerapia = ValorTipoTerapia;

                //Resultado de la consulta 
                var consultar = bd.TerapiaBM.Join(bd.Muestra, Terapia => Terapia.IdTerapia, m => m.IdTerapia,
                    (Terapia, m) => new { Terapia, m }).Where(h => h.Terapia.IdPaciente == int.Parse(idPacienteSeleccionado)
                    && h.Terapia.IdTerapia >= int.Parse(rangoInferior) && h.Terapia.IdTerapia <= int.Parse(rangoSuperior)
                    && h.Terapia.TipoTerapia == tipoTerapia).OrderBy(h => h.m.IdMuestra).ThenBy(h => h.Terapia.IdTerapia);


                //Linea para eliminar valores repetidos 
                var resultado = consultar.Select(o => new
                {
                    o.Terapia.IdTerapia,
                    o.m.IdMuestra,
                    o.m.PosicionX,
                    o.m.PosicionY,
                    o.m.PuntoDeseadoX,
                    o.m.PuntoDeseadoY,
                    o.Terapia.IdPaciente,
                    o.m.Tiempo,
                    o.Terapia.Fecha
                }).Distinct().OrderBy(o => o.IdMuestra).ThenBy(o => o.IdTerapia).ToList();

                // Each session is only evaluated when a row from a different session arrives, so
                // the rows of one session must be contiguous. OrderBy is a stable sort, so rows
                // that share an IdTerapia keep the order the list already had.
                resultado = resultado.OrderBy(o => o.IdTerapia).ToList();//ordenar resultados de forma ascendente



                List<Series> ListaSimetriaCompleta = new List<Series>(); //Lista completa del resultado de la simetria de la informacion filtrada
                List<float> x = new List<float>();  //matriz de posición del robot en x.
                List<float> y = new List<float>();  //matriz de posición del robot en y.
                List<float> puntoDeseadoY = new List<float>();  //matriz del punto deseado en Y.
                List<float> puntoDeseadoX = new List<float>(); //matriz del punto deseado en x.
                List<float> vy = new List<float>(); //matriz de la velocidad de la ruta objetivo en y.
                List<float> vx = new List<float>();   //matriz de la velocidad de la ruta objetivo en x.
                List<float> vx_med = new List<float>(); //matriz de la media de la velocidad del robot en x.
                List<float> vy_med = new List<float>(); //matriz de la media de la velocidad del robot en y.
                List<float> angulo_vel_med = new List<float>(); //matriz del ángulo de la velocidad media del robot.
                List<float> angulo_vel = new List<float>(); //matriz del ángulo de la velocidad de la ruta objetivo.
                List<float> velocidad = new List<float>(); //matriz de la velocidad de la ruta objetivo.
                List<float> velocidad_med = new List<float>(); //matriz de la velocidad media del robot.
                List<float> tiempo = new List<float>(); //matriz del tiempo de cada muestra en segundos.
                // This is the session being accumulated. It changes only when a row with another
                // IdTerapia is seen.
                int idTerapia = resultado.First().IdTerapia;
                string Fecha = "";
                double hora_m = 0; //en segundos sacado del campo tiempo
                double minuto_m = 0; //en segundos sacado del campo tiempo
                double segundo_m = 0; //en segundos sacado del campo tiempo
                double masTiempo = 0; // en segundos sacado del campo tiempo
                // The origin is the minimum of the patient's own positions, while the end and
                // centre come from the target points. Both are taken over every selected session,
                // not per session.
                float puntoOrigenX = (float)resultado.Min(o => o.PosicionX).Value; //origen trayectoria objetivo en x.
                float escala_X = 1;
                float puntoFinalX = (float)resultado.Min(o => (float)o.PuntoDeseadoX.Value); //fin trayectoria objetivo en x.
                float puntoCentroX = (float)resultado.Max(o => (float)o.PuntoDeseadoX.Value);  //centro trayectoria objetivo en x.
                float desplazamiento_x = 0;
                float puntoOrigenY = (float)resultado.Min(o => o.PosicionY).Value;  //origen trayectoria objetivo en Y.
                float puntoFinalY = (float)resultado.Max(o => (float)o.PuntoDeseadoY.Value);  //fin trayectoria objetivo en Y.
                float puntoCentroY = (float)resultado.Min(o => (float)o.PuntoDeseadoY.Value);  //centro trayectoria objetivo en Y.
                float escala_Y = 1; //escala de la trayectoria objetivo en Y.
                float desplazamiento_y = 0;
                int nh = 0;
                int cont = 0;
                int s_vx_pond = 0;
                int s_vy_pond = 0;
                int s_vy_pond2 = 0;
                int s_vx_pond2 = 0;

                // Each row is either added to the current session's lists or closes that session.
                // The closing row is never stored itself, and the null row after the last one
                // closes the last session.
                foreach (var item in resultado.Append(null))
                {
                    // At the start, rows with cont 0 to 4 are skipped. After a session change,
                    // cont is set to 1 and then raised to 2, so the changing row and the three
                    // rows after it are skipped.
                    if (cont > 4)                //Lee a partir de la quinta fila de datos (donde inicia la simetría)
                    {

                        if (idTerapia == item?.IdTerapia) //Recibe los datos de la terapia actual
                        {
                            Fecha = item.Fecha.ToString();
                            //Captura la fecha de la terapia
                            string[] subt = item.Tiempo.Split(':');

                            // Tiempo must split into at least three parts on ':', and each part
                            // must parse as a number. Otherwise an exception goes to the catch
                            // block.
                            hora_m = double.Parse(subt[0]) * (3600); //para pasar a segundos el valor de las horas
                            minuto_m = double.Parse(subt[1]) * 60; //para pasar a segundos el valor de los minutos
                            segundo_m = double.Parse(subt[2]); //Para pasar a segundos el valor de los segundos

                            // The third field is divided by 10,000,000. For example,
                            // "01:02:30000000" gives 3600 + 120 + 3 = 3723 seconds.
                            masTiempo = hora_m + minuto_m + (segundo_m / 10000000); //conversion del tiempo de entrada a segundos
                            tiempo.Add((float)masTiempo); //en la lista se guarda por columna de Tiempo
                            // Matriz de la ruta real d ela trayectoria(Coordenadas del Paciente)
                            x.Add(float.Parse(item.PosicionX.ToString()));//se extrae la Posición en x en la tabla de MUESTRA en la Bd
                            y.Add(float.Parse(item.PosicionY.ToString()));//se extrae la Posición en y en la tabla de MUESTRA en la Bd


                            //Matriz de la ruta objetivo de la trayectoria(Coordenadas de la Trayectoria)

                            if (tipoTerapia == 2)
                            {
                                // Type 2 mirrors the target point around the centre in x and the
                                // end in y. For example, with origin 10, centre 50 and a target x
                                // of 40, the result is 10 - (40 - 50) = 20.
                                desplazamiento_x = puntoOrigenX - escala_X * (float.Parse(item.PuntoDeseadoX.ToString()) - puntoCentroX);
                                desplazamiento_y = puntoOrigenY - escala_Y * (float.Parse(item.PuntoDeseadoY.ToString()) - puntoFinalY);
                            }
                            else
                            {
                                // Other types shift the target point so that the end in x and the
                                // centre in y land on the patient's origin. For example, with
                                // origin 10, end 30 and a target x of 40, the result is 10 + (40 -
                                // 30) = 20.
                                desplazamiento_x = puntoOrigenX + escala_X * (float.Parse(item.PuntoDeseadoX.ToString()) - puntoFinalX);
                                desplazamiento_y = puntoOrigenY + escala_Y * (float.Parse(item.PuntoDeseadoY.ToString()) - puntoCentroY);
                            }


                            puntoDeseadoX.Add(desplazamiento_x);//punto de la ruta objetivo en x
                            puntoDeseadoY.Add(desplazamiento_y);//punto de la ruta objetivo en y

                            // nh counts the stored samples of the session, so x, y, tiempo and
                            // both target lists each hold nh items.
                            nh++;
                        }
                        else //Cambio de terapia: se procesan los datos de la terapia anterior
                        {
                            // Sessions with 500 samples or fewer are dropped without any output.
                            // In both branches, all counters and lists are reset before the next
                            // session.
                            if (nh > 500) //Si el tiempo de la terapia (columna nh) llena mas de 500 filas
                            {

                                // This builds nh - 1 velocities from consecutive samples. The time
                                // step is multiplied by 1000 in the denominator. Two samples with
                                // the same time give a zero step here.
                                for (int ik = 0; ik < nh - 1; ik++)//vectorización de las variables de entrenamiento
                                {
                                    masTiempo = tiempo[ik + 1] - tiempo[ik];
                                    //Vector de velocidad del robot en X
                                    vx_med.Add((x[ik + 1] - x[ik]) / ((tiempo[ik + 1] - tiempo[ik]) * 1000));
                                    //Vector de velocidad del robot en Y
                                    vy_med.Add((y[ik + 1] - y[ik]) / ((tiempo[ik + 1] - tiempo[ik]) * 1000));
                                    //Vector de velocidad de la ruta objetivo en X
                                    vx.Add((puntoDeseadoX[ik + 1] - puntoDeseadoX[ik]) / ((tiempo[ik + 1] - tiempo[ik]) * 1000));
                                    //Vector de velocidad de la ruta objetivo en Y
                                    vy.Add((puntoDeseadoY[ik + 1] - puntoDeseadoY[ik]) / ((tiempo[ik + 1] - tiempo[ik]) * 1000));
                                    //Módulo de la velocidad media del robot
                                    velocidad_med.Add((float)Math.Sqrt(Math.Pow(vx_med[ik], 2) + Math.Pow(vy_med[ik], 2)));
                                    //Módulo de la velocidad de la ruta objetivo
                                    velocidad.Add((float)Math.Sqrt(Math.Pow(vy[ik], 2) + Math.Pow(vx[ik], 2)));
                                    //Ángulo de la velocidad media del robot
                                    angulo_vel_med.Add((float)(Math.Asin(vy_med[ik] / velocidad_med[ik])));
                                    //Ángulo de la velocidad de la ruta objetivo
                                    angulo_vel.Add((float)(Math.Asin(vy[ik] / velocidad[ik])));
                                }
                                // This compares nh - 2 pairs of consecutive velocities. A pair
                                // counts as symmetric when both signals change in the same
                                // direction or either one does not change, because the product is
                                // >= 0.
                                for (int i = 0; i < nh - 2; i++)
                                {
                                    //Simetría direccional de la velocidad en x
                                    if ((vx_med[i + 1] - vx_med[i]) * (vx[i + 1] - vx[i]) >= 0)
                                    {
                                        // The counter names are crossed. s_vy_pond counts the x
                                        // comparison and ends up in MediaX, and s_vx_pond counts
                                        // the y comparison and ends up in MediaY.
                                        s_vy_pond++;
                                    }
                                    //Simetría direccional de la velocidad en y
                                    if ((vy_med[i + 1] - vy_med[i]) * (vy[i + 1] - vy[i]) >= 0)
                                    {
                                        s_vx_pond++;
                                    }
                                    //Simetría de la magnitud de la velocidad
                                    if ((velocidad[i + 1] - velocidad[i]) * (velocidad_med[i + 1] - velocidad_med[i]) >= 0)
                                    {
                                        s_vx_pond2++;
                                    }
                                    //Simetría del ángulo de la velocidad
                                    if ((angulo_vel[i + 1] - angulo_vel[i]) * (angulo_vel_med[i + 1] - angulo_vel_med[i]) >= 0)
                                    {
                                        s_vy_pond2++;
                                    }
                                }
                                //Parámetros de Simetría
                                /////////////////////////Toca Grafico de Simetria
                                if ((s_vy_pond2 * 100 / (nh - 1) > 30) && (s_vx_pond2 * 100 / (nh - 1) > 30) && (s_vx_pond * 100 / (nh - 1) > 30) && (s_vy_pond * 100 / (nh - 1) > 30))
                                {
                                    // Percentages use integer division over nh - 1, so they are
                                    // truncated. For example, 350 matches with nh = 601 give 35000
                                    // / 600 = 58.
                                    ListaSimetriaCompleta.Add(new Series()
                                    {
                                        Magnitud = (s_vx_pond2 * 100 / (nh - 1)),//Simetria en magnitud de velocidad
                                        Angulo = (s_vy_pond2 * 100 / (nh - 1)), //Simetria en ángulo de velocidad
                                        MediaY = (s_vx_pond * 100 / (nh - 1)),//Simetria de velocidad en y
                                        MediaX = (s_vy_pond * 100 / (nh - 1)), //Simetria de velocidad en x
                                        Fecha = Fecha,
                                        Terapia = idTerapia,
                                    });
                                }
                                //Simetria en angulo de velocidad
                                s_vy_pond2 = 0;
                                //Simetria en magnitud de velocidad
                                s_vx_pond2 = 0;
                                //Simetria de velocidad en y
                                s_vx_pond = 0;
                                //Simetria de velocidad en x
                                s_vy_pond = 0;
                                //Número de datos de la terapia
                                nh = 0;

                                //Termina Grafica Simetria

                                y.Clear();
                                x.Clear();
                                puntoDeseadoY.Clear();
                                puntoDeseadoX.Clear();
                                angulo_vel.Clear();
                                angulo_vel_med.Clear();
                                vy_med.Clear();
                                vx_med.Clear();
                                velocidad.Clear();
                                velocidad_med.Clear();
                                vy.Clear();
                                vx.Clear();
                                tiempo.Clear();
                                // The row that triggered the change starts the new session but is
                                // not added to its lists.
                                idTerapia = item?.IdTerapia ?? idTerapia;
                                cont = 1;
                            }
                            else //Si la terapia tiene menos de 500 patrones de entrenamiento, se descarta y se pasa a la siguiente terapia
                            {

                                //Simetria en angulo de velocidad
                                s_vy_pond2 = 0;
                                //Simetria en magnitud de velocidad
                                s_vx_pond2 = 0;
                                //Simetria de velocidad en y
                                s_vx_pond = 0;
                                //Simetria de velocidad en x
                                s_vy_pond = 0;
                                nh = 0;
                                y.Clear();
                                x.Clear();
                                puntoDeseadoY.Clear();
                                puntoDeseadoX.Clear();
                                angulo_vel.Clear();
                                angulo_vel_med.Clear();
                                vy_med.Clear();
                                vx_med.Clear();
                                velocidad.Clear();
                                velocidad_med.Clear();
                                vy.Clear();
                                vx.Clear();
                                tiempo.Clear();
                                idTerapia = item?.IdTerapia ?? idTerapia;
                                cont = 1;
                            }
                        }
                    }
                    cont++;
                }
                // The chart is plotted in session order, whatever order the symmetry entries were
                // added in.
                ListaSimetriaCompleta = ListaSimetriaCompleta.OrderBy(o => o.Terapia).ToList();
                //Se grafican los datos de las series propias de velocidad
                if (ListaSimetriaCompleta.Any())
                {
                    // The chart area, series and titles are all rebuilt on every call, so nothing
                    // from an earlier plot remains.
                    GrafTrayectoria.ChartAreas.Clear(); //se limpia el area de las graficas
                    GrafTrayectoria.ChartAreas.Add("SimetriaVA");
                    GrafTrayectoria.Series.Clear();
                    // DataSource is cleared before the new list is assigned, so the chart binds to
                    // the new list.
                    GrafTrayectoria.DataSource = null;
                    GrafTrayectoria.DataSource = ListaSimetriaCompleta;
                    GrafTrayectoria.Series.Add("Simetría direccional velocidad x Robot-Objeto");
                    GrafTrayectoria.Series["Simetría direccional velocidad x Robot-Objeto"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Simetría direccional velocidad x Robot-Objeto"].YValueMembers = "MediaX";
                    GrafTrayectoria.Series["Simetría direccional velocidad x Robot-Objeto"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Simetría direccional velocidad x Robot-Objeto"].BorderWidth = 3;
                    GrafTrayectoria.Series.Add("Simetría direccional velocidad y Robot-Objeto");
                    GrafTrayectoria.Series["Simetría direccional velocidad y Robot-Objeto"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Simetría direccional velocidad y Robot-Objeto"].YValueMembers = "MediaY";
                    GrafTrayectoria.Series["Simetría direccional velocidad y Robot-Objeto"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Simetría direccional velocidad y Robot-Objeto"].BorderWidth = 3;
                    GrafTrayectoria.Series.Add("Simetría direccional magnitud velocidad Robot-Objeto");
                    GrafTrayectoria.Series["Simetría direccional magnitud velocidad Robot-Objeto"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Simetría direccional magnitud velocidad Robot-Objeto"].YValueMembers = "Magnitud";
                    GrafTrayectoria.Series["Simetría direccional magnitud velocidad Robot-Objeto"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Simetría direccional magnitud velocidad Robot-Objeto"].BorderWidth = 3;
                    GrafTrayectoria.Series.Add("Simetría direccional ángulo velocidad Robot-Objeto");
                    GrafTrayectoria.Series["Simetría direccional ángulo velocidad Robot-Objeto"].XValueMember = "Terapia";
                    GrafTrayectoria.Series["Simetría direccional ángulo velocidad Robot-Objeto"].YValueMembers = "Angulo";
                    GrafTrayectoria.Series["Simetría direccional ángulo velocidad Robot-Objeto"].ChartType = SeriesChartType.Line;
                    GrafTrayectoria.Series["Simetría direccional ángulo velocidad Robot-Objeto"].BorderWidth = 3;

                    //CENTRAR COLORES
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisX.LineColor = Color.Black;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisY.LineColor = Color.Black;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].CursorX.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].CursorY.LineWidth = 9;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].Visible = true;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisX.Title = "Terapias";
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisY.Title = "Porcentaje de simetría(%)";
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisX.TitleForeColor = Color.Fuchsia;
                    GrafTrayectoria.ChartAreas["SimetriaVA"].AxisY.TitleForeColor = Color.Fuchsia;
                    GrafTrayectoria.Titles.Clear();
                    GrafTrayectoria.Titles.Add("Simetría de velocidad y ángulo");
                    string RangoGrafica = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + ListaSimetriaCompleta.First().Terapia + " hasta " + ListaSimetriaCompleta.Last().Terapia;
                    GrafTrayectoria.Titles.Add(RangoGrafica);

                    if (GenerarGrafico)
                    {
                        float totalMagnitud = 0;
                        float totalangulo = 0;
                        float mediaMagnitud = 0;
                        float mediaAngulo = 0;
                        string nombreGraficoVA = "Simetría_Velocidad_Angulo_Paciente_";
                        // The chart is written to disk, read back for the PDF below and then
                        // deleted. The file name depends only on the patient, so the same name is
                        // reused for that patient.
                        GrafTrayectoria.SaveImage(Ruta + nombreGraficoVA + cbPaciente.SelectedValue + ".Png", System.Drawing.Imaging.ImageFormat.Png);

                        // This explanatory text goes into the report ahead of the tables.
                        iTextSharp.text.Chunk ChunkRutasVyA = new iTextSharp.text.Chunk("Simetría direccional de la velocidad en x y en y, la magnitud de la velocidad es la " +
                            "semisuma al cuadrado de las velocidades x e y y el ángulo es el arcoseno de la velocidad con respecto a la magnitud y lo que se observa" +
                            " en la pantalla es que el porcentaje del ángulo sea el mismo del paciente y de la trayectoria objetivo. " +
                            "\nLos índices son porcentajes de simetría(%).", iTextSharp.text.FontFactory.GetFont("ARIAL", 11));

                        iTextSharp.text.Paragraph paragraphRutasVyA = new iTextSharp.text.Paragraph(ChunkRutasVyA);
                        paragraphRutasVyA.Alignment = Element.ALIGN_CENTER;

                        Informe.Add(paragraphRutasVyA);
                        //INFORME MAGNITUD DE ERROR
                        iTextSharp.text.pdf.PdfPTable TabladatosMagnitud = new iTextSharp.text.pdf.PdfPTable(4);
                        iTextSharp.text.pdf.PdfPTable TabladatosAngulo = new iTextSharp.text.pdf.PdfPTable(4);
                        // The totals are taken before any sort, so the averages below do not
                        // depend on the list order.
                        foreach (var item in ListaSimetriaCompleta)
                        {
                            totalMagnitud = totalMagnitud + item.Magnitud;
                            totalangulo = totalangulo + item.Angulo;
                        }
                        TabladatosMagnitud.AddCell("Valor");
                        TabladatosMagnitud.AddCell("Magnitud de velocidad");
                        TabladatosMagnitud.AddCell("Terapia");
                        TabladatosMagnitud.AddCell("Fecha");
                        // First and last here mean the earliest and latest plotted session,
                        // because the list is still in session order.
                        TabladatosMagnitud.AddCell("Primero");
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.First().Magnitud.ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.First().Terapia.ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.First().Fecha.ToString());
                        TabladatosMagnitud.AddCell("Último");
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Last().Magnitud.ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Last().Terapia.ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Last().Fecha.ToString());

                        // This sort reorders the shared list in place. From here on, Last and
                        // First give the entries with the highest and lowest magnitude.
                        ListaSimetriaCompleta.Sort((s1, s2) => s1.Magnitud.CompareTo(s2.Magnitud));
                        TabladatosMagnitud.AddCell("Máximo");
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Max(s => s.Magnitud).ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Last().Terapia.ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Last().Fecha.ToString());
                        TabladatosMagnitud.AddCell("Mínimo");
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.Min(s => s.Magnitud).ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.First().Terapia.ToString());
                        TabladatosMagnitud.AddCell(ListaSimetriaCompleta.First().Fecha.ToString());





                        Informe.Add(new iTextSharp.text.Paragraph(" "));
                        Informe.Add(TabladatosMagnitud);

                        // The count is at least 1 here, because this branch only runs when the
                        // list is not empty.
                        mediaMagnitud = totalMagnitud / ListaSimetriaCompleta.Count();

                        iTextSharp.text.Chunk ChunkMdErrAngular = new iTextSharp.text.Chunk(" Media de la simetría de la velocidad: " + mediaMagnitud, iTextSharp.text.FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));


                        iTextSharp.text.Paragraph paragraphSimilitud = new iTextSharp.text.Paragraph(ChunkMdErrAngular);
                        paragraphSimilitud.Alignment = Element.ALIGN_CENTER;
                        Informe.Add(paragraphSimilitud);

                        //INFORME ANGULO DE ERROR
                        ListaSimetriaCompleta = ListaSimetriaCompleta.OrderBy(o => o.Terapia).ToList();
                        TabladatosAngulo.AddCell("Valor");
                        TabladatosAngulo.AddCell("Simetría angular");
                        TabladatosAngulo.AddCell("Terapia");
                        TabladatosAngulo.AddCell("Fecha");
                        TabladatosAngulo.AddCell("Primero");
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.First().Angulo.ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.First().Terapia.ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.First().Fecha.ToString());
                        TabladatosAngulo.AddCell("Último");
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Last().Angulo.ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Last().Terapia.ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Last().Fecha.ToString());
                        // After this sort, Last and First are the entries with the largest and
                        // smallest angle symmetry.
                        ListaSimetriaCompleta.Sort((s1, s2) => s1.Angulo.CompareTo(s2.Angulo));
                        TabladatosAngulo.AddCell("Máximo");
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Max(s => s.Angulo).ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Last().Terapia.ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Last().Fecha.ToString());
                        TabladatosAngulo.AddCell("Mínimo");
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.Min(s => s.Angulo).ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.First().Terapia.ToString());
                        TabladatosAngulo.AddCell(ListaSimetriaCompleta.First().Fecha.ToString());

                        Informe.Add(new iTextSharp.text.Paragraph(" "));
                        Informe.Add(TabladatosAngulo);


                        mediaAngulo = totalangulo / ListaSimetriaCompleta.Count();

                        ChunkMdErrAngular = new iTextSharp.text.Chunk(" Media de la simetría del ángulo: " + mediaAngulo, iTextSharp.text.FontFactory.GetFont("ARIAL", 12, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));


                        paragraphSimilitud = new iTextSharp.text.Paragraph(ChunkMdErrAngular);
                        paragraphSimilitud.Alignment = Element.ALIGN_CENTER;

                        Informe.Add(paragraphSimilitud);

                        //Crear elemento imagen y lo añadimos al documento

                        iTextSharp.text.Image GraficaVA = iTextSharp.text.Image.GetInstance(Ruta + nombreGraficoVA + cbPaciente.SelectedValue + ".Png");
                        GraficaVA.Alignment = iTextSharp.text.Image.ALIGN_CENTER;
                        // The chart image is scaled so that its width is 500 points in the PDF.
                        // For example, an 800-pixel-wide image is set to 62.5 percent.
                        GraficaVA.ScalePercent((500f / GraficaVA.Width) * 100);
                        Informe.Add(GraficaVA);
                        // The temporary image is removed once it has been added to the report. An
                        // exception before this point leaves the file on disk.
                        System.IO.File.Delete(Ruta + nombreGraficoVA + cbPaciente.SelectedValue + ".Png");

                    }
                }
                else
                {
                    // This message appears when no session passed the sample-count and 30 percent
                    // thresholds.
                    MessageBox.Show("No hay suficientes datos para gráficar la simetría velocidad y ángulo");
                }
            }
            catch (Exception ex)
            {
                // The message, source, stack trace and failing method are all shown together in
                // one box.
                MessageBox.Show("Error debido a: " + ex.Message + "\r\nError debido a: " + ex.Source +
                    "\r\nError debido a: " + ex.StackTrace + "\r\nError debido a: " + ex.TargetSite);
            }
        }
    }
}
