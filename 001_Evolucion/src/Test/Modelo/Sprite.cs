using System.Drawing;
using System.Drawing.Imaging;

namespace Modelo
{
    /// <summary>
    /// The picture of a group or a nest on the map: one frame of its frames at its map
    /// position, drawn where the view of the map puts it, magenta being transparent.
    /// </summary>
    public class Sprite
    {
        private static readonly ImageAttributes transparente = Transparente();
        private readonly Bitmap[] frames;
        private readonly Mapa mapa;
        internal int X, Y;

        internal Sprite(Bitmap[] frames, Mapa mapa)
        {
            this.frames = frames;
            this.mapa = mapa;
        }

        public bool Visible { get; set; }

        /// <summary>
        /// First frame of the current facing: 0 up, 12 up-right, 24 right … 84 up-left.
        /// </summary>
        public int IndiceActualAnimacion { get; set; }

        public int IndiceAnimacion { get; set; }

        internal Size Size { get { return frames[0].Size; } }

        public void Draw(Graphics g)
        {
            Bitmap frame = frames[IndiceAnimacion % frames.Length];
            g.DrawImage(frame, new Rectangle(X - mapa.FocoMapaX, Y - mapa.FocoMapaY, frame.Width, frame.Height),
                0, 0, frame.Width, frame.Height, GraphicsUnit.Pixel, transparente);
        }

        /// <summary>
        /// The area the picture covers, in map coordinates.
        /// </summary>
        public Rectangle GetCollitionRectangle()
        {
            return new Rectangle(new Point(X, Y), Size);
        }

        private static ImageAttributes Transparente()
        {
            var attributes = new ImageAttributes();
            attributes.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
            return attributes;
        }
    }
}
