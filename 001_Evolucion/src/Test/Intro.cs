/*
 * Holds the start form and the sound helper. Intro lists the users found in Juego.xml, and its
 * start button builds a ManejadorGrafico and an Evolucion game for the chosen user. It starts
 * Evolucion.Run on a new thread and calls gui.Run on the form's thread. ManejadorSonido plays
 * short effects as WAV files through the platform PlaySound call in coredll.dll; the evolution and
 * background sounds go through two MotorSonido.WaveOut players.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using EvolucionModelo;

namespace Test
{
    class ManejadorSonido
    {
        /// <summary>
        /// Two separate players, so the background track and the evolution sound use different
        /// WaveOut objects.
        /// </summary>
        private MotorSonido.WaveOut sonidofondo;
        private MotorSonido.WaveOut sonidoevolucionar;
        private string nombreMapa;

        public ManejadorSonido(string mapa)
        {
            nombreMapa = mapa;
            sonidofondo = new MotorSonido.WaveOut(1);
            sonidoevolucionar = new MotorSonido.WaveOut(0);
        }

        /// <summary>
        /// Leaves every field at its default.
        /// </summary>
        public ManejadorSonido()
        { }

        /// <summary>
        /// Maps an action name to a sound; names not listed play nothing. Most effects go to
        /// PlaySound with the same name as the file, and only "evolucion" and "fondo" use the
        /// WaveOut players.
        /// </summary>
        public void Tocar(String accion)
        {
            switch (accion)
            {
                case "seleccionar":
                    PlaySound("seleccionar");
                    break;

                case "mover":
                    PlaySound("mover");
                    break;

                case "atacar":
                    PlaySound("atacar");
                    break;

                case "nacer":
                    PlaySound("nacer");
                    break;
                    
                case "ponerhuevos":
                    PlaySound("ponerhuevos");
                    break;
                    
                case "morir":
                    PlaySound("morir");
                    break;

                case "evolucion":
                    // The evolution player is disposed right before each Play call on it.
                    sonidoevolucionar.Dispose();
                    sonidoevolucionar.Play(accion, 524288, 65535, 65535);
                    break;
                case "fondo":
                    // The background file name joins "fondo" and the map name, so a map named Rio
                    // plays "fondoRio".
                    sonidofondo.Play(accion + nombreMapa, 524288, 65535, 65535);
                    break;
            }
        }

        /// <summary>
        /// Builds a fixed path under the device's integrated storage; "seleccionar" becomes
        /// \Almacenamiento Integrado\Evolucion\Sonidos\seleccionar.wav. SND_FILENAME makes the
        /// string a file path, and SND_ASYNC returns at once instead of waiting for the sound to
        /// end.
        /// </summary>
        public void PlaySound(string archivo)
        {
            string path = @"\Almacenamiento Integrado\" + "Evolucion" + "\\Sonidos\\" + archivo + ".wav";
            CESound.PlaySound(path, IntPtr.Zero, CESound.PlaySoundFlags.SND_ASYNC | CESound.PlaySoundFlags.SND_FILENAME);
        }

        internal class CESound
        {
            [System.Runtime.InteropServices.DllImport("coredll.dll")]
            public static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);

            /// <summary>
            /// The values are the standard Win32 PlaySound flag constants and can be combined with
            /// |.
            /// </summary>
            [Flags]
            public enum PlaySoundFlags : int
            {
                SND_SYNC = 0x0000,
                SND_ASYNC = 0x0001,
                SND_NODEFAULT = 0x0002,
                SND_MEMORY = 0x0004,
                SND_LOOP = 0x0008,
                SND_NOSTOP = 0x0010,
                SND_NOWAIT = 0x00002000,
                SND_ALIAS = 0x00010000,
                SND_ALIAS_ID = 0x00110000,
                SND_FILENAME = 0x00020000,
                SND_RESOURCE = 0x00040004,
            }
        }
    }

    public class Intro : System.Windows.Forms.Form {
        #region Componentes
        private System.Windows.Forms.ComboBox ListaUsuarios;
        private System.Windows.Forms.PictureBox pbxFondo;
        #endregion

        //Botones Personalizados
        private ImageButton comenzar;
        private ImageButton salir;


        /// <summary>
        /// Builds the two image buttons from embedded resources and adds them over the background
        /// picture, which is sent to the back because it fills the whole form.
        /// </summary>
        public Intro() {
            InitializeComponent();

            comenzar = new ImageButton();
            comenzar.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
               GetManifestResourceStream("Test.Images.entrar_in.bmp"));
            comenzar.ImagePressed = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Test.Images.entrar_out.bmp"));
            comenzar.Location = new Point(94, 257);
            comenzar.Size = new Size(123, 23);
            comenzar.Click += new System.EventHandler(btnComenzar_Click);

            salir = new ImageButton();
            salir.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Test.Images.salir.gif"));
            salir.ImagePressed = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Test.Images.salirover.gif"));
            salir.Location = new Point(180, 283);
            salir.Size = new Size(50, 28);
            salir.Click += new System.EventHandler(salir_Click);

            Controls.Add(salir);
            Controls.Add(comenzar);

            pbxFondo.Image = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
               GetManifestResourceStream("Test.Images.evolucion.jpg"));
            pbxFondo.SendToBack();
		}

		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
            this.ListaUsuarios = new System.Windows.Forms.ComboBox();
            this.pbxFondo = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // ListaUsuarios
            // 
            this.ListaUsuarios.Location = new System.Drawing.Point(105, 200);
            this.ListaUsuarios.Name = "ListaUsuarios";
            this.ListaUsuarios.Size = new System.Drawing.Size(100, 22);
            this.ListaUsuarios.TabIndex = 3;
            // 
            // pbxFondo
            // 
            this.pbxFondo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxFondo.Location = new System.Drawing.Point(0, 0);
            this.pbxFondo.Name = "pbxFondo";
            this.pbxFondo.Size = new System.Drawing.Size(240, 320);
            // 
            // Intro
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.ListaUsuarios);
            this.Controls.Add(this.pbxFondo);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Intro";
            this.Text = "Evolución";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Intro_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns the names of the .xml files in the folder the assembly was loaded from, in
        /// reverse of the order GetFiles returns them: for files f0, f1, f2 the result is f2, f1,
        /// f0.
        /// </summary>
        public string[] CargarEscenas()
        {
            //Devuelve los nombres de los xml q son escenas guardadas
            System.Reflection.Assembly assembly =
               System.Reflection.Assembly.GetExecutingAssembly();

            DirectoryInfo di = new DirectoryInfo(
               Path.GetDirectoryName(assembly.GetName().CodeBase));
            FileInfo[] fiarr = di.GetFiles("*.xml");

            string[] mapas = new string[fiarr.Length];
            for (int i = fiarr.Length; i > 0; i--)
                mapas[i - 1] = fiarr[fiarr.Length - i].Name;

            return mapas;
        }

        private void btnComenzar_Click(object sender, System.EventArgs e)
        {
            // A user must be chosen from the list; otherwise only an error message is shown.
            if (ListaUsuarios.SelectedIndex >= 0)
            {
                ManejadorGrafico gui = new ManejadorGrafico();
                Evolucion juego = new Evolucion(gui, ListaUsuarios.SelectedItem.ToString());
                ThreadStart threadDelegate = new ThreadStart(juego.Run);
                Thread newThread = new Thread(threadDelegate);
                // The form is hidden, not closed, before the game starts; Run goes on its own
                // thread so gui.Run can use this thread.
                this.Hide();
                newThread.Start();
                gui.Run();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("El campo a ingresar debe ser No Vacío", "Error");
            }		
        }

      
		/// <summary>
		/// Disposes the form, which closes the start screen.
		/// </summary>
		private void salir_Click(object sender, System.EventArgs e)
		{
			Dispose();
		}

        /// <summary>
        /// Fills the user list from the nombre attribute of every Usuario element in Juego.xml. Any
        /// exception, such as a missing file or a missing attribute, is swallowed, and users added
        /// before it stay in the list.
        /// </summary>
        private void Intro_Load(object sender, System.EventArgs e)
        {
            System.Xml.XmlDocument documento = new System.Xml.XmlDocument();
            try
            {
                documento.Load("Almacenamiento integrado/Evolucion/Juego.xml");
                System.Xml.XmlNodeList usuarios = documento.GetElementsByTagName("Usuario");

                foreach (System.Xml.XmlNode user in usuarios)
                {
                    ListaUsuarios.Items.Add(user.Attributes["nombre"].InnerText);
                }
            }
            catch (Exception)
            {
            }
        }

        

	}

}
