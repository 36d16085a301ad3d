/*
 * Gives the tree view full-row selection, hot tracking, 20-pixel rows without lines, and double
 * buffering. Once the native handle exists, it applies the explorer visual theme on Windows NT
 * version 6 or later outside the designer, and turns on the native double-buffer extended style.
 * Doing this in OnHandleCreated reapplies both whenever the handle is recreated.
 */
using System;
using System.Runtime.InteropServices;
 using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace RxNET.GUI
{
    public class RxTreeView : System.Windows.Forms.TreeView
    {
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;
        private const uint TVM_SETEXTENDEDSTYLE = 0x112C;

        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public RxTreeView()
        {
            this.SetStyle(
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
 
            FullRowSelect = true;
            HotTracking = true;
            ItemHeight = 20;
            ShowLines = false;

            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!this.DesignMode
                && Environment.OSVersion.Platform == PlatformID.Win32NT
                && Environment.OSVersion.Version.Major >= 6)
            {
                SetWindowTheme(this.Handle, "explorer", null);
            }
            if (this.DoubleBuffered)
            {
                var style = (IntPtr)TVS_EX_DOUBLEBUFFER;
                // Passing the same value as mask and style sets only the double-buffer bit and
                // leaves other extended styles alone.
                SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, style, style);
            }
        }
        protected override void WndProc(ref Message m)
        {
            // Message 0x203 is answered with zero and never reaches the base tree view; every
            // other message goes through.
            if (m.Msg == 0x203)
            {
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
