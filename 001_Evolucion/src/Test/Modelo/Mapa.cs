using System.Drawing;

namespace Modelo
{
    /// <summary>
    /// The map a game is played on, with the view that scrolls over it and the menu panel.
    /// Its four quarters are the zones of the four animal classes.
    /// </summary>
    public class Mapa
    {
        public Mapa(string nombre)
        {
            Nombre = nombre;
            Bg = new Fondo(this);
            Menu = new ActionMenu();
        }

        public string Nombre { get; private set; }
        public Fondo Bg { get; private set; }
        public ActionMenu Menu { get; private set; }
        public int FocoMapaX { get; set; }
        public int FocoMapaY { get; set; }

        /// <summary>
        /// Zone under a point of the screen: fish top left, amphibians top right, reptiles
        /// bottom left, birds bottom right.
        /// </summary>
        public Especie ObtenerTipoZona(int x, int y)
        {
            var def = new Definiciones();
            bool derecha = x + FocoMapaX >= def.TamanoMapaX / 2, abajo = y + FocoMapaY >= def.TamanoMapaY / 2;
            return abajo ? (derecha ? Especie.AVE : Especie.REPTIL) : (derecha ? Especie.ANFIBIO : Especie.PEZ);
        }
    }

    /// <summary>
    /// The map's picture and the view over it, with the minimap that shows the whole map.
    /// </summary>
    public class Fondo
    {
        private static readonly Color[] Zonas = { Color.SteelBlue, Color.SeaGreen, Color.Peru, Color.LightSkyBlue };
        private readonly Definiciones def = new Definiciones();
        private readonly Bitmap imagen;

        internal Fondo(Mapa mapa)
        {
            imagen = ColeccionImagen.Load(mapa.Nombre);
        }

        public int FocusRectangleX { get; set; }
        public int FocusRectangleY { get; set; }

        public Rectangle FocusRectangle
        {
            get { return new Rectangle(FocusRectangleX, FocusRectangleY, def.TamanoPantallaX, def.TamanoPantallaY); }
        }

        public void Draw(Graphics g)
        {
            g.DrawImage(imagen, new Rectangle(0, 0, def.TamanoPantallaX, def.TamanoPantallaY), FocusRectangle, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Mode 1 draws the minimap plain, mode 2 with the four zones.
        /// </summary>
        public void DrawMinimap(Graphics g, int modo)
        {
            int ancho = def.TamanoMiniMapX, alto = def.TamanoMiniMapY;
            if (modo == 2)
            {
                for (int zona = 0; zona < 4; zona++)
                {
                    using (var brush = new SolidBrush(Zonas[zona]))
                    {
                        g.FillRectangle(brush, def.LugarMiniMapX + zona % 2 * ancho / 2, def.LugarMiniMapY + zona / 2 * alto / 2, ancho / 2, alto / 2);
                    }
                }
            }
            else
            {
                g.DrawImage(imagen, new Rectangle(def.LugarMiniMapX, def.LugarMiniMapY, ancho, alto));
            }
        }
    }

    /// <summary>
    /// The panel below the play area, with its three buttons (exit, zones, pause), and the
    /// buttons of the exit and restart dialogs, in screen coordinates.
    /// </summary>
    public class ActionMenu
    {
        private readonly Definiciones def = new Definiciones();

        public bool EnPausa { get; set; }

        public Rectangle Salir() { return new Rectangle(2, 242, 24, 14); }
        public Rectangle ZonasMiniMap() { return new Rectangle(28, 242, 24, 14); }
        public Rectangle Pausar() { return new Rectangle(54, 242, 24, 14); }
        public Rectangle Volver() { return new Rectangle(60, 70, 120, 30); }
        public Rectangle GuardarSalir() { return new Rectangle(60, 110, 120, 30); }
        public Rectangle Fin() { return new Rectangle(60, 150, 120, 30); }
        public Rectangle Reiniciar() { return new Rectangle(60, 90, 120, 30); }
        public Rectangle SalirReiniciar() { return new Rectangle(60, 130, 120, 30); }

        /// <summary>
        /// Mode 1 is the plain panel, 3 the panel of a multiple selection; 2 (one group) and 4
        /// (a nest) paint the panel around the images drawn before them (the 80x60 photo, and the
        /// nest's 20x20 image), where ManejadorGrafico puts them.
        /// </summary>
        public void Draw(Graphics g, int modo)
        {
            var panel = new Rectangle(0, def.LugarMenuY, def.TamanoPantallaX, 320 - def.LugarMenuY);
            using (var fondo = new Region(panel))
            {
                if (modo == 2) fondo.Exclude(new Rectangle(-24, def.LugarMenuY + 17, 80, 60));
                if (modo == 4)
                {
                    fondo.Exclude(new Rectangle(4, def.LugarMenuY + 17, 20, 20));
                    fondo.Exclude(new Rectangle(90, def.LugarMenuY + 27, 80, 60));
                }
                g.FillRegion(Brushes.Beige, fondo);
            }
            g.DrawRectangle(Pens.SaddleBrown, panel.X, panel.Y, panel.Width - 1, panel.Height - 1);
            Boton(g, Salir(), "X");
            Boton(g, ZonasMiniMap(), "Z");
            Boton(g, Pausar(), EnPausa ? ">" : "II");
        }

        private static void Boton(Graphics g, Rectangle r, string texto)
        {
            g.FillRectangle(Brushes.SaddleBrown, r);
            using (var font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold))
            {
                g.DrawString(texto, font, Brushes.White, r.X + 6, r.Y + 1);
            }
        }
    }
}
