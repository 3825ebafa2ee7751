/*
 * Builds, for one patient, one therapy type and an inclusive range of therapy ids, a per-therapy
 * mean and sample standard deviation of the distance from each recorded position to its desired
 * point. It then charts these values and, if asked, adds them to a PDF report. The samples come
 * from one joined query and are walked in therapy order, with a null sentinel closing the last
 * group. Each group with enough samples becomes one Series item holding Media, Desviacion, Fecha
 * and Terapia. The chart reads that list by data binding, and when GenerarGrafico is set the same
 * list drives two summary tables, overall averages and an image of the chart added to Informe.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evolucion
{
	public static partial class Metodos
	{
		/// <summary>
		/// The three combo boxes must have selected values that parse as integers. A
		/// ValorTipoTerapia of 2 mirrors the desired points. Ruta is joined to the file name by
		/// plain concatenation, so a directory path needs its own trailing separator.
		/// </summary>
		public static void graficaMedia(bool GenerarGrafico, Document Informe, int ValorTipoTerapia, ComboBox cbPaciente, ComboBox CbRangoTerapiaSuperior, ComboBox cbRangoTerapiaInferior, Chart GrafTrayectoria, bbddDataContext bd, string Ruta)
		{
			try
			{
				// A null SelectedValue throws here, and the catch block at the end reports it.
				string idPacienteSeleccionado = cbPaciente.SelectedValue.ToString();
				string rangoSuperior = CbRangoTerapiaSuperior.SelectedValue.ToString();
				string rangoInferior = cbRangoTerapiaInferior.SelectedValue.ToString();
				int tipoTerapia = ValorTipoTerapia;
				// Both range bounds are inclusive, so the therapies chosen as the lower and upper
				// limits are read too. Rows are sorted by IdMuestra in the database, then
				// re-sorted in memory by IdTerapia, because the loop expects each therapy's rows
				// to arrive together.
				var muestras = (from h in bd.Muestra.Join(bd.TerapiaBM, consulta => consulta.IdTerapia, Terapia => Terapia.IdTerapia, (consulta, Terapia) => new
					{
						consulta,
						Terapia
					})
					where h.Terapia.IdPaciente == int.Parse(idPacienteSeleccionado) && h.Terapia.IdTerapia >= int.Parse(rangoInferior) && h.Terapia.IdTerapia <= int.Parse(rangoSuperior) && h.Terapia.TipoTerapia == tipoTerapia
					orderby h.consulta.IdMuestra
					select new
					{
						IdTerapia = h.Terapia.IdTerapia,
						IdMuestra = h.consulta.IdMuestra,
						PosicionX = h.consulta.PosicionX,
						PosicionY = h.consulta.PosicionY,
						PuntoDeseadoX = h.consulta.PuntoDeseadoX,
						PuntoDeseadoY = h.consulta.PuntoDeseadoY,
						IdPaciente = h.Terapia.IdPaciente,
						Fecha = h.Terapia.Fecha
					}).ToList().OrderBy(o => o.IdTerapia)
					.ToList();
				// Gets one item for each therapy that passes the sample threshold. Items are added
				// as each therapy closes, which is already ascending IdTerapia.
				List<Series> resultados = new List<Series>();
				string fecha = "";
				// First throws when no row matches the filters, so that case reaches the catch
				// block rather than the "not enough data" message.
				int terapiaActual = muestras.First().IdTerapia;
				float posicionX = 0f;
				float posicionY = 0f;
				// These extremes are taken over every returned row of every therapy, skipped rows
				// included, so all therapies share one alignment of desired points to actual
				// positions.
				float minPosicionX = (float)muestras.Min(x => x.PosicionX).Value;
				// The scales stay 1, so desired points are only shifted, never resized.
				float escalaX = 1f;
				float minDeseadoX = muestras.Min(x => (float)x.PuntoDeseadoX.Value);
				float maxDeseadoX = muestras.Max(x => (float)x.PuntoDeseadoX.Value);
				float puntoX = 0f;
				float minPosicionY = (float)muestras.Min(x => x.PosicionY).Value;
				float maxDeseadoY = muestras.Max(x => (float)x.PuntoDeseadoY.Value);
				float minDeseadoY = muestras.Min(x => (float)x.PuntoDeseadoY.Value);
				float escalaY = 1f;
				float puntoY = 0f;
				// Per-therapy accumulators; they are reset each time a therapy closes.
				int contador = 0;
				float sumaDistancias = 0f;
				float media = 0f;
				float sumaCuadrados = 0f;
				float distancia = 0f;
				float desviacion = 0f;
				List<double> distancias = new List<double>();
				// Counts rows since the start or since the last therapy change, and a row is used
				// only once this count exceeds 4. The first therapy loses its first five rows.
				// Each later therapy loses its first four: the changing row is spent on the close
				// step, then the rows counted 2, 3 and 4 are skipped.
				int muestrasLeidas = 0;
				// The null row after the last one closes the last therapy, as a row of another
				// therapy closes each one before it.
				foreach (var muestra in muestras.Append(null))
				{
					if (muestrasLeidas > 4)
					{
						// A row of another therapy, or the null sentinel, fails this test and
						// closes the current therapy.
						if (terapiaActual == muestra?.IdTerapia)
						{
							fecha = muestra.Fecha.ToString();
							posicionX = float.Parse(muestra.PosicionX.ToString());
							posicionY = float.Parse(muestra.PosicionY.ToString());
							// Type 2 mirrors the desired coordinates, so the largest desired value
							// lands on the smallest actual position. Example: with minPosicionX
							// 10, desired X from 0 to 50 and a desired X of 20, type 2 gives 10 -
							// (20 - 50) = 40, while the other branch gives 10 + (20 - 0) = 30.
							if (tipoTerapia == 2)
							{
								puntoX = minPosicionX - escalaX * (float.Parse(muestra.PuntoDeseadoX.ToString()) - maxDeseadoX);
								puntoY = minPosicionY - escalaY * (float.Parse(muestra.PuntoDeseadoY.ToString()) - maxDeseadoY);
							}
							else
							{
								puntoX = minPosicionX + escalaX * (float.Parse(muestra.PuntoDeseadoX.ToString()) - minDeseadoX);
								puntoY = minPosicionY + escalaY * (float.Parse(muestra.PuntoDeseadoY.ToString()) - minDeseadoY);
							}
							// Euclidean distance in the plane. Each value is also kept in
							// distancias for the deviation's second pass over the data.
							distancia = (float)Math.Sqrt(Math.Pow(posicionX - puntoX, 2.0) + Math.Pow(posicionY - puntoY, 2.0));
							sumaDistancias += distancia;
							distancias.Add(distancia);
							contador++;
						}
						else
						{
							// A therapy yields a result only with more than 2500 counted rows, and
							// smaller ones are dropped without notice. This also keeps contador -
							// 1 at 2500 or more, so the division below is never by zero.
							if (contador > 2500)
							{
								media = sumaDistancias / contador;
								sumaDistancias = 0f;
								sumaCuadrados = 0f;
								for (int i = 0; i < contador; i++)
								{
									sumaCuadrados = (float)(sumaCuadrados + Math.Pow(distancias[i] - media, 2.0));
								}
								// Sample standard deviation, dividing by n - 1. Example of the
								// formula with distances 1 and 3: mean 2, squares 1 + 1 = 2, 2 / 1
								// = 2, deviation about 1.414.
								desviacion = (float)Math.Sqrt(sumaCuadrados / (contador - 1));
								resultados.Add(new Series
								{
									Media = media,
									Desviacion = desviacion,
									Fecha = fecha,
									Terapia = terapiaActual
								});
							}
							// Resets the accumulators for the next therapy, whether or not the
							// closed one was kept.
							sumaDistancias = 0f;
							distancias.Clear();
							contador = 0;
							// On the null sentinel the current therapy is kept; this has no effect
							// because the loop ends there.
							terapiaActual = muestra?.IdTerapia ?? terapiaActual;
							// Set to 1 so that, after the increment below, the new therapy's next
							// row is counted as 2.
							muestrasLeidas = 1;
						}
					}
					muestrasLeidas++;
				}
				// This order sets the chart's x order and which items are first and last in the
				// subtitle and tables.
				List<Series> seriesOrdenadas = resultados.OrderBy(u => u.Terapia).ToList();
				// The list is empty when no therapy in range reached the threshold.
				if (seriesOrdenadas.Any())
				{
					// The area, series and titles are rebuilt on every call, so repeated calls do
					// not stack series. The series names double as lookup keys.
					GrafTrayectoria.ChartAreas.Clear();
					GrafTrayectoria.ChartAreas.Add("media");
					GrafTrayectoria.Series.Clear();
					GrafTrayectoria.DataSource = null;
					// XValueMember and YValueMembers name properties of the items in this list, so
					// those names must match Terapia, Media and Desviacion.
					GrafTrayectoria.DataSource = seriesOrdenadas;
					GrafTrayectoria.Series.Add("Distancia media de las posiciones realizadas a posiciones deseadas");
					GrafTrayectoria.Series["Distancia media de las posiciones realizadas a posiciones deseadas"].XValueMember = "Terapia";
					GrafTrayectoria.Series["Distancia media de las posiciones realizadas a posiciones deseadas"].YValueMembers = "Media";
					GrafTrayectoria.Series["Distancia media de las posiciones realizadas a posiciones deseadas"].ChartType = SeriesChartType.Line;
					GrafTrayectoria.Series["Distancia media de las posiciones realizadas a posiciones deseadas"].BorderWidth = 3;
					GrafTrayectoria.Series.Add("Desviación Estandar de las posiciones realizadas a posiciones deseadas");
					GrafTrayectoria.Series["Desviación Estandar de las posiciones realizadas a posiciones deseadas"].XValueMember = "Terapia";
					GrafTrayectoria.Series["Desviación Estandar de las posiciones realizadas a posiciones deseadas"].YValueMembers = "Desviacion";
					GrafTrayectoria.Series["Desviación Estandar de las posiciones realizadas a posiciones deseadas"].ChartType = SeriesChartType.Line;
					GrafTrayectoria.Series["Desviación Estandar de las posiciones realizadas a posiciones deseadas"].BorderWidth = 3;
					GrafTrayectoria.ChartAreas["media"].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
					GrafTrayectoria.ChartAreas["media"].AxisX.LineColor = Color.Black;
					GrafTrayectoria.ChartAreas["media"].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
					GrafTrayectoria.ChartAreas["media"].AxisY.LineColor = Color.Black;
					GrafTrayectoria.ChartAreas["media"].CursorX.LineWidth = 9;
					GrafTrayectoria.ChartAreas["media"].CursorY.LineWidth = 9;
					GrafTrayectoria.ChartAreas["media"].Visible = true;
					GrafTrayectoria.ChartAreas["media"].AxisX.Title = "Terapias";
					GrafTrayectoria.ChartAreas["media"].AxisY.Title = "Distancia(mm)";
					GrafTrayectoria.ChartAreas["media"].AxisX.TitleForeColor = Color.Fuchsia;
					GrafTrayectoria.ChartAreas["media"].AxisY.TitleForeColor = Color.Fuchsia;
					GrafTrayectoria.Titles.Clear();
					GrafTrayectoria.Titles.Add("Media y desviación");
					// The range shown runs from the first to the last therapy that produced a
					// result, which can be narrower than the bounds picked in the combo boxes.
					string subtitulo = "Paciente = " + idPacienteSeleccionado + " Tipo de terapia = " + tipoTerapia + " Rango = Desde " + seriesOrdenadas.First().Terapia + " hasta " + seriesOrdenadas.Last().Terapia;
					GrafTrayectoria.Titles.Add(subtitulo);
					if (GenerarGrafico)
					{
						float sumaMedias = 0f;
						float sumaDesviaciones = 0f;
						float mediaMedias = 0f;
						float mediaDesviaciones = 0f;
						string prefijo = "Media_Desviacion_Paciente_";
						// Saves the chart so it can be loaded as a PDF image further down. The
						// same path is rebuilt for that load and for the delete, so all three
						// expressions must stay identical.
						GrafTrayectoria.SaveImage(Ruta + prefijo + cbPaciente.SelectedValue + ".Png", ImageFormat.Png);
						Chunk chunk = new Chunk("Media: es la suma de la diferencia de los puntos geométricos en el plano en x y en y recorridos por el paciente con respecto a los puntos deseados, dividido entre el número de puntos recorridos.\n Desviación típica: es el sumatorio de la raíz cuadrada del cuadrado de la diferencia de los puntos geométricos en el plano en x y en y recorridos por el paciente con respecto a los puntos deseados, dividido entre el número de puntos recorridos.\n Los índices que tendremos serán la media y la desviación típica de los puntos de cada terapia.", FontFactory.GetFont("ARIAL", 11f));
						Paragraph paragraph = new Paragraph(chunk);
						paragraph.Alignment = Element.ALIGN_CENTER;
						Informe.Add(paragraph);
						PdfPTable tablaMedia = new PdfPTable(4);
						PdfPTable tablaDesviacion = new PdfPTable(4);
						foreach (Series serie in resultados)
						{
							sumaMedias += serie.Media;
							sumaDesviaciones += serie.Desviacion;
						}
						// Each table has four columns, so cells go in fours: a header row, then
						// the first and last therapy in therapy order.
						tablaMedia.AddCell("Valor");
						tablaMedia.AddCell("media");
						tablaMedia.AddCell("Número de terapía");
						tablaMedia.AddCell("Fecha");
						tablaMedia.AddCell("Primero");
						tablaMedia.AddCell(seriesOrdenadas.First().Media.ToString());
						tablaMedia.AddCell(seriesOrdenadas.First().Terapia.ToString());
						tablaMedia.AddCell(seriesOrdenadas.First().Fecha);
						tablaMedia.AddCell("Último");
						tablaMedia.AddCell(seriesOrdenadas.Last().Media.ToString());
						tablaMedia.AddCell(seriesOrdenadas.Last().Terapia.ToString());
						tablaMedia.AddCell(seriesOrdenadas.Last().Fecha);
						// After sorting by Media, Last and First are the therapies with the
						// highest and lowest mean, matching the Max and Min printed beside them.
						seriesOrdenadas.Sort((x, y) => x.Media.CompareTo(y.Media));
						tablaMedia.AddCell("Máximo");
						tablaMedia.AddCell(seriesOrdenadas.Max(x => x.Media).ToString());
						tablaMedia.AddCell(seriesOrdenadas.Last().Terapia.ToString());
						tablaMedia.AddCell(seriesOrdenadas.Last().Fecha);
						tablaMedia.AddCell("Mínimo");
						tablaMedia.AddCell(seriesOrdenadas.Min(x => x.Media).ToString());
						tablaMedia.AddCell(seriesOrdenadas.First().Terapia.ToString());
						tablaMedia.AddCell(seriesOrdenadas.First().Fecha);
						Informe.Add(new Paragraph(" "));
						Informe.Add(tablaMedia);
						// Mean of the per-therapy means, with every therapy weighted equally
						// whatever its sample count.
						mediaMedias = sumaMedias / seriesOrdenadas.Count();
						Chunk resumen = new Chunk(" Media: " + mediaMedias, FontFactory.GetFont("ARIAL", 12f, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
						Paragraph parrafoResumen = new Paragraph(resumen);
						parrafoResumen.Alignment = Element.ALIGN_CENTER;
						Informe.Add(parrafoResumen);
						// Back in therapy order, so the deviation table's first and last rows show the
						// first and last therapy.
						seriesOrdenadas = seriesOrdenadas.OrderBy(u => u.Terapia).ToList();
						tablaDesviacion.AddCell("Valor");
						tablaDesviacion.AddCell("Desviación");
						tablaDesviacion.AddCell("Número de terapía");
						tablaDesviacion.AddCell("Fecha");
						tablaDesviacion.AddCell("Primero");
						tablaDesviacion.AddCell(seriesOrdenadas.First().Desviacion.ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.First().Terapia.ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.First().Fecha);
						tablaDesviacion.AddCell("Último");
						tablaDesviacion.AddCell(seriesOrdenadas.Last().Desviacion.ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.Last().Terapia.ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.Last().Fecha);
						// Same as for the means: after this sort, Last and First are the highest
						// and lowest deviation.
						seriesOrdenadas.Sort((x, y) => x.Desviacion.CompareTo(y.Desviacion));
						tablaDesviacion.AddCell("Máximo");
						tablaDesviacion.AddCell(seriesOrdenadas.Max(x => x.Desviacion).ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.Last().Terapia.ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.Last().Fecha);
						tablaDesviacion.AddCell("Mínimo");
						tablaDesviacion.AddCell(seriesOrdenadas.Min(x => x.Desviacion).ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.First().Terapia.ToString());
						tablaDesviacion.AddCell(seriesOrdenadas.First().Fecha);
						Informe.Add(new Paragraph(" "));
						Informe.Add(tablaDesviacion);
						mediaDesviaciones = sumaDesviaciones / seriesOrdenadas.Count();
						resumen = new Chunk(" Media de desviación: " + mediaDesviaciones, FontFactory.GetFont("ARIAL", 12f, iTextSharp.text.Font.UNDERLINE, BaseColor.Blue));
						parrafoResumen = new Paragraph(resumen);
						parrafoResumen.Alignment = Element.ALIGN_CENTER;
						Informe.Add(parrafoResumen);
						// Reads back the PNG saved above. The file is deleted only after this read
						// and after the image is added.
						iTextSharp.text.Image imagen = iTextSharp.text.Image.GetInstance(Ruta + prefijo + cbPaciente.SelectedValue + ".Png");
						imagen.Alignment = iTextSharp.text.Image.ALIGN_CENTER;
						// Scales the image to a width of 500 whatever its original size; a width
						// of 1000 gives 500 / 1000 * 100 = 50 percent.
						imagen.ScalePercent(500f / imagen.Width * 100f);
						Informe.Add(imagen);
						File.Delete(Ruta + prefijo + cbPaciente.SelectedValue + ".Png");
					}
				}
				else
				{
					// Reached when rows exist but no therapy had more than 2500 counted rows.
					MessageBox.Show("No hay suficientes datos para gráficar la media y la desviación");
				}
			}
			catch (Exception ex)
			{
				// Every failure ends here and nothing is rethrown. Informe keeps whatever was
				// added to it before the failure.
				MessageBox.Show("Error debido a: " + ex.Message + "\r\n" + "Error debido a: " + ex.Source + "\r\n" + "Error debido a: " + ex.StackTrace + "\r\n" + "Error debido a: " + ex.TargetSite);
			}
		}
	}
}
