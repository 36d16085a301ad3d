/*
 * Builds closed GDI+ paths for rectangles whose corners can each be rounded or square. Every
 * overload fills in defaults (radius 5, all corners) and forwards to the six-argument Create. That
 * method walks clockwise from the top-left corner, adding an arc or two straight segments per
 * corner and a straight line per side.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalrono.Net.GUI
{
    public class RoundedRectangle
    {
        /// <summary>
        /// Bit flags, one bit per corner, combined with | to choose which corners are rounded; All
        /// is all four bits set.
        /// </summary>
        public enum RectangleCorners
        {
            All = 0x0F,
            BottomRight = 0x08,
            BottomLeft = 0x04,
            TopRight = 0x02,
            TopLeft = 0x01,
            None = 0x00
        }

        public static GraphicsPath Create(Rectangle xRect)
        {
            return Create(xRect.X, xRect.Y, xRect.Width, xRect.Height, 5, RectangleCorners.All);
        }

        public static GraphicsPath Create(int iX, int iY, int iWidth, int iHeight)
        {
            return Create(iX, iY, iWidth, iHeight, 5, RectangleCorners.All);
        }

        public static GraphicsPath Create(Rectangle xRect, int iRadius)
        {
            return Create(xRect.X, xRect.Y, xRect.Width, xRect.Height, iRadius, RectangleCorners.All);
        }

        public static GraphicsPath Create(int iX, int iY, int iWidth, int iHeight, int iRadius)
        {
            return Create(iX, iY, iWidth, iHeight, iRadius, RectangleCorners.All);
        }

        public static GraphicsPath Create(Rectangle xRect, int iRadius, RectangleCorners eCorners)
        {
            return Create(xRect.X, xRect.Y, xRect.Width, xRect.Height, iRadius, eCorners);
        }

        /// <summary>
        /// Each rounded corner is a 90-degree arc inside a square whose side is twice the radius.
        /// For Create(0, 0, 100, 40, 5, All), the top-left arc lies in (0, 0, 10, 10) and sweeps
        /// from 180 to 270 degrees, the top side runs from (5, 0) to (95, 0), and the top-right arc
        /// lies in (90, 0, 10, 10).
        /// </summary>
        public static GraphicsPath Create(int iX, int iY, int iWidth, int iHeight, int iRadius, RectangleCorners eCorners)
        {
            GraphicsPath xPath;

            int iRight = iX + iWidth;
            int iBottom = iY + iHeight;
            int iRightValue = iRight - iRadius;
            int iBottomValue = iBottom - iRadius;
            int iLeftValue = iX + iRadius;
            int iTopValue = iY + iRadius;
            int iTimes2 = iRadius * 2;
            int iRightTimes2 = iRight - iTimes2;
            int iBottomTimes2 = iBottom - iTimes2;

            xPath = new GraphicsPath();
            xPath.StartFigure();

            // Top left Corner
            if ((eCorners & RectangleCorners.TopLeft) == RectangleCorners.TopLeft)
                xPath.AddArc(iX, iY, iTimes2, iTimes2, 180, 90);
            else
            {
                // A square corner is drawn as two segments through the corner point, so the path
                // still meets the side lines one radius away from the corner.
                xPath.AddLine(iX, iTopValue, iX, iY);
                xPath.AddLine(iX, iY, iLeftValue, iY);
            }

            // Top side
            xPath.AddLine(iLeftValue, iY, iRightValue, iY);

            // Top right Corner
            if ((eCorners & RectangleCorners.TopRight) == RectangleCorners.TopRight)
                xPath.AddArc(iRightTimes2, iY, iTimes2, iTimes2, 270, 90);
            else
            {
                xPath.AddLine(iRightValue, iY, iRight, iY);
                xPath.AddLine(iRight, iY, iRight, iTopValue);
            }

            // Right side
            xPath.AddLine(iRight, iTopValue, iRight, iBottomValue);

            // Bottom right Corner
            if ((eCorners & RectangleCorners.BottomRight) == RectangleCorners.BottomRight)
                xPath.AddArc(iRightTimes2, iBottomTimes2, iTimes2, iTimes2, 0, 90);
            else
            {
                xPath.AddLine(iRight, iBottomValue, iRight, iBottom);
                xPath.AddLine(iRight, iBottom, iRightValue, iBottom);
            }

            // Bottom side 
            xPath.AddLine(iRightValue, iBottom, iLeftValue, iBottom);

            // Bottom left Corner
            if ((eCorners & RectangleCorners.BottomLeft) == RectangleCorners.BottomLeft)
                xPath.AddArc(iX, iBottomTimes2, iTimes2, iTimes2, 90, 90);
            else
            {
                xPath.AddLine(iLeftValue, iBottom, iX, iBottom);
                xPath.AddLine(iX, iBottom, iX, iBottomValue);
            }

            // Left side 
            xPath.AddLine(iX, iBottomValue, iX, iTopValue);
            // Closing the figure joins the last left-side point back to the start, giving a shape
            // that can be filled or used as a region.
            xPath.CloseFigure();

            return xPath;
        }
    }
}
