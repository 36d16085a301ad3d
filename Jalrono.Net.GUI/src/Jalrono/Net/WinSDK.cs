/*
 * Collects Win32 window-style, extended-style, show-command and window-long constants, plus user32
 * imports for reading and changing window styles, layering and show state. The constants are
 * public static fields that are not readonly, so any code can reassign them at run time.
 */
namespace Jalrono.Net
{
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	public class WinSDK
	{
		/// <summary>
		/// Some names share a value: SW_MAXIMIZE and SW_SHOWMAXIMIZED are both 3.
		/// </summary>
		public enum SW : uint
		{
			SW_FORCEMINIMIZE	= 11,
			SW_HIDE				= 0,
			SW_MAXIMIZE			= 3,
			SW_MINIMIZE			= 6,
			SW_RESTORE			= 9,
			SW_SHOW				= 5,
			SW_SHOWDEFAULT		= 10,
			SW_SHOWMAXIMIZED	= 3,
			SW_SHOWMINIMIZED	= 2,
			SW_SHOWMINNOACTIVE	= 7,
			SW_SHOWNA			= 8,
			SW_SHOWNOACTIVATE	= 4,
			SW_SHOWNORMAL		= 1,
		};

		/// <summary>
		/// The style flags are uint, but GetWindowLong and SetWindowLong use int, so callers must
		/// cast. WS_POPUP (0x80000000) is above int.MaxValue and needs an unchecked cast.
		/// </summary>
		public static uint WS_CHILD = 0x40000000;
		/// <summary>
		/// Same bit as WS_MINIMIZEBOX. Likewise WS_TABSTOP equals WS_MAXIMIZEBOX, WS_ICONIC equals
		/// WS_MINIMIZE, WS_SIZEBOX equals WS_THICKFRAME and WS_TILED equals WS_OVERLAPPED, so a
		/// style value cannot tell these pairs apart.
		/// </summary>
		public static uint WS_GROUP = 0x00020000;
		public static uint WS_MINIMIZE = 0x20000000;
		public static uint WS_MINIMIZEBOX = 0x00020000;
		public static uint WS_MAXIMIZE = 0x01000000;
		public static uint WS_MAXIMIZEBOX = 0x00010000;
		public static uint WS_OVERLAPPED = 0x00000000;
		public static uint WS_POPUP = 0x80000000;
		public static uint WS_THICKFRAME = 0x00040000;
		public static uint WS_TILED = 0x00000000;
		public static uint WS_TABSTOP = 0x00010000;
		public static uint WS_ICONIC = 0x20000000;
		public static uint WS_SIZEBOX = 0x00040000;
		public static uint WS_BORDER = 0x00800000;
		/// <summary>
		/// Equals WS_BORDER | WS_DLGFRAME, that is 0x00800000 | 0x00400000.
		/// </summary>
		public static uint WS_CAPTION = 0x00C00000;
		public static uint WS_CLIPCHILDREN = 0x02000000;
		public static uint WS_CLIPSIBLINGS = 0x04000000;
		public static uint WS_DLGFRAME = 0x00400000;
		public static uint WS_HSCROLL = 0x00100000;
		public static uint WS_VSCROLL = 0x00200000;
		public static uint WS_SYSMENU = 0x00080000;
		public static uint WS_DISABLED = 0x08000000;
		public static uint WS_VISIBLE = 0x10000000;

		public static uint WS_EX_COMPOSITED = 0x02000000;
		public static uint WS_EX_NOACTIVATE = 0x08000000;

		#region Function imports

		/// <summary>
		/// SetLastError lets callers read the failure code through Marshal.GetLastWin32Error right
		/// after the call. The ShowWindow import does not capture it, so its bool return is the
		/// only result.
		/// </summary>
		[DllImport( "user32.dll", SetLastError = true )]
		public static extern int GetWindowLong( IntPtr hWnd, int iIndex );
		[DllImport( "user32.dll", SetLastError = true )]
		public static extern int SetWindowLong( IntPtr hWnd, int nIndex, int dwNewLong );
		[DllImport( "user32.dll", SetLastError = true )]
		public static extern bool SetLayeredWindowAttributes( IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags );
		[DllImport( "user32.dll", SetLastError = false )]
		public static extern bool ShowWindow( IntPtr hWnd, SW nCmdShow );

		#endregion

		#region Constants for GUI functions

		/// <summary>
		/// These negative indexes choose which window field GetWindowLong and SetWindowLong read or
		/// write. GWL_STYLE and GWL_EXSTYLE go with the WS_ and WS_EX_ flags.
		/// </summary>
		public static int GWL_WNDPROC = -4;
		public static int GWL_HINSTANCE = -6;
		public static int GWL_HWNDPARENT = -8;
		public static int GWL_STYLE = -16;
		public static int GWL_EXSTYLE = -20;
		public static int GWL_USERDATA = -21;
		public static int GWL_ID = -12;

		/// <summary>
		/// Flags for SetLayeredWindowAttributes, whose dwFlags parameter is uint, so these int
		/// fields need a cast.
		/// </summary>
		public static int LWA_COLORKEY = 1;
		public static int LWA_ALPHA = 2;

		public static uint WS_EX_DLGMODALFRAME = 0x00000001;
		public static uint WS_EX_NOPARENTNOTIFY = 0x00000004;
		public static uint WS_EX_TOPMOST = 0x00000008;
		public static uint WS_EX_ACCEPTFILES = 0x00000010;
		public static uint WS_EX_TRANSPARENT = 0x00000020;
		public static uint WS_EX_MDICHILD = 0x00000040;
		public static uint WS_EX_TOOLWINDOW = 0x00000080;
		public static uint WS_EX_WINDOWEDGE = 0x00000100;
		public static uint WS_EX_CLIENTEDGE = 0x00000200;
		public static uint WS_EX_CONTEXTHELP = 0x00000400;
		public static uint WS_EX_RIGHT = 0x00001000;
		public static uint WS_EX_LEFT = 0x00000000;
		public static uint WS_EX_RTLREADING = 0x00002000;
		public static uint WS_EX_LTRREADING = 0x00000000;
		public static uint WS_EX_LEFTSCROLLBAR = 0x00004000;
		public static uint WS_EX_RIGHTSCROLLBAR = 0x00000000;
		public static uint WS_EX_CONTROLPARENT = 0x00010000;
		public static uint WS_EX_STATICEDGE = 0x00020000;
		public static uint WS_EX_APPWINDOW = 0x00040000;

		public static uint WS_EX_LAYERED = 0x00080000;
		public static uint WS_EX_NOINHERITLAYOUT = 0x00100000;
		public static uint WS_EX_LAYOUTRTL = 0x00400000;
		
		/// <summary>
		/// Static fields initialize in textual order, so these combinations depend on their parts
		/// being declared above them; moved higher, they would read zero. As written they evaluate
		/// to 0x300 and 0x188.
		/// </summary>
		public static uint WS_EX_OVERLAPPEDWINDOW = WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE;
		public static uint WS_EX_PALETTEWINDOW = WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST;
		
		#endregion
	}
}
