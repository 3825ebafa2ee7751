/*
 * A Windows Forms screen where the user picks a patient, then one of that patient's therapies,
 * then a metric and a time range, and sees the matching chart on GrafTrayectoria. The choices
 * cascade: picking a patient reloads the therapies, picking a therapy enables the metric, range,
 * trajectory and save controls, and picking a metric enables the analysis button. Loading, checks
 * and drawing are left to CargaDatos and Metodos, which all share one data context. Saving writes
 * the shown chart as a PNG beside the executable and opens it.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TFG_señales.Properties;
namespace TFG_señales
{
	public class Formulario : Form
	{
		/// <summary>
		/// One data context, kept for the form's life and passed to every loader and chart method.
		/// </summary>
		private bbddDataContext bd = new bbddDataContext();

		/// <summary>
		/// The executable's folder, with a trailing slash; saved chart images go here.
		/// </summary>
		private string Ruta = Application.StartupPath + "/";

		private IContainer components = null;

		private Chart GrafTrayectoria;

		private PictureBox picturePelrito;

		private Panel panelSideMenu;

		private Panel panel2;

		private Panel panel1;

		private Button botonAnalisis;

		private ComboBox cbTipoGrafico;

		private Label TextGrafico;

		private Button botonTrayectoria;

		private ComboBox cbHasta;

		private Label TextRangoFin;

		private ComboBox cbDesde;

		private Label TextRangoInicio;

		private Label TextRangoTerapia;

		private ComboBox cbTerapia;

		private Label TextTipoTerapia;

		private ComboBox cbPaciente;

		private Label TextPaciente;

		private Panel LogoE2REBOT;

		private PictureBox pictureBox1;

		private Panel panel3;

		private Button botonInforme;

		private PictureBox Fondo;

		public Formulario()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Draws only when the selection check passes and the end index is strictly above the start
		/// index. Desde 2 with Hasta 5 draws; Hasta equal to Desde shows the range message. A valid
		/// range with a failed selection check shows nothing from here.
		/// </summary>
		protected void cargarSeleccionGrafico()
		{
			if (CargaDatos.comprobarSeleccion(this.cbPaciente, this.cbTerapia) && this.cbHasta.SelectedIndex > this.cbDesde.SelectedIndex)
			{
				int selectedIndex = this.cbTipoGrafico.SelectedIndex;
				// Indexes 0 to 3 pick velocity X, velocity Y, force X and force Y. Any other
				// index, including -1 when nothing is chosen, asks for a metric.
				if (selectedIndex == 0)
				{
					Metodos.graficoVelocidadX(this.cbDesde.SelectedValue.ToString(), this.cbHasta.SelectedValue.ToString(), this.cbTerapia.SelectedValue.ToString(), this.bd, this.GrafTrayectoria);
				}
				else if (selectedIndex == 1)
				{
					Metodos.graficoVelocidadY(this.cbDesde.SelectedValue.ToString(), this.cbHasta.SelectedValue.ToString(), this.cbTerapia.SelectedValue.ToString(), this.bd, this.GrafTrayectoria);
				}
				else if (selectedIndex == 2)
				{
					Metodos.graficoFuerzaX(this.cbDesde.SelectedValue.ToString(), this.cbHasta.SelectedValue.ToString(), this.cbTerapia.SelectedValue.ToString(), this.bd, this.GrafTrayectoria);
				}
				else if (selectedIndex == 3)
				{
					Metodos.graficoFuerzaY(this.cbDesde.SelectedValue.ToString(), this.cbHasta.SelectedValue.ToString(), this.cbTerapia.SelectedValue.ToString(), this.bd, this.GrafTrayectoria);
				}
				else
				{
					MessageBox.Show("Seleccione el tipo de grafico");
				}
			}
			else if (this.cbHasta.SelectedIndex <= this.cbDesde.SelectedIndex)
			{
				MessageBox.Show("Porfavor, Elija un rango de tiempo coherente");
			}
		}

		private void cbPaciente_SelectionChangeCommitted_1(object sender, System.EventArgs e)
		{
			this.cbTerapia.Enabled = false;
			// DataSource is cleared before Items.Clear because WinForms refuses to change Items
			// while a data source is bound.
			this.cbTerapia.DataSource = null;
			this.cbTerapia.Items.Clear();
			CargaDatos.cargarCbTerapias(this.cbPaciente, this.bd, this.cbTerapia);
			this.cbTerapia.Enabled = true;
		}

		private void cbTerapia_SelectionChangeCommitted_1(object sender, System.EventArgs e)
		{
			CargaDatos.cargarCbTipoGrafico(this.cbTipoGrafico);
			this.cbTipoGrafico.Enabled = true;
			this.botonInforme.Enabled = true;
			this.botonTrayectoria.Enabled = true;
			this.cbDesde.Enabled = true;
			this.cbHasta.Enabled = true;
		}

		private void cbTipoGrafico_SelectionChangeCommitted_1(object sender, System.EventArgs e)
		{
			this.botonAnalisis.Enabled = true;
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			this.Fondo.Visible = false;
			this.GrafTrayectoria.Visible = false;
			this.picturePelrito.Visible = true;
			CargaDatos.cargarCbPacientes(this.cbPaciente, this.bd);
			// Everything past the patient combo starts disabled and is enabled step by step by the
			// SelectionChangeCommitted handlers.
			CargaDatos.desactivarControles(this.botonAnalisis, this.botonInforme, this.botonTrayectoria, this.cbTerapia, this.cbTipoGrafico, this.cbHasta, this.cbDesde);
			CargaDatos.cargarCbRango(this.cbDesde, this.cbHasta);
			// Both range combos start at the first entry, so any chart request is rejected until
			// Hasta is moved above Desde.
			this.cbDesde.SelectedIndex = 0;
			this.cbHasta.SelectedIndex = 0;
		}

		private void botonTrayectoria_Click_1(object sender, System.EventArgs e)
		{
			try
			{
				if (CargaDatos.comprobarSeleccion(this.cbPaciente, this.cbTerapia))
				{
					this.Fondo.Visible = true;
					this.GrafTrayectoria.Visible = true;
					this.picturePelrito.Visible = false;
					Metodos.graficoTrayectoria(this.cbTerapia.SelectedValue.ToString(), this.bd, this.GrafTrayectoria);
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show("Error debido a" + ex.Message + "\r\n error debido a" + ex.Source
					+ "\r\n error debido a" + ex.StackTrace + "\r\n error debido a" + ex.InnerException);
			}
		}

		private void botonAnalisis_Click_1(object sender, System.EventArgs e)
		{
			this.Fondo.Visible = true;
			this.GrafTrayectoria.Visible = true;
			this.picturePelrito.Visible = false;
			this.cargarSeleccionGrafico();
		}

		private void botonInforme_Click_1(object sender, System.EventArgs e)
		{
			this.GrafTrayectoria.SaveImage(this.Ruta + "Terapia_" + this.cbTerapia.SelectedValue + ".Png", System.Drawing.Imaging.ImageFormat.Png);
			Process process = new Process();
			process.StartInfo.FileName = this.Ruta + "Terapia_" + this.cbTerapia.SelectedValue + ".Png";
			// On Unix the quoted path is handed to xdg-open; elsewhere the PNG file itself is
			// started.
			if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
			{
				process.StartInfo.Arguments = "\"" + process.StartInfo.FileName + "\"";
				process.StartInfo.FileName = "xdg-open";
			}
			process.Start();
			// Close only frees this Process object; the viewer it started keeps running.
			process.Close();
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
		/// The side menu's controls are docked to the top, so their Controls.Add order decides how
		/// they stack; the logo panel, added last, ends up topmost.
		/// </summary>
		private void InitializeComponent()
		{
			ChartArea chartArea = new ChartArea();
			Legend legend = new Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Formulario));
			this.GrafTrayectoria = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.panelSideMenu = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.botonInforme = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.botonAnalisis = new System.Windows.Forms.Button();
			this.cbTipoGrafico = new System.Windows.Forms.ComboBox();
			this.TextGrafico = new System.Windows.Forms.Label();
			this.botonTrayectoria = new System.Windows.Forms.Button();
			this.cbHasta = new System.Windows.Forms.ComboBox();
			this.TextRangoFin = new System.Windows.Forms.Label();
			this.cbDesde = new System.Windows.Forms.ComboBox();
			this.TextRangoInicio = new System.Windows.Forms.Label();
			this.TextRangoTerapia = new System.Windows.Forms.Label();
			this.cbTerapia = new System.Windows.Forms.ComboBox();
			this.TextTipoTerapia = new System.Windows.Forms.Label();
			this.cbPaciente = new System.Windows.Forms.ComboBox();
			this.TextPaciente = new System.Windows.Forms.Label();
			this.LogoE2REBOT = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.Fondo = new System.Windows.Forms.PictureBox();
			this.picturePelrito = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)this.GrafTrayectoria).BeginInit();
			this.panelSideMenu.SuspendLayout();
			this.LogoE2REBOT.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.Fondo).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.picturePelrito).BeginInit();
			base.SuspendLayout();
			this.GrafTrayectoria.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.GrafTrayectoria.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.HorizontalCenter;
			this.GrafTrayectoria.BackSecondaryColor = System.Drawing.Color.White;
			chartArea.Name = "Trayectoria";
			this.GrafTrayectoria.ChartAreas.Add(chartArea);
			legend.Name = "Legend1";
			this.GrafTrayectoria.Legends.Add(legend);
			this.GrafTrayectoria.Location = new System.Drawing.Point(425, 105);
			this.GrafTrayectoria.Margin = new System.Windows.Forms.Padding(4);
			this.GrafTrayectoria.Name = "GrafTrayectoria";
			series.ChartArea = "Trayectoria";
			series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series.LabelForeColor = System.Drawing.Color.Sienna;
			series.Legend = "Legend1";
			series.MarkerColor = System.Drawing.Color.Purple;
			series.MarkerImageTransparentColor = System.Drawing.Color.FromArgb(192, 255, 192);
			series.Name = "Trayectoria";
			this.GrafTrayectoria.Series.Add(series);
			this.GrafTrayectoria.Size = new System.Drawing.Size(1040, 711);
			this.GrafTrayectoria.TabIndex = 79;
			this.GrafTrayectoria.Text = "chart1";
			this.panelSideMenu.AutoScroll = true;
			this.panelSideMenu.BackColor = System.Drawing.Color.White;
			this.panelSideMenu.Controls.Add(this.panel3);
			this.panelSideMenu.Controls.Add(this.botonInforme);
			this.panelSideMenu.Controls.Add(this.panel2);
			this.panelSideMenu.Controls.Add(this.panel1);
			this.panelSideMenu.Controls.Add(this.botonAnalisis);
			this.panelSideMenu.Controls.Add(this.cbTipoGrafico);
			this.panelSideMenu.Controls.Add(this.TextGrafico);
			this.panelSideMenu.Controls.Add(this.botonTrayectoria);
			this.panelSideMenu.Controls.Add(this.cbHasta);
			this.panelSideMenu.Controls.Add(this.TextRangoFin);
			this.panelSideMenu.Controls.Add(this.cbDesde);
			this.panelSideMenu.Controls.Add(this.TextRangoInicio);
			this.panelSideMenu.Controls.Add(this.TextRangoTerapia);
			this.panelSideMenu.Controls.Add(this.cbTerapia);
			this.panelSideMenu.Controls.Add(this.TextTipoTerapia);
			this.panelSideMenu.Controls.Add(this.cbPaciente);
			this.panelSideMenu.Controls.Add(this.TextPaciente);
			this.panelSideMenu.Controls.Add(this.LogoE2REBOT);
			this.panelSideMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelSideMenu.Location = new System.Drawing.Point(0, 0);
			this.panelSideMenu.Margin = new System.Windows.Forms.Padding(4);
			this.panelSideMenu.MaximumSize = new System.Drawing.Size(333, 1329);
			this.panelSideMenu.Name = "panelSideMenu";
			this.panelSideMenu.Size = new System.Drawing.Size(333, 844);
			this.panelSideMenu.TabIndex = 95;
			this.panel3.BackColor = System.Drawing.Color.FromArgb(110, 155, 142);
			this.panel3.Location = new System.Drawing.Point(0, 516);
			this.panel3.Margin = new System.Windows.Forms.Padding(4);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(13, 58);
			this.panel3.TabIndex = 111;
			this.botonInforme.BackColor = System.Drawing.Color.Transparent;
			this.botonInforme.Cursor = System.Windows.Forms.Cursors.Hand;
			this.botonInforme.Dock = System.Windows.Forms.DockStyle.Top;
			this.botonInforme.FlatAppearance.BorderSize = 0;
			this.botonInforme.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.botonInforme.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.botonInforme.ForeColor = System.Drawing.SystemColors.ControlText;
			this.botonInforme.Image = (System.Drawing.Image)resources.GetObject("botonInforme.Image");
			this.botonInforme.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.botonInforme.Location = new System.Drawing.Point(0, 511);
			this.botonInforme.Margin = new System.Windows.Forms.Padding(4);
			this.botonInforme.Name = "botonInforme";
			this.botonInforme.Size = new System.Drawing.Size(333, 58);
			this.botonInforme.TabIndex = 111;
			this.botonInforme.Text = "  Guardar Imágen";
			this.botonInforme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.botonInforme.UseVisualStyleBackColor = false;
			this.botonInforme.Click += new System.EventHandler(this.botonInforme_Click_1);
			this.panel2.BackColor = System.Drawing.Color.FromArgb(110, 155, 142);
			this.panel2.Location = new System.Drawing.Point(0, 458);
			this.panel2.Margin = new System.Windows.Forms.Padding(4);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(13, 58);
			this.panel2.TabIndex = 110;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(110, 155, 142);
			this.panel1.Location = new System.Drawing.Point(0, 341);
			this.panel1.Margin = new System.Windows.Forms.Padding(4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(13, 58);
			this.panel1.TabIndex = 91;
			this.botonAnalisis.BackColor = System.Drawing.Color.Transparent;
			this.botonAnalisis.Cursor = System.Windows.Forms.Cursors.Hand;
			this.botonAnalisis.Dock = System.Windows.Forms.DockStyle.Top;
			this.botonAnalisis.FlatAppearance.BorderSize = 0;
			this.botonAnalisis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.botonAnalisis.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.botonAnalisis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.botonAnalisis.Image = (System.Drawing.Image)resources.GetObject("botonAnalisis.Image");
			this.botonAnalisis.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.botonAnalisis.Location = new System.Drawing.Point(0, 453);
			this.botonAnalisis.Margin = new System.Windows.Forms.Padding(4);
			this.botonAnalisis.Name = "botonAnalisis";
			this.botonAnalisis.Size = new System.Drawing.Size(333, 58);
			this.botonAnalisis.TabIndex = 109;
			this.botonAnalisis.Text = "  Ver Gráfica";
			this.botonAnalisis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.botonAnalisis.UseVisualStyleBackColor = false;
			this.botonAnalisis.Click += new System.EventHandler(this.botonAnalisis_Click_1);
			this.cbTipoGrafico.BackColor = System.Drawing.Color.AliceBlue;
			this.cbTipoGrafico.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbTipoGrafico.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbTipoGrafico.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbTipoGrafico.ForeColor = System.Drawing.Color.Black;
			this.cbTipoGrafico.FormattingEnabled = true;
			this.cbTipoGrafico.Location = new System.Drawing.Point(0, 420);
			this.cbTipoGrafico.Margin = new System.Windows.Forms.Padding(4);
			this.cbTipoGrafico.Name = "cbTipoGrafico";
			this.cbTipoGrafico.Size = new System.Drawing.Size(333, 33);
			this.cbTipoGrafico.TabIndex = 107;
			this.cbTipoGrafico.Text = "Métrica";
			this.cbTipoGrafico.SelectionChangeCommitted += new System.EventHandler(this.cbTipoGrafico_SelectionChangeCommitted_1);
			this.TextGrafico.AutoSize = true;
			this.TextGrafico.BackColor = System.Drawing.Color.Transparent;
			this.TextGrafico.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextGrafico.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextGrafico.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TextGrafico.Image = (System.Drawing.Image)resources.GetObject("TextGrafico.Image");
			this.TextGrafico.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.TextGrafico.Location = new System.Drawing.Point(0, 395);
			this.TextGrafico.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TextGrafico.Name = "TextGrafico";
			this.TextGrafico.Size = new System.Drawing.Size(326, 25);
			this.TextGrafico.TabIndex = 106;
			this.TextGrafico.Text = "Métrica                                                  ";
			this.botonTrayectoria.BackColor = System.Drawing.Color.Transparent;
			this.botonTrayectoria.Cursor = System.Windows.Forms.Cursors.Hand;
			this.botonTrayectoria.Dock = System.Windows.Forms.DockStyle.Top;
			this.botonTrayectoria.FlatAppearance.BorderSize = 0;
			this.botonTrayectoria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.botonTrayectoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.botonTrayectoria.ForeColor = System.Drawing.SystemColors.ControlText;
			this.botonTrayectoria.Image = Resources.flecha_derecha_curvada__2_;
			this.botonTrayectoria.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.botonTrayectoria.Location = new System.Drawing.Point(0, 337);
			this.botonTrayectoria.Margin = new System.Windows.Forms.Padding(4);
			this.botonTrayectoria.Name = "botonTrayectoria";
			this.botonTrayectoria.Size = new System.Drawing.Size(333, 58);
			this.botonTrayectoria.TabIndex = 105;
			this.botonTrayectoria.Text = "  Ver Trayectoría";
			this.botonTrayectoria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.botonTrayectoria.UseVisualStyleBackColor = false;
			this.botonTrayectoria.Click += new System.EventHandler(this.botonTrayectoria_Click_1);
			this.cbHasta.BackColor = System.Drawing.Color.AliceBlue;
			this.cbHasta.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbHasta.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbHasta.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbHasta.ForeColor = System.Drawing.Color.Black;
			this.cbHasta.FormattingEnabled = true;
			this.cbHasta.Location = new System.Drawing.Point(0, 304);
			this.cbHasta.Margin = new System.Windows.Forms.Padding(4);
			this.cbHasta.Name = "cbHasta";
			this.cbHasta.Size = new System.Drawing.Size(333, 33);
			this.cbHasta.TabIndex = 102;
			this.cbHasta.Text = "Superior";
			this.TextRangoFin.AutoSize = true;
			this.TextRangoFin.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextRangoFin.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextRangoFin.ForeColor = System.Drawing.Color.FromArgb(110, 155, 142);
			this.TextRangoFin.Location = new System.Drawing.Point(0, 279);
			this.TextRangoFin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TextRangoFin.Name = "TextRangoFin";
			this.TextRangoFin.Size = new System.Drawing.Size(220, 25);
			this.TextRangoFin.TabIndex = 101;
			this.TextRangoFin.Text = "                  Tiempo de fin";
			this.cbDesde.BackColor = System.Drawing.Color.AliceBlue;
			this.cbDesde.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbDesde.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbDesde.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbDesde.ForeColor = System.Drawing.Color.Black;
			this.cbDesde.FormattingEnabled = true;
			this.cbDesde.Location = new System.Drawing.Point(0, 246);
			this.cbDesde.Margin = new System.Windows.Forms.Padding(4);
			this.cbDesde.Name = "cbDesde";
			this.cbDesde.Size = new System.Drawing.Size(333, 33);
			this.cbDesde.TabIndex = 100;
			this.cbDesde.Text = "Inferior";
			this.TextRangoInicio.AutoSize = true;
			this.TextRangoInicio.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextRangoInicio.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextRangoInicio.ForeColor = System.Drawing.Color.FromArgb(110, 155, 142);
			this.TextRangoInicio.Location = new System.Drawing.Point(0, 221);
			this.TextRangoInicio.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TextRangoInicio.Name = "TextRangoInicio";
			this.TextRangoInicio.Size = new System.Drawing.Size(230, 25);
			this.TextRangoInicio.TabIndex = 99;
			this.TextRangoInicio.Text = "                Tiempo de incio";
			this.TextRangoInicio.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.TextRangoTerapia.AutoSize = true;
			this.TextRangoTerapia.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextRangoTerapia.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextRangoTerapia.Image = (System.Drawing.Image)resources.GetObject("TextRangoTerapia.Image");
			this.TextRangoTerapia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.TextRangoTerapia.Location = new System.Drawing.Point(0, 196);
			this.TextRangoTerapia.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TextRangoTerapia.Name = "TextRangoTerapia";
			this.TextRangoTerapia.Size = new System.Drawing.Size(310, 25);
			this.TextRangoTerapia.TabIndex = 98;
			this.TextRangoTerapia.Text = " Rango de terapias                           ";
			this.TextRangoTerapia.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbTerapia.BackColor = System.Drawing.Color.AliceBlue;
			this.cbTerapia.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbTerapia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbTerapia.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbTerapia.ForeColor = System.Drawing.Color.Black;
			this.cbTerapia.FormattingEnabled = true;
			this.cbTerapia.Location = new System.Drawing.Point(0, 163);
			this.cbTerapia.Margin = new System.Windows.Forms.Padding(4);
			this.cbTerapia.Name = "cbTerapia";
			this.cbTerapia.Size = new System.Drawing.Size(333, 33);
			this.cbTerapia.TabIndex = 97;
			this.cbTerapia.Text = "Terapia";
			this.cbTerapia.SelectionChangeCommitted += new System.EventHandler(this.cbTerapia_SelectionChangeCommitted_1);
			this.TextTipoTerapia.AutoSize = true;
			this.TextTipoTerapia.BackColor = System.Drawing.Color.Transparent;
			this.TextTipoTerapia.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextTipoTerapia.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextTipoTerapia.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TextTipoTerapia.Image = (System.Drawing.Image)resources.GetObject("TextTipoTerapia.Image");
			this.TextTipoTerapia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.TextTipoTerapia.Location = new System.Drawing.Point(0, 138);
			this.TextTipoTerapia.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TextTipoTerapia.Name = "TextTipoTerapia";
			this.TextTipoTerapia.Size = new System.Drawing.Size(314, 25);
			this.TextTipoTerapia.TabIndex = 96;
			this.TextTipoTerapia.Text = "Terapia                                               ";
			this.cbPaciente.BackColor = System.Drawing.Color.AliceBlue;
			this.cbPaciente.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbPaciente.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPaciente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbPaciente.ForeColor = System.Drawing.Color.Black;
			this.cbPaciente.FormattingEnabled = true;
			this.cbPaciente.Location = new System.Drawing.Point(0, 105);
			this.cbPaciente.Margin = new System.Windows.Forms.Padding(4);
			this.cbPaciente.Name = "cbPaciente";
			this.cbPaciente.Size = new System.Drawing.Size(333, 33);
			this.cbPaciente.TabIndex = 95;
			this.cbPaciente.Text = "Paciente";
			this.cbPaciente.SelectionChangeCommitted += new System.EventHandler(this.cbPaciente_SelectionChangeCommitted_1);
			this.TextPaciente.AutoSize = true;
			this.TextPaciente.BackColor = System.Drawing.Color.Transparent;
			this.TextPaciente.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextPaciente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TextPaciente.ForeColor = System.Drawing.Color.Black;
			this.TextPaciente.Image = Resources.paciente1;
			this.TextPaciente.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.TextPaciente.Location = new System.Drawing.Point(0, 80);
			this.TextPaciente.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TextPaciente.Name = "TextPaciente";
			this.TextPaciente.Size = new System.Drawing.Size(307, 25);
			this.TextPaciente.TabIndex = 94;
			this.TextPaciente.Text = "Identificador del paciente                ";
			this.LogoE2REBOT.Controls.Add(this.pictureBox1);
			this.LogoE2REBOT.Dock = System.Windows.Forms.DockStyle.Top;
			this.LogoE2REBOT.Location = new System.Drawing.Point(0, 0);
			this.LogoE2REBOT.Margin = new System.Windows.Forms.Padding(4);
			this.LogoE2REBOT.Name = "LogoE2REBOT";
			this.LogoE2REBOT.Size = new System.Drawing.Size(333, 80);
			this.LogoE2REBOT.TabIndex = 92;
			this.pictureBox1.Image = Resources.transparente;
			this.pictureBox1.Location = new System.Drawing.Point(0, -1);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(333, 81);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 90;
			this.pictureBox1.TabStop = false;
			this.Fondo.Image = Resources.logo_PELRITO_layout_color;
			this.Fondo.Location = new System.Drawing.Point(736, 10);
			this.Fondo.Margin = new System.Windows.Forms.Padding(4);
			this.Fondo.Name = "Fondo";
			this.Fondo.Size = new System.Drawing.Size(495, 87);
			this.Fondo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.Fondo.TabIndex = 96;
			this.Fondo.TabStop = false;
			this.Fondo.Visible = false;
			this.picturePelrito.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.picturePelrito.Image = Resources.logo_PELRITO_01;
			this.picturePelrito.Location = new System.Drawing.Point(673, 202);
			this.picturePelrito.Margin = new System.Windows.Forms.Padding(4);
			this.picturePelrito.Name = "picturePelrito";
			this.picturePelrito.Size = new System.Drawing.Size(533, 492);
			this.picturePelrito.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picturePelrito.TabIndex = 94;
			this.picturePelrito.TabStop = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			base.ClientSize = new System.Drawing.Size(1509, 844);
			base.Controls.Add(this.Fondo);
			base.Controls.Add(this.panelSideMenu);
			base.Controls.Add(this.picturePelrito);
			base.Controls.Add(this.GrafTrayectoria);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Margin = new System.Windows.Forms.Padding(4);
			base.Name = "Formulario";
			this.Text = "Análisis de terapia";
			base.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)this.GrafTrayectoria).EndInit();
			this.panelSideMenu.ResumeLayout(false);
			this.panelSideMenu.PerformLayout();
			this.LogoE2REBOT.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.Fondo).EndInit();
			((System.ComponentModel.ISupportInitialize)this.picturePelrito).EndInit();
			base.ResumeLayout(false);
		}
	}
}
