/*
 * Converts EUnit values to and from two string forms: a short ID such as "mm" or "deg", and a
 * lowercase name such as "millimeter" or "degrees". ToID and FromID form one pair of tables kept
 * in step by hand, and ToName and FromName another, so adding a unit means editing all four.
 * Lookups compare strings exactly and ordinally, and any text that is not recognized reads back as
 * EUnit.None.
 */
namespace Jalrono.Net
{
    public class Unit
    {
        #region Unit conversion

        public static string ToID(EUnit eUnit)
        {
            string sRet = "";
            switch (eUnit)
            {
                case EUnit.Picometer: sRet = "pm"; break;
                case EUnit.Nanometer: sRet = "nm"; break;
                case EUnit.Micrometer: sRet = "µm"; break;
                case EUnit.Millimeter: sRet = "mm"; break;
                case EUnit.Centimeter: sRet = "cm"; break;
                case EUnit.Meter: sRet = "m"; break;
                case EUnit.Kilometer: sRet = "km"; break;
                case EUnit.Radians: sRet = "rad"; break;
                case EUnit.Degrees: sRet = "deg"; break;
                case EUnit.Pixel: sRet = "px"; break;
                case EUnit.Lens: sRet = "lens"; break;
                // None has an empty ID, so FromID(ToID(None)) returns None through its first test.
                case EUnit.None: sRet = ""; break;
                // Enum values outside the listed cases, such as a cast integer, give "unknown",
                // which FromID does not recognize and turns into None.
                default: sRet = "unknown"; break;
            }
            return sRet;
        }

        public static string ToName(EUnit eUnit)
        {
            string sRet = "";
            switch (eUnit)
            {
                case EUnit.Picometer: sRet = "picometer"; break;
                case EUnit.Nanometer: sRet = "nanometer"; break;
                case EUnit.Micrometer: sRet = "micrometer"; break;
                case EUnit.Millimeter: sRet = "millimeter"; break;
                case EUnit.Centimeter: sRet = "centimeter"; break;
                case EUnit.Meter: sRet = "meter"; break;
                case EUnit.Kilometer: sRet = "kilometer"; break;
                case EUnit.Radians: sRet = "radians"; break;
                case EUnit.Degrees: sRet = "degrees"; break;
                case EUnit.Pixel: sRet = "pixel"; break;
                case EUnit.Lens: sRet = "lens"; break;
                // Unlike its empty ID, None's name is "none". FromName has no case for that text
                // but still returns None through its default.
                case EUnit.None: sRet = "none"; break;
                default: sRet = "unknown"; break;
            }
            return sRet;
        }

        public static EUnit FromID(string sUnit)
        {
            // Starting at None means that null, "unknown", differently cased text such as "MM", or
            // any other unmatched string returns None rather than throwing.
            EUnit eRet = EUnit.None;
            // Each test is ordinal, so "µm" matches only the exact character that ToID emits, not
            // a look-alike letter.
            if (sUnit == "") eRet = EUnit.None;
            else if (sUnit == "pm") eRet = EUnit.Picometer;
            else if (sUnit == "nm") eRet = EUnit.Nanometer;
            else if (sUnit == "µm") eRet = EUnit.Micrometer;
            else if (sUnit == "mm") eRet = EUnit.Millimeter;
            else if (sUnit == "cm") eRet = EUnit.Centimeter;
            else if (sUnit == "m") eRet = EUnit.Meter;
            else if (sUnit == "km") eRet = EUnit.Kilometer;
            else if (sUnit == "rad") eRet = EUnit.Radians;
            else if (sUnit == "deg") eRet = EUnit.Degrees;
            else if (sUnit == "px") eRet = EUnit.Pixel;
            else if (sUnit == "lens") eRet = EUnit.Lens;

            return eRet;
        }

        public static EUnit FromName(string sUnit)
        {
            // Same default as FromID: null, "none", "unknown" and "Meter" all give None, since
            // only the exact lowercase names below match.
            EUnit eRet = EUnit.None;
            if (sUnit == "") eRet = EUnit.None;
            else if (sUnit == "picometer") eRet = EUnit.Picometer;
            else if (sUnit == "nanometer") eRet = EUnit.Nanometer;
            else if (sUnit == "micrometer") eRet = EUnit.Micrometer;
            else if (sUnit == "millimeter") eRet = EUnit.Millimeter;
            else if (sUnit == "centimeter") eRet = EUnit.Centimeter;
            else if (sUnit == "meter") eRet = EUnit.Meter;
            else if (sUnit == "kilometer") eRet = EUnit.Kilometer;
            else if (sUnit == "radians") eRet = EUnit.Radians;
            else if (sUnit == "degrees") eRet = EUnit.Degrees;
            else if (sUnit == "pixel") eRet = EUnit.Pixel;
            else if (sUnit == "lens") eRet = EUnit.Lens;

            return eRet;
        }
        #endregion
    }
}
