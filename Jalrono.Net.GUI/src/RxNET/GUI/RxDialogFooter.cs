/*
 * A bottom-docked pale blue panel with a light gray line along its top edge. Its height is held at
 * 42 pixels whatever size layout or the designer requests.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace RxNET.GUI
{
    [Designer(typeof(FixedHeightUserControlDesigner))]
    public class RxDialogFooter : Panel
    {
        public RxDialogFooter()
        {
            try
            {
                this.BackColor = Color.FromArgb(230, 240, 250);
                Height = 42;
                Dock = DockStyle.Bottom;
            }
            catch
            {
                this.Dispose(true);
                throw;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(Pens.LightGray, 0, 0, this.Width - 1, 0);
        }

        protected override void SetBoundsCore(int iX, int iY, int iWidth, int iHeight, BoundsSpecified specified)
        {
            // Every resize passes through here, so the requested height is replaced by 42 while
            // position and width pass through unchanged.
            base.SetBoundsCore(iX, iY, iWidth, 42, specified);
        }
    }
}
