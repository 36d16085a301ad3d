using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	/// <summary>
	/// ParamCheckBox based on .Net CheckBox
	/// </summary>
	[DefaultEvent("CheckedChanged")]
	[DefaultProperty("Caption")]
	public class ParamCheckBox : UserControl
	{
		#region members

		/// <summary>
		/// Value of property Caption.
		/// </summary>
		private string m_sCaption;
		/// <summary>
		/// Caption font
		/// </summary>
		private Font m_xCaptionFont;
		/// <summary>
		/// Size of caption text (in pixel)
		/// </summary>
		private Size m_xCaptionFontSize;
		/// <summary>
		/// Is true if the class is fully initialized. We must check this 
		/// because InitializeComponent() will fire some events on start up (like Size).
		/// </summary>
		private bool m_bIsInitialized;
		/// <summary>
		/// Value of the check state
		/// </summary>
		private bool m_bChecked;
		/// <summary>
		/// top left corner of the caption
		/// </summary>
		private Point m_xPosCaption;
		/// <summary>
		/// clickable rectangle of check box
		/// </summary>
		private Rectangle m_xRectBox;
		/// <summary>
		/// clickable rectangle of the caption
		/// </summary>
		private Rectangle m_xRectCaption;
		/// <summary>
		/// value of the ToolTipText property
		/// </summary>
		private String m_sTooltipText;
		/// <summary>
		/// Fixed height of the control
		/// </summary>
		private static int sm_iFixedHeight = 20;
		/// <summary>
		/// Graphic raw data for checkbox image
		/// </summary>
		private static Image sm_ImgBox;
		/// <summary>
		/// Graphic raw data for checked checkbox image
		/// </summary>
		private static Image sm_ImgBoxChecked;
		/// <summary>
		/// A .Net tooltip component will display MouseOver information.
		/// </summary>
		private System.Windows.Forms.ToolTip guiToolTip;
		/// <summary>
		/// Is tooltip shown?
		/// </summary>
		private bool m_bToolTipShown = false;
		/// <summary>
		/// Mouse cursor hovers over checkbox
		/// </summary>
		private bool m_bOverCheck = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion
		#region properties

		/// <summary>
		/// The caption of ParamCheckBox.
		/// </summary>
		[Category("Dorbemex")]
		public string Caption  
		{
			get 
			{
				return m_sCaption;
			}
			set 
			{
				m_sCaption = value;
				Font font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				// the previous caption font is drawn nowhere else
				if (m_xCaptionFont != null)
					m_xCaptionFont.Dispose();
				m_xCaptionFont = font;
				// calculate size of caption text
				using (Graphics graphics = this.CreateGraphics())
					m_xCaptionFontSize = TextRenderer.MeasureText(graphics, m_sCaption, font);
				guiToolTip.ToolTipTitle = value;
				_UpdateRectangles();
				Invalidate();
			}
		}
		/// <summary>
		/// Represents the state of the ParamCheckBox.
		/// </summary>
		[Category("Dorbemex")]
		[DefaultValue(true)]
		[RefreshProperties(RefreshProperties.All)]
		public bool Checked  
		{
			get 
			{
				return m_bChecked;
			}
			set 
			{
				m_bChecked = value;
				Invalidate(m_xRectBox);
				if (CheckedChanged != null)
					CheckedChanged(this, new EventArgs());
			}
		}
		/// <summary>
		/// Value of this property is displayed if the mouse cursor is over the caption.
		/// </summary>
		[Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), 
			typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Dorbemex")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get
			{
				return m_sTooltipText;
			}
			set
			{
				m_sTooltipText = value;
			}
		}
		#endregion

		#region events

		/// <summary>
		/// This event will fire if the value of property Checked has changed.
		/// </summary>
		[Category("Dorbemex")]
		[Description("Occurs when the checked state has been changed.")]
		public event System.EventHandler CheckedChanged;

		#endregion

		#region ctors
		/// <summary>
		/// Creates a new ParamCheckBox object.
		/// </summary>
		public ParamCheckBox()
		{
			InitializeComponent();
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.ResizeRedraw, true );
			// fixed height
			SetStyle( ControlStyles.FixedHeight, true );
			// WM_PAINT only
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			// reduces flicker effect
			SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			// respond to mouse clicks
			SetStyle( ControlStyles.StandardClick, true );
			SetStyle( ControlStyles.StandardDoubleClick, false );
			// set fix height
			this.Height = sm_iFixedHeight;
			this.BackColor = Color.White;
			// keep the tooltip visible as long as possible
			guiToolTip.AutoPopDelay = int.MaxValue;
			// load image
			if (sm_ImgBoxChecked == null)
			{
				ResourceManager resources = new ResourceManager("Jalrono.NET.GUI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
				sm_ImgBoxChecked = (Image)resources.GetObject("group_checkbox");
				sm_ImgBox = (Image)resources.GetObject("group_box");
			}
			// set properties
			this.Caption = "Param CheckBox";
			this.Checked = true;
			this.ToolTipText = "";
			// we are done
			m_bIsInitialized = true;
			// update drawing rectangles!
			_UpdateRectangles();
			Refresh();
		}
		#endregion
		#region methods
		/// <summary>
		/// Update the drawing rectangles of caption text and check box.
		/// </summary>
		private void _UpdateRectangles()
		{
			// default left margin: 2 pixels
			m_xPosCaption.X = 2;
			// center caption text in half of the control height
			m_xPosCaption.Y = (int)(10-(float)(m_xCaptionFontSize.Height)*0.5);
			m_xRectCaption = new Rectangle(m_xPosCaption, m_xCaptionFontSize);
			// check box starts at 40% of the control width
			m_xRectBox.X = (int)(Width * 0.4f);
			// center check box in half of the control height
			m_xRectBox.Y = (int)(10 - (float)(sm_ImgBox.Height)*0.5);
			// get size of image
			m_xRectBox.Size = sm_ImgBox.Size;
		}

		#region component designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				{
				try { if(components != null) components.Dispose(); }
				finally { base.Dispose(disposing); }
			}
			else { base.Dispose(disposing); }
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.guiToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// guiToolTip
			this.guiToolTip.ShowAlways = true;
			this.guiToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			// ParamCheckBox
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "ParamCheckBox";
			this.Size = new System.Drawing.Size(358, 22);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		#region event handlers
		/// <summary>
		/// Draw caption and check box
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// resolving issues with drawing text over images (layered toolstrip).
			e.Graphics.TextContrast = 0;
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			
			// draw caption
			Size xTextSize = m_xCaptionFontSize;
			if (m_xPosCaption.X + xTextSize.Width > (m_xRectBox.X - 10))
			{
				int iOffset = -10-m_xPosCaption.X;
				xTextSize.Width = m_xRectBox.X + iOffset;
			}
			Color xCaptionColor;
			if (this.Enabled)
			{
				xCaptionColor = Color.Black;
			}
			else
			{
				xCaptionColor = Color.Gray;
			}
			Rectangle rectText = new Rectangle(m_xPosCaption, xTextSize);
			TextRenderer.DrawText(e.Graphics, m_sCaption, m_xCaptionFont, rectText, xCaptionColor, TextFormatFlags.EndEllipsis);
			// draw check box
			if (e.ClipRectangle.IntersectsWith(m_xRectBox))
			{
				Image imgBox;
				if (this.Checked)
				{
					imgBox = sm_ImgBoxChecked;
				}
				else
				{
					imgBox = sm_ImgBox;
				}
				Rectangle rectBox = m_xRectBox;
				e.Graphics.DrawImage(imgBox, rectBox, 0, 0, 
					sm_ImgBox.Width, sm_ImgBox.Height, GraphicsUnit.Pixel);
				if (m_bOverCheck)
				{
					Rectangle rectOver= m_xRectBox;
					rectOver.Inflate(-3, -3);
					Color xColor = Color.Blue;	// .NET BLUE  
					Color color = Color.FromArgb(15, xColor);
					using (SolidBrush brush = new SolidBrush(color))
						e.Graphics.FillRectangle(brush, rectOver);
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Force the fixed height and update the drawing rectangles.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// force fixed height
			if (this.Size.Height != sm_iFixedHeight)
			{
				this.Size = new Size(this.Size.Width, sm_iFixedHeight);
			}
			// update rectangles if we are initialized
			if (m_bIsInitialized)
			{
				_UpdateRectangles();
			}
			base.OnResize (e);
		}   
		
		/// <summary>
		/// Mouse button has been clicked - check tick box, if clicked inside.
		/// </summary>
		protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			// only consider left clicks
			if (e.Button == MouseButtons.Left)
			{
				// if clicked on checkbox or its caption - toggle it
				if (m_xRectBox.Contains(e.Location) || m_xRectCaption.Contains(e.Location))
				{
					// toggle checked property
					this.Checked = !this.Checked;
				}
			}
			base.OnMouseClick(e);
		}

		/// <summary>
		/// MouseMove is used to show tooltip if cursor hovers over caption text.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			// if mouse cursor is on a rectangle, show tooltip 
			if (m_xRectBox.Contains(e.Location) || m_xRectCaption.Contains(e.Location))
			{
				if (!m_bToolTipShown)
				{
					m_bToolTipShown = true;
					guiToolTip.SetToolTip(this, m_sTooltipText);
				}
			}
			else
			{
				if (m_bToolTipShown)
				{
					m_bToolTipShown = false;
					guiToolTip.SetToolTip(this, "");
				}
			}
			// if we entered or left check rectangle - repaint checkbox
			if (m_xRectBox.Contains(e.Location))
			{
				if (!m_bOverCheck)
				{
					m_bOverCheck = true;
					Invalidate(this.m_xRectBox);
				}
			}
			else
			{
				if (m_bOverCheck)
				{
					m_bOverCheck = false;
					Invalidate(this.m_xRectBox);
				}
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Remove graphical effects if the mouse cursor leaves the mouse rectangles.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			if (m_bOverCheck)
			{
				m_bOverCheck = false;
				Invalidate(this.m_xRectBox);
			}
			base.OnMouseLeave(e);
		}
		#endregion
	}
}
