/*
 * Exposes one shared static Timer through static Start and ElapsedMilliseconds wrappers, so every
 * caller in the program times against the same start point without holding a timer of its own.
 */
namespace Jalrono.Net
{
    public class TimerSimple
    {
        //----------------------------------------
        // Class variables
        //----------------------------------------

        static Jalrono.Net.Timer sm_xTimer = new Jalrono.Net.Timer();

        //----------------------------------------
        // Class Methods
        //----------------------------------------

        public TimerSimple() { }

        public static double Start()
        {
            return sm_xTimer.Start();
        }

        public static double ElapsedMilliseconds()
        {
            return sm_xTimer.ElapsedMilliseconds();
        }
    }
}
