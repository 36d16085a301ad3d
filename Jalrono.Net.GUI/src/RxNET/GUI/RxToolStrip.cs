/*
 * Paints a tool strip with an optional gradient header and a one-pixel bottom line, then lets the
 * base strip draw its items on top. _Init, run by both constructors, installs a professional
 * renderer built on CDorbemexColorTable, hides the grip, pads 20 pixels on the left and right, and
 * turns the gradient on in Gray. Each property setter invalidates the strip, so a change repaints
 * at once.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace RxNET.GUI
{
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStrip))]
	public class RxToolStrip : System.Windows.Forms.ToolStrip
	{
		private bool m_bShowBackgroundGradient;
		private RxToolStripColor m_gradientColor;
		public RxToolStrip(ToolStripItem[] items) : base(items)
		{
			_Init();
		}
	    public RxToolStrip()
		{
			_Init();
        }
        /// <summary>
        /// The DefaultValue attributes match what _Init sets, so the designer writes these
        /// properties only when they differ.
        /// </summary>
        [Category("RxProperty")]
        [DefaultValue(typeof(bool), "True")]
        public bool ShowBackgroundGradient
        {
            get
            {
                return m_bShowBackgroundGradient;
            }
            set
            {
                m_bShowBackgroundGradient = value;
                this.Invalidate();
            }
        }
        [DefaultValue(typeof(RxToolStripColor), "Gray")]
        [Category("RxProperty")]
        public RxToolStripColor GradientColor
        {
            get
            {
                return m_gradientColor;
            }
            set
            {
                m_gradientColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The header gets Height-1 rows and the line goes on the last row: with Height 25 the
        /// header size is Width by 24, and the line runs from (0,24) to (Width,24). A GradientColor
        /// other than Gray or Blue draws no background here.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (m_bShowBackgroundGradient)
            {
                int nHeight = Height-1;
                int nWidth = Width;
                switch (m_gradientColor)
                {
                    case RxToolStripColor.Gray:
                        {
                            RxDraw.HeaderGray(e.Graphics, new System.Drawing.Size(nWidth, nHeight));
                            Point p2 = new System.Drawing.Point(nWidth, nHeight);
                            Point p3 = new System.Drawing.Point(0, nHeight);
                            e.Graphics.DrawLine(RxPens.Border, p3, p2);
                        }
                        break;
                    case RxToolStripColor.Blue:
                        {
                            RxDraw.HeaderBlue(e.Graphics, new System.Drawing.Size(nWidth, nHeight));
                            Point p2 = new System.Drawing.Point(nWidth,nHeight);
                            Point p1 = new System.Drawing.Point(0, nHeight);
                            e.Graphics.DrawLine(RxPens.MenuLine, p1, p2);
                        }
                        break;
                }
            }
            // Runs last so the items paint over the gradient.
            base.OnPaint(e);
        }
        private void _Init()
        {
            Renderer = new ToolStripProfessionalRenderer(new CDorbemexColorTable());
            GripStyle = ToolStripGripStyle.Hidden;
            this.Padding = new Padding(20, 0, 20, 0); 
            m_bShowBackgroundGradient = true;
            GradientColor = RxToolStripColor.Gray;
        }
	}
}
