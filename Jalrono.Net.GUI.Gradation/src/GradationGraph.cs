/*
 * A double-buffered panel that edits a linear gradation curve. Two end points in pixel coordinates
 * define a line whose normalized form, y = m·x + b over [0,1], maps an input level to an output
 * level, and a third point at their midpoint drags the whole line. Size changes recompute the plot
 * box and the gradient brushes, and mouse drags move the points in screen-pixel steps. Every
 * change goes through _UpdateLine, which rebuilds the hit boxes, repaints, recomputes slope and
 * offset and, for drags and resets from the menu, raises ValuesChanged. GradationPoints converts
 * between the pixel points and the [0,1] form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalrono.Net.GUI
{
	/// <summary>
	/// Panel for editing a linear gradation line with draggable control points.
	/// </summary>
    [DefaultProperty("Brightness")]
    [DefaultEvent("ValuesChanged")]
    public class GradationGraph : DoubleBufferedPanel
	{
        #region Attributes

        /// <summary>
        /// Shared by all instances. The 20-pixel left and bottom margins hold the two 10-pixel
        /// gradient bars placed in _UpdateSizeParameters, and the 6-pixel top and right margins
        /// only frame the plot.
        /// </summary>
        private static Padding sm_xPadding = 
            new Padding(20, 6, 6, 20);

        // 3 points (with M = 3N)
        private PointF m_xPointF_1; //left
        /// <summary>
        /// Kept at the midpoint of the other two by _UpdateLine; dragging it shifts both end
        /// points.
        /// </summary>
        private PointF m_xPointF_2; //center
        private PointF m_xPointF_3; //right

        // rectangle around points
        private RectangleF m_xRectF_1; // Left
        /// <summary>
        /// Ten-pixel hit boxes centred on the points; both the mouse hit tests and the drawn
        /// circles use them.
        /// </summary>
        private RectangleF m_xRectF_2; // Center
        private RectangleF m_xRectF_3; // Right

        //panel
        private RectangleF m_xBorderRectF;

        //gradation bar parameters
        // containers where the gradations are drawn
        private RectangleF m_xRectFGradB;// Bottom
        private RectangleF m_xRectFGradL;// Left

        //actual gradient brushes
        private Brush m_xGradBrushB;
        private Brush m_xGradBrushL;
        
        //line parameters
        private float m_fM;
        /// <summary>
        /// The slope above and this offset describe the line in normalized [0,1] coordinates with y
        /// pointing up, not in pixels. The plot box starts at (m_fX0, m_fY0), is m_fW by m_fH
        /// pixels, and ends at (m_fX1, m_fY1).
        /// </summary>
        private float m_fB;
        private float m_fY0;
        private float m_fY1;
        /// <summary>
        /// Set to -1 before the first sizing; the GradationPoints getter returns null while either
        /// value is not positive.
        /// </summary>
        private float m_fW;
        private float m_fH;
        private float m_fX0;
        private float m_fX1;

        //mouse handling
        private int m_iMouseDownID;
        /// <summary>
        /// Screen position of the mouse at the previous drag step, taken from Control.MousePosition
        /// rather than from event coordinates.
        /// </summary>
        private Point m_xDragStart;
        private ToolTip m_xTooltip;

        #endregion Attributes
        
        #region Construction & Destruction

        public GradationGraph()
		{
			try
			{	// double buffer
				SetStyle(ControlStyles.UserPaint	| ControlStyles.FixedHeight
					| ControlStyles.AllPaintingInWmPaint, true);

                InternalInit();
            }
			catch
			{
				// Calls the base disposal directly, so this class's override, which disposes a
				// tooltip that may not exist yet, is not run.
				base.Dispose(true);
                throw;
            }
		}
		/// <summary>
		/// Reached only from Dispose(true); the tooltip exists only once InternalInit has finished.
		/// </summary>
		private void InternalDispose()
		{
            ReleaseBrushes();
            m_xTooltip.Dispose();
        }
        #endregion Construction & Destruction

        #region Private Methods

        /// <summary>
        /// Order matters: the sizes must exist before _ResetLine places the points on the plot
        /// corners, and the brushes start as null so _UpdateSizeParameters has nothing to dispose
        /// the first time.
        /// </summary>
        private void InternalInit()
		{	// init some of the fields
            // A value of -1 means no drag; 1, 2 and 3 select the left, middle and right point.
            m_iMouseDownID = -1;
			m_fH = -1;
            m_fW = -1;

			// created by _UpdateSizeParameters
			m_xGradBrushB = null;
			m_xGradBrushL = null;

			_UpdateSizeParameters();

			// will call _UpdateLine, which refreshes
			_ResetLine(false);
            m_xTooltip = new ToolTip();
        }

        /// <summary>
        /// Left and right gradation points in [0,1] coordinates;
        /// setting null resets the line.
        /// </summary>
        /// <value></value>
        public PointF[] GradationPoints
        {
            set
            {
                // Null resets the line to the diagonal. Neither branch of this setter raises
                // ValuesChanged.
                if (value == null)
                {
                    _ResetLine(false);
                    return;
                }

                // Fewer than two points, or any coordinate outside [0,1], throws before anything
                // changes; elements after the second are ignored.
                if(value.Length < 2 || 
                    value[0].X < 0 || value[0].X > 1 || value[0].Y < 0 || value[0].Y > 1 ||
                    value[1].X < 0 || value[1].X > 1 || value[1].Y < 0 || value[1].Y > 1)
                {
                    throw new ArgumentOutOfRangeException("Given points are out of range [0,1]");
                }
           
                //Left
                m_xPointF_1.X = (float)(value[0].X * m_fW + m_fX0);
                // Y is flipped because pixel rows grow downward. In a 200 by 100 plot starting at
                // (20, 6), the point (0.25, 0.5) becomes (70, 56).
                m_xPointF_1.Y = (float)((1 - value[0].Y) * m_fH + m_fY0);

                //Right
                m_xPointF_3.X = (float)(value[1].X * m_fW + m_fX0);
                m_xPointF_3.Y = (float)((1 - value[1].Y) * m_fH + m_fY0);

                // Recomputes the midpoint, hit boxes and line and repaints, but passes false, so
                // points set from code raise no event.
                _UpdateLine(false);
            }
            get
            {
                // Returns null while the control is smaller than its padding; OnResize then hands
                // that null back to the setter, which resets the line.
                if(m_fH <= 0 || m_fW <= 0)
                    return null;

                PointF[] arrPoints = new PointF[2];
                
                // Inverse of the setter's mapping: (70, 56) in the same plot gives back (0.25,
                // 0.5).
                arrPoints[0] =
                    new PointF((float)((m_xPointF_1.X - m_fX0) / m_fW), 
                        (float)(1.0f - (m_xPointF_1.Y - m_fY0) / m_fH));//left

                arrPoints[1] = 
                    new PointF((float)((m_xPointF_3.X - m_fX0) / m_fW), 
                        (float)(1.0f - (m_xPointF_3.Y - m_fY0) / m_fH));//right

                return arrPoints;
            }
        }

		/// <summary>
		/// Used by both disposal paths; the fields keep their references after disposal.
		/// </summary>
		private void ReleaseBrushes()
		{
            if (m_xGradBrushB != null)
                m_xGradBrushB.Dispose();
            if (m_xGradBrushL != null)
                m_xGradBrushL.Dispose();
        }


		private void _UpdateSizeParameters()
		{	// just for performance reasons
			int WMinusBorder = 1
				+ sm_xPadding.Left + sm_xPadding.Right;
            m_fW = Width - WMinusBorder;

			int HMinusBorder = 1
				+ sm_xPadding.Top + sm_xPadding.Bottom;
            // With a 227 by 127 control, the plot is 200 by 100 pixels and runs from (20, 6) to
            // (220, 106).
            m_fH = Height - HMinusBorder;

			m_fX0 = sm_xPadding.Left;
			float fY0 = sm_xPadding.Top;
            m_fY0 = fY0;
			m_fX1 = m_fX0 + m_fW;
			m_fY1 = m_fH + fY0;

			m_xBorderRectF = new RectangleF(m_fX0, fY0, m_fW, m_fH);

			// The bottom bar sits 7 pixels below the plot and is one pixel wider, so it covers the
			// column of the right border line; the left bar ends 7 pixels left of the plot.
			m_xRectFGradB = new RectangleF(
				m_fX0, m_fY1 + 7, m_fW+1, 10);

			m_xRectFGradL = new RectangleF(
				m_fX0-17, m_fY0, 10, m_fH);

			// need new gradient brushes
			if (m_xGradBrushB != null)
				m_xGradBrushB.Dispose();
			if (m_xGradBrushL != null)
				m_xGradBrushL.Dispose();

			// The gradients are bound to the bar rectangles, so every size change needs new
			// brushes, and the old ones are disposed first.
			m_xGradBrushB = new LinearGradientBrush(
				m_xRectFGradB, Color.Black, Color.White, 0.0f);

			// An angle of 270 runs the gradient upward: black at the bottom of the left bar and
			// white at its top, matching output levels that rise up the plot.
			m_xGradBrushL = new LinearGradientBrush(
                m_xRectFGradL, Color.Black, Color.White, 270.0f);
        }

		/// <summary>
		/// Reset gradation line to bounds
		/// </summary>
		private void _ResetLine(bool bWithEvent)
		{
			// init to lower left -> upper right
			m_xPointF_1.X = m_fX0;
			// Bottom-left to top-right is the identity mapping, with normalized slope 1 and offset
			// 0.
			m_xPointF_1.Y = m_fY1;
			
			m_xPointF_3.X = m_fX1;
			m_xPointF_3.Y = m_fY0;

			// calc line points, refresh, and raise event
			_UpdateLine(bWithEvent);
		}


		/// <summary>
		/// Clamps x to the span between the two points' normalized X, so levels outside that span
		/// stay flat at the nearer point's output, then applies the line. With points at x 0.25 and
		/// 0.75 and y 0 and 1 (slope 2, offset -0.5), x 0.1 is clamped to 0.25 and gives 0, and x
		/// 0.6 gives 0.7.
		/// </summary>
		private float _ApplyGradation(float fX)
		{	// gradation changes only in

			// bounds; get y [0,1] from
			// x [0,1]
			float fY;

			// m_fM x + m_fB = y [graph coordinates]

			// optimized function graph coordinates
			float fLowX = (float)((m_xPointF_1.X-m_fX0) / m_fW);
            float fHighX = (float)((m_xPointF_3.X-m_fX0) / m_fW);
			if(fX < fLowX)
				fX = fLowX;
			else if(fX > fHighX)
				fX = fHighX;
            
            fY = m_fM * fX + m_fB;
            
            return fY;
		}

		private void _UpdateLine(bool bWithEvent)
		{
			float fM;
			float fB;

			float fLeftX;
			float fLeftY;
			float fRightX;
			float fRightY;


			// calc and save middle point coordinates
			double dDY = (m_xPointF_1.Y - m_xPointF_3.Y) / 2;
			double dDX = (m_xPointF_3.X - m_xPointF_1.X) / 2; // always positive
			// Halving both differences puts the middle point exactly halfway along the line.
			m_xPointF_2 = new PointF((float)(m_xPointF_1.X + dDX),
				(float)(m_xPointF_3.Y + dDY));


			// small rectangles around the three points
			m_xRectF_1 = new RectangleF(
				m_xPointF_1.X - 5, m_xPointF_1.Y - 5, 10, 10);
			m_xRectF_2 = new RectangleF(
				m_xPointF_2.X - 5, m_xPointF_2.Y - 5, 10, 10);
			m_xRectF_3 = new RectangleF(
				m_xPointF_3.X - 5, m_xPointF_3.Y - 5, 10, 10);


			// redraw complete plot panel
            Refresh();
            
            // now calc line params
			// line equation from left & right coordinates
			// we have to take the scaling between graph and
			// display coordinates into account
			fLeftX = (float)((m_xPointF_1.X - m_fX0) / m_fW);
			fLeftY = (float)(1.0f - (m_xPointF_1.Y - m_fY0) / m_fH);
			fRightX = (float)((m_xPointF_3.X - m_fX0) / m_fW);
			fRightY = (float)(1.0f - (m_xPointF_3.Y - m_fY0) / m_fH);

			//m = delta y / delta x
			fM = (fRightY - fLeftY) / (fRightX - fLeftX);

			//y = m x + b
			//b = y - m x  [right point]
			fB = (float)(fRightY - (float)fM * (float)fRightX);
			
			// Slope is normalized rise over run, so points (0.25, 0) and (0.75, 1) give m 2 and b
			// = 1 − 2·0.75 = −0.5. The drag handlers keep the left X strictly below the right X,
			// so the run stays positive for drags.
			m_fM = fM;
			m_fB = fB;

            // Raised after slope and offset are stored, so handlers read current values.
            if (bWithEvent)
                OnValuesChanged();
		}

        #endregion Private Methods

        #region Public Handlers

		/// <summary>
		/// plot window sizing
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Captures the normalized points under the old size and reapplies them after resizing,
			// so the line keeps its place relative to the plot; no event is raised.
			PointF[] cPoints = GradationPoints;
            _UpdateSizeParameters();
			GradationPoints = cPoints;
			base.OnResize(e);
		}

		/// <summary>
		/// Drawing the gradation control
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{	// foreground
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

			// draw whole curve window
			e.Graphics.DrawRectangle(Pens.LightGray,
				m_xBorderRectF.X, m_xBorderRectF.Y,
				m_xBorderRectF.Width, m_xBorderRectF.Height);

            // use a bold dark pen
            Pen darkpen = new Pen(Color.FromArgb(83,83,83),2);
            // Both pens are created on every paint and disposed once the lines are drawn.
            Pen dashedpen = new Pen(Color.FromArgb(83,83,83),2);
            dashedpen.DashStyle = DashStyle.Dot;

            // The two flags mark a left or right point lying outside the plot. Despite its name,
            // xLeftX holds a Y pixel value: the height where the line crosses the left border.
            bool bBrighteningCase = false;
			Single xLeftX = 0;
			bool bSaturateRight=false;
			Single xRightY=0;

            // if right control point is left of upper right corner
            if ((float)m_xPointF_3.X < m_fX1-1)
            {
                // Dotted extensions show the flat parts of the mapping: past the right point the
                // output stays at that point's level, as _ApplyGradation clamps. The next test
                // does the same for the left point.
                e.Graphics.DrawLine(dashedpen, m_xPointF_3.X, m_xPointF_3.Y, m_fX1, m_xPointF_3.Y);
            }

            // if left control point is right of the left border
            if ((float)m_xPointF_1.X > m_fX0 + 1)
            {
                e.Graphics.DrawLine(dashedpen, m_xPointF_1.X, m_xPointF_1.Y, m_fX0, m_xPointF_1.Y);
            }

            // check if line goes outside of graph

            // line must be cut off on the left side?
            if ((float)(m_xPointF_1.X) < m_fX0)
            {
                bBrighteningCase=true;
                Double dleftY=m_fY1;
                Double dleftX=m_fX0;
                // Treats the line as rising the full plot height between the two points' X. With
                // the plot starting at x 20, 100 pixels high with its bottom at 106, and points at
                // x 0 and 200, the crossing is 106 − 100·20/200 = 96.
                double runLeftToLeftX = m_xBorderRectF.Height * (dleftX-m_xPointF_1.X);
                double runLeftToMiddleX= m_xPointF_3.X-m_xPointF_1.X;
                xLeftX = (float)(dleftY - runLeftToLeftX / runLeftToMiddleX);
            }
            
			// line must be cut off on the right side?
			if ((float)(m_xPointF_3.X) > m_fX1)
			{
                bSaturateRight=true;
                Double doublerightY=m_fY1;
                Double doublerightX=m_fX1;
                double runRightToRightX=doublerightX-m_xPointF_1.X;
                double runRightToMiddleX=(m_xPointF_3.X-m_xPointF_1.X);
                // Same form at the right border, with the run measured from the left point.
                xRightY=(float)(doublerightY - m_xBorderRectF.Height * runRightToRightX /
                    runRightToMiddleX);
			}

            // gradation based on possibly cutted values
            if (bBrighteningCase)
            {
                if (bSaturateRight)
                {
                    // Vertical segments on the borders mark the clipped levels, dotted parts run
                    // out to the points beyond the plot, and the solid part stays inside it.
                    e.Graphics.DrawLine(darkpen, m_fX0, m_fY1, m_fX0, xLeftX);
                    e.Graphics.DrawLine(darkpen, m_fX1, m_fY0, m_fX1, xRightY);
                    e.Graphics.DrawLine(dashedpen, m_xPointF_1.X, m_xPointF_1.Y, m_fX0, xLeftX);
                    e.Graphics.DrawLine(darkpen, m_fX0, xLeftX, m_fX1, xRightY);
                    e.Graphics.DrawLine(dashedpen, m_fX1, xRightY, m_xPointF_3.X, m_xPointF_3.Y);
                }
                else
                {
                    // cut left (but not saturate right)
                    e.Graphics.DrawLine(darkpen, m_fX0, m_fY1, m_fX0, xLeftX);
                    e.Graphics.DrawLine(dashedpen, m_xPointF_1.X, m_xPointF_1.Y, m_fX0, xLeftX);
                    e.Graphics.DrawLine(darkpen, m_fX0, xLeftX, m_xPointF_3.X, m_xPointF_3.Y);
                }
            }
            else if (bSaturateRight)
            {
                e.Graphics.DrawLine(darkpen, m_fX1, m_fY0, m_fX1, xRightY);
                e.Graphics.DrawLine(darkpen, m_xPointF_1.X, m_xPointF_1.Y, m_fX1, xRightY);
                e.Graphics.DrawLine(dashedpen, m_fX1, xRightY, m_xPointF_3.X, m_xPointF_3.Y);
            }
            else
            {
                // no saturation
                e.Graphics.DrawLine(darkpen, m_xPointF_1.X, m_xPointF_1.Y, m_xPointF_3.X, m_xPointF_3.Y);
            }
           
            // cleanup
            darkpen.Dispose();
            dashedpen.Dispose();
			
			// control points
            if (this.Enabled)
            {
                // The point being dragged gets a solid steel blue centre, the others a white
                // centre inside a steel blue ring; points are drawn only while the control is
                // enabled.
                Brush xBrushT;

                // points
                if (m_iMouseDownID == 1)
                    xBrushT = Brushes.SteelBlue;
                else
                    xBrushT = Brushes.White;
                e.Graphics.FillEllipse(Brushes.SteelBlue,
                    m_xRectF_1.X+1, m_xRectF_1.Y+1,
                    m_xRectF_1.Width-2, m_xRectF_1.Height-2);
                e.Graphics.FillEllipse(xBrushT, 
                    m_xRectF_1.X+3, m_xRectF_1.Y+3, 
                    m_xRectF_1.Width-6, m_xRectF_1.Height-6);

                if (m_iMouseDownID == 2)
                    xBrushT = Brushes.SteelBlue;
                else
                    xBrushT = Brushes.White;
                e.Graphics.FillEllipse(Brushes.SteelBlue,
                    m_xRectF_2.X + 1, m_xRectF_2.Y + 1,
                    m_xRectF_2.Width - 2, m_xRectF_2.Height - 2);
                e.Graphics.FillEllipse(xBrushT, 
                    m_xRectF_2.X+3, m_xRectF_2.Y+3, 
                    m_xRectF_2.Width-6, m_xRectF_2.Height-6);

                if (m_iMouseDownID == 3)
                    xBrushT = Brushes.SteelBlue;
                else
                    xBrushT = Brushes.White;
                e.Graphics.FillEllipse(Brushes.SteelBlue,
                    m_xRectF_3.X+1, m_xRectF_3.Y+1,
                    m_xRectF_3.Width-2, m_xRectF_3.Height-2);
                e.Graphics.FillEllipse(xBrushT, 
                    m_xRectF_3.X+3, m_xRectF_3.Y+3,
                    m_xRectF_3.Width-6, m_xRectF_3.Height-6);
            }

			// gradations
			e.Graphics.FillRectangle(m_xGradBrushB, m_xRectFGradB);
			e.Graphics.FillRectangle(m_xGradBrushL, m_xRectFGradL);

			// cool outliners
			e.Graphics.DrawRectangle(Pens.LightGray,
				m_xRectFGradB.X, m_xRectFGradB.Y,
				m_xRectFGradB.Width, m_xRectFGradB.Height);
			e.Graphics.DrawRectangle(Pens.LightGray,
				m_xRectFGradL.X, m_xRectFGradL.Y,
				m_xRectFGradL.Width, m_xRectFGradL.Height);
		}

		// mouse move handler
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// A value of -1 means no drag, so only the readout tooltip and the cursor are updated.
			int iMouseDownID = m_iMouseDownID;
			if (iMouseDownID == -1)
			{
                // show value readout tooltip over the bottom gradation bar
                if (m_xRectFGradB.Contains(e.Location))
                {
                    // The mouse X is normalized against the plot, not against the bar, and both
                    // levels are shown scaled to 0–255. With the slope-2 line above, x 0.6 reads
                    // as input 153 and output 0.7 of full scale.
                    Single x = (float)(e.Location.X - m_fX0)
                        / m_fW;
                    Single gx = _ApplyGradation(x);

                    string s = string.Format("In: {0:F0}; Out: {1:F0}", 255 * x, 255 * gx);
                    // The tooltip is set only when its text changes, so it is not restarted on
                    // every move.
                    if (m_xTooltip.GetToolTip(this) != s)
                        m_xTooltip.SetToolTip(this, s);
                }
                else
                    m_xTooltip.SetToolTip(this, "");

				// set cursor if near one of the control points
				if (m_xRectF_1.Contains(e.Location) ||
                    m_xRectF_2.Contains(e.Location) ||
					m_xRectF_3.Contains(e.Location))
					Cursor = Cursors.Hand;
				else
					Cursor = Cursors.Default;

				return;
			}


			// drag needed at all?
			Point xPtCurMS = Control.MousePosition;
			Point xPtCurCS = Control.MousePosition;
			// The step is the previous screen position minus the current one; subtracting it from
			// a point moves the point with the mouse.
			PointF xDragEnd = new PointF(m_xDragStart.X - xPtCurCS.X, 
				m_xDragStart.Y - xPtCurMS.Y);
			Point xPtP0CS = Control.MousePosition;
			// The start advances on every move, even when the move is refused below, so each step
			// is relative to the previous event and a refused step is dropped.
			m_xDragStart = xPtP0CS;

			switch (iMouseDownID)
			{
				case 1:
				{
					float fY0; float fX0;
					fX0 = m_xPointF_1.X; fY0 = m_xPointF_1.Y;
					// Accepted only inside the plot and strictly left of the right point.
					PointF xCenterP = new PointF(fX0-xDragEnd.X, fY0-xDragEnd.Y);

					// stay inside the graph and stop at m_pt3
					if (xCenterP.X >= m_fX0 && xCenterP.X <= m_fX1
						&& xCenterP.Y >= m_fY0 && xCenterP.Y <= m_fY1
						&& xCenterP.X < m_xPointF_3.X)
					{
						m_xPointF_1 = xCenterP;
						_UpdateLine(true);
					}
					break;
				}

                case 2:
                {
					float fY0C, fX0C, fX0R, fY0R;
					fX0C = m_xPointF_1.X; fY0C = m_xPointF_1.Y;
                    fX0R = m_xPointF_3.X; fY0R = m_xPointF_3.Y;
					PointF xCenterP = new PointF(fX0C-xDragEnd.X, fY0C-xDragEnd.Y);
					// Dragging the middle point shifts both ends by the same step, which keeps the
					// slope; the step is refused if either end would leave the plot.
					PointF xRightP = new PointF(fX0R-xDragEnd.X, fY0R-xDragEnd.Y);

					// both points must stay inside the graph
					if (xCenterP.X >= m_fX0 && xCenterP.X <= m_fX1
						&& xCenterP.Y >= m_fY0 && xCenterP.Y <= m_fY1
						&& xRightP.X >= m_fX0 && xRightP.X <= m_fX1
						&& xRightP.Y >= m_fY0 && xRightP.Y <= m_fY1)
					{
						m_xPointF_1 = xCenterP;
						m_xPointF_3 = xRightP;
						_UpdateLine(true);
					}
					break;
				}

				case 3:
				{
					float fY0; float fX0;
					fX0 = m_xPointF_3.X; fY0 = m_xPointF_3.Y;
					// Mirror of the left point's rule: the right point stays inside the plot and
					// strictly right of the left point.
					PointF xNewPos = new PointF(fX0-xDragEnd.X, fY0-xDragEnd.Y);

					// stay inside the graph and stop at m_pt1
					if (xNewPos.X >= m_fX0 && xNewPos.X <= m_fX1
						&& xNewPos.Y >= m_fY0 && xNewPos.Y <= m_fY1
						&& m_xPointF_1.X < xNewPos.X)
					{
						m_xPointF_3 = xNewPos;
						_UpdateLine(true);
					}
					break;
				}
			}
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Left)
            {
                // Hit tests run left, middle, right, so where the boxes overlap the earlier point
                // wins; the screen position is recorded as the drag start.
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
                // A new context menu with a single Reset item is built on each right click.
                ContextMenu cm = new ContextMenu();
                cm.MenuItems.Add("Reset", new EventHandler(OnResetClicked));
                Point p = e.Location;
                cm.Show(this, p);
            }

			// Repaints so a pressed point shows its solid centre.
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A release of any button ends a drag.
			m_iMouseDownID = -1;
			Cursor = Cursors.Default;
			Invalidate();
        }

		protected void OnResetClicked(object sender, System.EventArgs e)
		{
			// Passes true, so a reset from the menu raises ValuesChanged.
			_ResetLine(true);
		}
        #endregion Public Handlers

        #region Events

        public event EventHandler ValuesChanged;

        protected void OnValuesChanged()
        {
            if (ValuesChanged != null)
                ValuesChanged(this, new EventArgs());
        }

        #endregion Events

        #region Panel Overrides

        /// <summary>
        /// Flushs all brushes.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            // Managed disposal also frees the tooltip, while the finalizer path disposes only the
            // brushes; base disposal runs in finally either way.
            if (disposing)
            {
                try
                {
                    InternalDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    ReleaseBrushes();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
        #endregion Panel Overrides
    }
}
