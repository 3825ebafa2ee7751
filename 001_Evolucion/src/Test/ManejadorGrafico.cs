/*
 * Runs a hand-driven frame loop on a borderless, maximized Windows Forms window. Run makes an
 * off-screen bitmap the size of the client area, and CicloGrafico then repeats a cycle: pump
 * window messages, copy the animal-group, nest and selection collections from their Tmp versions,
 * render into the bitmap with Dibujar, and copy the bitmap to the screen, paced to roughly 50 ms
 * per frame. Other code feeds it through the properties: the map, the Tmp collections, the
 * selected group or nest, the selection rectangle, the zone text, the exit/restart overlay flags
 * and the hovered button. Dibujar draws in layers: background, visible nests, visible groups, the
 * bottom panel for the current selection, the minimap, the selection rectangle and the overlays.
 * Setting Jugando to false ends the loop, releases the screen Graphics and exits the application.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MotorSonido;

using Modelo;


namespace Test
{
    /// <summary>
    /// Form that owns every piece of per-frame drawing state. Other code writes to it through the
    /// accessors while the loop reads snapshots of that state once per frame.
    /// </summary>
    public class ManejadorGrafico: Form
    {
        /// <summary>
        /// 20 frames per second works out to 0.05 s per frame, the same 50 ms that CicloGrafico
        /// waits for on each frame.
        /// </summary>
        internal const float FramesPerSecond = 20f;
        internal const float SecondsPerFrame = 0.05f;

        #region Constructores
        public ManejadorGrafico()
        {
            // Applies the designer settings first: the initial size, the origin location and the
            // maximized state.
            InitializeComponent();
            // Each drawn collection has a Tmp twin. The twin is the one other code writes to, and
            // CicloGrafico copies it into the drawn collection at the start of every frame.
            grupoAnimales = new System.Collections.ArrayList();
            grupoAnimalesTmp = new System.Collections.ArrayList();
            nidos = new System.Collections.ArrayList();
            nidosTmp = new System.Collections.ArrayList();
            // Both selection tables start empty, so until something is selected the panel falls
            // through to the nest branch and, with no nest set, to plain panel variant 1.
            tablaManejadoresIdSeleccionTmp = new System.Collections.Hashtable();
            tablaManejadoresIdSeleccion = new System.Collections.Hashtable();
            rapidezX = 0;
            rapidezY = 0;
            grupoClase = null;
            // While this stays true, CicloGrafico keeps looping; the Jugando setter is the only
            // way shown to stop it.
            jugando = true;
            nido = null;
            // Source of every screen, map and minimap dimension, and of the menu position, used by
            // Dibujar and MoverPantalla.
            def = new Definiciones();
            // Selection rectangle fields start at zero, so the green rectangle drawn every frame
            // begins as a zero-size rectangle at the origin.
            mISX = 0;
            mISY = 0;
            mFSX = 0;
            mFSY = 0;
           salir = false;
           reiniciar = false;
            // Zero matches no case in either overlay switch, so no button highlight is drawn until
            // SobreBoton sets 1, 2 or 3.
            sobreboton = 0;
            
        }
        #endregion

        #region Variables privadas

        //Variables usadas para el "on Screen Buffering"
        //http://msdn2.microsoft.com/en-us/library/y75t0x8w(VS.80).aspx
        //http://64.233.169.104/search?q=cache:wGKCg9sFf14J:www.csharphelp.com/archives/archive191.html+c%23+onscreen+buffering&hl=es&ct=clnk&cd=1&gl=es&client=firefox
        //http://64.233.169.104/search?q=cache:NYqqv_MHfoUJ:www.codeproject.com/dotnet/directfb.asp+onscreen+buffering+.net&hl=es&ct=clnk&cd=8&gl=es&client=firefox
        #region "Buffering"
        private Bitmap offScreenBitmap;
        /// <summary>
        /// Bound to offScreenBitmap in Run; every Dibujar call draws through it, and the finished
        /// bitmap is copied to the window in one step.
        /// </summary>
        private Graphics offScreenGraphics;
        /// <summary>
        /// Created at the start of CicloGrafico and disposed when the loop ends; it is only used to
        /// copy the finished bitmap to the window.
        /// </summary>
        private Graphics onScreenGraphics;
        #endregion

        //Variables para el funcionamiento del Juego
        #region "Estados Juego"
        //Mapa donde se desarrolla el juego
        private Mapa mapa;

        /// <summary>
        /// Set through the Menu property; the drawing code here reaches the panel through mapa.Menu
        /// instead of this field.
        /// </summary>
        private ActionMenu menu;

        //Indica si se esta moviendo
        private System.Boolean enmovimiento = false;
        //Indica si estas jugando
        private System.Boolean jugando = true;

        #region "Animalitos"
        //Grupos de animales del juego
        private System.Collections.ArrayList grupoAnimales;
        /// <summary>
        /// ArrayList.Clone makes a shallow copy: the group objects themselves are shared, and only
        /// which items belong to the list is fixed for the frame being drawn.
        /// </summary>
        private System.Collections.ArrayList grupoAnimalesTmp;//Para evitar el bloqueo cuando los eventos se ejecutan mientras se dibuja
        //Nidos del juego
        private System.Collections.ArrayList nidos;
        /// <summary>
        /// Nests get the same per-frame copy as the groups; the minimap markers and the on-screen
        /// nests both read the copied list.
        /// </summary>
        private System.Collections.ArrayList nidosTmp;//Para evitar el bloqueo cuando los eventos se ejecutan mientras se dibuja
        //Tabla que contiene los animales que estan seleccionados, la key es la clase a la que pertenecen
        private System.Collections.Hashtable tablaManejadoresIdSeleccion;
        /// <summary>
        /// The number of entries in the copied table decides which panel Dibujar draws: one, two to
        /// ten, or none. Its values are read as ManejadorGrupoClase.
        /// </summary>
        private System.Collections.Hashtable tablaManejadoresIdSeleccionTmp;
        #endregion

        #endregion

        #region Variables de Scrolleo
        //Variables que contiene la rapidez de scrolleo
        private System.Int32 rapidezX = 0;
        /// <summary>
        /// Stored and returned by the RapidezX and RapidezY properties; the drawing code here does
        /// not read them.
        /// </summary>
        private System.Int32 rapidezY = 0;
        #endregion

        #region "Animalotes"
        /// <summary>
        /// Group shown in the single-selection panel. It is only read when the selection table
        /// holds exactly one entry, and that branch uses this field, not the table entry.
        /// </summary>
        private GrupoClase grupoClase = null;
        /// <summary>
        /// Nest shown in the panel when the selection table is empty and this nest reports
        /// Seleccionado.
        /// </summary>
        private Nido nido = null;
        #endregion

        private Definiciones def;

        /// <summary>
        /// Selection rectangle set by RectanguloSeleccion. mISX and mISY are its corner, and mFSX
        /// and mFSY are passed to Rectangle as its width and height.
        /// </summary>
        private int mISX;
        private int mISY;
        private int mFSX;
        private int mFSY;
        private bool pausa;
        /// <summary>
        /// Text drawn in small white type at x 130 near the top of the menu area on every frame; a
        /// null value draws nothing.
        /// </summary>
        private string verZona;
        // cuando es true dibuja mapa mini sin zonas,si es falso dibuja mapa mini con zonas
        private bool miniMapSinZonas = true;
        #endregion

        /// <summary>
        /// When true, Dibujar draws the exit overlay over everything else, with a highlight chosen
        /// by sobreboton.
        /// </summary>
        bool salir;
        /// <summary>
        /// When true, the restart overlay is drawn. It comes after the exit overlay, so if both
        /// flags are set it ends up on top.
        /// </summary>
        bool reiniciar;
        /// <summary>
        /// Hovered button: 1 to 3 pick a highlight in the exit overlay and 1 to 2 in the restart
        /// overlay; any other value shows none.
        /// </summary>
        int sobreboton;

        #region Funciones Publicas

        /// <summary>
        /// Creamos entorno grafico y bucle de dibujado de frames
        /// </summary>
        public void Run()
        {
            // Display the form
            this.Visible = true;

            //De modo que no se dibuje la parte del sistema
            this.WindowState = FormWindowState.Maximized;

            // The border is removed after maximizing, and the bitmap below is sized from
            // ClientRectangle as it is after these changes. The copy to the screen in CicloGrafico
            // uses that same rectangle.
            FormBorderStyle = FormBorderStyle.None;

            //Definimos la mecanica de "Offscreen Buffering"
            offScreenBitmap = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            // Created once. Each frame draws over the whole bitmap starting with the map
            // background, so the bitmap is never cleared between frames.
            offScreenGraphics = Graphics.FromImage(offScreenBitmap);

            //We clear it once so that everything is black
            offScreenGraphics.Clear(Color.Black);

            //Bucle de cambiar de frames
            CicloGrafico();
            
        }
        #endregion

        #region Funciones Privadas

        /// <summary>
        /// Bucle de dibujado de frames mientras se esta jugando
        /// </summary>
        private void CicloGrafico()
        {
            // One window Graphics is kept for the whole loop instead of being created on each
            // frame.
            onScreenGraphics = this.CreateGraphics();
            // Only CurrentTick and DeltaTime_ms(later, earlier) are used, the latter read as the
            // number of milliseconds between two ticks.
            StopWatch reloj = new StopWatch();
            long inicioFrame = 0;
            // jugando is only checked here, so setting it false lets the current frame, including
            // its wait, finish before the loop ends.
            while (jugando)
            {
                // Any exception inside a frame is swallowed, and the loop simply moves on to the
                // next frame.
                try
                {
                    // Handles pending window messages on this thread. Input handlers that change
                    // the Tmp collections therefore run here, before the copy below and never
                    // while drawing.
                    Application.DoEvents();
                    //Copiamos las listas para no bloquear los eventos mientras se dibuja
                    grupoAnimales = (System.Collections.ArrayList)grupoAnimalesTmp.Clone();
                    nidos = (System.Collections.ArrayList)nidosTmp.Clone();
                    tablaManejadoresIdSeleccion = (System.Collections.Hashtable)tablaManejadoresIdSeleccionTmp.Clone();
                    // Frame timing starts after the copies, so only drawing and the copy to the
                    // screen count toward the 50 ms.
                    inicioFrame = reloj.CurrentTick();
                    Dibujar(offScreenGraphics);
                    // Copies the bitmap to the window at (0,0), with ClientRectangle as the source
                    // area in pixels.
                    onScreenGraphics.DrawImage(offScreenBitmap, 0, 0, this.ClientRectangle, GraphicsUnit.Pixel);
                    long transcurrido = reloj.DeltaTime_ms(reloj.CurrentTick(), inicioFrame);
                    // Fixed frame length in ms. For example, if a frame took 18 ms, the loop below
                    // waits about another 32 ms; if it took 70 ms, it does not wait at all.
                    long duracionFrame = 50;
                    //Esperamos hasta completar la duracion del frame
                    if (transcurrido <= duracionFrame)
                    {
                        // Waits in 2 ms sleeps and keeps handling window messages, so input is
                        // still processed while the loop waits for the frame to end.
                        while (reloj.DeltaTime_ms(reloj.CurrentTick(), inicioFrame) < duracionFrame)
                        {
                            Thread.Sleep(2);
                            Application.DoEvents();
                        }
                    }
                    // Extra pause after every frame, so frames are spaced by at least the frame
                    // length plus 5 ms.
                    Thread.Sleep(5);
                }
                catch (Exception)
                {
                }
            }
            // Runs only after Jugando has been set to false. A last round of message handling
            // follows, then the application is told to exit.
            onScreenGraphics.Dispose();
            Application.DoEvents();
            Application.Exit();
        }

        /// <summary>
        /// Copies the background's current focus position into the map's FocoMapaX and FocoMapaY.
        /// Dibujar calls it before drawing the background, so the map agrees with any focus change
        /// from MoverPantalla.
        /// </summary>
        private void ActualizarPosicionesScroll()
        {
            mapa.FocoMapaX = mapa.Bg.FocusRectangleX;
            mapa.FocoMapaY = mapa.Bg.FocusRectangleY;
        }



        /// <summary>
        /// Dibujamos las imagenes dn nuestro formulario de pantalla.
        /// Colocamos el mapa y encima los nidos, los animales y la interfaz
        /// </summary>
        /// <param name="g">Grafica a la que le dibujamos</param>
        private void Dibujar(Graphics g)
        {
            //Dibujo del mapa
            try
            {
                // The focus position is brought up to date first, so the background and every
                // visibility check below use the same viewport for this frame.
                ActualizarPosicionesScroll();
                // Errors while drawing the map are swallowed silently, unlike the later sections,
                // which show a numbered message box.
                mapa.Bg.Draw(g);
            }
            catch { };

            // Outer guard. The selection rectangle and the overlays have no guard of their own, so
            // their failures land in the catch that shows "5".
            try
            {
                //Recorremos nidos y los dibujamos.
                try
                {
                    // Culling test: a nest is drawn when its position relative to the viewport's
                    // top-left is within a 10-pixel margin of the screen. For example, with
                    // FocusRectangle.X 400, a nest at X 395 gives -5 and is drawn, while one at X
                    // 390 gives exactly -10, which fails the strict > test.
                    foreach (Nido nn in nidos)
                    {
                        //Si el nido va a estar en la pantalla lo dibujamos
                        if (nn.PosicionX - mapa.Bg.FocusRectangle.X > -10 && nn.PosicionX - mapa.Bg.FocusRectangle.X <= def.TamanoPantallaX + 10
                            && nn.PosicionY - mapa.Bg.FocusRectangle.Y >= -10 && nn.PosicionY - mapa.Bg.FocusRectangle.Y <= def.TamanoPantallaY + 10)
                        {
                            // Each nest draws itself through its own Grafica object.
                            nn.Grafica.Draw(g);
                        }
                    }
                }
                catch (Exception)
                {
                    // MessageBox.Show is modal, so a failing nest stops the frame loop until the
                    // box is closed. The remaining nests are skipped for this frame.
                    MessageBox.Show("1");
                };

                //Recorremos animales y los dibujamos.
                try
                {
                    // Same visibility window as the nests, but the left edge uses >=, so a group
                    // exactly 10 pixels left of the viewport is still drawn where a nest would not
                    // be.
                    foreach (GrupoClase af in grupoAnimales)
                    {
                        //Si el grupo va a estar en la pantalla lo dibujamos
                        if (af.PosicionX - mapa.Bg.FocusRectangle.X >= -10 && af.PosicionX - mapa.Bg.FocusRectangle.X <= def.TamanoPantallaX + 10
                            && af.PosicionY - mapa.Bg.FocusRectangle.Y >= -10 && af.PosicionY - mapa.Bg.FocusRectangle.Y <= def.TamanoPantallaY + 10)
                        {
                            // Each group draws itself through its own Grafica object.
                            af.Grafica.Draw(g);
                        }
                    }
                }
                catch (Exception)
                {
                    // Same modal report as for nests, numbered "2", for failures while drawing the
                    // groups.
                    MessageBox.Show("2");
                };





                #region Dibujos internos (propios de la interfaz)
                // Parte 4 (foreground)
                //La bolita del menu
                try
                {
                    
                    // Each frame's fonts are disposed after drawing; the brushes and pens are the
                    // shared stock ones.
                    using (Font fuente = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular))
                        g.DrawString(verZona, fuente, Brushes.White, 130, def.LugarMenuY + 2);
                    // Panel choice depends on the number of entries in the copied selection table:
                    // exactly 1 shows grupoClase's details, 2 to 10 show a thumbnail grid, and 0
                    // shows the nest panel. With 11 or more entries, no panel variant is drawn at
                    // all.
                    if (tablaManejadoresIdSeleccion.Count == 1)
                    {
                        // If the stored group is not marked selected, only the plain panel,
                        // variant 1, is drawn.
                        if (grupoClase.Seleccionado)
                        {
                            // Setting the color key with low and high both equal to pure magenta
                            // makes exactly that color transparent in every image drawn with these
                            // attributes.
                            ImageAttributes imga = new ImageAttributes();
                            imga.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));

                            Bitmap imagenfoto=null;
                            Bitmap nombre= null;
                            string ataque=null;
                            string velocidad=null;
                          
                            // Each species picks its own portrait and name image. Attack and speed
                            // are turned into strings the same way in every case.
                            switch (grupoClase.Tipo)
                            {
                                case Especie.PezBasico :
                                    imagenfoto = ColeccionImagen.Instance.fotopezbasico;
                                    nombre = ColeccionImagen.Instance.lamprea;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.PezLight:
                                    imagenfoto = ColeccionImagen.Instance.fotopezlight;
                                    nombre = ColeccionImagen.Instance.espada;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.PezHeavy:
                                    imagenfoto = ColeccionImagen.Instance.fotopezheavy;
                                    nombre = ColeccionImagen.Instance.tiburon;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.AnfibioBasico :
                                    imagenfoto = ColeccionImagen.Instance.fotoanfibiobasico;
                                    nombre = ColeccionImagen.Instance.triton;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.AnfibioLight:
                                    imagenfoto = ColeccionImagen.Instance.fotoanfibiolight;
                                    nombre = ColeccionImagen.Instance.sapo;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.AnfibioHeavy :
                                    imagenfoto = ColeccionImagen.Instance.fotoanfibioheavy;
                                    nombre = ColeccionImagen.Instance.salamandra;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.ReptilBasico :
                                    imagenfoto = ColeccionImagen.Instance.fotoreptilbasico;
                                    nombre = ColeccionImagen.Instance.geco;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.ReptilLight:
                                    imagenfoto = ColeccionImagen.Instance.fotoreptillight;
                                    nombre = ColeccionImagen.Instance.cobra;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.ReptilHeavy :
                                    imagenfoto = ColeccionImagen.Instance.fotoreptilheavy;
                                    nombre = ColeccionImagen.Instance.cocodrilo;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;

                                case Especie.AveBasico:
                                    imagenfoto = ColeccionImagen.Instance.fotoavebasico;
                                    nombre = ColeccionImagen.Instance.martin;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.AveLight:
                                    imagenfoto = ColeccionImagen.Instance.fotoavelight;
                                    nombre = ColeccionImagen.Instance.halcon;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                                case Especie.AveHeavy:
                                    imagenfoto = ColeccionImagen.Instance.fotoaveheavy;
                                    nombre = ColeccionImagen.Instance.aguila;
                                    ataque = grupoClase.PoderAtaqueUnidad.ToString();
                                    velocidad = grupoClase.Velocidad.ToString();
                                    break;
                               
                            }
                            // The portrait starts at x -24, so the part left of the drawing
                            // surface's edge is clipped.
                            g.DrawImage(imagenfoto,
                              new System.Drawing.Rectangle(-24, def.LugarMenuY + 17, imagenfoto.Width, imagenfoto.Height),
                              0,
                              0,
                              imagenfoto.Width,
                              imagenfoto.Height,
                              GraphicsUnit.Pixel,
                              imga);
                            // Panel variant 2 is drawn after the portrait and before the name and
                            // bars. It therefore covers the portrait and sits under everything
                            // drawn after it.
                            mapa.Menu.Draw(g, 2);
                            g.DrawImage(nombre,
                              new System.Drawing.Rectangle(92, def.LugarMenuY + 17, nombre.Width, nombre.Height),
                              0,
                              0,
                              nombre.Width,
                              nombre.Height,
                              GraphicsUnit.Pixel,
                              imga);
                            // The same shared bar images are used for every group; only the
                            // destination height changes.
                            Bitmap imabarrasaciedad = ColeccionImagen.Instance.BarraSaciedad;
                            Bitmap imabarraevolucion = ColeccionImagen.Instance.BarraEvolucion;
                            // Percentage times the image height, divided by 100 in integer math.
                            // For example, 45% of an 80-pixel bar gives 45*80/100 = 36;
                            // multiplying first keeps small percentages from rounding to zero.
                            int alturasaciedad = grupoClase.PorcentajeSaciedad() * imabarrasaciedad.Height / 100;


                            // Same calculation for the evolution bar, using its own image height.
                            int alturaevolucion = grupoClase.PorcentajeEvolucion() * imabarraevolucion.Height / 100;

                            // The bar fills from the bottom: the top moves down by the unfilled
                            // part, and the whole source image is squeezed into the filled height.
                            // With an 80-pixel bar at 36, the bar starts 44 pixels lower and is 36
                            // pixels tall.
                            g.DrawImage(imabarrasaciedad,
                              new System.Drawing.Rectangle(60, def.LugarMenuY + 33 + imabarrasaciedad.Height - alturasaciedad, imabarrasaciedad.Width, alturasaciedad),
                              0,
                              0,
                              imabarrasaciedad.Width,
                              imabarrasaciedad.Height,
                              GraphicsUnit.Pixel,
                              imga);
                            // Evolution bar drawn the same way, 16 pixels to the right of the
                            // satiety bar.
                            g.DrawImage(imabarraevolucion,
                              new System.Drawing.Rectangle(76, def.LugarMenuY + 33 + imabarraevolucion.Height - alturaevolucion, imabarraevolucion.Width, alturaevolucion),
                              0,
                              0,
                              imabarraevolucion.Width,
                              imabarraevolucion.Height,
                              GraphicsUnit.Pixel,
                              imga);
                          
                            // Unit count under the portrait, and attack and speed in the larger
                            // bold type at x 130, one line below the other.
                            using (Font fuente = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold), fuenteGrande = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
                            {
                                g.DrawString(grupoClase.Cantidad.ToString(), fuente, Brushes.Black, 28, def.LugarMenuY + 60);
                                g.DrawString(ataque, fuenteGrande, Brushes.Black, 130, def.LugarMenuY + 35);
                                g.DrawString(velocidad, fuenteGrande, Brushes.Black, 130, def.LugarMenuY + 55);
                            }
                            // Released only at the end of this branch; the using block above
                            // handles the fonts.
                            imga.Dispose();


                        }
                        else
                        {

                            // Variant 1 is the plain panel drawn whenever nothing specific is
                            // shown.
                            mapa.Menu.Draw(g, 1);

                        }

                    }
                    //El rectangulo que señala los manejadores seleccionados
                    else if (tablaManejadoresIdSeleccion.Count > 1)
                    {
                        // Variant 3 is the frame for the multi-selection grid; the thumbnails are
                        // drawn over it.
                        if (tablaManejadoresIdSeleccion.Count < 11)
                        {
                            mapa.Menu.Draw(g, 3);
                            // A Hashtable enumerates in its own internal order, not insertion
                            // order, so thumbnail positions do not follow the order in which
                            // groups were selected.
                            System.Collections.IDictionaryEnumerator enumerator = tablaManejadoresIdSeleccion.GetEnumerator();
                            int n = 0;
                            bool grupoOK = false;
                            //Recorremos animales y los dibujamos.
                            while (enumerator.MoveNext())
                            {
                                // Entries whose group is null draw nothing but still advance n
                                // below, which leaves an empty grid slot.
                                if (((ManejadorGrupoClase)enumerator.Value).Grupo != null)
                                {
                                    ManejadorGrupoClase aux = (ManejadorGrupoClase)enumerator.Value;
                                    if (aux.Grupo != null)
                                    {
                                       
                                        // Records that at least one thumbnail was drawn; if none
                                        // was, variant 1 is drawn over the grid frame after the
                                        // loop.
                                        grupoOK = true;
                                        ImageAttributes imga = new ImageAttributes();
                                        imga.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
                                        Bitmap ima=null;
                                        switch (aux.Grupo.Tipo)
                                        {
                                            case Especie.PezBasico :
                                                // Each species shows the first frame of its mini
                                                // thumbnail set.
                                                ima = ColeccionImagen.Instance.MiniThumbnailsPezBasico[0];
                                                break;
                                            case Especie.PezLight:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsPezLigth[0];
                                                break;
                                            case Especie.PezHeavy:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsPezHeavy[0];
                                                break;
                                            case Especie.AnfibioBasico:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsAnfibioBasico[0];
                                                break;
                                            case Especie.AnfibioLight:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsAnfibioLigth[0];
                                                break;
                                            case Especie.AnfibioHeavy:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsAnfibioHeavy[0];
                                                break;
                                            case Especie.ReptilBasico:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsReptilBasico[0];
                                                break;
                                            case Especie.ReptilLight:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsReptilLigth[0];
                                                break;
                                            case Especie.ReptilHeavy:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsReptilHeavy[0];
                                                break;
                                            case Especie.AveBasico :
                                                ima = ColeccionImagen.Instance.MiniThumbnailsAveBasico[0];
                                                break;
                                            case Especie.AveLight:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsAveLigth[0];
                                                break;
                                            case Especie.AveHeavy:
                                                ima = ColeccionImagen.Instance.MiniThumbnailsAveHeavy[0];
                                                break;
                                        }
                                        // Two-row layout: even n goes in the top row, odd n in the
                                        // bottom row, and the column is n/2 at 25-pixel spacing
                                        // from x 57. For example, n=0 goes to (57, top), n=1 to
                                        // (57, bottom), n=2 to (82, top) and n=5 to (107, bottom);
                                        // ten entries use columns 0 to 4.
                                        if (n % 2 == 0)
                                        {
                                            g.DrawImage(ima,
                                                new System.Drawing.Rectangle(57 + 25 * (n / 2), def.LugarMenuY + 19, ima.Width, ima.Height),
                                                0,
                                                0,
                                                ima.Width,
                                                ima.Height,
                                                GraphicsUnit.Pixel,
                                                imga);
                                            // The group's size is printed at the thumbnail's
                                            // top-left corner.
                                            using (Font fuente = new Font(FontFamily.GenericSansSerif, 6, FontStyle.Regular))
                                                g.DrawString(""+aux.Grupo.Cantidad, fuente, Brushes.Black,57 + 25 * (n / 2), def.LugarMenuY + 19 );
                                           
                                        }
                                        else
                                        {
                                            // Bottom row, 30 pixels below the top row, in the same
                                            // column as the even entry before it.
                                            g.DrawImage(ima,
                                                new System.Drawing.Rectangle(57 + 25 * (n / 2), def.LugarMenuY + 49, ima.Width, ima.Height),
                                                0,
                                                0,
                                                ima.Width,
                                                ima.Height,
                                                GraphicsUnit.Pixel,
                                                imga);
                                             using (Font fuente = new Font(FontFamily.GenericSansSerif, 6, FontStyle.Regular))
                                                 g.DrawString("" + aux.Grupo.Cantidad, fuente, Brushes.Black, 57 + 25 * (n / 2), def.LugarMenuY + 49);
                                           
                                        }
                                        imga.Dispose();
                                       
                                    }
                                }
                                // Counts every enumerated entry, including skipped ones, so
                                // positions are fixed by enumeration order.
                                ++n;
                            }
                            // Nothing was drawn over the variant 3 frame, so the plain panel
                            // replaces it.
                            if (!grupoOK)
                                mapa.Menu.Draw(g, 1);
                        }
                      

                       
                    }
                    else
                    {

                        // No selected group: the panel shows the stored nest if there is one and
                        // it is marked selected, and otherwise variant 1.
                        if (nido != null)
                        {
                            if (nido.Seleccionado)
                            {
                                ImageAttributes imga = new ImageAttributes();
                                imga.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
                                Bitmap im=null;
                                Bitmap imagenfoto=null;
                                Bitmap nombre = null;
                                // Each species has its own nest picture and portrait, but the name
                                // image is shared by class: fish, amphibians, reptiles and birds.
                                switch (nido.Especie)
                                {
                                    case Especie.PezBasico :
                                        im = ColeccionImagen.Instance.ImagenNidoPezBasico;
                                        imagenfoto = ColeccionImagen.Instance.fotopezbasico;
                                        nombre = ColeccionImagen.Instance.nomnidopeces;
                                        break;
                                    case Especie.PezLight:
                                        im = ColeccionImagen.Instance.ImagenNidoPezLight;
                                        imagenfoto = ColeccionImagen.Instance.fotopezlight;
                                        nombre = ColeccionImagen.Instance.nomnidopeces;
                                        break;
                                    case Especie.PezHeavy:
                                        im = ColeccionImagen.Instance.ImagenNidoPezHeavy;
                                        imagenfoto = ColeccionImagen.Instance.fotopezheavy;
                                        nombre = ColeccionImagen.Instance.nomnidopeces;
                                        break;
                                    case Especie.AnfibioBasico :
                                        im = ColeccionImagen.Instance.ImagenNidoAnfibioBasico;
                                        imagenfoto = ColeccionImagen.Instance.fotoanfibiobasico;
                                        nombre = ColeccionImagen.Instance.nomnidoanfibios;
                                        break;
                                    case Especie.AnfibioLight:
                                        im = ColeccionImagen.Instance.ImagenNidoAnfibioLight;
                                        imagenfoto = ColeccionImagen.Instance.fotoanfibiolight;
                                        nombre = ColeccionImagen.Instance.nomnidoanfibios;
                                        break;
                                    case Especie.AnfibioHeavy :
                                        im = ColeccionImagen.Instance.ImagenNidoAnfibioHeavy;
                                        imagenfoto = ColeccionImagen.Instance.fotoanfibioheavy;
                                        nombre = ColeccionImagen.Instance.nomnidoanfibios;
                                        break;
                                    case Especie.ReptilBasico :
                                        im = ColeccionImagen.Instance.ImagenNidoReptilBasico;
                                        imagenfoto = ColeccionImagen.Instance.fotoreptilbasico;
                                        nombre = ColeccionImagen.Instance.nomnidoreptiles;
                                        break;
                                    case Especie.ReptilLight:
                                        im = ColeccionImagen.Instance.ImagenNidoReptilLight;
                                        imagenfoto = ColeccionImagen.Instance.fotoreptillight;
                                        nombre = ColeccionImagen.Instance.nomnidoreptiles;
                                        break;
                                    case Especie.ReptilHeavy :
                                        im = ColeccionImagen.Instance.ImagenNidoReptilHeavy;
                                        imagenfoto = ColeccionImagen.Instance.fotoreptilheavy;
                                        nombre = ColeccionImagen.Instance.nomnidoreptiles;
                                        break;

                                    case Especie.AveBasico:
                                        im = ColeccionImagen.Instance.ImagenNidoAveBasico;
                                        imagenfoto = ColeccionImagen.Instance.fotoavebasico;
                                        nombre = ColeccionImagen.Instance.nomnidoaves;
                                        break;
                                    case Especie.AveLight:
                                        im = ColeccionImagen.Instance.ImagenNidoAveLight;
                                        imagenfoto = ColeccionImagen.Instance.fotoavelight;
                                        nombre = ColeccionImagen.Instance.nomnidoaves;
                                        break;
                                    case Especie.AveHeavy:
                                        im = ColeccionImagen.Instance.ImagenNidoAveHeavy;
                                        imagenfoto = ColeccionImagen.Instance.fotoaveheavy;
                                        nombre = ColeccionImagen.Instance.nomnidoaves;
                                        break;
                                              
                                }
                                // Nest picture first, then the portrait, then panel variant 4 over
                                // both, then the name on top.
                                g.DrawImage(im,
                                  new System.Drawing.Rectangle(4, def.LugarMenuY + 17, im.Width, im.Height),
                                  0,
                                  0,
                                  im.Width,
                                  im.Height,
                                  GraphicsUnit.Pixel,
                                  imga);
                                g.DrawImage(imagenfoto,
                                  new System.Drawing.Rectangle(90, def.LugarMenuY + 27, imagenfoto.Width, imagenfoto.Height),
                                  0,
                                  0,
                                  imagenfoto.Width,
                                  imagenfoto.Height,
                                  GraphicsUnit.Pixel,
                                  imga);
                                mapa.Menu.Draw(g,4);
                                g.DrawImage(nombre,
                                  new System.Drawing.Rectangle(92, def.LugarMenuY + 17, nombre.Width, nombre.Height),
                                  0,
                                  0,
                                  nombre.Width,
                                  nombre.Height,
                                  GraphicsUnit.Pixel,
                                  imga);
                               
                                // The satiety bar image is reused here to show the nest's
                                // maturation progress.
                                Bitmap iss = ColeccionImagen.Instance.BarraSaciedad;
                                Bitmap ise = ColeccionImagen.Instance.BarraEvolucion;

                                int alturasaciedad;
                                // A zero maturation time would divide by zero below, so the bar is
                                // drawn empty instead.
                                if (nido.TiempoMaduracion == 0)
                                {
                                    alturasaciedad = 0;
                                }
                                else
                                {
                                    // Height times level divided by time, multiplying first in
                                    // integer math. For example, an 80-pixel bar with level 30 of
                                    // 120 gives 80*30/120 = 20 pixels.
                                    alturasaciedad = (iss.Height * nido.NivelMaduracion) / nido.TiempoMaduracion;
                                }

                                // Fills from the bottom with the whole image squeezed into the
                                // filled height, the same way as the group bars.
                                g.DrawImage(iss,
                                  new System.Drawing.Rectangle(71, def.LugarMenuY + 27 + iss.Height - alturasaciedad, iss.Width, alturasaciedad),
                                  0,
                                  0,
                                  iss.Width,
                                  iss.Height,
                                  GraphicsUnit.Pixel,
                                  imga);
                               
                               // Egg count printed under the bar.
                               using (Font fuente = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold))
                                   g.DrawString(nido.CantidadHuevos.ToString(), fuente, Brushes.Black, 63, def.LugarMenuY + 58);
                               imga.Dispose();
                            }
                            else
                            {
                                // A nest is stored but not marked selected, so only the plain
                                // panel is shown.
                                mapa.Menu.Draw(g, 1);
                            }

                        }
                        else
                        {
                            mapa.Menu.Draw(g, 1);
                        }
                    }
                }
                catch (Exception)
                {
                    // Report for failures in the panel section, covering all three selection
                    // branches.
                    MessageBox.Show("3");
                };

                #endregion

                //Dibujamos el minimapa
                try
                {
                    // Variant 1 draws the minimap without zones and variant 2 with zones, as the
                    // field comment says.
                    if (miniMapSinZonas)
                    {
                        mapa.Bg.DrawMinimap(g, 1);
                    }
                    else
                    {
                        mapa.Bg.DrawMinimap(g, 2);
                    }

                   
                    // Nests are plotted regardless of where they are; only groups are checked
                    // against the map bounds below.
                    foreach (Nido nn in nidos)
                    {
                        // World position divided by the map-to-minimap factor in integer math,
                        // offset by the minimap's corner. For example, with a factor of 20, a nest
                        // at (1000, 460) lands 50 pixels right of and 23 pixels below that corner.
                        g.DrawRectangle(Pens.White, new Rectangle(def.LugarMiniMapX + nn.PosicionX / def.FactorMapaMiniMap, def.LugarMiniMapY + nn.PosicionY / def.FactorMapaMiniMap,  1, 1));
                       
                    }

                    //Recorremos animales y el minimapa, si quieres saber donde estan tus, mira el minimapa no esta de adorno!
                    foreach (GrupoClase gc in grupoAnimales)
                    {
                        //Comprobamos si esta peleando para pintarlo diferente

                        Color cc;
                        // Marker color comes from the team: 1 is green, 3 is blue and any other
                        // value is red. A fighting group is shown in HotPink whatever its team.
                        if (gc.Equipo == 1)
                            cc = Color.Green;
                        else if (gc.Equipo == 3)
                            cc = Color.Blue;
                        else
                            cc = Color.Red;
                        if (gc.Peleando)
                            cc = Color.HotPink;

                        // Groups outside 0 to map size on either axis, inclusive, are not plotted,
                        // so no marker falls outside the minimap.
                        if ((gc.PosicionX >= 0) && (gc.PosicionX <= def.TamanoMapaX) && (gc.PosicionY >= 0) && (gc.PosicionY <= def.TamanoMapaY))
                        {
                            // A new pen is created and disposed for each group because the color
                            // varies; the fixed-color markers use the stock pens, which are not
                            // disposed.
                            using (Pen lapiz = new Pen(cc))
                                g.DrawRectangle(lapiz, new Rectangle(def.LugarMiniMapX + gc.PosicionX / def.FactorMapaMiniMap, def.LugarMiniMapY + gc.PosicionY / def.FactorMapaMiniMap, 1, 1));
                        }
                    }



                    // Outline of the whole minimap area.
                    g.DrawRectangle(Pens.Yellow, new Rectangle(def.LugarMiniMapX, def.LugarMiniMapY, def.TamanoMiniMapX, def.TamanoMiniMapY));
                    //Toplimit, X- bottomlimit, X+ leftlimit, Y- rightlimit, Y+ 
                    g.DrawRectangle(Pens.Yellow, new Rectangle(def.LugarMiniMapX + mapa.Bg.FocusRectangle.X / def.FactorMapaMiniMap, def.LugarMiniMapY + mapa.Bg.FocusRectangle.Y / def.FactorMapaMiniMap, def.TamanoFocoMiniMapX, def.TamanoFocoMiniMapY));
                }
                catch (Exception)
                {
                    // Report for failures while drawing the minimap.
                    MessageBox.Show("4");
                };

              
               

                // Drawn every frame from whatever RectanguloSeleccion last stored.
                g.DrawRectangle(Pens.LightGreen, new Rectangle(mISX, mISY, mFSX, mFSY));

                // The overlay is drawn after the minimap and the panel, so it covers them.
                if (salir)
                {
                    ImageAttributes imga = new ImageAttributes();
                    imga.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
                    Bitmap ims = ColeccionImagen.Instance.FondoSalir;
                    g.DrawImage(ims,
                                  new System.Drawing.Rectangle(0, 0, ims.Width, ims.Height),
                                  0,
                                  0,
                                  ims.Width,
                                  ims.Height,
                                  GraphicsUnit.Pixel,
                                  imga);
                    // The highlight image is scaled into the rectangle that mapa.Menu returns for
                    // that button: 1 is Volver, 2 is GuardarSalir and 3 is Fin.
                    switch (sobreboton)
                    {
                        case 1:


                            Bitmap ims2 = ColeccionImagen.Instance.VolverSalirOver;
                            g.DrawImage(ims2,
                                mapa.Menu.Volver(),
                                0,
                                0,
                                ims2.Width,
                                ims2.Height,
                                GraphicsUnit.Pixel,
                                imga);

                            break;
                        case 2:
                            Bitmap ims3 = ColeccionImagen.Instance.GuardarSalirOver;
                            g.DrawImage(ims3,
                                mapa.Menu.GuardarSalir(),
                                0,
                                0,
                                ims3.Width,
                                ims3.Height,
                                GraphicsUnit.Pixel,
                                imga);
                            break;
                        case 3:
                            Bitmap ims4 = ColeccionImagen.Instance.SalirSalirOver;
                            g.DrawImage(ims4,
                                mapa.Menu.Fin(),
                                0,
                                0,
                                ims4.Width,
                                ims4.Height,
                                GraphicsUnit.Pixel,
                                imga);
                            break;
                    }
                    imga.Dispose();
                }
                // Drawn after the exit overlay, so it ends up on top if both flags are set.
                if (reiniciar)
                {
                    ImageAttributes imga = new ImageAttributes();
                    imga.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
                    Bitmap ims = ColeccionImagen.Instance.FondoReiniciar;
                    g.DrawImage(ims,
                                  new System.Drawing.Rectangle(0, 0, ims.Width, ims.Height),
                                  0,
                                  0,
                                  ims.Width,
                                  ims.Height,
                                  GraphicsUnit.Pixel,
                                  imga);

                    // Only values 1 (Reiniciar) and 2 (SalirReiniciar) have a highlight here; 3
                    // shows none in this overlay.
                    switch (sobreboton)
                    {
                        case 1:


                            Bitmap ims2 = ColeccionImagen.Instance.ReiniciarOver;
                            g.DrawImage(ims2,
                                mapa.Menu.Reiniciar(),
                                0,
                                0,
                                ims2.Width,
                                ims2.Height,
                                GraphicsUnit.Pixel,
                                imga);

                            break;
                        case 2:
                            Bitmap ims3 = ColeccionImagen.Instance.SalirOverReiniciar;
                            g.DrawImage(ims3,
                                mapa.Menu.SalirReiniciar(),
                                0,
                                0,
                                ims3.Width,
                                ims3.Height,
                                GraphicsUnit.Pixel,
                                imga);
                            break;

                    }
                    imga.Dispose();
                }
            }
            catch (Exception)
            {
                // Catches anything the inner guards missed, including failures in the selection
                // rectangle and the overlays.
                MessageBox.Show("5");
            }
        }

        #region "Minimapa"

        /// <summary>
        /// Turns a minimap click into the world position of the viewport's top-left, so the
        /// viewport box ends up centered on the click, and clamps it so the view stays inside the
        /// map. For example, with the minimap at x 600, a 40-pixel focus box and a factor of 20, a
        /// click at 650 gives (650-620)*20 = 600. A click at 605 gives -300, which is clamped to 0.
        /// </summary>
        public void MoverPantalla(int xcoord, int ycoord)
        {
            int aux1 = (xcoord - (def.LugarMiniMapX + (def.TamanoFocoMiniMapX / 2))) * def.FactorMapaMiniMap;
            int aux2 = (ycoord - (def.LugarMiniMapY + (def.TamanoFocoMiniMapY / 2))) * def.FactorMapaMiniMap;
            // The upper limit is map size minus screen size, so the view's right or bottom edge
            // never passes the map's edge.
            if (aux1 > def.TamanoMapaX - def.TamanoPantallaX) aux1 = def.TamanoMapaX - def.TamanoPantallaX; else if (aux1 < 0) aux1 = 0;
            if (aux2 > def.TamanoMapaY - def.TamanoPantallaY) aux2 = def.TamanoMapaY - def.TamanoPantallaY; else if (aux2 < 0) aux2 = 0;
            // Only the background's focus is set here; the next Dibujar copies it into the map
            // through ActualizarPosicionesScroll.
            mapa.Bg.FocusRectangleX = aux1;
            mapa.Bg.FocusRectangleY = aux2;
        }

       
        #endregion

        #endregion

        #region Accesores

        /// <summary>
        /// x and y are the corner, and a and b are used as width and height; the rectangle appears
        /// on the next frame.
        /// </summary>
        public void RectanguloSeleccion(int x, int y, int a, int b)
        {
            mISX = x;
            mISY = y;
            mFSX = a;
            mFSY = b;
        }

        /// <summary>
        /// Chooses the minimap variant drawn on each frame: true for variant 1, false for variant
        /// 2.
        /// </summary>
        public bool MiniMapSinZonas
        {
            get
            {
                return miniMapSinZonas;
            }
            set
            {
                miniMapSinZonas = value;
            }
        }
        public bool Pausa
        {
            set { pausa = value; }
        }

        /// <summary>
        /// Dibujar reads the background, focus, menu panel and overlay button rectangles through
        /// this map.
        /// </summary>
        public Mapa Mapa
        {
            get { return mapa; }
            set { mapa = value; }
        }
        public bool Enmovimiento
        {
            get { return enmovimiento; }
            set { enmovimiento = value; }
        }
       
        public System.Int32 RapidezX
        {
            get { return rapidezX; }
            set { rapidezX = value; }
        }
        public System.Int32 RapidezY
        {
            get { return rapidezY; }
            set { rapidezY = value; }
        }
        /// <summary>
        /// The getter returns the live list that other code changes; the setter swaps in a new
        /// list, which the next frame copies.
        /// </summary>
        public System.Collections.ArrayList GrupoAnimalesTmp
        {
            get { return grupoAnimalesTmp; }
            set { grupoAnimalesTmp = value; }
        }
        /// <summary>
        /// Nest list read the same way: copied at the start of each frame.
        /// </summary>
        public System.Collections.ArrayList NidosTmp
        {
            get { return nidosTmp; }
            set { nidosTmp = value; }
        }
        /// <summary>
        /// The number of entries in this table, once copied, decides which panel is shown.
        /// </summary>
        public System.Collections.Hashtable TablaManejadoresIdSeleccionTmp
        {
            get { return tablaManejadoresIdSeleccionTmp; }
            set { tablaManejadoresIdSeleccionTmp = value; }
        }
        /// <summary>
        /// Group whose details appear when exactly one entry is selected.
        /// </summary>
        public GrupoClase GrupoClase
        {
            set { grupoClase = value; }
        }
        /// <summary>
        /// Nest shown when nothing is in the selection table.
        /// </summary>
        public Nido Nido
        {
            set { nido = value; }
        }
        public ActionMenu Menu
        {
            set { menu = value; }
        }

        /// <summary>
        /// Setting false ends the frame loop after the current frame, after which the application
        /// exits.
        /// </summary>
        public bool Jugando
        {
            set { jugando = value; }
        }
        /// <summary>
        /// Text drawn near the top of the menu area on every frame.
        /// </summary>
        public string VerZona
        {
            set { verZona = value; }
        }
        /// <summary>
        /// Turns the exit overlay on or off; the getter lets input code check whether it is
        /// showing.
        /// </summary>
        public bool Salir
        {
            get { return salir; }
            set { salir = value; }
        }
        /// <summary>
        /// Turns the restart overlay on or off, just as Salir does for the exit overlay.
        /// </summary>
        public bool Reiniciar
        {
            get { return reiniciar; }
            set { reiniciar = value; }
        }

        /// <summary>
        /// Picks which overlay button is highlighted; see the switches in Dibujar.
        /// </summary>
        public int SobreBoton
        {
            set { sobreboton = value; }
        }
        #endregion

        #region Designer Generated Code
        /// <summary>
        /// Designer settings. The 240 by 320 size and the origin location apply only until Run
        /// maximizes the window and removes its border.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ManejadorGrafico
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ManejadorGrafico";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
        #endregion
        
    }
}
