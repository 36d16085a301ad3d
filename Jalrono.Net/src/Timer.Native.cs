using System.Diagnostics;

namespace Jalrono.Net
{
    public partial class Timer
    {
        /// <summary>
        /// Starts (restarts) the timer; returns the start time in milliseconds of the system counter.
        /// </summary>
        public double Start()
        {
            m_dStartTimeMS = NowMS();
            return m_dStartTimeMS;
        }

        /// <summary>
        /// Milliseconds since the last Start.
        /// </summary>
        public double ElapsedMilliseconds()
        {
            return NowMS() - m_dStartTimeMS;
        }

        private static double NowMS()
        {
            return Stopwatch.GetTimestamp() * 1000.0 / Stopwatch.Frequency;
        }
    }
}
