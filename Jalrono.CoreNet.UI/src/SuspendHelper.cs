using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrono.CoreNet.UI
{
    /// <summary>
    /// Provides methods to address issues related to suspending and resuming painting 
    /// of controls.
    /// </summary>
    public class SuspendHelper
    {
        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message. 
        /// </summary>
        /// <param name="hWnd">Handle to the window whose window procedure will receive the message.</param>
        /// <param name="msg">The message to be sent.</param>
        /// <param name="wParam">Additional message-specific information.</param>
        /// <param name="lParam">Additional message-specific information.</param>
        /// <returns>The result of the message processing; it depends on the message sent.</returns>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message. 
        /// </summary>
        /// <param name="hWnd">Handle to the window whose window procedure will receive the message.</param>
        /// <param name="msg">The message to be sent.</param>
        /// <param name="wParam">Additional message-specific information.</param>
        /// <param name="lParam">Additional message-specific information.</param>
        /// <returns>The result of the message processing; it depends on the message sent.</returns>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message. 
        /// </summary>
        /// <param name="hWnd">Handle to the window whose window procedure will receive the message.</param>
        /// <param name="msg">The message to be sent.</param>
        /// <param name="wParam">Additional message-specific information.</param>
        /// <param name="lParam">Additional message-specific information.</param>
        /// <returns>The result of the message processing; it depends on the message sent.</returns>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam);

        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message. 
        /// </summary>
        /// <param name="hWnd">Handle to the window whose window procedure will receive the message.</param>
        /// <param name="msg">The message to be sent.</param>
        /// <param name="wParam">Additional message-specific information.</param>
        /// <param name="lParam">Additional message-specific information.</param>
        /// <returns>The result of the message processing; it depends on the message sent.</returns>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Suspend the redrawing of the specified control.
        /// </summary>
        /// <param name="target">
        /// The control to suspend painting on.
        /// </param>
        public static void SuspendDrawing(Control target)
        {
            if (target != null)
            {
                SendMessage(target.Handle, WM_SETREDRAW, 0, 0);
            }
        }

        /// <summary>
        /// Resumes drawing of the specified control.
        /// </summary>
        /// <param name="target">
        /// The control to resume painting on.
        /// </param>
        /// <param name="redraw">
        /// Value indicating whether to redraw the control after resuming.
        /// </param>
        public static void ResumeDrawing(Control target, bool redraw)
        {
            if (target != null)
            {
                SendMessage(target.Handle, WM_SETREDRAW, 1, 0);
                if (redraw)
                    target.Refresh();
            }
        }


       /// <summary>
        /// Resumes drawing of the specified control and redraws it.
        /// </summary>
        /// <param name="target">
        /// The control to resume painting on.
        /// </param>
        public static void ResumeDrawing(Control target)
        {
            if (target != null)
            {
                SendMessage(target.Handle, WM_SETREDRAW, 1, 0);
                
                target.Refresh();
            }
        }
   }
}
