/*
 * Sets up a window that loads patients and option lists at startup and keeps the other controls
 * disabled until a patient is committed. It then passes either one selected metric or every
 * checked metric to the Metodos graphing methods. All drawing shares one chart control, the data
 * context bd and the startup folder Ruta, and each Metodos call reads the combo boxes directly. A
 * report is a PDF that gets a heading and a section for each checked metric, and the file is
 * closed before the system viewer opens it.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace Evolucion
{
	public class Formulario : Form
	{
		private bbddDataContext bd = new bbddDataContext();

		/// <summary>
		/// The report PDF and the temporary chart images written by the Metodos methods are placed
		/// in this folder.
		/// </summary>
		private string Ruta = Application.StartupPath + "/";

		private IContainer components = null;

		private Chart GrafTrayectoria;

		private Panel panelSideMenu;

		private Label TextPaciente;

		private ComboBox cbPaciente;

		private Label TextTipoTerapia;

		private ComboBox cbTipoTerapia;

		private Label TextRangoTerapia;

		private ComboBox cbRangoTerapiaInferior;

		private ComboBox CbRangoTerapiaSuperior;

		private Label TextGrafico;

		private ComboBox cbTipoGrafico;

		private Button BotonCargarGrafica;

		private Label TextInforme;

		private CheckedListBox ListaGraficos;

		private Button botonGenerarInforme;

		public Formulario()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Draws the metric at the given index of the two metric lists; with GenerarGrafico the
		/// section is also written into Informe.
		/// </summary>
		protected void cargarGrafica(int indice, bool GenerarGrafico, Document Informe)
		{
			// Therapy type values start at 1, so list index 1 becomes type 2, the type that
			// graficaDireccional mirrors. The callers run comprobarSeleccion first, so the -1 of
			// an empty box is not passed on as 0.
			int ValorTipoTerapia = this.cbTipoTerapia.SelectedIndex + 1;
			// The index can come from the metric combo box or from the report check list, so the
			// same position in both lists is read as the same metric. An index outside 0 to 8,
			// such as -1 when no metric is chosen, only shows the message.
			switch (indice)
			{
			case 0:
				Metodos.graficaMarcador(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 1:
				Metodos.graficaError(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 2:
				Metodos.graficaMedia(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 3:
				Metodos.graficaMediaVelocidad(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 4:
				Metodos.graficaTiempoReacion(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 5:
				Metodos.graficaNumeroDeTemblores(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 6:
				Metodos.graficaDireccional(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 7:
				Metodos.graficaSimetriaVA(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			case 8:
				Metodos.graficaEvolucionFuerza(GenerarGrafico, Informe, ValorTipoTerapia, this.cbPaciente, this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.GrafTrayectoria, this.bd, this.Ruta);
				break;
			default:
				MessageBox.Show("Seleccione el tipo de grafico");
				break;
			}
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			CargaDatos.cargarCbPacientes(this.cbPaciente, this.bd);
			CargaDatos.cargarCbTipoTerapia(this.cbTipoTerapia);
			CargaDatos.cargarCbGraficas(this.cbTipoGrafico);
			CargaDatos.cargarListaCheckBox(this.ListaGraficos);
			// Everything except the patient box stays disabled until a patient is committed.
			CargaDatos.desactivarControles(this.cbTipoTerapia, this.cbTipoGrafico, this.BotonCargarGrafica, this.cbRangoTerapiaInferior, this.CbRangoTerapiaSuperior, this.ListaGraficos, this.botonGenerarInforme);
		}

		private void cbPaciente_SelectionChangeCommitted_1(object sender, System.EventArgs e)
		{
			// The range boxes are refilled for the chosen patient before the controls that depend
			// on them are enabled.
			CargaDatos.cargarCbRango(this.CbRangoTerapiaSuperior, this.cbRangoTerapiaInferior, this.bd, this.cbPaciente);
			this.cbTipoTerapia.Enabled = true;
			this.cbTipoGrafico.Enabled = true;
			this.BotonCargarGrafica.Enabled = true;
			this.cbRangoTerapiaInferior.Enabled = true;
			this.CbRangoTerapiaSuperior.Enabled = true;
			this.ListaGraficos.Enabled = true;
			this.botonGenerarInforme.Enabled = true;
		}

		private void BotonCargarGrafica_Click_1(object sender, System.EventArgs e)
		{
			if (Metodos.comprobarSeleccion(this.cbPaciente, this.cbTipoTerapia))
			{
				this.cargarGrafica(this.cbTipoGrafico.SelectedIndex, false, null);
			}
		}

		private void botonGenerarInforme_Click_1(object sender, System.EventArgs e)
		{
			if (!Metodos.comprobarSeleccion(this.cbPaciente, this.cbTipoTerapia))
			{
				return;
			}
			if (this.ListaGraficos.CheckedIndices.Count == 0)
			{
				MessageBox.Show("Porfavor, elija las gráficas del informe.");
				return;
			}
			try
			{
				// The file name depends only on the patient, so FileMode.Create overwrites an
				// earlier report for the same patient.
				string archivo = this.Ruta + "Informe_Paciente_" + this.cbPaciente.SelectedValue + ".pdf";
				Document informe = new Document();
				using (FileStream salida = new FileStream(archivo, FileMode.Create))
				{
					PdfWriter.GetInstance(informe, salida);
					informe.Open();
					// CheckedIndices is in list order, so the sections follow the check list and
					// not the order of clicks.
					foreach (int indice in this.ListaGraficos.CheckedIndices)
					{
						Metodos.generaCabecero(informe, this.ListaGraficos.Items[indice].ToString(), this.cbPaciente, this.cbTipoTerapia.SelectedIndex + 1);
						this.cargarGrafica(indice, true, informe);
					}
					// The document is closed inside the using block, so it is finished before the
					// stream is disposed and before the viewer opens the file.
					informe.Close();
				}
				Process process = new Process();
				process.StartInfo.FileName = archivo;
				// On Unix the file is passed to xdg-open. On other platforms the PDF path itself
				// is started.
				if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
				{
					process.StartInfo.Arguments = "\"" + archivo + "\"";
					process.StartInfo.FileName = "xdg-open";
				}
				process.Start();
				// Close only releases this Process object. The viewer keeps running.
				process.Close();
			}
			catch (System.Exception ex)
			{
				MessageBox.Show("Error debido a" + ex.Message + "\r\n error debido a" + ex.Source
					+ "\r\n error debido a" + ex.StackTrace + "\r\n error debido a" + ex.InnerException);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls docked to Top are stacked in reverse of the order they are added, so
		/// TextPaciente, added last, sits at the top of the side panel and botonGenerarInforme sits
		/// at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			ChartArea chartArea = new ChartArea();
			Legend legend = new Legend();
			this.GrafTrayectoria = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.panelSideMenu = new System.Windows.Forms.Panel();
			this.botonGenerarInforme = new System.Windows.Forms.Button();
			this.ListaGraficos = new System.Windows.Forms.CheckedListBox();
			this.TextInforme = new System.Windows.Forms.Label();
			this.BotonCargarGrafica = new System.Windows.Forms.Button();
			this.cbTipoGrafico = new System.Windows.Forms.ComboBox();
			this.TextGrafico = new System.Windows.Forms.Label();
			this.CbRangoTerapiaSuperior = new System.Windows.Forms.ComboBox();
			this.cbRangoTerapiaInferior = new System.Windows.Forms.ComboBox();
			this.TextRangoTerapia = new System.Windows.Forms.Label();
			this.cbTipoTerapia = new System.Windows.Forms.ComboBox();
			this.TextTipoTerapia = new System.Windows.Forms.Label();
			this.cbPaciente = new System.Windows.Forms.ComboBox();
			this.TextPaciente = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.GrafTrayectoria).BeginInit();
			this.panelSideMenu.SuspendLayout();
			base.SuspendLayout();
			this.GrafTrayectoria.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.GrafTrayectoria.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.HorizontalCenter;
			this.GrafTrayectoria.BackSecondaryColor = System.Drawing.Color.White;
			chartArea.Name = "ChartArea1";
			this.GrafTrayectoria.ChartAreas.Add(chartArea);
			legend.Name = "Legend1";
			this.GrafTrayectoria.Legends.Add(legend);
			this.GrafTrayectoria.Location = new System.Drawing.Point(358, 25);
			this.GrafTrayectoria.Margin = new System.Windows.Forms.Padding(4);
			this.GrafTrayectoria.Name = "GrafTrayectoria";
			this.GrafTrayectoria.Size = new System.Drawing.Size(1126, 794);
			this.GrafTrayectoria.TabIndex = 79;
			this.GrafTrayectoria.Text = "chart1";
			this.panelSideMenu.AutoScroll = true;
			this.panelSideMenu.BackColor = System.Drawing.Color.White;
			this.panelSideMenu.Controls.Add(this.botonGenerarInforme);
			this.panelSideMenu.Controls.Add(this.ListaGraficos);
			this.panelSideMenu.Controls.Add(this.TextInforme);
			this.panelSideMenu.Controls.Add(this.BotonCargarGrafica);
			this.panelSideMenu.Controls.Add(this.cbTipoGrafico);
			this.panelSideMenu.Controls.Add(this.TextGrafico);
			this.panelSideMenu.Controls.Add(this.CbRangoTerapiaSuperior);
			this.panelSideMenu.Controls.Add(this.cbRangoTerapiaInferior);
			this.panelSideMenu.Controls.Add(this.TextRangoTerapia);
			this.panelSideMenu.Controls.Add(this.cbTipoTerapia);
			this.panelSideMenu.Controls.Add(this.TextTipoTerapia);
			this.panelSideMenu.Controls.Add(this.cbPaciente);
			this.panelSideMenu.Controls.Add(this.TextPaciente);
			this.panelSideMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelSideMenu.Location = new System.Drawing.Point(0, 0);
			this.panelSideMenu.Margin = new System.Windows.Forms.Padding(4);
			this.panelSideMenu.Name = "panelSideMenu";
			this.panelSideMenu.Size = new System.Drawing.Size(333, 844);
			this.panelSideMenu.TabIndex = 95;
			this.botonGenerarInforme.BackColor = System.Drawing.Color.Transparent;
			this.botonGenerarInforme.Cursor = System.Windows.Forms.Cursors.Hand;
			this.botonGenerarInforme.Dock = System.Windows.Forms.DockStyle.Top;
			this.botonGenerarInforme.FlatAppearance.BorderSize = 0;
			this.botonGenerarInforme.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.botonGenerarInforme.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.botonGenerarInforme.ForeColor = System.Drawing.SystemColors.ControlText;
			this.botonGenerarInforme.Name = "botonGenerarInforme";
			this.botonGenerarInforme.Size = new System.Drawing.Size(333, 58);
			this.botonGenerarInforme.TabIndex = 111;
			this.botonGenerarInforme.Text = "  Generar informe";
			this.botonGenerarInforme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.botonGenerarInforme.UseVisualStyleBackColor = false;
			this.botonGenerarInforme.Click += new System.EventHandler(this.botonGenerarInforme_Click_1);
			this.ListaGraficos.BackColor = System.Drawing.Color.AliceBlue;
			this.ListaGraficos.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListaGraficos.CheckOnClick = true;
			this.ListaGraficos.Dock = System.Windows.Forms.DockStyle.Top;
			this.ListaGraficos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ListaGraficos.Name = "ListaGraficos";
			this.ListaGraficos.Size = new System.Drawing.Size(333, 230);
			this.ListaGraficos.TabIndex = 110;
			this.TextInforme.AutoSize = true;
			this.TextInforme.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextInforme.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextInforme.ForeColor = System.Drawing.Color.FromArgb(110, 155, 142);
			this.TextInforme.Name = "TextInforme";
			this.TextInforme.TabIndex = 109;
			this.TextInforme.Text = "Métricas del informe";
			this.BotonCargarGrafica.BackColor = System.Drawing.Color.Transparent;
			this.BotonCargarGrafica.Cursor = System.Windows.Forms.Cursors.Hand;
			this.BotonCargarGrafica.Dock = System.Windows.Forms.DockStyle.Top;
			this.BotonCargarGrafica.FlatAppearance.BorderSize = 0;
			this.BotonCargarGrafica.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BotonCargarGrafica.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.BotonCargarGrafica.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BotonCargarGrafica.Name = "BotonCargarGrafica";
			this.BotonCargarGrafica.Size = new System.Drawing.Size(333, 58);
			this.BotonCargarGrafica.TabIndex = 108;
			this.BotonCargarGrafica.Text = "  Cargar gráfica";
			this.BotonCargarGrafica.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.BotonCargarGrafica.UseVisualStyleBackColor = false;
			this.BotonCargarGrafica.Click += new System.EventHandler(this.BotonCargarGrafica_Click_1);
			this.cbTipoGrafico.BackColor = System.Drawing.Color.AliceBlue;
			this.cbTipoGrafico.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbTipoGrafico.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTipoGrafico.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbTipoGrafico.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbTipoGrafico.ForeColor = System.Drawing.Color.Black;
			this.cbTipoGrafico.Name = "cbTipoGrafico";
			this.cbTipoGrafico.Size = new System.Drawing.Size(333, 33);
			this.cbTipoGrafico.TabIndex = 107;
			this.TextGrafico.AutoSize = true;
			this.TextGrafico.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextGrafico.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextGrafico.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TextGrafico.Name = "TextGrafico";
			this.TextGrafico.TabIndex = 106;
			this.TextGrafico.Text = "Métrica";
			this.CbRangoTerapiaSuperior.BackColor = System.Drawing.Color.AliceBlue;
			this.CbRangoTerapiaSuperior.Dock = System.Windows.Forms.DockStyle.Top;
			this.CbRangoTerapiaSuperior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CbRangoTerapiaSuperior.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CbRangoTerapiaSuperior.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.CbRangoTerapiaSuperior.ForeColor = System.Drawing.Color.Black;
			this.CbRangoTerapiaSuperior.Name = "CbRangoTerapiaSuperior";
			this.CbRangoTerapiaSuperior.Size = new System.Drawing.Size(333, 33);
			this.CbRangoTerapiaSuperior.TabIndex = 102;
			this.cbRangoTerapiaInferior.BackColor = System.Drawing.Color.AliceBlue;
			this.cbRangoTerapiaInferior.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbRangoTerapiaInferior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRangoTerapiaInferior.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbRangoTerapiaInferior.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbRangoTerapiaInferior.ForeColor = System.Drawing.Color.Black;
			this.cbRangoTerapiaInferior.Name = "cbRangoTerapiaInferior";
			this.cbRangoTerapiaInferior.Size = new System.Drawing.Size(333, 33);
			this.cbRangoTerapiaInferior.TabIndex = 100;
			this.TextRangoTerapia.AutoSize = true;
			this.TextRangoTerapia.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextRangoTerapia.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextRangoTerapia.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TextRangoTerapia.Name = "TextRangoTerapia";
			this.TextRangoTerapia.TabIndex = 98;
			this.TextRangoTerapia.Text = "Rango de terapias (desde, hasta)";
			this.cbTipoTerapia.BackColor = System.Drawing.Color.AliceBlue;
			this.cbTipoTerapia.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbTipoTerapia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTipoTerapia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbTipoTerapia.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbTipoTerapia.ForeColor = System.Drawing.Color.Black;
			this.cbTipoTerapia.Name = "cbTipoTerapia";
			this.cbTipoTerapia.Size = new System.Drawing.Size(333, 33);
			this.cbTipoTerapia.TabIndex = 97;
			this.TextTipoTerapia.AutoSize = true;
			this.TextTipoTerapia.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextTipoTerapia.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextTipoTerapia.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TextTipoTerapia.Name = "TextTipoTerapia";
			this.TextTipoTerapia.TabIndex = 96;
			this.TextTipoTerapia.Text = "Tipo de terapia";
			this.cbPaciente.BackColor = System.Drawing.Color.AliceBlue;
			this.cbPaciente.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbPaciente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPaciente.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPaciente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbPaciente.ForeColor = System.Drawing.Color.Black;
			this.cbPaciente.Name = "cbPaciente";
			this.cbPaciente.Size = new System.Drawing.Size(333, 33);
			this.cbPaciente.TabIndex = 95;
			this.cbPaciente.SelectionChangeCommitted += new System.EventHandler(this.cbPaciente_SelectionChangeCommitted_1);
			this.TextPaciente.AutoSize = true;
			this.TextPaciente.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextPaciente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextPaciente.ForeColor = System.Drawing.Color.Black;
			this.TextPaciente.Name = "TextPaciente";
			this.TextPaciente.TabIndex = 94;
			this.TextPaciente.Text = "Identificador del paciente";
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			base.ClientSize = new System.Drawing.Size(1509, 844);
			base.Controls.Add(this.panelSideMenu);
			base.Controls.Add(this.GrafTrayectoria);
			base.Margin = new System.Windows.Forms.Padding(4);
			base.Name = "Formulario";
			this.Text = "Evolución del paciente";
			base.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)this.GrafTrayectoria).EndInit();
			this.panelSideMenu.ResumeLayout(false);
			this.panelSideMenu.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
