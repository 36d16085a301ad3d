/*
 * A ListBox with optimized double buffering that, on Windows NT 6 or later and outside the
 * designer, applies the "explorer" window theme every time its handle is created, so a recreated
 * handle keeps the theme.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public class RxListBox : ListBox
	{
		public RxListBox()
		{
			bool bConstructed = false;
			try
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				bConstructed = true;
			}
			finally
			{
				if (!bConstructed)
				{
					Dispose(true);
				}
			}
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
