/*
 * Adds design-time drawing for BorderPanel: when the panel's own border is off, a dashed outline
 * in a colour that contrasts with the background marks the panel's extent in the designer.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace Jalrono.Net.GUI
{
    public class BorderPanelDesigner : System.Windows.Forms.Design.ScrollableControlDesigner
    {
        public BorderPanelDesigner()
        {
            AutoResizeHandles = true;
        }

        protected override void OnPaintAdornments( PaintEventArgs pe )
        {
            // Drawn only when ShowBorder is false, so it never overlaps the real border lines.
            if( !( (BorderPanel)Component ).ShowBorder )
            {
                DrawBorder( pe.Graphics );
            }

            base.OnPaintAdornments(pe);
        }

        /// <summary>
        /// Every read builds a new pen, lighter than a dark background (brightness below 0.5) or
        /// darker than a light one; the caller owns and disposes it.
        /// </summary>
        protected Pen BorderPen
        {
            get
            {
                Pen pen;

                if( Control.BackColor.GetBrightness() < 0.5f )
                {
                    pen = new Pen( ControlPaint.Light( Control.BackColor ) );
                }
                else
                {
                    pen = new Pen( ControlPaint.Dark( Control.BackColor ) );
                }

                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                return pen;
            }
        }

        protected virtual void DrawBorder( Graphics graphics )
        {
            System.Windows.Forms.Panel panel = (System.Windows.Forms.Panel)Component;
            if( panel != null && panel.Visible )
            {
                Pen borderPen = BorderPen;
                Rectangle borderRectangle = Control.ClientRectangle;
                // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
                // outline inside: a 100x50 client area gives a 99x49 rectangle ending at pixels 99
                // and 49.
                borderRectangle.Width--;
                borderRectangle.Height--;
                graphics.DrawRectangle( borderPen, borderRectangle );
                borderPen.Dispose();
            }
        }
    }
}
