/*
 * A top-docked dialog header that shows a caption, a description and an icon on an inner panel
 * built in InitializeComponent. A light gray line runs along the panel's bottom. The caption,
 * description and icon properties read and write the child labels and picture box directly.
 * Setting BackColor recolours the inner panel too, so the two always match. The height is locked
 * at 99 pixels, the panel's design size.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace RxNET.GUI
{
    [Designer(typeof(FixedHeightUserControlDesigner))]
    public partial class RxDialogHeader : UserControl
    {
        #region Initialization

        public RxDialogHeader()
        {
            try
            {
                // This must run first, because the BackColor setter two lines below writes to
                // guiPanelBackground, which only exists after InitializeComponent.
                InitializeComponent();
                Dock = DockStyle.Top;
                this.BackColor = Color.FromArgb(250, 250, 250);
            }
            catch
            {
                this.Dispose(true);
                throw;
            }		      
        }

        #endregion

        #region Properties

        [Category("Dorbemex"),
        Browsable(true),
		Description("Caption text of the RxDialogHeader."),
		DefaultValue("Caption")]
        public string Caption
        {
            get { return guiLabelCaption.Text; }
            set { guiLabelCaption.Text = value; }
        }

		[Category("Dorbemex"),
		Browsable(true),
		Description("Description text of the RxDialogHeader."),
		DefaultValue("Description"),
		Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Description
        {
            get { return guiLabelDescription.Text; }
            set { guiLabelDescription.Text = value; }
        }

        [Category("Dorbemex"),
		Browsable(true),
		Description("Icon of the RxDialogHeader."),
		DefaultValue(typeof(System.Drawing.Image), "null")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Image Icon
        {
            get { return guiIcon.Image; }
            set { guiIcon.Image = value; }
        }

        [Category("Dorbemex"),
        DefaultValue(typeof(Color), "250, 250, 250"),
        RefreshProperties(RefreshProperties.Repaint)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                //Sets the background color for this control.
                base.BackColor = value;
                // The inner panel covers the whole header and paints its own background, so
                // without this line the header would keep showing the old colour.
                guiPanelBackground.BackColor = value;

                //Forces the control to invalidate its client area and immediately redraw itself and 
                //any child controls.
                this.Invalidate();
            }
        } 

        #endregion

        protected override void SetBoundsCore(int iX, int iY, int iWidth, int iHeight, BoundsSpecified specified)
        {
            // The height is forced to 99 on every resize, the same as the panel's design height,
            // so the bottom line stays inside the visible area.
            base.SetBoundsCore(iX, iY, iWidth, 99, specified);
        }
       
        private void guiPanelBackground_Paint(object sender, PaintEventArgs e)
        {
            // Draw footer line
            int Y = guiPanelBackground.Height - 1;
            // For a 99-pixel panel, Y is 98, the last pixel row, so the line runs along the bottom
            // from x 0 to the right edge.
            int X = guiPanelBackground.Width - 1;
            e.Graphics.DrawLine(Pens.LightGray, 0, Y, X, Y);       
        }       
    }
}
