/*
 * Static painters that fill a control's background from its Graphics and Size, with no state of
 * their own; each creates its LinearGradientBrush objects, fills, disposes them and leaves the
 * Graphics to the caller. HeaderBlue, HeaderGray and ComboBoxBackground split the area at height /
 * 2 into two bands with separate vertical gradients, while HeaderBlack paints one gradient inside
 * a one-pixel margin.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace RxNET.GUI
{
    public class RxDraw
    {

        public static void HeaderBlue(Graphics g, Size size)
        {
            int height = size.Height;
            int width = size.Width;

            // Integer halving: a 25-pixel header gives dif 12, so the top band covers rows 0 to 11
            // and the bottom band starts at row 12.
            int dif = height / 2;

            LinearGradientBrush brush;

            Point p1 = new Point(0, dif), p2 = new Point(0, 0);
            LinearGradientBrush firstbrush = new LinearGradientBrush(p2, p1, RxColor.LightBlue1, RxColor.LightBlue2);
            g.FillRectangle(firstbrush, 0, 0, width, dif);
            firstbrush.Dispose();

            Point p3 = new Point(0, height), p4 = new Point(0, dif);
            // Both end colours are Blue1, so the lower band is a solid fill under the light blue
            // gradient of the top band.
            brush = new LinearGradientBrush(p4, p3, RxColor.Blue1, RxColor.Blue1);
            g.FillRectangle(brush, 0, dif, width, height);

            if (brush != null) brush.Dispose();
        }

        public static void HeaderGray(Graphics g, Size size)
        {
            int height = size.Height;
            int width = size.Width;

            int dif = height / 2;

            LinearGradientBrush brush;

            Point p1 = new Point(0, dif), p2 = new Point(0, 0);
            // Both end colours are white, so the top band is plain and only the lower band shades
            // grey.
            LinearGradientBrush firstbrush = new LinearGradientBrush(p2, p1, Color.White, Color.White);
            g.FillRectangle(firstbrush, 0, 0, width, dif);
            firstbrush.Dispose();

            Point p3 = new Point(0, height), p4 = new Point(0, dif);
            brush = new LinearGradientBrush(p4, p3, RxColor.LightGray1, RxColor.LightGray2);
            g.FillRectangle(brush, 0, dif, width, height);

            if (brush != null) brush.Dispose();
        }

        public static void HeaderBlack(Graphics g, Size size)
        {
            // Subtracting 2 and starting at (1,1) leaves a one-pixel margin unpainted on every
            // side; a 100 x 30 size fills 98 x 28 pixels from (1,1).
            int height = size.Height - 2;
            int width = size.Width - 2;

            Color c1 = Color.FromArgb(83, 83, 83), c2 = Color.FromArgb(183, 183, 183);

            Point p1 = new Point(1, 1), p2 = new Point(1, height);
            LinearGradientBrush brush = new LinearGradientBrush(p1, p2, c2, c1);
            brush.WrapMode = WrapMode.TileFlipX;
            g.FillRectangle(brush, 1, 1, width, height);
            if (brush != null) brush.Dispose();
        }

        public static void ComboBoxBackground(Graphics g, Size size)
        {
            int height = size.Height;
            int width = size.Width;

            int dif = height / 2;

            LinearGradientBrush brush;

            // The top band fades from grey 242 to 235 at the middle, then the bottom band restarts
            // at a darker 221 and falls to 207, giving a visible step at dif.
            Color c1 = Color.FromArgb(235, 235, 235), c2 = Color.FromArgb(242, 242, 242);
            Point p1 = new Point(0, dif), p2 = new Point(0, 0);
            LinearGradientBrush firstbrush = new LinearGradientBrush(p2, p1, c2, c1);
            g.FillRectangle(firstbrush, 0, 0, width, dif);
            firstbrush.Dispose();

            Color c3 = Color.FromArgb(207, 207, 207), c4 = Color.FromArgb(221, 221, 221);
            Point p3 = new Point(0, height), p4 = new Point(0, dif);
            brush = new LinearGradientBrush(p4, p3, c4, c3);
            g.FillRectangle(brush, 0, dif, width, height);

            if (brush != null) brush.Dispose();
        }
    }

}
