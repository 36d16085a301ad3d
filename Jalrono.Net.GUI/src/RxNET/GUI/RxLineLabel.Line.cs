/*
 * The other half of RxLineLabel: the line right of the caption, vertically centred on it, fading
 * from LineColor to transparent towards the right edge.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RxNET.GUI
{
	public partial class RxLineLabel
	{
		private Rectangle _GetLineRect()
		{
			int iLeft = guiLabelInner.Right + 4;
			int iY = guiLabelInner.Top + guiLabelInner.Height / 2;
			int iWidth = guiPictureDrawing.Width - iLeft;
			return new Rectangle(iLeft, iY, iWidth > 1 ? iWidth : 1, 1);
		}

		private void UpdatePen()
		{
			if (m_refPen != null)
			{
				m_refPen.Dispose();
			}
			if (m_refGradBrush != null)
			{
				m_refGradBrush.Dispose();
			}
			Rectangle rect = _GetLineRect();
			m_refGradBrush = new LinearGradientBrush(new Rectangle(rect.X, rect.Y, rect.Width + 1, 1), m_xLineColor, Color.FromArgb(0, m_xLineColor), LinearGradientMode.Horizontal);
			m_refPen = new Pen(m_refGradBrush, 1f);
		}

		private void guiPictureDrawing_Paint(object sender, PaintEventArgs e)
		{
			if (m_refPen == null)
			{
				UpdatePen();
			}
			m_lastSize = guiPictureDrawing.Size;
			Rectangle rect = _GetLineRect();
			e.Graphics.DrawLine(m_refPen, rect.Left, rect.Top, rect.Right, rect.Top);
		}
	}
}
