/*
 * Exposes one shared, culture-independent NumberFormatInfo that uses '.' as number and currency
 * decimal separator. The static constructor builds it once, and the private constructor keeps the
 * class from being instantiated.
 */
using System.Globalization;

namespace Jalrono.Net
{
    public class NumberFormat
    {
        public static NumberFormatInfo DorbemexNFI { get { return sm_xRxNF; } }
        private static NumberFormatInfo sm_xRxNF;

        static NumberFormat()
        {
            sm_xRxNF = new NumberFormatInfo();
            sm_xRxNF.NumberDecimalSeparator = ".";
            sm_xRxNF.CurrencyDecimalSeparator = ".";
        }

        private NumberFormat()
        {
        }
    }
}
