/*
 * Builds the shared slider images once per process: a 124×11 track line in a normal and a
 * highlighted look, and 11×11 left and right arrow buttons in normal, hover, pressed and inactive
 * looks. Each bitmap is a public static field with a private Graphics opened on it. The static
 * constructor draws into all of them before any member of the class is first used. Nothing here
 * redraws them later, so a caller that paints on one changes it for every user.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Jalrono.CoreNet.UI.RxNET2.GUI;
using Jalrono.CoreNet.UI;

namespace Jalrono.CoreNet.UI
{
	public class RxGUIStatic
	{
        public static Color ColorLightBlue3 = Color.FromArgb(251, 252, 254);
        public static SolidBrush BrushLightBlue3 = new SolidBrush(ColorLightBlue3);

		public static Bitmap SliderLineNormal = new Bitmap(124,11);
		public static Bitmap SliderLineHighlight = new Bitmap(124,11);

		public static Bitmap SliderButtonLeftNormal = new Bitmap(11,11);
		public static Bitmap SliderButtonLeftOver = new Bitmap(11,11);
		public static Bitmap SliderButtonLeftPressed = new Bitmap(11,11);
        public static Bitmap SliderButtonLeftInactive = new Bitmap(11, 11);
		public static Bitmap SliderButtonRightNormal = new Bitmap(11,11);
		public static Bitmap SliderButtonRightOver = new Bitmap(11,11);
		public static Bitmap SliderButtonRightPressed = new Bitmap(11,11);
        public static Bitmap SliderButtonRightInactive = new Bitmap(11, 11);

		/// <summary>
		/// Static field initializers run in text order before the static constructor body. Each
		/// bitmap above therefore exists before its Graphics is opened here, and every Graphics
		/// exists before the constructor draws. Moving these above the bitmaps would hand
		/// Graphics.FromImage a null image.
		/// </summary>
		private static Graphics sm_refGraphicOver = Graphics.FromImage(SliderLineHighlight);
		private static Graphics sm_refGraphicNorm = Graphics.FromImage(SliderLineNormal);
		
		private static Graphics sm_gSliderButtonLeftNormal = Graphics.FromImage(SliderButtonLeftNormal);
		private static Graphics sm_gSliderButtonLeftOver = Graphics.FromImage(SliderButtonLeftOver);
		private static Graphics sm_gSliderButtonLeftPressed = Graphics.FromImage(SliderButtonLeftPressed);
        private static Graphics sm_gSliderButtonLeftInactive = Graphics.FromImage(SliderButtonLeftInactive);

		private static Graphics sm_gSliderButtonRightNormal = Graphics.FromImage(SliderButtonRightNormal);
		private static Graphics sm_gSliderButtonRightOver = Graphics.FromImage(SliderButtonRightOver);
		private static Graphics sm_gSliderButtonRightPressed = Graphics.FromImage(SliderButtonRightPressed);
        private static Graphics sm_gSliderButtonRightInactive = Graphics.FromImage(SliderButtonRightInactive);

        static RxGUIStatic()
		{
            // Both gradients span 62 pixels, half the line. With TileFlipX the second half mirrors
            // the first, so the highlighted line runs LightSkyBlue to SteelBlue at x = 62 and back
            // again at the right end.
            LinearGradientBrush brushHighlight = new LinearGradientBrush(new Point(0, 0), new Point(62, 0), Color.LightSkyBlue, Color.SteelBlue);
            LinearGradientBrush brushGray = new LinearGradientBrush(new Point(0, 0), new Point(62, 0), Color.LightGray, Color.LightSkyBlue);
			brushHighlight.WrapMode = WrapMode.TileFlipX;
			brushGray.WrapMode = WrapMode.TileFlipX;
			Pen penHighlight = new Pen(brushHighlight,1.0f);
			Pen penGray = new Pen(brushGray,1.0f);

			brushHighlight.Dispose();
			brushGray.Dispose();

			sm_refGraphicOver.SmoothingMode = SmoothingMode.HighQuality ;
			// The line lies on row 5, the middle of rows 0 to 10, and spans the full width from x
			// = 0 to 123.
			sm_refGraphicOver.DrawLine(penHighlight,0,5,123,5);

			sm_refGraphicNorm.SmoothingMode = SmoothingMode.HighQuality ;
			sm_refGraphicNorm.DrawLine(RxPens.MenuLine,0,5,123,5);

			penHighlight.Dispose();
			penGray.Dispose();
			
			//--- Button --------------------------------------------------
			sm_gSliderButtonLeftNormal.SmoothingMode = SmoothingMode.HighQuality ;
			sm_gSliderButtonLeftOver.SmoothingMode	= SmoothingMode.HighQuality ;
			sm_gSliderButtonLeftPressed.SmoothingMode= SmoothingMode.HighQuality ;
            sm_gSliderButtonLeftInactive.SmoothingMode = SmoothingMode.HighQuality;

			sm_gSliderButtonRightNormal.SmoothingMode = SmoothingMode.HighQuality ;
			sm_gSliderButtonRightOver.SmoothingMode	= SmoothingMode.HighQuality ;
			sm_gSliderButtonRightPressed.SmoothingMode= SmoothingMode.HighQuality ;
            sm_gSliderButtonRightInactive.SmoothingMode = SmoothingMode.HighQuality;
			// These are three points of a closed cardinal curve, so the arrow comes out as a
			// rounded triangle with its tip at (0,5) and its back edge at x = 7 between rows 2 and
			// 8.
			Point[] curvePointsLeft = 
			{
				new Point(7,2), new Point(0,5),new Point(7,8)
			};

			// This mirrors the left arrow: the tip is at (10,5) and the back edge at x = 3.
			Point[] curvePointsRight = 
			{
				new Point(3,2), new Point(10,5),new Point(3,8)
			};
								
			// The hover fill is yellow at alpha 60 of 255, so the background shows through it. The
			// pressed fill is an opaque pale blue.
			SolidBrush brushLS = new SolidBrush(Color.FromArgb(60,Color.Yellow));
			SolidBrush brushSkyB = new SolidBrush(Color.FromArgb(220,238,247));
						
            // Fills come first so that the outlines drawn below sit on top of them. Inactive
            // shares the normal fill and differs only by its LightGray outline.
            sm_gSliderButtonLeftInactive.FillClosedCurve(Brushes.AliceBlue, curvePointsLeft);
			sm_gSliderButtonLeftNormal.FillClosedCurve(Brushes.AliceBlue, curvePointsLeft);
			sm_gSliderButtonLeftOver.FillClosedCurve(brushLS, curvePointsLeft);
			sm_gSliderButtonLeftPressed.FillClosedCurve(brushSkyB, curvePointsLeft);
            sm_gSliderButtonRightInactive.FillClosedCurve(Brushes.AliceBlue, curvePointsRight);
			sm_gSliderButtonRightNormal.FillClosedCurve(Brushes.AliceBlue, curvePointsRight);
			sm_gSliderButtonRightOver.FillClosedCurve(brushLS, curvePointsRight);
			sm_gSliderButtonRightPressed.FillClosedCurve(brushSkyB, curvePointsRight);
            
            sm_gSliderButtonLeftInactive.DrawClosedCurve(Pens.LightGray, curvePointsLeft);
			sm_gSliderButtonLeftNormal.DrawClosedCurve(Pens.Gray, curvePointsLeft);
			sm_gSliderButtonLeftOver.DrawClosedCurve(Pens.Gray, curvePointsLeft);
			sm_gSliderButtonLeftPressed.DrawClosedCurve(Pens.Gray, curvePointsLeft);
            sm_gSliderButtonRightInactive.DrawClosedCurve(Pens.LightGray, curvePointsRight);
			sm_gSliderButtonRightNormal.DrawClosedCurve(Pens.Gray, curvePointsRight);
			sm_gSliderButtonRightOver.DrawClosedCurve(Pens.Gray, curvePointsRight);
			sm_gSliderButtonRightPressed.DrawClosedCurve(Pens.Gray, curvePointsRight);

			brushLS.Dispose();
			brushSkyB.Dispose();
   		}
	}
}
