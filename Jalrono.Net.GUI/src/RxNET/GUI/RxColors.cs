/*
 * Holds shared static colors, pens and a brush, each created once when its class is first used.
 */
using System.Drawing;

namespace RxNET.GUI
{
    public class RxColor
    {                                  
        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so all of these colors are opaque.
        /// </summary>
        public  static  Color   LightBlue1      = Color.FromArgb(253,254,255);
        public  static  Color   LightBlue2      = Color.FromArgb(230, 240, 250);
        public  static  Color   Blue1           = Color.FromArgb(220, 230, 244);
        public  static  Color   Blue2           = Color.FromArgb(221, 233, 247);
        public  static  Color   MenuLine        = Color.FromArgb(160, 175, 195);
        public  static  Color   Border          = Color.LightGray;
        public  static  Color   LightGray1      = Color.FromArgb(246, 247, 249);
        public  static  Color   LightGray2      = Color.FromArgb(241, 242, 244);
    }

    public class RxPens
    {
        /// <summary>
        /// Color is a struct, so each pen keeps the RxColor value read during RxPens
        /// initialization; later assignments to RxColor fields do not reach these pens.
        /// </summary>
        public  static  Pen     MenuLine        = new Pen(RxColor.MenuLine);
        public  static  Pen     Border          = new Pen(RxColor.Border);
        public  static  Pen     LightBlue1      = new Pen(RxColor.LightBlue1);
    }

    public class RxBrushes
    {
        /// <summary>
        /// Uses the RGB of Color.Orange at alpha 30 of 255, about 12 percent opacity.
        /// </summary>
        static public Brush Orange30 = new SolidBrush(Color.FromArgb(30, Color.Orange)); 
    }
}
