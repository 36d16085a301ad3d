/*
 * Holds the shared LogConsoleManager in one static field, xLogWndMgr.
 */
namespace Jalrono.ApiLF.Net
{
    class StaticData
    {
        public static LogConsoleManager xLogWndMgr;
    }
}
