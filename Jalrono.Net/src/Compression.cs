using Jalrono.Net;

namespace Jalrono.Net
{
    public partial class Compression
    {
        private static double sm_dLastRatio;

        /// <summary>
        /// Ratio of the last compression
        /// </summary>
        static public double LastRatio
        {
            get { return sm_dLastRatio; }
        }
    }
}
