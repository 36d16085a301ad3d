/*
 * Wraps the user32 SendMessage call so a control's drawing can be switched off and back on around
 * bulk changes. SuspendDrawing sends message 11 with wParam 0, and each ResumeDrawing sends it
 * with wParam 1 and may then repaint, so the calls are meant to be paired.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
    //Zum Unterdrücken des Neuzeichnens von Controls
    public class SuspendHelper
    {
        [DllImport("User32.dll")]
        public static extern UInt32 SendMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam);
        [DllImport("User32.dll")]
        public static extern UInt32 SendMessage(IntPtr hWnd, Int32 msg, Int32 wParam, IntPtr lParam);
        [DllImport("User32.dll")]
        public static extern UInt32 SendMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, Int32 lParam);
        [DllImport("User32.dll")]
        public static extern UInt32 SendMessage(IntPtr hWnd, Int32 msg, Int32 wParam, Int32 lParam);

        public static void SuspendDrawing(Control target)
        {
            // A null target is ignored, and reading Handle creates the control's window if it has
            // none yet.
            if (target != null)
                SendMessage(target.Handle, 11, 0, 0);
        }

        public static void ResumeDrawing(Control target, bool redraw)
        {
            if (target != null)
            {
                SendMessage(target.Handle, 11, 1, 0);
                // Passing false leaves the repaint to the caller.
                if (redraw)
                    target.Refresh();
            }
        }
        public static void ResumeDrawing(Control target)
        {
            if (target != null)
            {
                SendMessage(target.Handle, 11, 1, 0);
                target.Refresh();
            }
        }
    }
}
