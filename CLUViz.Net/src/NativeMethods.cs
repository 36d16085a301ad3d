/*
 * Declares the entry points of the native cluviz library: engine start and end, views addressed by
 * integer handle, script text, mouse and key input, engine-owned vertex objects, and rendering
 * into a caller's pixel buffer. Results marked Bool are read as 4-byte Win32 BOOLs, and flag
 * parameters such as bLock and bDown travel as plain ints. SNativeMouseEventData mirrors the
 * engine's mouse event record field by field, in order.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Jalrono;

namespace CLUViz.Net
{
	// The functions of the native CLUViz engine library.
	internal static unsafe class NativeMethods
	{
		private const string Lib = "cluviz";

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool StartEngine(string sEnvPath, string sScriptPath);

		[DllImport(Lib)]
		public static extern void EndEngine();

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsEngineRunning(int bLock);

		[DllImport(Lib)]
		public static extern int CreateView(int iWidth, int iHeight);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DestroyView(int iHandle);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetViewSize(int iHandle, int iWidth, int iHeight);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ClearScript(int iHandle, string sName);

		/// <summary>
		/// ViewCtrl uses this in two steps: a null buffer with size 0 returns the length, then a
		/// buffer of length plus one receives the text. bIsError is nonzero for error output.
		/// </summary>
		[DllImport(Lib)]
		public static extern int GetScriptOutput(int iHandle, StringBuilder sText, int iSize, out int bIsError);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetViewMouseEventHandler(int iHandle, NativeViewMouseEventHandler xHandler);

		[DllImport(Lib)]
		public static extern int ViewMouse(int iHandle, EMouseEventType eType, EMouseEventButton eButton, int iX, int iY);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ViewKey(int iHandle, int iCLUKey, int bDown);

		/// <summary>
		/// Returns a pointer into a vertex array that the engine allocates and writes its id to
		/// iId; ViewToolBase treats a null result as a count of 0.
		/// </summary>
		[DllImport(Lib)]
		public static extern SStdVertex* NewViewObject(int iHandle, int iCount, EGlDrawMode.ID eMode, out int iId);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteViewObject(int iHandle, int iId);

		[DllImport(Lib)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool RenderView(int iHandle, IntPtr pPixels, int iWidth, int iHeight, int iStride);
	}

	// Mouse event data as the engine hands it to a view's mouse event handler.
	[StructLayout(LayoutKind.Sequential)]
	internal struct SNativeMouseEventData
	{
		/// <summary>
		/// Booleans arrive as 4-byte ints, with nonzero meaning true; the string fields are char
		/// pointers read with PtrToStringAnsi.
		/// </summary>
		public int bIsScenePickable;
		public IntPtr sSceneNameList;
		public uint uScenePartId;
		public int bIsLeftButtonDown, bIsRightButtonDown, bIsCtrlDown, bIsShiftDown, bIsAltDown;
		public int iScreenPosX, iScreenPosY, iScreenPosDeltaX, iScreenPosDeltaY;
		public Jalrono.Net.Vector3D vMouseDragStart, vMouseDrag, vMouseDragDelta;
		public Jalrono.Net.Vector3D vMouseDragLocalStart, vMouseDragLocal, vMouseDragLocalDelta;
		public Jalrono.Net.Vector3D vDragDataStart, vDragData, vDragDataDelta;
		public EMouseEventType eMouseEventType;
		public EMouseEventButton eMouseEventButton;
		public EMouseEventReturnType eMouseEventReturnType;
		public IntPtr sExecScriptToolName;
	}
}
