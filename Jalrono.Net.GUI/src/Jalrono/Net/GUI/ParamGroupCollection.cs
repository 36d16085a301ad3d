/*
 * A header panel that holds ParamGroup controls under a tool strip with a fold button and a
 * caption. Groups enter through an observable list. Every change to that list rebuilds the inner
 * panel's controls in reverse order, and the panel's ControlAdded handler docks each arrival to
 * Top, so the groups appear stacked in list order. Collapsed shows or hides the inner panel and
 * swaps the arrow icon. CtrlEnabled pushes an Enabled value to the current children, and the
 * rebuild reapplies a false value to groups added later.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using RxNET.GUI;

namespace Jalrono.Net.GUI
{
	/// <summary>
	/// GUI control that combines ParamGroup controls and helps arraning them on a panel.s
	/// </summary>
    [Designer(typeof(ParamGroupCollectionDesigner))]
    public class ParamGroupCollection : UserControl
    {
        #region Members
        #region private member
 
        private ObservableCollection<ParamGroup> m_lGroups;
        private bool m_bEnabled;
        private bool m_bCollapsed;

        #endregion
        #endregion
        #region public methods, getter ans setter

        /// <summary>
        /// Constructor which initializes all member variables.
        /// </summary>
        public ParamGroupCollection()
        {
            // This flag stays true until construction finishes. If any step throws, the finally
            // block disposes the partly built control.
            bool bManuallyDispose = true;
            try
            {
                InitializeComponent();
                SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
                guiTS.Renderer = new ToolStripProfessionalRenderer(new RxColorTableHeader());
                
                m_bEnabled = true;
                
                // The list and its change handler exist before anything can add a group, so every
                // add or remove from the start rebuilds the panel.
                m_lGroups = new ObservableCollection<ParamGroup>();
                m_lGroups.CollectionChanged += new NotifyCollectionChangedEventHandler(_OnGroupsAddedOrRemoved);
                Caption = Name;
                Collapsed = true;
                // With no groups yet, this only stores the flag. Groups added later pick up a
                // false value in the change handler.
                CtrlEnabled = true;

                Dock = DockStyle.Top;

                bManuallyDispose = false;
            }
            finally
            {
                if (bManuallyDispose)
                    base.Dispose(true);
            }

        }

        [Category("Dorbemex")]
        [Description("Caption of the title bar")]
        public string Caption { get { return guiTSCaption.Text; } set { guiTSCaption.Text = value; } }

        /// <summary>
        /// gets or sets if the collapsed state of the widget.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Dorbemex")]
        [Description("Sets the collapsed state.")]
        [DefaultValue(true)]
        public bool Collapsed
        {
            get 
            { 
                return m_bCollapsed; 
            }
            set 
            {
                // True shows the group panel with the down arrow, and false hides it with the left
                // arrow. A new resource manager is built on every set.
                m_bCollapsed = value;
                System.Resources.ResourceManager xResources = new System.Resources.ResourceManager("Rx.Net.GUI.Icons", Assembly.GetExecutingAssembly());
                if (m_bCollapsed)
                {
                    guiTSFold.Image = (System.Drawing.Image)(xResources.GetObject("down"));
                    guiGroupPanel.Visible = true;
                }
                else
                {
					guiTSFold.Image = (System.Drawing.Image)(xResources.GetObject("left"));
                    guiGroupPanel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the enabled flag for all child controls in this view.
        /// </summary>
        [Category("Dorbemex")]
        [DefaultValue(true)]
        public bool CtrlEnabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                m_bEnabled = value;

                // Only controls already in the panel are touched here.
                foreach (Control xCtrl in guiGroupPanel.Controls)
                {
                    xCtrl.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Collection to which the ParamGroup controls may be added.
        /// </summary>
        [Category("Dorbemex")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<ParamGroup> ParamGroups { get { return m_lGroups; } }

        /// <summary>
        /// Adds a ParamGroup to the current panel.
        /// </summary>
        /// <param name="xParamGroup"></param>
        public void AddParamGroup(ParamGroup xParamGroup)
        {
            // The group goes through the observable list rather than straight into the panel, so
            // the change handler places and orders it.
            ParamGroups.Add(xParamGroup);
        }

        /// <summary>
        /// Override which calls the DisposeResources-method.
        /// </summary>
        /// <param name="disposing">
        /// If true call _DisposeResources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal. The finally block makes sure base
            // disposal runs even if releasing them throws.
            if (disposing)
            {
                try
                {
                    _DisposeResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Checks if a given point is inside the rectangle of the collapse button.
        /// </summary>
        /// <param name="xPoint">The point that may be inside the collapse button.</param>
        /// <returns>
        /// True if the point is inside the collapse button.
        /// </returns>
        public bool IsInsideCollapseButton(Point xPoint)
        {
            // Item bounds are relative to the strip, and the strip's Left and Top are relative to
            // borderPanel1. With the strip's designer position of (1,1), the rectangle shifts by
            // one pixel in each direction.
            Rectangle xVis = guiTSFold.Bounds;
            xVis.X = guiTS.Left + xVis.X;
            xVis.Y = guiTS.Top + xVis.Y;

            return xVis.Contains(xPoint);
        }

        #endregion
        #region protected methods

        private void _DisposeResources()
        {
            if (components != null)
                components.Dispose();
        }

        /// <summary>
        /// This method ensures that the controls are always ordered correctly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _OnGroupsAddedOrRemoved(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every change, of whatever kind, rebuilds the panel from the whole list. Layout is
            // suspended, all controls are removed, and each group is added again.
            guiGroupPanel.SuspendLayout();
            guiGroupPanel.Controls.Clear();
            // Top-docked controls added later sit above earlier ones, so walking the list
            // backwards puts item 0 at the top. For example, the list A, B, C is added as C, B, A
            // and shows A, B, C from top to bottom.
            for (int i = m_lGroups.Count - 1; i >= 0; --i)
            {
                // a disabled collection keeps its groups disabled, as CtrlEnabled set them
                if (!m_bEnabled)
                    m_lGroups[i].Enabled = false;
                // The panel's ControlAdded handler docks each group to Top as it arrives.
                guiGroupPanel.Controls.Add(m_lGroups[i]);
            }
            guiGroupPanel.ResumeLayout();
        }

        #endregion
        #region Component Designer generated code

        private System.Windows.Forms.ToolStripButton guiTSFold;
        private System.Windows.Forms.ToolStrip guiTS;
        private System.Windows.Forms.ToolStripLabel guiTSCaption;
        private System.Windows.Forms.Panel guiGroupPanel;
        private System.ComponentModel.IContainer components;
        private BorderPanel borderPanel1;
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamGroupCollection));
            this.guiTS = new System.Windows.Forms.ToolStrip();
            this.guiTSFold = new System.Windows.Forms.ToolStripButton();
            this.guiTSCaption = new System.Windows.Forms.ToolStripLabel();
            this.guiGroupPanel = new System.Windows.Forms.Panel();
            this.borderPanel1 = new BorderPanel();
            this.guiTS.SuspendLayout();
            this.borderPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // guiTS
            // 
            this.guiTS.AutoSize = false;
            this.guiTS.CanOverflow = false;
            this.guiTS.GripMargin = new System.Windows.Forms.Padding(0);
            this.guiTS.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.guiTS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guiTSFold,
            this.guiTSCaption});
            this.guiTS.Location = new System.Drawing.Point(1, 1);
            this.guiTS.MinimumSize = new System.Drawing.Size(205, 25);
            this.guiTS.Name = "guiTS";
            this.guiTS.Size = new System.Drawing.Size(212, 25);
            this.guiTS.Stretch = true;
            this.guiTS.TabIndex = 22;
            this.guiTS.Text = "toolStrip1";
            this.guiTS.Paint += new System.Windows.Forms.PaintEventHandler(this.guiTS_Paint);
            // 
            // guiTSFold
            // 
            this.guiTSFold.AutoSize = false;
            this.guiTSFold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTSFold.Image = ((System.Drawing.Image)(resources.GetObject("guiTSFold.Image")));
            this.guiTSFold.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.guiTSFold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTSFold.Name = "guiTSFold";
            this.guiTSFold.Size = new System.Drawing.Size(28, 22);
            this.guiTSFold.Click += new System.EventHandler(this.guiTSFold_Click);
            this.guiTSFold.Paint += new System.Windows.Forms.PaintEventHandler(this.guiTSFold_Paint);
            // 
            // guiTSCaption
            // 
            this.guiTSCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiTSCaption.Margin = new System.Windows.Forms.Padding(2);
            this.guiTSCaption.Name = "guiTSCaption";
            this.guiTSCaption.Size = new System.Drawing.Size(90, 21);
            this.guiTSCaption.Text = "Header Caption";
            // 
            // guiGroupPanel
            // 
            this.guiGroupPanel.AllowDrop = true;
            this.guiGroupPanel.AutoSize = true;
            this.guiGroupPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.guiGroupPanel.BackColor = System.Drawing.Color.White;
            this.guiGroupPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.guiGroupPanel.Location = new System.Drawing.Point(1, 26);
            this.guiGroupPanel.MinimumSize = new System.Drawing.Size(205, 19);
            this.guiGroupPanel.Name = "guiGroupPanel";
            this.guiGroupPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.guiGroupPanel.Size = new System.Drawing.Size(212, 19);
            this.guiGroupPanel.TabIndex = 23;
            this.guiGroupPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.GroupPanel_ControlAdded);
            // 
            // borderPanel1
            // 
            this.borderPanel1.AutoSize = true;
            this.borderPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.borderPanel1.Controls.Add(this.guiGroupPanel);
            this.borderPanel1.Controls.Add(this.guiTS);
            this.borderPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.borderPanel1.Location = new System.Drawing.Point(0, 0);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(214, 46);
            this.borderPanel1.TabIndex = 24;
            // 
            // ParamGroupCollection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.borderPanel1);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(215, 25);
            this.Name = "ParamGroupCollection";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 1, 2);
            this.Size = new System.Drawing.Size(215, 48);
            this.guiTS.ResumeLayout(false);
            this.guiTS.PerformLayout();
            this.borderPanel1.ResumeLayout(false);
            this.borderPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void ButtonFold_Click(object sender, EventArgs e)
        {
            Collapsed = !guiGroupPanel.Visible;
            
        }

        private void guiTS_Paint(object sender, PaintEventArgs e)
        {
            // Draws the background gradient and an additional enclosing border.
            int xHeight = guiTS.Height - 1;
            int xWidth = guiTS.Width - 1;
            Brush xBrush;
            Rectangle xRect;
            xRect = guiTS.ClientRectangle;
            // The gradient runs horizontally from a faintly tinted white at the left edge to white
            // at xWidth. A border line then goes along the bottom pixel row, which is why the
            // height is reduced by one.
            xBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(xWidth, 0), Color.FromArgb(250, 250, 255), Color.White);
            e.Graphics.FillRectangle(xBrush, xRect);
            xBrush.Dispose();
            e.Graphics.DrawLine(RxNET.GUI.RxPens.Border, 0, xHeight, xWidth, xHeight);
        }

        private void guiTSFold_Click(object sender, EventArgs e)
        {
            // Toggling the property rather than the panel keeps the arrow icon and the visibility
            // in step.
            Collapsed = !Collapsed;
        }


        private void guiTSFold_Paint(object sender, PaintEventArgs e)
        {
            int xWidth = guiTSFold.Width - 1;
            int x;
            int xHeight = guiTSFold.Height - 1;

            // Two vertical lines at the right edge form a separator. With the designer width of
            // 28, the border line falls at x 26 and the light line at x 27.
            x = xWidth - 1;
            e.Graphics.DrawLine(RxNET.GUI.RxPens.Border, x, 0, x, xHeight);
            e.Graphics.DrawLine(RxNET.GUI.RxPens.LightBlue1, xWidth, 0, xWidth, xHeight);
        }


        #endregion

        private void GroupPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Every control added to the panel is docked to Top, including ones the designer adds,
            // so the groups stack vertically.
            e.Control.Dock = DockStyle.Top;
        }

    }
}
