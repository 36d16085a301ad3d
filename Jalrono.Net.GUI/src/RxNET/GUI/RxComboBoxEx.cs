/*
 * Paints every item of a non-editable drop-down list itself. Each item shows a header line, a
 * smaller description line beneath it and, if an image list is set, an icon at its left. Each item
 * is drawn onto an off-screen bitmap the size of the item and then copied to the screen in one
 * call. Selected items get the system highlight colours, and a disabled control shows gray text
 * and faded icons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace RxNET.GUI
{
	/// <summary>
	/// OnDrawItem casts every list entry to RxComboBoxExItem, so any other object added to Items
	/// makes drawing throw.
	/// </summary>
	public class RxComboBoxEx : ComboBox
	{
		/// <summary>
		/// When this is null, the icon step is skipped and the 32-pixel text indent stays empty.
		/// When it is set, each item's ImageIndex must be a valid index into it, or drawing throws.
		/// </summary>
		private ImageList m_itemImages;
		
		public RxComboBoxEx()
		{
			// If any setup step throws, the half-built control is disposed before the exception is
			// rethrown.
			try
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				this.DropDownStyle = ComboBoxStyle.DropDownList;
				this.DrawMode = DrawMode.OwnerDrawVariable;
				// Thirty pixels leaves room for two text lines: the header at y 0 and the
				// description near half height, for example 30 / 2 - 1 = 14.
				ItemHeight = 30;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}

		/// <summary>
        /// The image list, to render with each RxComboBoxExItem.
		/// </summary>
		[Category("RxProperty")]
		public ImageList ItemImages
		{
			get { return m_itemImages; }
			set { m_itemImages = value;	}
		}


		protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to paint, so nothing is drawn.
            if (e.Index != -1)
            {


                Rectangle bounds = e.Bounds;

		//Bitmap objects created using this constructor are optimized for drawing using the Format32bppPArgb format. 
		//Although you can call the Bitmap.LockBits method of a Bitmap to retrieve its pixel format, you should not test
		//the result for Format32bppPArgb. Care should be taken when performing format conversions of bitmaps associated with hardware device contexts.
                Bitmap doubleBufferBitmap = new Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // All drawing below uses item-local coordinates, so (0,0) is the item's top-left
                // corner and not the list's.
                Graphics doubleBufferGraphics = Graphics.FromImage(doubleBufferBitmap);
                doubleBufferGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                doubleBufferGraphics.TextContrast = 0;
                doubleBufferGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                doubleBufferGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                doubleBufferGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                Rectangle dest = new Rectangle(0, 0, bounds.Width, bounds.Height);

                RxComboBoxExItem xItem = (RxComboBoxExItem)Items[e.Index];
                Font normalFont = e.Font;
                // The description font is half a point smaller than the control font and always
                // regular.
                Font smallerFont = new Font(e.Font.FontFamily, e.Font.Size - 0.5f, FontStyle.Regular);


                /* Draw frame item
                 */
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    // A selected item whose bounds start at x 3 gets a white background with dark
                    // text, like an unselected item. Every other selected item gets the highlight
                    // colours.
                    if (e.Bounds.Left != 3)
                    {
                        //Selected item
                        doubleBufferGraphics.FillRectangle(SystemBrushes.Highlight, dest);

                        TextRenderer.DrawText(doubleBufferGraphics, xItem.HeaderText, normalFont,
                                                                            new Point(32, 0), SystemColors.HighlightText, SystemColors.Highlight);
                        TextRenderer.DrawText(doubleBufferGraphics, xItem.DescriptionText, smallerFont,
                                                                            new Point(33, dest.Height / 2 - 1), SystemColors.HighlightText, SystemColors.Highlight);
                    }
                    else
                    {
                        //RxEditableComboBox
                        dest.Inflate(0, 1);

                        if (this.Enabled == true)
                        {
                            doubleBufferGraphics.FillRectangle(Brushes.White, dest);

                            TextRenderer.DrawText(doubleBufferGraphics, xItem.HeaderText, normalFont,
                                                                                    new Point(32, 0), Color.Black, Color.White);
                            TextRenderer.DrawText(doubleBufferGraphics, xItem.DescriptionText, smallerFont,
                                                                                    new Point(33, dest.Height / 2 - 1), Color.Chocolate, Color.White);
                        }
                        else
                        {
                            doubleBufferGraphics.FillRectangle(Brushes.White, dest);

                            TextRenderer.DrawText(doubleBufferGraphics, xItem.HeaderText, normalFont,
                                                                                    new Point(32, 0), Color.Gray, Color.White);
                            TextRenderer.DrawText(doubleBufferGraphics, xItem.DescriptionText, smallerFont,
                                                                                    new Point(33, dest.Height / 2 - 1), Color.Gray, Color.White);
                        }
                        dest.Inflate(0, -1);
                    }
                }
                else
                {
                    dest.Inflate(0, 1);

                    if (this.Enabled == true)
                    {
                        doubleBufferGraphics.FillRectangle(Brushes.White, dest);

                        TextRenderer.DrawText(doubleBufferGraphics, xItem.HeaderText, normalFont,
                                                                                new Point(32, 0), Color.Black, Color.White);
                        TextRenderer.DrawText(doubleBufferGraphics, xItem.DescriptionText, smallerFont,
                                                                                new Point(33, dest.Height / 2 - 1), Color.Chocolate, Color.White);
                    }
                    else
                    {
                        doubleBufferGraphics.FillRectangle(Brushes.White, dest);

                        TextRenderer.DrawText(doubleBufferGraphics, xItem.HeaderText, normalFont,
                                                                                new Point(32, 0), Color.Gray, Color.White);
                        TextRenderer.DrawText(doubleBufferGraphics, xItem.DescriptionText, smallerFont,
                                                                                new Point(33, dest.Height / 2 - 1), Color.Gray, Color.White);
                    }

                    dest.Inflate(0, -1);
                }

                /* Draw icon
                 */
                if ( ItemImages != null )
                {
                    // The icon is drawn at (3,3), left of the text that starts at x 32. When the
                    // control is disabled, the icon is drawn faded with a white tint instead.
                    if (this.Enabled == true)
                    {
                        doubleBufferGraphics.DrawImage(ItemImages.Images[xItem.ImageIndex], 3, 3);
                    }
                    else
                    {
                        Color tintColor = Color.White;
                        ControlPaint.DrawImageDisabled(doubleBufferGraphics, ItemImages.Images[xItem.ImageIndex], 3, 3,
                                                                tintColor);
                    }
                }

                // The finished bitmap is copied to the item's real position in one call, so the
                // item never shows half-painted.
                e.Graphics.DrawImageUnscaled(doubleBufferBitmap, bounds);


                // A new graphics object, bitmap and description font are made for every item and
                // released here, after the copy.
                smallerFont.Dispose();
                if (doubleBufferGraphics != null)
                    (doubleBufferGraphics as IDisposable).Dispose();

                if (doubleBufferBitmap != null)
                    (doubleBufferBitmap as IDisposable).Dispose();
            }
        }
	}
}
