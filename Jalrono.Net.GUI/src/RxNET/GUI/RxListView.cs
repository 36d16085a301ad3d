/*
 * A ListView with full-row selection, 9-point Segoe UI and optimized double buffering that applies
 * the "explorer" window theme on Windows NT 6 or later, outside the designer.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RxNET.GUI
{
	public class RxListView : ListView
	{
		public RxListView()
		{
			bool bConstructed = false;
			try
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				FullRowSelect = true;
				Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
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
			// Because this runs in OnHandleCreated, the theme is applied again whenever the handle
			// is recreated.
			if (!DesignMode && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
			{
				SetWindowTheme(Handle, "explorer", null);
			}
		}
	}
}
