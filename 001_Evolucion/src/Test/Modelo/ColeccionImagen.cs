/*
 * Loads the game's pictures from PNG resources embedded in the assembly into one shared instance
 * and hands them out by species. LoadSprites must run first: it walks the public instance fields
 * by reflection and fills each one from the resource named after it. Until then every field is
 * null, and so are the results of Frames and Nido. Frames and Nido pick from fixed twelve-entry
 * tables in enum order, so an Especie value past the twelve species wraps round.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Modelo
{
    /// <summary>
    /// Every picture of the game, loaded once from the images embedded as Test.Images.*.png.
    /// The MiniThumbnails arrays hold a species' animation frames: 12 for each of the eight
    /// facings, the first of them standing for the species in thumbnails.
    /// </summary>
    public class ColeccionImagen
    {
        /// <summary>
        /// Created the first time the class is used; its fields stay null until LoadSprites is
        /// called on it.
        /// </summary>
        private static readonly ColeccionImagen instance = new ColeccionImagen();

        public static ColeccionImagen Instance { get { return instance; } }

        public Bitmap fotopezbasico, fotopezlight, fotopezheavy, fotoanfibiobasico, fotoanfibiolight, fotoanfibioheavy,
            fotoreptilbasico, fotoreptillight, fotoreptilheavy, fotoavebasico, fotoavelight, fotoaveheavy;
        public Bitmap lamprea, espada, tiburon, triton, sapo, salamandra, geco, cobra, cocodrilo, martin, halcon, aguila;
        public Bitmap ImagenNidoPezBasico, ImagenNidoPezLight, ImagenNidoPezHeavy, ImagenNidoAnfibioBasico, ImagenNidoAnfibioLight,
            ImagenNidoAnfibioHeavy, ImagenNidoReptilBasico, ImagenNidoReptilLight, ImagenNidoReptilHeavy, ImagenNidoAveBasico,
            ImagenNidoAveLight, ImagenNidoAveHeavy;
        public Bitmap nomnidopeces, nomnidoanfibios, nomnidoreptiles, nomnidoaves;
        public Bitmap BarraSaciedad, BarraEvolucion;
        public Bitmap FondoSalir, VolverSalirOver, GuardarSalirOver, SalirSalirOver, FondoReiniciar, ReiniciarOver, SalirOverReiniciar;
        public Bitmap[] MiniThumbnailsPezBasico, MiniThumbnailsPezLigth, MiniThumbnailsPezHeavy, MiniThumbnailsAnfibioBasico,
            MiniThumbnailsAnfibioLigth, MiniThumbnailsAnfibioHeavy, MiniThumbnailsReptilBasico, MiniThumbnailsReptilLigth,
            MiniThumbnailsReptilHeavy, MiniThumbnailsAveBasico, MiniThumbnailsAveLigth, MiniThumbnailsAveHeavy;

        /// <summary>
        /// Fills each field with the image named after it.
        /// </summary>
        public void LoadSprites()
        {
            // Only public instance fields are found, so the private static instance field is
            // skipped; each field's name must match an embedded resource name.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Bitmap image = Load(field.Name);
                // Bitmap fields take the picture itself. Every other public field here is a
                // Bitmap[] and gets a 96-slot array, 8 facings by 12 frames, with each slot set to
                // the one loaded picture.
                if (field.FieldType == typeof(Bitmap))
                {
                    field.SetValue(this, image);
                }
                else
                {
                    var frames = new Bitmap[96];
                    for (int i = 0; i < frames.Length; i++) frames[i] = image;
                    field.SetValue(this, frames);
                }
            }
        }

        /// <summary>
        /// The frames of a species, in the order of Especie.
        /// </summary>
        internal Bitmap[] Frames(Especie especie)
        {
            Bitmap[][] all =
            {
                MiniThumbnailsPezBasico, MiniThumbnailsPezLigth, MiniThumbnailsPezHeavy, MiniThumbnailsAnfibioBasico,
                MiniThumbnailsAnfibioLigth, MiniThumbnailsAnfibioHeavy, MiniThumbnailsReptilBasico, MiniThumbnailsReptilLigth,
                MiniThumbnailsReptilHeavy, MiniThumbnailsAveBasico, MiniThumbnailsAveLigth, MiniThumbnailsAveHeavy
            };
            // The modulo keeps the index in range for the zone values: PEZ (12) gives 0 and so the
            // PezBasico frames, and ANFIBIO (13) gives 1.
            return all[(int)especie % all.Length];
        }

        internal Bitmap Nido(Especie especie)
        {
            Bitmap[] all =
            {
                ImagenNidoPezBasico, ImagenNidoPezLight, ImagenNidoPezHeavy, ImagenNidoAnfibioBasico, ImagenNidoAnfibioLight,
                ImagenNidoAnfibioHeavy, ImagenNidoReptilBasico, ImagenNidoReptilLight, ImagenNidoReptilHeavy, ImagenNidoAveBasico,
                ImagenNidoAveLight, ImagenNidoAveHeavy
            };
            // Same wrap as in Frames: REPTIL (14) gives 14 % 12 = 2, which is ImagenNidoPezHeavy.
            return all[(int)especie % all.Length];
        }

        internal static Bitmap Load(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Test.Images." + name + ".png"))
            using (var original = new Bitmap(stream))
            {
                // Copying into a new Bitmap detaches the result from the stream, because a GDI+
                // bitmap built from a stream needs that stream open for its whole life, and both
                // are disposed here.
                return new Bitmap(original);
            }
        }
    }
}
