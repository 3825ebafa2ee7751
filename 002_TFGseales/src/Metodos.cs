/*
 * Builds chart plots for one therapy from sample rows read through a database context. Each public
 * method parses the therapy number and loads that therapy's Muestra rows in IdMuestra order, along
 * with its TipoTerapia value. It skips the first five rows and turns the rest into rows of the
 * Series type, whose property names the chart series bind to. Desired coordinates are shifted onto
 * the smallest measured position, and they are mirrored when TipoTerapia is 2. The four time-based
 * methods also convert each sample's Tiempo text to seconds and keep only samples strictly between
 * the given bounds. Every method clears the chart's areas and series before rebuilding them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace TFG_señales
{
    /// <summary>
    /// Stateless helpers: each method reads what it needs only from its arguments and writes only
    /// to the chart it is given, so calls don't depend on one another.
    /// </summary>
    public static class Metodos
    {
        /// <summary>
        /// Plots the measured path (PosicionX, PosicionY) against the shifted desired path in one
        /// XY area, using stored values unscaled and with no time filter.
        /// </summary>
        public static void graficoTrayectoria(string nTerapia, bbddDataContext bd, System.Windows.Forms.DataVisualization.Charting.Chart GrafTrayectoria)
        {
            // int.Parse throws FormatException on non-numeric text, and this happens before the
            // chart is touched.
            int nT = int.Parse(nTerapia);
           // Deferred query: nothing runs against the database until ToList below. Rows are
           // dropped when PuntoDeseadoX, PuntoDeseadoY or PosicionY equals 200, and PosicionX is
           // not checked.
           var consulta = from consul in bd.Muestra
                        where consul.IdTerapia == nT && consul.PuntoDeseadoX != 200 && consul.PuntoDeseadoY != 200 && consul.PosicionY != 200
                        orderby consul.IdMuestra ascending
                        select consul;
           // Only the TipoTerapia column is selected, and it decides below whether the desired
           // path is mirrored.
           var consulta1 = from consul in bd.TerapiaBM 
                           where consul.IdTerapia == nT 
                           select consul.TipoTerapia;
            // The IdMuestra order is applied again after Distinct, so the final list keeps that
            // order whatever Distinct does to the earlier orderby. The five-row skip and the line
            // drawing both depend on this order.
            var consulta2 = consulta.Distinct().OrderBy(consul => consul.IdMuestra);
            var List = consulta2.ToList();
            // Last() throws InvalidOperationException when the therapy has no TerapiaBM row. With
            // several rows the last one returned is used, and with no orderby the database decides
            // which one that is.
            int tipo = (int)consulta1.ToList().Last();
            List<Series> series = new List<Series>();

            int j = 0;
            // Xo and Yo are the smallest measured positions over every filtered row, including the
            // five skipped ones. An empty row list makes these aggregates fail before the chart is
            // changed.
            float Xo = (float)List.Min(x => x.PosicionX);
            float kx = 1;
            // Xmax takes the smallest desired X and Xmin the largest. The formulas below pair them
            // so that the chosen extreme of the desired values lands exactly on Xo.
            float Xmax = (float)List.Min(x => x.PuntoDeseadoX);
            float Xmin = (float)List.Max(x => x.PuntoDeseadoX);
            float Px = 0;

            float Yo = (float)List.Min(x => x.PosicionY);
            float Ymax = (float)List.Max(x => x.PuntoDeseadoY);
            float Ymin = (float)List.Min(x => x.PuntoDeseadoY);
            float ky = 1;

            float Py = 0;
            int i = 0;
            foreach (Muestra dato in List )
            {
                // Rows 0 to 4 of the ordered list are skipped. With five rows or fewer, no points
                // are produced and both series end up empty.
                if (i > 4)
                {
                    // Type 2 mirrors the desired path, so the largest desired X and Y land on Xo
                    // and Yo and smaller values plot above them. Example: with Xo = 100 and
                    // desired X from 300 to 500, 500 gives 100 - (500 - 500) = 100 and 300 gives
                    // 100 - (300 - 500) = 300.
                    if (tipo == 2)
                    {
                        Px = Xo - kx * ((float.Parse(dato.PuntoDeseadoX.ToString())) - Xmin);
                        Py = Yo - ky * ((float.Parse(dato.PuntoDeseadoY.ToString())) - Ymax);
                    }
                    else
                    {
                        // Other types translate the path without mirroring, so the smallest
                        // desired X and Y land on Xo and Yo. With Xo = 100 and desired X from 300
                        // to 500, 300 gives 100 and 500 gives 300.
                        Px = Xo + kx * ((float.Parse(dato.PuntoDeseadoX.ToString())) - Xmax);
                        Py = Yo + ky * ((float.Parse(dato.PuntoDeseadoY.ToString())) - Ymin);
                    }
                    // Each row pairs the shifted desired point (Pxf, Pyf) with the measured point
                    // (Px, Py). float.Parse of ToString converts through text, using the current
                    // culture for both steps.
                    series.Add(new Series()
                    {
                        Pxf = Px,
                        Pyf = Py,
                        Px = float.Parse(dato.PosicionX.ToString()),
                        Py = float.Parse(dato.PosicionY.ToString())
                    });
                    j++;

                }
                i++;
            }

            // Clearing first stops areas and series left by the other methods (PlotVelocidad,
            // PlotFuerza, PlotPosicion) from staying on a reused chart.
            GrafTrayectoria.ChartAreas.Clear();
            GrafTrayectoria.ChartAreas.Add("Trayectoria");

            GrafTrayectoria.Series.Clear();
            // DataSource is reset to null before the new list is assigned. The chart reads the
            // bound members from this list when it data-binds.
            GrafTrayectoria.DataSource = null;
            GrafTrayectoria.DataSource = series;

            GrafTrayectoria.Series.Add("Trayectoria Realizada");
            // XValueMember and YValueMembers name properties of the Series row type. Renaming
            // those properties breaks the binding at runtime rather than at compile time.
            GrafTrayectoria.Series["Trayectoria Realizada"].XValueMember = "Px";
            GrafTrayectoria.Series["Trayectoria Realizada"].YValueMembers = "Py";
            GrafTrayectoria.Series.Add("Trayectoria Deseada");
            GrafTrayectoria.Series["Trayectoria Deseada"].XValueMember = "Pxf";
            GrafTrayectoria.Series["Trayectoria Deseada"].YValueMembers = "Pyf";
            GrafTrayectoria.Series["Trayectoria Realizada"].ChartType = SeriesChartType.Line;
            GrafTrayectoria.Series["Trayectoria Realizada"].BorderWidth = 3;
            GrafTrayectoria.Series["Trayectoria Deseada"].ChartType = SeriesChartType.Line;
            GrafTrayectoria.Series["Trayectoria Deseada"].BorderWidth = 3;

            GrafTrayectoria.ChartAreas["Trayectoria"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
            GrafTrayectoria.ChartAreas["Trayectoria"].AxisX.LineColor = Color.Black;

            GrafTrayectoria.ChartAreas["Trayectoria"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
            GrafTrayectoria.ChartAreas["Trayectoria"].AxisY.LineColor = Color.Black;
            GrafTrayectoria.ChartAreas["Trayectoria"].CursorX.LineWidth = 9;
            GrafTrayectoria.ChartAreas["Trayectoria"].CursorY.LineWidth = 9;
            GrafTrayectoria.ChartAreas["Trayectoria"].Visible = true;

            // The titles are in millimetres because this method plots stored values as they are,
            // while the time-based methods divide by 1000 and title their axes in metres.
            GrafTrayectoria.ChartAreas["Trayectoria"].AxisX.Title = "Posición en el eje X(mm)";
            GrafTrayectoria.ChartAreas["Trayectoria"].AxisY.Title = "Posición en el eje Y(mm)";
            GrafTrayectoria.ChartAreas["Trayectoria"].AxisX.LabelStyle.Format = "0";
        }

        /// <summary>
        /// Plots X velocity against time in one area, and measured versus desired X position in a
        /// second area, for samples whose time lies strictly between Desde and Hasta seconds.
        /// </summary>
        public static void graficoVelocidadX(string Desde, string Hasta, string nTerapia, bbddDataContext bd, System.Windows.Forms.DataVisualization.Charting.Chart GrafTrayectoria)
        {
            // Desde and Hasta must be integer text; int.Parse rejects a value such as 1.5 with
            // FormatException.
            int minimo = int.Parse(Desde);
            int maximo = int.Parse(Hasta);
            int nT = int.Parse(nTerapia);

            // Besides the 200 checks, rows with PuntoDeseadoX equal to 993 or PuntoDeseadoY equal
            // to 770 are also excluded here.
            var consulta = from consul in bd.Muestra
                           where consul.IdTerapia == nT && consul.PuntoDeseadoX != 200 && consul.PuntoDeseadoY != 200 && consul.PosicionY != 200
                                                        && consul.PuntoDeseadoX != 993 && consul.PuntoDeseadoY != 770
                           orderby consul.IdMuestra ascending
                           select consul;

            var consulta2 = consulta.Distinct().OrderBy(consul => consul.IdMuestra);
            var List = consulta2.ToList();

            var consulta1 = from consul in bd.TerapiaBM
                            where consul.IdTerapia == nT
                            select consul.TipoTerapia;

            // tipo is nullable here. A null TipoTerapia fails the == 2 test and takes the
            // unmirrored branch.
            int? tipo = consulta1.ToList().Last();

            string[] Tim;

            List<Series> series = new List<Series>();

            float Xo = (float)List.Min(x => x.PosicionX);
            float kx = 1;
            // Here Xmax is the largest desired X and Xmin the smallest. The branches use them the
            // other way round from graficoTrayectoria and give the same mapping: the largest
            // desired X lands on Xo for type 2, and the smallest for other types.
            float Xmax = (float)List.Max(x => x.PuntoDeseadoX);
            float Xmin = (float)List.Min(x => x.PuntoDeseadoX);
            float Px = 0;
            int i = 0;

            foreach (Muestra dato in List)
            {
                if (i > 4)
                {
                    if (tipo == 2)
                    {
                        Px = Xo - kx * ((float.Parse(dato.PuntoDeseadoX.ToString())) - Xmax);
                    }
                    else
                    {
                        Px = Xo + kx * ((float.Parse(dato.PuntoDeseadoX.ToString())) - Xmin);
                    }
                    // Tiempo must hold at least three colon-separated fields, or Tim[2] throws
                    // IndexOutOfRangeException. decimal.Parse reads each field using the current
                    // culture.
                    Tim = dato.Tiempo.Split(':');
                    decimal Timh = decimal.Parse(Tim[0]) * 3600;
                    decimal Timm = decimal.Parse(Tim[1]) * 60;
                    decimal Tims = decimal.Parse(Tim[2]);
                    // Division binds before addition, so only the third field is divided by
                    // 10,000,000, which counts it in units of 10^-7 seconds. Example:
                    // "1:02:350000000" gives 3600 + 120 + 35 = 3755 seconds.
                    float Tiempo = (float)(Timh + Timm + Tims / 10000000);
                    // Both bounds are exclusive: with Desde 10 and Hasta 20, a sample at exactly
                    // 10.0 s is dropped and one at 10.5 s is kept. The five-row skip is counted
                    // before this filter, so it removes the first five rows overall, not the first
                    // five rows in range.
                    if (Tiempo > minimo && Tiempo < maximo)
                    {
                        // Velocity and both positions are divided by 1000 to match the metre-based
                        // axis titles. Pxf is the shifted desired X computed above.
                        series.Add(new Series()
                        {
                            t = Tiempo,
                            Vx = float.Parse(dato.VelocidadX.ToString()) / 1000,
                            Px = float.Parse(dato.PosicionX.ToString()) / 1000,
                            Pxf = Px / 1000,
                        });
                    }
                }
                i++;
            }
            GrafTrayectoria.Series.Clear();
            GrafTrayectoria.ChartAreas.Clear();
            // The list is bound before any series exists, and the series added next pick their
            // members from it by name.
            GrafTrayectoria.DataSource = series;
            GrafTrayectoria.ChartAreas.Add("PlotVelocidad");

            GrafTrayectoria.Series.Add("Velocidad en el eje X");
            GrafTrayectoria.Series["Velocidad en el eje X"].ChartArea = "PlotVelocidad";
            GrafTrayectoria.Series["Velocidad en el eje X"].XValueMember = "t";
            GrafTrayectoria.Series["Velocidad en el eje X"].YValueMembers = "Vx";
            GrafTrayectoria.Series["Velocidad en el eje X"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Velocidad en el eje X"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotVelocidad"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotVelocidad"].AxisY.Title = "Velocidad en X(m/s)";
            GrafTrayectoria.ChartAreas["PlotVelocidad"].AxisX.LabelStyle.Format = "0";
            

            // A second area holds the measured and desired X positions against the same time
            // member t.
            GrafTrayectoria.ChartAreas.Add("PlotPosicion");
            GrafTrayectoria.Series.Add("Puntos realizados en el eje X");
            GrafTrayectoria.Series.Add("Puntos deseados en el eje X");
            GrafTrayectoria.Series["Puntos realizados en el eje X"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos realizados en el eje X"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos realizados en el eje X"].YValueMembers = "Px";
            GrafTrayectoria.Series["Puntos realizados en el eje X"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos realizados en el eje X"].BorderWidth = 4;

            GrafTrayectoria.Series["Puntos deseados en el eje X"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos deseados en el eje X"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos deseados en el eje X"].YValueMembers = "Pxf";
            GrafTrayectoria.Series["Puntos deseados en el eje X"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos deseados en el eje X"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisY.Title = "Posición en el eje X(m)";
        }

        /// <summary>
        /// Y-axis counterpart of graficoVelocidadX, plotting VelocidadY and PosicionY against the
        /// shifted desired Y. Its query applies none of the 200, 993 or 770 exclusions, so every
        /// sample of the therapy is considered.
        /// </summary>
        public static void graficoVelocidadY(string Desde, string Hasta, string nTerapia, bbddDataContext bd, System.Windows.Forms.DataVisualization.Charting.Chart GrafTrayectoria)
        {
            int minimo = int.Parse(Desde);
            int maximo = int.Parse(Hasta);
            int nT = int.Parse(nTerapia);
            var consulta = from consul in bd.Muestra
                           where consul.IdTerapia == nT 
                           orderby consul.IdMuestra ascending
                           select consul;
            var consulta2 = consulta.Distinct().OrderBy(consul => consul.IdMuestra);
            var List = consulta2.ToList();

            var consulta1 = from consul in bd.TerapiaBM
                            where consul.IdTerapia == nT
                            select consul.TipoTerapia;

            int? tipo = consulta1.ToList().Last();

            string[] Tim;

            List<Series> series = new List<Series>();

            // Despite their X names, Xo, Xmax and Xmin hold the smallest measured Y, the largest
            // desired Y and the smallest desired Y.
            float Xo = (float)List.Min(x => x.PosicionY);
            float kx = 1;
            float Xmax = (float)List.Max(x => x.PuntoDeseadoY);
            float Xmin = (float)List.Min(x => x.PuntoDeseadoY);
            float Px = 0;
            int j = 0;
            int i = 0;

            foreach (Muestra dato in List)
            {
                if (i > 4)
                {
                    // Type 2 puts the largest desired Y on Xo, and other types put the smallest
                    // there. Example: with Xo = 40, desired Y from 100 to 180 and type 2, 180
                    // gives 40 and 100 gives 120.
                    if (tipo == 2)
                    {
                        Px = Xo - kx * ((float.Parse(dato.PuntoDeseadoY.ToString())) - Xmax);
                    }
                    else
                    {
                        Px = Xo + kx * ((float.Parse(dato.PuntoDeseadoY.ToString())) - Xmin);
                    }
                    Tim = dato.Tiempo.Split(':');
                    decimal Timh = decimal.Parse(Tim[0]) * 3600;
                    decimal Timm = decimal.Parse(Tim[1]) * 60;
                    decimal Tims = decimal.Parse(Tim[2]);
                    float Tiempo = (float)(Timh + Timm + Tims / 10000000);
                    if (Tiempo > minimo && Tiempo < maximo)
                    {
                        // Rows fill only t, Py, Vy and Pyf, which are exactly the members the
                        // series below bind to.
                        series.Add(new Series()
                        {
                            t = Tiempo,
                            Py = float.Parse(dato.PosicionY.ToString()) / 1000,
                            Vy = float.Parse(dato.VelocidadY.ToString()) / 1000,
                            Pyf = Px / 1000,
                        });
                        j++;
                    }
                }
                i++;
            }

            GrafTrayectoria.Series.Clear();
            GrafTrayectoria.ChartAreas.Clear();
            GrafTrayectoria.DataSource = series;
            GrafTrayectoria.ChartAreas.Add("PlotVelocidad");

            GrafTrayectoria.Series.Add("Velocidad en el eje Y");
            GrafTrayectoria.Series["Velocidad en el eje Y"].ChartArea = "PlotVelocidad";
            GrafTrayectoria.Series["Velocidad en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Velocidad en el eje Y"].YValueMembers = "Vy";
            GrafTrayectoria.Series["Velocidad en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Velocidad en el eje Y"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotVelocidad"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas["PlotVelocidad"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotVelocidad"].AxisY.Title= "Velocidad  en Y(m/s)";
            GrafTrayectoria.ChartAreas.Add("PlotPosicion");
            GrafTrayectoria.Series.Add("Puntos realizados en el eje Y");
            GrafTrayectoria.Series.Add("Puntos deseados en el eje Y");
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].YValueMembers = "Py";
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].BorderWidth = 4;

            GrafTrayectoria.Series["Puntos deseados en el eje Y"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].YValueMembers = "Pyf";
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisY.Title = "Posición en el eje Y(m)";
        }

        /// <summary>
        /// Plots the patient's X force and a computed assisted force against time in one area, and
        /// measured versus desired X position in another, for samples strictly between Desde and
        /// Hasta seconds. Samples are gathered first so that acceleration can be taken from
        /// consecutive velocities.
        /// </summary>
        public static void graficoFuerzaX(string Desde, string Hasta, string nTerapia, bbddDataContext bd, System.Windows.Forms.DataVisualization.Charting.Chart GrafTrayectoria)
        {
            int minimo = int.Parse(Desde);
            int maximo = int.Parse(Hasta);
            int nT = int.Parse(nTerapia);

            var consulta = from consul in bd.Muestra
                           where consul.IdTerapia == nT
                           orderby consul.IdMuestra ascending
                           select consul;
            var consulta2 = consulta.Distinct().OrderBy(consul => consul.IdMuestra);
            var List = consulta2.ToList();

            var consulta1 = from consul in bd.TerapiaBM
                            where consul.IdTerapia == nT
                            select consul.TipoTerapia;

            int? tipo = consulta1.ToList().Last();

            string[] Tim;
            // These lists stay index-aligned. Each in-range sample appends exactly one value to
            // Tiem, Posx, velox, dPosx, Fuerx and dFuerx, and j counts these samples.
            List<float> Tiem = new List<float>();
            List<float> Posx = new List<float>();
            List<float> velox = new List<float>();
            List<float> dPosx = new List<float>();
            List<float> Fuerx = new List<float>();
            List<float> dFuerx = new List<float>();
            List<float> accelerax = new List<float>();
            List<float> dFuerxdet = new List<float>();
            List<Series> series = new List<Series>();

            int j = 0;
            float Xo = (float)List.Min(x => x.PosicionX);
            float kx = 1;
            // As in graficoTrayectoria, Xmax is the smallest desired X and Xmin the largest, so
            // type 2 puts the largest desired X on Xo and other types put the smallest there.
            float Xmax = (float)List.Min(x => x.PuntoDeseadoX);
            float Xmin = (float)List.Max(x => x.PuntoDeseadoX);
            float Px = 0;
            int i = 0;
            // m multiplies the acceleration and ms multiplies the velocity in the assisted-force
            // formula below.
            int m = 1;
            int ms = 18;

            foreach (Muestra dato in List)
            {
                if (i > 4)
                {
                    if (tipo == 2)
                    {
                        Px = Xo - kx * ((float.Parse(dato.PuntoDeseadoX.ToString())) - Xmin);
                    }
                    else
                    {
                        Px = Xo + kx * ((float.Parse(dato.PuntoDeseadoX.ToString())) - Xmax);
                    }
                    Tim = dato.Tiempo.Split(':');
                    decimal Timh = decimal.Parse(Tim[0]) * 3600;
                    decimal Timm = decimal.Parse(Tim[1]) * 60;
                    decimal Tims = decimal.Parse(Tim[2]);
                    float Tiempo = (float)(Timh + Timm + Tims / 10000000);
                    if (Tiempo > minimo && Tiempo < maximo)
                    {
                        Tiem.Add(Tiempo);
                        Posx.Add(float.Parse(dato.PosicionX.ToString()) / 1000);
                        velox.Add(float.Parse(dato.VelocidadX.ToString()) / 1000);
                        dPosx.Add(Px / 1000);
                        // Comparing a nullable int with 1.5 gives false when tipo is null, so a
                        // null type keeps the raw force. Types 2 and above have FuerzaX divided by
                        // 1000, while type 1 and below keep it as stored.
                        if (tipo > 1.5)
                        {
                            Fuerx.Add(float.Parse(dato.FuerzaX.ToString()) / 1000);
                        }
                        else
                        {
                            Fuerx.Add(float.Parse(dato.FuerzaX.ToString()));
                        }
                        // FuerzaAsistiva is kept unscaled and enters the formula below as a factor
                        // of the desired position.
                        dFuerx.Add(float.Parse(dato.FuerzaAsistiva.ToString()));
                        j++;
                    }
                }
                i++;
            }
            // The loop stops one short of j because each step needs the next sample. So j in-range
            // samples give j - 1 chart rows, and fewer than two samples plot nothing.
            for (int k = 0; k < j - 1; k++)
            {
                // Forward difference: velocities 0.10 and 0.15 m/s at 12.0 and 12.1 s give (0.15 -
                // 0.10) / 0.1 = 0.5. Two samples with equal times divide by zero in float and
                // yield infinity or NaN instead of throwing.
                accelerax.Add((velox[k + 1] - velox[k]) / (Tiem[k + 1] - Tiem[k]));
                // Assisted force = acceleration * m + ms * velocity + FuerzaAsistiva * desired
                // position - measured position. Example: 0.5 * 1 + 18 * 0.10 + 2 * 0.30 - 0.25 =
                // 2.65.
                dFuerxdet.Add(accelerax[k] * m + ms * velox[k] + dFuerx[k] * dPosx[k] - Posx[k]);
                // Each row takes the values at index k, so the last in-range sample feeds only the
                // final difference and never appears on the chart itself.
                series.Add(new Series()
                {
                    t = Tiem[k],
                    Px = Posx[k],
                    Pxf = dPosx[k],
                    Fx = Fuerx[k],
                    Fdx = dFuerxdet[k]
                });
            }


            // Fx and Fdx share the PlotFuerza area, while Px and Pxf go to PlotPosicion, and all
            // four series use t on the X axis.
            GrafTrayectoria.Series.Clear();
            GrafTrayectoria.ChartAreas.Clear();
            GrafTrayectoria.DataSource = series;
            GrafTrayectoria.ChartAreas.Add("PlotFuerza");
            GrafTrayectoria.Series.Add("Fuerza del paciente en el eje X");
            GrafTrayectoria.Series["Fuerza del paciente en el eje X"].ChartArea = "PlotFuerza";
            GrafTrayectoria.Series["Fuerza del paciente en el eje X"].XValueMember = "t";
            GrafTrayectoria.Series["Fuerza del paciente en el eje X"].YValueMembers = "Fx";
            GrafTrayectoria.Series["Fuerza del paciente en el eje X"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Fuerza del paciente en el eje X"].BorderWidth = 4;
            GrafTrayectoria.Series.Add("Fuerza asistida en el eje x");
            GrafTrayectoria.Series["Fuerza asistida en el eje x"].ChartArea = "PlotFuerza";
            GrafTrayectoria.Series["Fuerza asistida en el eje x"].XValueMember = "t";
            GrafTrayectoria.Series["Fuerza asistida en el eje x"].YValueMembers = "Fdx";
            GrafTrayectoria.Series["Fuerza asistida en el eje x"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Fuerza asistida en el eje x"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotFuerza"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotFuerza"].AxisY.Title = "Fuerza en X(N)";
            GrafTrayectoria.ChartAreas["PlotFuerza"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas.Add("PlotPosicion");
            GrafTrayectoria.Series.Add("Puntos realizados en el eje X");
            GrafTrayectoria.Series.Add("Puntos deseados en el eje X");
            GrafTrayectoria.Series["Puntos realizados en el eje X"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos realizados en el eje X"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos realizados en el eje X"].YValueMembers = "Px";
            GrafTrayectoria.Series["Puntos realizados en el eje X"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos realizados en el eje X"].BorderWidth = 4;

            GrafTrayectoria.Series["Puntos deseados en el eje X"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos deseados en el eje X"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos deseados en el eje X"].YValueMembers = "Pxf";
            GrafTrayectoria.Series["Puntos deseados en el eje X"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos deseados en el eje X"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisY.Title = "Posición en el eje X(m)";
        }

        /// <summary>
        /// Y-axis counterpart of graficoFuerzaX, using the same parallel lists, acceleration and
        /// assisted-force formula. It is fed with PosicionY, VelocidadY, FuerzaY and the shifted
        /// desired Y, and writes Py, Pyf, Fy and Fdy.
        /// </summary>
        public static void graficoFuerzaY(string Desde, string Hasta, string nTerapia, bbddDataContext bd, System.Windows.Forms.DataVisualization.Charting.Chart GrafTrayectoria)
        {
            int minimo = int.Parse(Desde);
            int maximo = int.Parse(Hasta);
            int nT = int.Parse(nTerapia);

            var consulta = from consul in bd.Muestra
                           where consul.IdTerapia == nT
                           orderby consul.IdMuestra ascending
                           select consul;
            var consulta2 = consulta.Distinct().OrderBy(consul => consul.IdMuestra);
            var List = consulta2.ToList();

            var consulta1 = from consul in bd.TerapiaBM
                            where consul.IdTerapia == nT
                            select consul.TipoTerapia;

            int? tipo = consulta1.ToList().Last();

            string[] Tim;
            // The lists keep their X names but hold Y-axis values.
            List<float> Tiem = new List<float>();
            List<float> Posx = new List<float>();
            List<float> velox = new List<float>();
            List<float> dPosx = new List<float>();
            List<float> Fuerx = new List<float>();
            List<float> dFuerx = new List<float>();
            List<float> accelerax = new List<float>();
            List<float> dFuerxdet = new List<float>();
            List<Series> series = new List<Series>();

            int j = 0;
            // Xmax is the largest desired Y and Xmin the smallest here. So type 2 puts the largest
            // desired Y on Xo and other types put the smallest there.
            float Xo = (float)List.Min(x => x.PosicionY);
            float Xmax = (float)List.Max(x => x.PuntoDeseadoY);
            float Xmin = (float)List.Min(x => x.PuntoDeseadoY);
            float kx = 1;
            float Px = 0;
            int i = 0;
            int m = 1;
            int ms = 18;

            foreach (Muestra dato in List)
            {
                if (i > 4)
                {
                    if (tipo == 2)
                    {
                        Px = Xo - kx * ((float.Parse(dato.PuntoDeseadoY.ToString())) - Xmax);
                    }
                    else
                    {
                        Px = Xo + kx * ((float.Parse(dato.PuntoDeseadoY.ToString())) - Xmin);
                    }
                    Tim = dato.Tiempo.Split(':');
                    decimal Timh = decimal.Parse(Tim[0]) * 3600;
                    decimal Timm = decimal.Parse(Tim[1]) * 60;
                    decimal Tims = decimal.Parse(Tim[2]);
                    float Tiempo = (float)(Timh + Timm + Tims / 10000000);
                    if (Tiempo > minimo && Tiempo < maximo)
                    {
                        Tiem.Add(Tiempo);
                        Posx.Add(float.Parse(dato.PosicionY.ToString()) / 1000);
                        velox.Add(float.Parse(dato.VelocidadY.ToString()) / 1000);
                        dPosx.Add(Px / 1000);

                        // Same scaling rule as the X method: FuerzaY is divided by 1000 only when
                        // tipo is non-null and above 1.5.
                        if (tipo > 1.5)
                        {
                            Fuerx.Add(float.Parse(dato.FuerzaY.ToString()) / 1000);
                        }
                        else
                        {
                            Fuerx.Add(float.Parse(dato.FuerzaY.ToString()));
                        }
                        dFuerx.Add(float.Parse(dato.FuerzaAsistiva.ToString()));
                        j++;
                    }
                }
                i++;
            }
            // As in graficoFuerzaX, j samples yield j - 1 rows, and the last sample is used only
            // for the final difference.
            for (int k = 0; k < j - 1; k++)
            {
                accelerax.Add((velox[k + 1] - velox[k]) / (Tiem[k + 1] - Tiem[k]));
                dFuerxdet.Add(accelerax[k] * m + ms * velox[k] + dFuerx[k] * dPosx[k] - Posx[k]);
                // Only Y members are set on each row, and only Y members are bound to the series
                // below.
                series.Add(new Series()
                {
                    t = Tiem[k],
                    Py = Posx[k],
                    Pyf = dPosx[k],
                    Fy = Fuerx[k],
                    Fdy = dFuerxdet[k]
                });
            }
            // The chart is rebuilt with the PlotFuerza and PlotPosicion areas, and each series
            // names its area explicitly.
            GrafTrayectoria.Series.Clear();
            GrafTrayectoria.ChartAreas.Clear();
            GrafTrayectoria.DataSource = series;
            GrafTrayectoria.ChartAreas.Add("PlotFuerza");

            GrafTrayectoria.Series.Add("Fuerza del paciente en el eje Y");
            GrafTrayectoria.Series["Fuerza del paciente en el eje Y"].ChartArea = "PlotFuerza";
            GrafTrayectoria.Series["Fuerza del paciente en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Fuerza del paciente en el eje Y"].YValueMembers = "Fy";
            GrafTrayectoria.Series["Fuerza del paciente en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Fuerza del paciente en el eje Y"].BorderWidth = 4;
            GrafTrayectoria.Series.Add("Fuerza asistida en el eje Y");
            GrafTrayectoria.Series["Fuerza asistida en el eje Y"].ChartArea = "PlotFuerza";
            GrafTrayectoria.Series["Fuerza asistida en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Fuerza asistida en el eje Y"].YValueMembers = "Fdy";
            GrafTrayectoria.Series["Fuerza asistida en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Fuerza asistida en el eje Y"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotFuerza"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas["PlotFuerza"].AxisX.Title="Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotFuerza"].AxisY.Title="Fuerza en Y(N)";
            
            GrafTrayectoria.ChartAreas.Add("PlotPosicion");
            GrafTrayectoria.Series.Add("Puntos realizados en el eje Y");
            GrafTrayectoria.Series.Add("Puntos deseados en el eje Y");
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].YValueMembers = "Py";
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos realizados en el eje Y"].BorderWidth = 4;

            GrafTrayectoria.Series["Puntos deseados en el eje Y"].ChartArea = "PlotPosicion";
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].XValueMember = "t";
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].YValueMembers = "Pyf";
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].ChartType = SeriesChartType.Spline;
            GrafTrayectoria.Series["Puntos deseados en el eje Y"].BorderWidth = 4;
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.LabelStyle.Format = "0";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisX.Title = "Tiempo(s)";
            GrafTrayectoria.ChartAreas["PlotPosicion"].AxisY.Title = "Posición en el eje Y(m)";
        }
    }
}
