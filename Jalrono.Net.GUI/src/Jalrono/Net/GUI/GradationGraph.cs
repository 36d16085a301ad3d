/*
 * Lets the user edit a linear tone curve on a plot with gray gradient bars along its bottom and
 * left edges. Two end handles and a midpoint handle are kept in pixel coordinates. _UpdateLine
 * derives from them the midpoint, the hit boxes, and a slope and intercept in normalized units
 * where y grows upward. Mouse drags keep the handles inside the plot, with end 1 left of end 3,
 * and raise ValuesChanged; GradationPoints reads and writes the ends as [0,1] pairs without
 * raising it. Layout fields must exist before any point is placed, so each resize recomputes them,
 * then reapplies the normalized ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	[DefaultProperty("Brightness")]
	[DefaultEvent("ValuesChanged")]
	public class GradationGraph : DoubleBufferedPanel
	{
		public event EventHandler ValuesChanged;

		/// <summary>
		/// Margins around the plot; the left and bottom ones leave room for the 10-pixel gradient
		/// bars placed beside it.
		/// </summary>
		private static Padding sm_xPadding = new Padding(20, 6, 6, 20);

		/// <summary>
		/// Pixel positions of the first end, the midpoint and the second end; only the two ends are
		/// set directly, the midpoint is always derived from them.
		/// </summary>
		private PointF m_xPointF_1;
		private PointF m_xPointF_2;
		private PointF m_xPointF_3;

		/// <summary>
		/// 10x10 hit boxes centred on the three handles, used for hovering, grabbing and drawing
		/// them.
		/// </summary>
		private RectangleF m_xRectF_1;
		private RectangleF m_xRectF_2;
		private RectangleF m_xRectF_3;

		private RectangleF m_xBorderRectF;
		private RectangleF m_xRectFGradB;
		private RectangleF m_xRectFGradL;

		private Brush m_xGradBrushB;
		private Brush m_xGradBrushL;

		/// <summary>
		/// m_fM and m_fB give the line as out = m_fM * in + m_fB in normalized units; m_fX0..m_fY1
		/// are the plot's pixel edges, m_fW and m_fH its size.
		/// </summary>
		private float m_fM = 0.0f, m_fB = 0.0f, m_fY0, m_fY1;
		private float m_fW, m_fH, m_fX0, m_fX1;

		/// <summary>
		/// Which handle is being dragged: 1, 2 or 3, or -1 when none.
		/// </summary>
		private int m_iMouseDownID = -1;

		/// <summary>
		/// Last screen position of the cursor during a drag; each move applies only the change
		/// since then.
		/// </summary>
		private Point m_xDragStart;

		private ToolTip m_xTooltip;

		public GradationGraph()
		{
			try
			{
				SetStyle(ControlStyles.UserPaint | ControlStyles.FixedHeight | ControlStyles.AllPaintingInWmPaint, true);

				m_iMouseDownID = -1;

				m_fH = m_fW = -1;

				m_xGradBrushB = null;
				m_xGradBrushL = null;
				
				// Layout comes first because _ResetLine places the ends on the plot's corners.
				_UpdateSizeParameters();

				_ResetLine(false);

				m_xTooltip = new ToolTip();
			}
			catch
			{
				// On failure the base control is disposed before the exception propagates.
				base.Dispose(true);
				throw;
			}
		}
		/// <summary>
		/// Disposing releases the tooltip and both brushes; finalization releases only the brushes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					_DisposeManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					_DisposeUnmanagedResources();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private void _DisposeManagedResources()
		{
			m_xTooltip?.Dispose();
			_DisposeUnmanagedResources();
		}
		private void _DisposeUnmanagedResources()
		{
			m_xGradBrushB?.Dispose();
			m_xGradBrushL?.Dispose();
		}

		/// <summary>
		/// Ends as normalized (x, y) pairs with y flipped so 0 is the plot's bottom. Example: with
		/// the plot starting at x 20 and 100 wide, a pixel x of 45 reads as 0.25. The getter
		/// returns null while the plot has no positive size.
		/// </summary>
		public PointF[] GradationPoints
		{
			get
			{
				if ((m_fH > 0f) && (m_fW > 0f))
				{
					PointF[] retArray = new PointF[2];

					retArray[0] = new PointF((m_xPointF_1.X - m_fX0) / m_fW, 1f - (m_xPointF_1.Y - m_fY0) / m_fH);
					retArray[1] = new PointF((m_xPointF_3.X - m_fX0) / m_fW, 1f - (m_xPointF_3.Y - m_fY0) / m_fH);

					return retArray;
				}
				else
				{
					return null;
				}

			}
			set
			{
				// Null resets to the diagonal without raising ValuesChanged.
				if (value == null)
				{
					_ResetLine(false);
					return;
				}
				
				// Only the first two entries are used; fewer than two, or any coordinate outside
				// [0,1], throws.
				if (value.Length >= 2)
				{
					if ((value[0].X >= 0f) && (value[0].X <= 1f) &&
						(value[0].Y >= 0f) && (value[0].Y <= 1f) &&
						(value[1].X >= 0f) && (value[1].X <= 1f) &&
						(value[1].Y >= 0f) && (value[1].Y <= 1f))
					{
						m_xPointF_1 = new PointF((value[0].X * m_fW + m_fX0), (1f - value[0].Y) * m_fH + m_fY0);
						m_xPointF_3 = new PointF((value[1].X * m_fW + m_fX0), (1f - value[1].Y) * m_fH + m_fY0);
						_UpdateLine(false);
						return;
					}
				}

				throw new ArgumentOutOfRangeException("Given points are out of range [0,1]");
			}
		}

		/// <summary>
		/// The extra pixel subtracted keeps the border rectangle inside the control; the brushes
		/// are rebuilt because their gradients are tied to the bar rectangles.
		/// </summary>
		private void _UpdateSizeParameters()
		{
			m_fW = Width - sm_xPadding.Left - sm_xPadding.Right - 1;
			m_fH = Height - sm_xPadding.Top - sm_xPadding.Bottom - 1;

			m_fX0 = sm_xPadding.Left;
			m_fY0 = sm_xPadding.Top;

			m_fX1 = m_fW + m_fX0;
			m_fY1 = m_fH + m_fY0;

			m_xBorderRectF = new RectangleF(m_fX0, m_fY0, m_fW, m_fH);

			m_xRectFGradB = new RectangleF(m_fX0, m_fY1 + 7, m_fW + 1, 10);
			m_xRectFGradL = new RectangleF(m_fX0 - 17, m_fY0, 10, m_fH);

			m_xGradBrushB?.Dispose();
			m_xGradBrushL?.Dispose();

			m_xGradBrushB = new LinearGradientBrush(m_xRectFGradB, Color.Black, Color.White, 0f);
			m_xGradBrushL = new LinearGradientBrush(m_xRectFGradL, Color.Black, Color.White, 270f);
		}

		private void _ResetLine(bool bWithEvent)
		{
			// Bottom-left to top-right is normalized (0,0) to (1,1), so m_fM becomes 1 and m_fB 0.
			m_xPointF_1 = new PointF(m_fX0, m_fY1);
			m_xPointF_3 = new PointF(m_fX1, m_fY0);

			_UpdateLine(bWithEvent);
		}

		/// <summary>
		/// Clamps the input to the ends' normalized x range, so inputs beyond an end take that
		/// end's output. Example: ends at x 0.25 and 0.75 with y 0 and 1 give m 2 and b -0.5; input
		/// 0.1 clamps to 0.25 and yields 0.
		/// </summary>
		private float _ApplyGradation(float fX)
		{
			float min = (float)((m_xPointF_1.X - m_fX0) / m_fW);
			float max = (float)((m_xPointF_3.X - m_fX0) / m_fW);

			if (fX < min)
			{
				fX = min;
			}
			else if (fX > max)
			{
				fX = max;
			}

			return m_fM * fX + m_fB;
		}

		private void _UpdateLine(bool bWithEvent)
		{
			float fM, fB, fY0, fY1, fX0, fX1;

			float fDeltaY, fDeltaX;

			// Half the span between the ends, putting the midpoint handle exactly halfway.
			fDeltaY = (m_xPointF_1.Y - m_xPointF_3.Y) / 2.0f;
			fDeltaX = (m_xPointF_3.X - m_xPointF_1.X) / 2.0f;

			m_xPointF_2 = new PointF(m_xPointF_1.X + fDeltaX, m_xPointF_3.Y + fDeltaY);

			m_xRectF_1 = new RectangleF(m_xPointF_1.X - 5, m_xPointF_1.Y - 5, 10, 10);
			m_xRectF_2 = new RectangleF(m_xPointF_2.X - 5, m_xPointF_2.Y - 5, 10, 10);
			m_xRectF_3 = new RectangleF(m_xPointF_3.X - 5, m_xPointF_3.Y - 5, 10, 10);

			// Repaints at once, before the slope is recomputed; painting needs only the pixel
			// positions.
			Refresh();

			fX0 = (m_xPointF_1.X - m_fX0) / m_fW;
			fY0 = 1f - (m_xPointF_1.Y - m_fY0) / m_fH;

			fX1 = (m_xPointF_3.X - m_fX0) / m_fW;
			fY1 = 1f - (m_xPointF_3.Y - m_fY0) / m_fH;

			// The drag code keeps end 1 strictly left of end 3, so this divisor is positive for
			// dragged lines.
			fM = (fY1 - fY0) / (fX1 - fX0);
			m_fM = fM;

			fB = fY1 - fM * fX1;
			m_fB = fB;

			// Only user actions pass true; programmatic sets and resizes stay silent.
			if (bWithEvent)
			{
				ValuesChanged?.Invoke(this, new EventArgs());
			}
		}
		
		protected override void OnResize(EventArgs e)
		{
			// Ends are read under the old layout and written back under the new one, so the line
			// keeps its relative shape; a null from a too-small control resets it.
			PointF[] gradationPoints = GradationPoints;
			_UpdateSizeParameters();
			GradationPoints = gradationPoints;
			base.OnResize(e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode =System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.CompositingQuality =System.Drawing.Drawing2D.CompositingQuality.HighQuality;

			e.Graphics.DrawRectangle(Pens.LightGray, m_xBorderRectF.X, m_xBorderRectF.Y, m_xBorderRectF.Width, m_xBorderRectF.Height);

			Pen xPenP1 = new Pen(Color.FromArgb(83,83,83), 2);
			Pen xPenP2 = new Pen(Color.FromArgb(83,83,83), 2);
			xPenP2.DashStyle = DashStyle.Dot;

			// Dotted flat extensions show the output held constant beyond each end.
			if (m_xPointF_3.X < m_fX1-1)
				e.Graphics.DrawLine(xPenP2, m_xPointF_3.X, m_xPointF_3.Y, m_fX1, m_xPointF_3.Y);
			if (m_xPointF_1.X > m_fX0+1)
				e.Graphics.DrawLine(xPenP2, m_xPointF_1.X , m_xPointF_1.Y, m_fX0, m_xPointF_1.Y);

			// When an end lies outside the plot horizontally, the line is cut at that border with
			// a solid vertical piece there and a dotted part outside; otherwise it is one solid
			// segment.
			bool bStartCrossX=false,bEndCrossX=false;
			float fStartBX=0f, fStartBY=0f;
			float fEndBX=0f, fEndBY=0f;
			fStartBX = m_fX0;
			fStartBY = 0f;
			if(m_xPointF_1.X < m_fX0)
			{
				bStartCrossX = true;
				fStartBX = (float)m_fX0;
				fStartBY = (float)(m_fY1 - ((m_xBorderRectF.Height) * (m_fX0 - (double)m_xPointF_1.X)) / (m_xPointF_3.X - m_xPointF_1.X));
			}
			fEndBX = m_fX1;
			fEndBY = 0;
			if(m_xPointF_3.X > m_fX1)
			{
				bEndCrossX = true;
				fEndBX = (float)m_fX1;
				fEndBY = (float)(m_fY1 - ((m_xBorderRectF.Height) * (m_fX1 - (double)m_xPointF_1.X)) / (m_xPointF_3.X - m_xPointF_1.X));
			}
			if(bStartCrossX)
			{
				if(bEndCrossX)
				{
					fStartBX = m_fX0;
					e.Graphics.DrawLine(xPenP1, fStartBX, m_fY1, fStartBX, fStartBY);
					fEndBX = m_fX1;
					e.Graphics.DrawLine(xPenP1, fEndBX, m_fY0, fEndBX, fEndBY);
					e.Graphics.DrawLine(xPenP2, m_xPointF_1.X, m_xPointF_1.Y, m_fX0, fStartBY);
					e.Graphics.DrawLine(xPenP1, m_fX0, fStartBY, m_fX1, fEndBY);
					e.Graphics.DrawLine(xPenP2, m_fX1, fEndBY, m_xPointF_3.X, m_xPointF_3.Y);
				}
				else
				{
					fStartBX = m_fX0;
					e.Graphics.DrawLine(xPenP1, fStartBX, m_fY1, fStartBX, fStartBY);
					e.Graphics.DrawLine(xPenP2, m_xPointF_1.X, m_xPointF_1.Y, m_fX0, fStartBY);
					e.Graphics.DrawLine(xPenP1, m_fX0, fStartBY, m_xPointF_3.X, m_xPointF_3.Y);
				}
			}
			else if(bEndCrossX)
			{
				fEndBX = m_fX1;
				e.Graphics.DrawLine(xPenP1, fEndBX, m_fY0, fEndBX, fEndBY);
				e.Graphics.DrawLine(xPenP1, m_xPointF_1.X, m_xPointF_1.Y, m_fX1, fEndBY);
				e.Graphics.DrawLine(xPenP2, m_fX1, fEndBY, m_xPointF_3.X, m_xPointF_3.Y);
			}
			else
			{
				e.Graphics.DrawLine(xPenP1, m_xPointF_1.X, m_xPointF_1.Y, m_xPointF_3.X, m_xPointF_3.Y);
			}
			xPenP1?.Dispose();
			xPenP2?.Dispose();

			// Handles are drawn only while enabled; the grabbed one gets a solid blue centre, the
			// others a white one.
			if (Enabled)
			{
				Brush xBrush1 = (m_iMouseDownID == 1) ? Brushes.SteelBlue : Brushes.White;
				Brush xBrush2 = (m_iMouseDownID == 2) ? Brushes.SteelBlue : Brushes.White;
				Brush xBrush3 = (m_iMouseDownID == 3) ? Brushes.SteelBlue : Brushes.White;

				e.Graphics.FillEllipse(Brushes.SteelBlue, m_xRectF_1.X + 1, m_xRectF_1.Y + 1, m_xRectF_1.Width - 2, m_xRectF_1.Height - 2);
				e.Graphics.FillEllipse(xBrush1, m_xRectF_1.X + 3, m_xRectF_1.Y + 3, m_xRectF_1.Width - 6, m_xRectF_1.Height - 6);

				e.Graphics.FillEllipse(Brushes.SteelBlue, m_xRectF_2.X + 1, m_xRectF_2.Y + 1, m_xRectF_2.Width - 2, m_xRectF_2.Height - 2);
				e.Graphics.FillEllipse(xBrush2, m_xRectF_2.X + 3, m_xRectF_2.Y + 3, m_xRectF_2.Width - 6, m_xRectF_2.Height - 6);

				e.Graphics.FillEllipse(Brushes.SteelBlue, m_xRectF_3.X + 1, m_xRectF_3.Y + 1, m_xRectF_3.Width - 2, m_xRectF_3.Height - 2);
				e.Graphics.FillEllipse(xBrush3, m_xRectF_3.X + 3, m_xRectF_3.Y + 3, m_xRectF_3.Width - 6, m_xRectF_3.Height - 6);
			}
			e.Graphics.FillRectangle(m_xGradBrushB, m_xRectFGradB);
			e.Graphics.FillRectangle(m_xGradBrushL, m_xRectFGradL);

			e.Graphics.DrawRectangle(Pens.LightGray, m_xRectFGradB.X, m_xRectFGradB.Y, m_xRectFGradB.Width, m_xRectFGradB.Height);
			e.Graphics.DrawRectangle(Pens.LightGray, m_xRectFGradL.X, m_xRectFGradL.Y, m_xRectFGradL.Width, m_xRectFGradL.Height);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_iMouseDownID == -1)
			{
				// Hovering the bottom bar shows the input under the cursor and its mapped output,
				// both scaled to 0..255.
				if (m_xRectFGradB.Contains(e.Location))
				{
					var iPoint = e.Location;

					float in_ = (float)(((float)iPoint.X - m_fX0) / m_fW);
					float out_ = _ApplyGradation(in_);

					string strNew = string.Format("In: {0:F0}; Out: {1:F0}", in_ * 255, out_ * 255);
					// The tooltip is set only when its text changes, not on every move.
					if (m_xTooltip.GetToolTip(this) != strNew)
					{
						m_xTooltip.SetToolTip(this, strNew);
					}
				}
				else
				{
					m_xTooltip.SetToolTip(this, "");
				}

				if (m_xRectF_1.Contains(e.Location) || m_xRectF_2.Contains(e.Location) || m_xRectF_3.Contains(e.Location))
				{
					Cursor = Cursors.Hand;
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
			else
			{
				// Screen coordinates drive the drag, and the start moves to the cursor on every
				// event, so a move refused below is dropped rather than accumulated.
				Point xMP = Control.MousePosition;

				float xDX = m_xDragStart.X - xMP.X;
				float xDY = m_xDragStart.Y - xMP.Y;

				PointF xDelta = new PointF(xDX, xDY);

				m_xDragStart = Control.MousePosition;

				var iMouseID = m_iMouseDownID;

				if (iMouseID == 1)
				{
					float fNewX = m_xPointF_1.X - xDelta.X;
					float fNewY = m_xPointF_1.Y - xDelta.Y;
					PointF xNewP_1 = new PointF(fNewX, fNewY);

					bool bOk = true;
					// The move is refused if the new point leaves the plot or would reach or pass
					// the second end.
					if ((xNewP_1.X < m_fX0) || (xNewP_1.X > m_fX1))
						bOk = false;
					if ((xNewP_1.Y < m_fY0) || (xNewP_1.Y > m_fY1))
						bOk = false;

					if (bOk && (xNewP_1.X < m_xPointF_3.X))
					{
						m_xPointF_1 = xNewP_1;
						_UpdateLine(true);
					}
				}
				else if (iMouseID == 2)
				{
					// The midpoint handle shifts both ends by the same delta, so the slope never
					// changes; the move is refused if either end would leave the plot.
					float fNewX1 = m_xPointF_1.X - xDelta.X;
					float fNewY1 = m_xPointF_1.Y - xDelta.Y;
					PointF xNewP_1 = new PointF(fNewX1, fNewY1);

					float fNewX3 = m_xPointF_3.X - xDelta.X;
					float fNewY3 = m_xPointF_3.Y - xDelta.Y;
					PointF xNewP_3 = new PointF(fNewX3, fNewY3);

					bool bOk1 = true;
					bool bOk3 = true;
					bool bOk2 = true;
					if ((xNewP_1.X < m_fX0) || (xNewP_1.X > m_fX1))
						bOk1 = false;
					if ((xNewP_1.Y < m_fY0) || (xNewP_1.Y > m_fY1))
						bOk1 = false;
					if ((xNewP_3.X < m_fX0) || (xNewP_3.X > m_fX1))
						bOk3 = false;
					if ((xNewP_3.Y < m_fY0) || (xNewP_3.Y > m_fY1))
						bOk3 = false;

					if (bOk1 && bOk2 && bOk3)
					{
						m_xPointF_1 = xNewP_1;
						m_xPointF_3 = xNewP_3;
						_UpdateLine(true);
					}
				}
				else if (iMouseID == 3)
				{
					float fNewX = m_xPointF_3.X - xDelta.X;
					float fNewY = m_xPointF_3.Y - xDelta.Y;
					PointF xNewP_3 = new PointF(fNewX, fNewY);

					bool bOk = true;
					if ((xNewP_3.X < m_fX0) || (xNewP_3.X > m_fX1))
						bOk = false;
					if ((xNewP_3.Y < m_fY0) || (xNewP_3.Y > m_fY1))
						bOk = false;

					if (bOk && (m_xPointF_1.X < xNewP_3.X))
					{
						m_xPointF_3 = xNewP_3;
						_UpdateLine(true);
					}
				}
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Checked in order 1, 2, 3, so where hit boxes overlap the lower number wins.
				if (m_xRectF_1.Contains(e.Location))
				{
					m_iMouseDownID = 1;
					m_xDragStart = Control.MousePosition;
					Cursor = Cursors.SizeAll;
				}
				else if (m_xRectF_2.Contains(e.Location))
				{
					m_iMouseDownID = 2;
					m_xDragStart = Control.MousePosition;
					Cursor = Cursors.SizeAll;
				}
				else if (m_xRectF_3.Contains(e.Location))
				{
					m_iMouseDownID = 3;
					m_xDragStart = Control.MousePosition;
					Cursor = Cursors.SizeAll;
				}
				else
				{
					m_iMouseDownID = -1;
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// Right click offers Reset, which restores the diagonal and raises ValuesChanged.
				ContextMenu xCtrl = new ContextMenu();
				xCtrl.MenuItems.Add("Reset", OnResetClicked);

				Point xPoint = e.Location;

				xCtrl.Show(this, xPoint);
			}

			Invalidate();
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing any button ends a drag.
			m_iMouseDownID = -1;
			Cursor = Cursors.Default;

			Invalidate();
		}

		protected void OnResetClicked(object sender, EventArgs e)
		{
			_ResetLine(true);
		}
	}
}
