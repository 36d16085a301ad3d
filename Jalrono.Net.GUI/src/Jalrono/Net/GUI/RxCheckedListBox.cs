/*
 * A CheckedListBox with optimized double buffering that, on Windows NT 6 or later and outside the
 * designer, applies the "explorer" window theme every time its handle is created, as RxListBox
 * does for a ListBox.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public class RxCheckedListBox : CheckedListBox
	{
		public RxCheckedListBox()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!DesignMode && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
			{
				SetWindowTheme(Handle, "explorer", null);
			}
		}
	}
}
