/*
 * Lays a caption label over a picture box that fills the control and is repainted to draw the
 * line. Caption forwards to the inner label, and LineColor rebuilds the pen through UpdatePen.
 * Both size-change handlers also call UpdatePen, and they repaint only when the drawing area's
 * size differs from m_lastSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RxNET.GUI
{
	[ToolboxBitmap(typeof(RxLineLabel), "Icons.GUI_RxLineLabel")]
	public partial class RxLineLabel : UserControl
	{
		public RxLineLabel()
		{
			bool bConstructed = false;
			try
			{
				InitializeComponent();
				SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				m_lastSize = new Size(0, 0);
				// This is read after InitializeComponent, so the line starts in the control's
				// SteelBlue fore color.
				m_xLineColor = ForeColor;
				bConstructed = true;
			}
			finally
			{
				if (!bConstructed)
				{
					Dispose(true);
				}
			}
		}

		[Category("Dorbemex")]
		[DefaultValue("Caption Text")]
		[Description("Caption text of the RxLineLabel.")]
		public string Caption
		{
			get
			{
				return guiLabelInner.Text;
			}
			set
			{
				guiLabelInner.Text = value;
				// Refresh repaints at once, while LineColor only invalidates the drawing area.
				Refresh();
			}
		}

		[Category("Dorbemex")]
		public Color LineColor
		{
			get
			{
				return m_xLineColor;
			}
			set
			{
				m_xLineColor = value;
				UpdatePen();
				guiPictureDrawing.Invalidate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (m_refGradBrush != null)
					{
						m_refGradBrush.Dispose();
						m_refGradBrush = null;
					}
					if (components != null)
					{
						components.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
			guiLabelInner = new Label();
			guiPictureDrawing = new PictureBox();
			((ISupportInitialize)guiPictureDrawing).BeginInit();
			SuspendLayout();
			guiLabelInner.AutoSize = true;
			guiLabelInner.Location = new Point(-3, 0);
			guiLabelInner.Margin = new Padding(4, 0, 4, 0);
			guiLabelInner.Name = "guiLabelInner";
			guiLabelInner.Size = new Size(85, 17);
			guiLabelInner.TabIndex = 0;
			guiLabelInner.Text = "Caption Text";
			guiLabelInner.SizeChanged += guiLabelInner_SizeChanged;
			guiPictureDrawing.Dock = DockStyle.Fill;
			guiPictureDrawing.Location = new Point(0, 0);
			guiPictureDrawing.Name = "guiPictureDrawing";
			guiPictureDrawing.Size = new Size(185, 31);
			guiPictureDrawing.TabIndex = 1;
			guiPictureDrawing.TabStop = false;
			guiPictureDrawing.SizeChanged += guiPictureDrawing_SizeChanged;
			guiPictureDrawing.Paint += guiPictureDrawing_Paint;
			AutoScaleDimensions = new SizeF(8f, 17f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(guiLabelInner);
			Controls.Add(guiPictureDrawing);
			DoubleBuffered = true;
			Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Bold);
			ForeColor = Color.SteelBlue;
			Margin = new Padding(4);
			Name = "RxLineLabel";
			Size = new Size(185, 31);
			((ISupportInitialize)guiPictureDrawing).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private void guiPictureDrawing_SizeChanged(object sender, EventArgs e)
		{
			UpdatePen();
			if (m_lastSize != guiPictureDrawing.Size)
			{
				guiPictureDrawing.Invalidate();
			}
		}

		private void guiLabelInner_SizeChanged(object sender, EventArgs e)
		{
			UpdatePen();
			if (m_lastSize != guiPictureDrawing.Size)
			{
				guiPictureDrawing.Invalidate();
			}
		}

		private LinearGradientBrush m_refGradBrush;

		private Pen m_refPen;

		private Size m_lastSize;

		private Color m_xLineColor;

		private PictureBox guiPictureDrawing;

		private Label guiLabelInner;

		private IContainer components;
	}
}
