namespace Jalrono.Net
{
    /// <summary>
    /// Basic timer on system counter
    /// </summary>
    public partial class Timer
    {
        // Start time
        private double m_dStartTimeMS;

        /// <summary>
        /// Constructor
        /// </summary>
        public Timer()
        {
            m_dStartTimeMS = 0.0;
        }
    }

}
