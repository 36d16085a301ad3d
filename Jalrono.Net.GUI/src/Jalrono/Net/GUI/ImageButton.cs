/*
 * Draws a picture-box-based button that swaps among three images by mouse state and can draw a
 * caption centred under the image. The mouse handlers set a status field (0 normal, 1 hover, 2
 * pressed) and invalidate, and OnPaint reads that status to pick the image. The Caption and Font
 * setters measure the caption and store its size, which OnResize and OnPaint both use, so the
 * measurement has to happen before either of them runs. OnResize sizes the control from the normal
 * image and the caption only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public class ImageButton : PictureBox
	{
		private Image m_image;

		private Image m_imageHover;

		private Image m_imagePressed;

		/// <summary>
		/// Mouse state read by OnPaint: 1 shows ImageHover, 2 ImagePressed, and any other value
		/// falls back to ImageNormal.
		/// </summary>
		private int m_iStatus;

		private Image m_imageNormal;

		/// <summary>
		/// Vertical gap in pixels between the bottom of the image and the top of the caption.
		/// </summary>
		private static int sm_iTextDistance = 3;

		private string m_sCaption;

		/// <summary>
		/// Measured caption size, refreshed only while the caption is non-empty; an old value left
		/// while the caption is empty is ignored by OnPaint and OnResize.
		/// </summary>
		private Size m_xFontSize;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Bindable(false)]
		[Browsable(false)]
		public new Image Image
		{
			get
			{
				return this.m_image;
			}
			set
			{
				this.m_image = value;
			}
		}

		[Description("Image Normal")]
		[Category("Dorbemex")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue(typeof(Image), "null")]
		public Image ImageNormal
		{
			get
			{
				return this.m_imageNormal;
			}
			set
			{
				this.m_imageNormal = value;
				// Resizing makes the control take the new image's size, or the image plus caption
				// size.
				this.OnResize(EventArgs.Empty);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[DefaultValue(typeof(Image), "null")]
		[Category("Dorbemex")]
		[Browsable(true)]
		[Description("Image Hover")]
		public Image ImageHover
		{
			get
			{
				return this.m_imageHover;
			}
			set
			{
				// Setting hover or pressed images neither resizes nor repaints; they appear on the
				// next mouse state change.
				this.m_imageHover = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Dorbemex")]
		[Browsable(true)]
		[DefaultValue(typeof(Image), "null")]
		[Description("Image Pressed")]
		public Image ImagePressed
		{
			get
			{
				return this.m_imagePressed;
			}
			set
			{
				this.m_imagePressed = value;
			}
		}

		[Category("Dorbemex")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Image Text")]
		public string Caption
		{
			get
			{
				return this.m_sCaption;
			}
			set
			{
				this.m_sCaption = value;
				if (!string.IsNullOrEmpty(value))
				{
					// Measuring needs a Graphics for this control, and the using block disposes it
					// right after.
					using (Graphics graphics = base.CreateGraphics())
						this.m_xFontSize = TextRenderer.MeasureText(graphics, this.m_sCaption, this.Font);
				}
				// Resize and then repaint so the new caption width and height take effect.
				this.OnResize(EventArgs.Empty);
				base.Invalidate();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				// Caption width depends on the font, so a font change re-measures it.
				if (!string.IsNullOrEmpty(this.m_sCaption))
				{
					using (Graphics graphics = base.CreateGraphics())
						this.m_xFontSize = TextRenderer.MeasureText(graphics, this.m_sCaption, this.Font);
				}
				this.OnResize(EventArgs.Empty);
				base.Invalidate();
			}
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				base.Invalidate();
			}
		}

		public ImageButton()
		{
			try
			{
				this.m_iStatus = 0;
				this.m_sCaption = "";
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// The pressed state lasts until mouse up or mouse leave.
			this.m_iStatus = 2;
			base.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// A release inside the bounds returns to hover because the pointer is still over the
			// control; a release outside returns to normal.
			if (base.ClientRectangle.Contains(e.Location))
			{
				this.m_iStatus = 1;
			}
			else
			{
				this.m_iStatus = 0;
			}
			base.Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.m_iStatus = 1;
			base.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.m_iStatus = 0;
			base.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				// Clears the clip area with BackColor first, since base.OnPaint is not called and
				// nothing else paints the background.
				Brush brush = new SolidBrush(BackColor);
				Graphics graphics = e.Graphics;
				RectangleF clipBounds = graphics.ClipBounds;
				graphics.FillRectangle(brush, clipBounds);
				Image image;

				switch (m_iStatus)
				{
				case 1:
					image = ImageHover;
					break;
				case 2:
					image = ImagePressed;
					break;
				default:
					image = ImageNormal;
					break;
				}
				// With no image for the current state only the background is drawn, and the
				// caption is skipped too because its position depends on the image height.
				if (image != null)
				{
					if (Enabled)
					{
						// Centred horizontally at the top: a 32-pixel-wide image in a
						// 50-pixel-wide control is drawn at x = 25 - 16 = 9.
						e.Graphics.DrawImageUnscaled(image, Width/2 - image.Width/2, 0);
					}
					else
					{
						// Disabled images are drawn greyed from the top-left corner.
						ControlPaint.DrawImageDisabled(e.Graphics, image, 0, 0, BackColor);
					}
					if (!string.IsNullOrEmpty(m_sCaption))
					{
						e.Graphics.TextContrast = 0;
						e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
						e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
						e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
						e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
						// Caption box centred under the image: a 50x15 caption under a
						// 32-pixel-high image in a 50-wide control sits at x = 25 - 25 = 0, y = 32
						// + 3 = 35.
						Rectangle rectangle = new Rectangle(Width/2 - m_xFontSize.Width/2, image.Height + ImageButton.sm_iTextDistance, m_xFontSize.Width, m_xFontSize.Height);
						TextRenderer.DrawText(e.Graphics, m_sCaption, Font, rectangle, ForeColor, BackColor);
					}
				}
				brush.Dispose();
			}
			catch
			{
				throw;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Without a normal image the size is left unchanged.
			if (ImageNormal != null)
			{
				if (string.IsNullOrEmpty(m_sCaption))
				{
					base.Size = ImageNormal.Size;
				}
				else
				{
					// Height stacks the caption, the image and a 3-pixel gap, and width is the
					// wider of the two; a 32x32 image with a 50x15 caption gives 50x50.
					Size size = new Size
					{
						Height = m_xFontSize.Height + ImageNormal.Size.Height + 3, 
						Width = Math.Max(ImageNormal.Size.Width, m_xFontSize.Width)
					};
					base.Size = size;
				}
			}
		}
	}
}
