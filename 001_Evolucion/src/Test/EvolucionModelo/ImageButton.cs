using System.Drawing;
using System.Windows.Forms;

namespace EvolucionModelo
{
    /// <summary>
    /// A button drawn as a picture: Image normally and ImagePressed while it is held down.
    /// </summary>
    public class ImageButton : Control
    {
        private bool presionado;

        public Image Image { get; set; }

        public Image ImagePressed { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image imagen = presionado && ImagePressed != null ? ImagePressed : Image;
            if (imagen != null)
            {
                e.Graphics.DrawImage(imagen, ClientRectangle);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            presionado = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            presionado = false;
            Invalidate();
            base.OnMouseUp(e);
        }
    }
}
