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

        /// <summary>
        /// The tap is over before its action runs, so the button lets go of the pointer first:
        /// the action may run a screen of its own for as long as it lasts.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            presionado = false;
            Capture = false;
            base.OnClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            presionado = false;
            Invalidate();
            base.OnMouseUp(e);
        }
    }
}
