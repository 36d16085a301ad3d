/*
 * A narrow, double-buffered panel, 10 pixels wide by default, that paints a dashed light gray
 * vertical line down its middle, for use as a divider.
 */
using System.Windows.Forms;
using System.Drawing;

namespace RxNET.GUI
{
    public class RxDialogSplitter : Panel
    {
        public RxDialogSplitter()
        {
            try
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

                this.ForeColor = Color.Transparent;
                this.Width = 10;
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
           
            Pen footerPen = new Pen(Brushes.LightGray, 1);
            footerPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // Width / 2 puts the line at x 5 for the default width, and it runs from the top to
            // the last pixel row.
            e.Graphics.DrawLine(footerPen, this.Width / 2, 0, this.Width / 2, this.Height - 1);
            footerPen.Dispose();
        }

    }
}
