/*
 * A collapsible group with an optional checkbox: a header tool strip holding a fold button, a
 * check button and a caption sits above a content panel. The Collapsed setter picks the fold icon
 * from the collapsed and mouse-over flags and sets the panel's visibility, and the fold button's
 * hover handlers use the same icon mapping. The Checked setter and a user toggle of the check
 * button both go through the shared state helper, which swaps the check icon and enables or
 * disables the panel. A flag gates the check button's handler so that only user toggles raise
 * CheckedChanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using RxNET.GUI;
using System.Resources;

namespace Jalrono.Net.GUI
{
    /// <summary>
    /// GUI control that shows a group of controls that may be checked and unchecked and may be collapsed and un-collapsed to save space.
    /// </summary>
    /// 
    [DefaultEvent("CheckedChanged")]
    [DefaultProperty("Caption")]
	[Designer(typeof(ParamGroupDesigner))]
    [ToolboxItem(false)]
	public partial class ParamGroup : UserControl
	{
		#region Constructor, destructor etc.
		public ParamGroup()
		{
			// This flag stays true until every step below has succeeded. If any step throws, the
			// finally block disposes the half-built control.
			bool bManuallyDispose = true;
			try
			{
				InitializeComponent();

				SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
				Dock = DockStyle.Top;
				guiTS.Renderer = new ToolStripProfessionalRenderer(new RxColorTableGroup());

				// This is cleared before Collapsed is set so that the setter picks the non-hover
				// fold icon.
				m_bMouseOverFold = false;

				Caption = Name;

				Collapsed = true;

				// Checked is set before ShowCheckbox. Hiding the checkbox afterwards leaves the
				// content panel enabled whatever the checked state is.
				Checked = true;
				ShowCheckbox = false;

				// This leaves the check button's handler active, so later user toggles raise
				// CheckedChanged.
				m_bEventsEnabled = true;

				bManuallyDispose = false;
			}
			finally
			{
				if (bManuallyDispose)
					base.Dispose(true);
			}
		}

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal. The finally block
            // makes sure base disposal still runs if that step throws.
            if (disposing)
            {
                try
                {
                    _Dispose();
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

		#endregion
		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Dorbemex")]
		public ParamGroupPanel Content { get { return guiContentPanel; } }

		[Category("Dorbemex")]
		[Description("Text of the title bar")]
		public string Caption { get { return guiTSGroupCaption.Text; } set { guiTSGroupCaption.Text = value; } }

		/**
		 * \brief	Sets the collapsed state.
		 *
		 * \return	true if the group is collapsed and false otherwise.
		 */
		[Category("Dorbemex")]
		[Description("Sets the collapsed state.")]
		[DefaultValue(true)]
		public bool Collapsed
		{
			get { return m_bCollapsed; }
			set
			{
				m_bCollapsed = value;

                // The icon choice is a two-by-two table: collapsed uses Group1, or Group3 under
                // the mouse; expanded uses Group2, or Group4 under the mouse.
                if (value)
                {
                    if (!m_bMouseOverFold)
                    {
                        guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group1"));
                    }
                    else
                    {
                        guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group3"));
                    }
                }
                else
                {
                    if (!m_bMouseOverFold)
                    {
                        guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group2"));
                    }
                    else
                    {
                        guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group4"));
                    }
                }
				// Visibility follows the flag directly, so a true value shows the content panel.
				guiContentPanel.Visible = m_bCollapsed;
			}
		}

		/// <summary>
		/// Gets or sets checked state - if false all elements of the group are disabled.
		/// </summary>
		[Category("Dorbemex")]
		[Description("Sets the checked state.")]
		[DefaultValue(true)]
		public bool Checked
		{
			get
			{
				return guiTSCheck.Checked;
			}
			set
			{
				// Turning the flag off stops the check button's handler from raising the public
				// event for a change made in code. The helper is then called directly so that the
				// icon and the panel still update.
				m_bEventsEnabled = false;
				guiTSCheck.Checked = value;
				_SetCheckedState(value);
				m_bEventsEnabled = true;
			}
		}

		/// <summary>
		/// Gets or sets if the checkbox should be shown - if false the checked state is always enabled, no matter what ist set to
		/// </summary>
		[Category("Dorbemex")]
		[Description("")]
		[DefaultValue(false)]
		public bool ShowCheckbox
		{
			get
			{
				return m_bShowCheckbox;
			}
			set
			{
				guiTSCheck.Visible = value;
				m_bShowCheckbox = value;
				// The panel is enabled when the box is checked or when no checkbox is shown. For
				// example, Checked false with ShowCheckbox false still gives an enabled panel.
				guiContentPanel.Enabled = guiTSCheck.Checked || !value;
			}
		}

		#endregion

		#region Event related

		[Bindable(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = true; } }

		/// <summary>
		/// This shadows the base property with a plain stored value that has no effect on layout.
		/// The constructor writes base.AutoSizeMode directly instead.
		/// </summary>
		[Bindable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new AutoSizeMode AutoSizeMode { get; set; }

		[Bindable(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Docking is not allowed in this class.
		/// </summary>
		public override DockStyle Dock
		{ 
			get { return base.Dock; }
			// Any requested style is replaced by Top, so groups always stack vertically in their
			// parent.
			set { base.Dock = DockStyle.Top; }
		}

		[Category("Dorbemex")]
		public event EventHandler CheckedChanged;

		protected void OnCheckedChanged(object sender, EventArgs e)
		{
			// Copying the delegate to a local first means an unsubscribe between the null check
			// and the call cannot cause a null reference.
			EventHandler xHandler = CheckedChanged;
			if (xHandler != null)
				xHandler(sender, e);
		}

		#endregion

		public bool IsInsideCollapseButton(Point xPoint)
		{
			// Item bounds are relative to the strip, so adding the strip's position gives
			// coordinates in this control's client area. For example, with the strip at (0,0) and
			// fold bounds at X 2 with width 16, x values 2 to 17 count as inside.
			Rectangle xVis = guiTSFold.Bounds;
			xVis.X = guiTS.Left + xVis.X;
			xVis.Y = guiTS.Top + xVis.Y;

			return xVis.Contains(xPoint);
		}

	}
}
