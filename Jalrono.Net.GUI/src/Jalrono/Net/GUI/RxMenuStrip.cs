/*
 * A MenuStrip drawn by a professional renderer over a custom color table. It paints a gradient
 * header and a one-pixel bottom line before the base class draws the items. ShowBackgroundGradient
 * and GradientColor invalidate on change so that the next OnPaint uses them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RxNET.GUI;

namespace Jalrono.Net.GUI
{
	[ToolboxBitmap(typeof(MenuStrip))]
	public class RxMenuStrip : MenuStrip
	{
		public RxMenuStrip()
		{
			bool bConstructed = false;
			try
			{
				_Init();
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

		/// <summary>
		/// The DefaultValue attributes match the values _Init sets, so the designer writes these
		/// properties only when they are changed.
		/// </summary>
		[DefaultValue(typeof(bool), "True")]
		[Category("RxProperty")]
		public bool ShowBackgroundGradient
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bShowBackgroundGradient;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bShowBackgroundGradient = value;
				Invalidate();
			}
		}

		[Category("RxProperty")]
		[DefaultValue(typeof(RxMenuStripColor), "Gray")]
		public RxMenuStripColor GradientColor
		{
			get
			{
				return m_gradientColor;
			}
			set
			{
				m_gradientColor = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_bShowBackgroundGradient)
			{
				// The line sits on the last pixel row: at a Height of 24 the header gets width ×
				// 23 and the line runs from (0, 23) to (width, 23). Any other enum value paints no
				// header.
				int nHeight = Height - 1;
				int width = Width;
				switch (m_gradientColor)
				{
				case RxMenuStripColor.Black:
				{
					RxDraw.HeaderBlue(e.Graphics, new Size(width, nHeight));
					e.Graphics.DrawLine(RxPens.MenuLine, new Point(0, nHeight), new Point(width, nHeight));
					break;
				}
				case RxMenuStripColor.Gray:
				{
					RxDraw.HeaderGray(e.Graphics, new Size(width, nHeight));
					e.Graphics.DrawLine(RxPens.Border, new Point(0, nHeight), new Point(width, nHeight));
					break;
				}
				}
			}
			base.OnPaint(e);
		}

		private void _Init()
		{
			Renderer = new ToolStripProfessionalRenderer(new CDorbemexColorTable());
			GripStyle = ToolStripGripStyle.Hidden;
			m_bShowBackgroundGradient = true;
			m_gradientColor = RxMenuStripColor.Gray;
		}

		private bool m_bShowBackgroundGradient;

		private RxMenuStripColor m_gradientColor;
	}
}
