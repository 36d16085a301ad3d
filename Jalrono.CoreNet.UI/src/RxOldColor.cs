/*
 * Paints gradient backgrounds for headers and combo boxes onto a caller's Graphics, using the
 * static palette in RxOldColor and literal colors. Each RxDraw method takes the area size and
 * fills it from (0,0) with vertical LinearGradientBrush fills. It disposes every brush right after
 * its fill, and the Graphics stays owned by the caller. The methods that split the area divide the
 * height with integer division, so for an odd height the extra row falls in the lower band.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalrono.CoreNet.UI
{
	public class RxOldColor
	{
        public static Color LightBlue1 = Color.FromArgb(253,254,255);
        public static Color LightBlue2 = Color.FromArgb(230,240,250);
        public static Color Blue1 = Color.FromArgb(220,230,244);
        public static Color Blue2 = Color.FromArgb(221,233,247);
        public static Color MenuLine = Color.FromArgb(160,175,195);
        public static Color Border = Color.LightGray;
        public static Color LightGray1 = Color.FromArgb(246,247,249);
        public static Color LightGray2 = Color.FromArgb(241,242,244);
    }
	
	public class RxDraw
	{
        /// <summary>
        /// The top half fades from LightBlue1 to LightBlue2, and the lower part is solid Blue1
        /// because its brush has the same color at both ends. Example: height 25 gives nHeight 12,
        /// so there is a 12-row gradient and then Blue1 from row 12 down. The height must be at
        /// least 2: for 0 or 1, nHeight is 0, so the first brush's start and end points coincide,
        /// which GDI+ does not accept.
        /// </summary>
        public static void HeaderBlue(Graphics graphic, Size size)
        {
            int nSizeHeight = size.Height;
            int nSizeWidth = size.Width;
            int nHeight = nSizeHeight/2;

            LinearGradientBrush circularGradientBrush = new LinearGradientBrush(new Point(0,0), new Point(0,nHeight), RxOldColor.LightBlue1, RxOldColor.LightBlue2);
            graphic.FillRectangle(circularGradientBrush,0,0,nSizeWidth,nHeight);
            circularGradientBrush.Dispose();

            circularGradientBrush = new LinearGradientBrush(new Point(0,nHeight), new Point(0,nSizeHeight), RxOldColor.Blue1, RxOldColor.Blue1);

            graphic.FillRectangle(circularGradientBrush,0,nHeight,nSizeWidth,nSizeHeight);

            circularGradientBrush.Dispose();
        }
		
		/// <summary>
		/// One gradient covers the whole height, from near-white at the top to Blue1 at the bottom.
		/// </summary>
		public static void HeaderBlack(Graphics graphic, Size size)
		{
			int nSizeHeight = size.Height;
			int nSizeWidth = size.Width;
			LinearGradientBrush circularGradientBrush = new LinearGradientBrush(new Point(0,0), new Point(0,nSizeHeight),Color.FromArgb(249,251,253), RxOldColor.Blue1);
			graphic.FillRectangle(circularGradientBrush,0,0,nSizeWidth,nSizeHeight);
			circularGradientBrush.Dispose();
		}

        /// <summary>
        /// The top half is plain white because its brush has the same color at both ends, and the
        /// lower half fades between two light grays.
        /// </summary>
        public static void HeaderGray(Graphics graphic, Size size)
        {
            int nSizeHeight = size.Height;
            int nSizeWidth = size.Width;
            int nHeight = nSizeHeight / 2;

            LinearGradientBrush circularGradientBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, nHeight),
                Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255));
            graphic.FillRectangle(circularGradientBrush, 0, 0, nSizeWidth, nHeight);
            circularGradientBrush.Dispose();

            circularGradientBrush = new LinearGradientBrush(new Point(0, nHeight), new Point(0, nSizeHeight),
                Color.FromArgb(246, 247, 249), Color.FromArgb(241, 242, 244));
            graphic.FillRectangle(circularGradientBrush, 0, nHeight, nSizeWidth, nSizeHeight);
            circularGradientBrush.Dispose();
        }
		/// <summary>
		/// Two separate gradients are used, so the color steps at the midpoint from gray 235 at the
		/// end of the top half to gray 221 at the start of the bottom half.
		/// </summary>
		public static void ComboBoxBackground(Graphics graphic, Size size)
		{
			int nSizeHeight = size.Height;
			int nSizeWidth = size.Width;
            int nHeight = nSizeHeight/2;
			LinearGradientBrush circularGradientBrush = new LinearGradientBrush(new Point(0,0), new Point(0,nHeight),
																				Color.FromArgb(242,242,242),Color.FromArgb(235,235,235));
			graphic.FillRectangle(circularGradientBrush,0,0,nSizeWidth,nHeight);
            circularGradientBrush.Dispose();

            circularGradientBrush = new LinearGradientBrush(new Point(0, nHeight), new Point(0, nSizeHeight),
                                                                                Color.FromArgb(221, 221, 221), Color.FromArgb(207, 207, 207));
            graphic.FillRectangle(circularGradientBrush, 0, nHeight, nSizeWidth, nSizeHeight);

            circularGradientBrush.Dispose();
		}
	}    
}
