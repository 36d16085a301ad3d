/*
 * Builds, once in the static constructor, shared bitmaps for a slider. There are two 124×11 track
 * lines, a gradient highlighted one and a plain one drawn with RxPens.MenuLine. There are also
 * eight 11×11 arrow buttons, left and right, each in normal, hover, pressed and inactive styles.
 * Each bitmap gets a temporary Graphics, is drawn once, and the Graphics, pens and brushes are
 * disposed at the end. Only the bitmaps remain, as public static fields alongside one colour and
 * its brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RxNET.GUI;

public class RxGUIStatic
{
    /// <summary>
    /// The field initializers create the blank bitmaps before the static constructor draws on them.
    /// </summary>
    public static Bitmap SliderLineNormal = new Bitmap(124, 11);
    public static Bitmap SliderLineHighlight = new Bitmap(124, 11);
    public static Bitmap SliderButtonLeftNormal = new Bitmap(11, 11);
    public static Bitmap SliderButtonLeftOver = new Bitmap(11, 11);
    public static Bitmap SliderButtonLeftPressed = new Bitmap(11, 11);
    public static Bitmap SliderButtonLeftInactive = new Bitmap(11, 11);
    public static Bitmap SliderButtonRightNormal = new Bitmap(11, 11);
    public static Bitmap SliderButtonRightOver = new Bitmap(11, 11);
    public static Bitmap SliderButtonRightPressed = new Bitmap(11, 11);
    public static Bitmap SliderButtonRightInactive = new Bitmap(11, 11);

    //Colors
    public static Color ColorLightBlue3 = Color.FromArgb(251, 252, 254);
    //Brushes
    public static SolidBrush BrushLightBlue3 = new SolidBrush(ColorLightBlue3);

    //Graphics
    private static Graphics sm_refGraphicOver;
    private static Graphics sm_refGraphicNorm;
    private static Graphics sm_gSliderButtonLeftNormal;
    private static Graphics sm_gSliderButtonLeftOver;
    private static Graphics sm_gSliderButtonLeftPressed;
    private static Graphics sm_gSliderButtonLeftInactive;
    private static Graphics sm_gSliderButtonRightNormal;
    private static Graphics sm_gSliderButtonRightOver;
    private static Graphics sm_gSliderButtonRightPressed;
    private static Graphics sm_gSliderButtonRightInactive;

    /// <summary>
    /// This runs once, before the first use of the class.
    /// </summary>
    static RxGUIStatic()
    {

        sm_refGraphicOver = Graphics.FromImage(SliderLineHighlight);
        sm_refGraphicNorm = Graphics.FromImage(SliderLineNormal);
        sm_gSliderButtonLeftNormal = Graphics.FromImage(SliderButtonLeftNormal); ;
        sm_gSliderButtonLeftOver = Graphics.FromImage(SliderButtonLeftOver);
        sm_gSliderButtonLeftPressed = Graphics.FromImage(SliderButtonLeftPressed);
        sm_gSliderButtonLeftInactive = Graphics.FromImage(SliderButtonLeftInactive);
        sm_gSliderButtonRightNormal = Graphics.FromImage(SliderButtonRightNormal);
        sm_gSliderButtonRightOver = Graphics.FromImage(SliderButtonRightOver);
        sm_gSliderButtonRightPressed = Graphics.FromImage(SliderButtonRightPressed);
        sm_gSliderButtonRightInactive = Graphics.FromImage(SliderButtonRightInactive);

        //Zeichne die Layout-Linien


        Color f_color1 = Color.SteelBlue;
        Color f_color2 = Color.LightSkyBlue;
        Point f_p1 = new Point(0, 0);
        Point f_p2 = new Point(0 + 62, 0);
        // The gradient runs from LightSkyBlue at x = 0 to SteelBlue at x = 62. TileFlipX mirrors
        // it beyond 62, so across the 124 px line it goes light, then dark at the middle, then
        // light again.
        LinearGradientBrush f_brush1 = new LinearGradientBrush(f_p1, f_p2, f_color2, f_color1);

        Color f_color3 = Color.LightSkyBlue;
        Color f_color4 = Color.LightGray;

        Point f_p3 = new Point(0, 0);
        Point f_p4 = new Point(0 + 62, 0);

        LinearGradientBrush f_brush2 = new LinearGradientBrush(f_p3, f_p4, f_color4, f_color3);

        f_brush1.WrapMode = WrapMode.TileFlipX;
        f_brush2.WrapMode = WrapMode.TileFlipX;


        Pen p1 = new Pen(f_brush1, 1);
        Pen p2 = new Pen(f_brush2, 1);

        if (f_brush1 != null) f_brush1.Dispose();
        if (f_brush2 != null) f_brush2.Dispose();

        //Zeichne die Layout-Linien HighLight
        sm_refGraphicOver.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        // The line sits on row 5, the middle of the 11 px height, and spans x = 0 to 123.
        sm_refGraphicOver.DrawLine(p1, 0, 5, 0 + 124 - 1, 5);
        //Zeichne die Layout-Linien no-Highlight
        sm_refGraphicNorm.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_refGraphicNorm.DrawLine(RxPens.MenuLine, 0, 5, 0 + 124 - 1, 5);

        if (p1 != null) p1.Dispose();
        if (p2 != null) p2.Dispose();


        sm_gSliderButtonLeftNormal.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonLeftOver.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonLeftPressed.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonLeftInactive.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonRightNormal.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonRightOver.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonRightPressed.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        sm_gSliderButtonRightInactive.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;


        //Zeichne die Scroll-Pfeile _LEFT*
        Point[] p_left = 
			{
					new Point(7,2),
					new Point(0,5),
					new Point(7,8)
			};


        Point[] p_right = 
			{
					new Point(3,2),
					new Point(10,5),
					new Point(3,8)
			};

        // The hover fill is yellow at alpha 60, so it is translucent; the pressed fill is an
        // opaque light blue.
        SolidBrush brushOver = new SolidBrush(Color.FromArgb(60, Color.Yellow));
        SolidBrush brushPressed = new SolidBrush(Color.FromArgb(220, 238, 247));

        sm_gSliderButtonLeftInactive.FillClosedCurve(Brushes.AliceBlue, p_left);
        sm_gSliderButtonLeftNormal.FillClosedCurve(Brushes.AliceBlue, p_left);
        sm_gSliderButtonLeftOver.FillClosedCurve(brushOver, p_left);
        sm_gSliderButtonLeftPressed.FillClosedCurve(brushPressed, p_left);

        sm_gSliderButtonRightInactive.FillClosedCurve(Brushes.AliceBlue, p_right);
        sm_gSliderButtonRightNormal.FillClosedCurve(Brushes.AliceBlue, p_right);
        sm_gSliderButtonRightOver.FillClosedCurve(brushOver, p_right);
        sm_gSliderButtonRightPressed.FillClosedCurve(brushPressed, p_right);

        // Inactive and normal share the AliceBlue fill and differ only in outline: light gray for
        // inactive, gray for the rest.
        sm_gSliderButtonLeftInactive.DrawClosedCurve(Pens.LightGray, p_left);
        sm_gSliderButtonLeftNormal.DrawClosedCurve(Pens.Gray, p_left);
        sm_gSliderButtonLeftOver.DrawClosedCurve(Pens.Gray, p_left);
        sm_gSliderButtonLeftPressed.DrawClosedCurve(Pens.Gray, p_left);

        sm_gSliderButtonRightInactive.DrawClosedCurve(Pens.LightGray, p_right);
        sm_gSliderButtonRightNormal.DrawClosedCurve(Pens.Gray, p_right);
        sm_gSliderButtonRightOver.DrawClosedCurve(Pens.Gray, p_right);
        sm_gSliderButtonRightPressed.DrawClosedCurve(Pens.Gray, p_right);

        if (brushOver != null) brushOver.Dispose();
        if (brushPressed != null) brushPressed.Dispose();

        // Disposing each Graphics releases its drawing surface while the drawn pixels stay in the
        // bitmaps.
        foreach (Graphics g in new[] { sm_refGraphicOver, sm_refGraphicNorm, sm_gSliderButtonLeftNormal, sm_gSliderButtonLeftOver,
            sm_gSliderButtonLeftPressed, sm_gSliderButtonLeftInactive, sm_gSliderButtonRightNormal, sm_gSliderButtonRightOver,
            sm_gSliderButtonRightPressed, sm_gSliderButtonRightInactive })
            g.Dispose();

    }
}
