/*
 * Managed wrappers around the native CLUViz engine, all of which reach it through NativeMethods.
 * Engine and EngineCtrl start and end the engine and keep a flag for whether they started it, so
 * Engine.End and the Dispose paths call EndEngine only after a successful start. View and ViewCtrl
 * hold integer view handles, where a value above zero means a live engine view, and their teardown
 * paths check this before destroying anything. ViewToolBase and its subclasses write scaled
 * positions and colours into vertex buffers that the engine allocates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CLUViz.Net;
using Jalrono;
using Jalrono.Net;

namespace CLUViz.Net
{
	/// <summary>
	/// A failed Start reports through a false result and LastError rather than an exception, unlike
	/// EngineCtrl.Start. m_bEngineOK records only this instance's own successful start.
	/// </summary>
	public class Engine : IDisposable
	{
		private bool m_bEngineOK;

		private string m_sLastError;

		private string m_sScriptPath;

		public Engine()
		{
			m_bEngineOK = false;
		}

		private void FinalizeEngine()
		{
			if (m_bEngineOK)
			{
				NativeMethods.EndEngine();
				m_bEngineOK = false;
			}
		}

		/// <summary>
		/// Asks the engine itself, passing 1 for bLock, so the answer does not depend on
		/// m_bEngineOK and can be true for an engine that another wrapper started.
		/// </summary>
		public bool IsRunning
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return NativeMethods.IsEngineRunning(1);
			}
		}

		public string LastError
		{
			get
			{
				return m_sLastError;
			}
			set
			{
				m_sLastError = value;
			}
		}

		/// <summary>
		/// Clears the flag after ending, so a second End or a later Dispose does not call EndEngine
		/// again.
		/// </summary>
		public void End()
		{
			if (m_bEngineOK)
			{
				NativeMethods.EndEngine();
				m_bEngineOK = false;
			}
		}

		// Starts the engine with its environment path and the script its views load; false (and LastError) when it fails.
		public bool Start(string sEnvPath, string sScriptPath)
		{
			m_bEngineOK = NativeMethods.StartEngine(sEnvPath, sScriptPath);
			if (!m_bEngineOK)
			{
				m_sLastError = "The CLUViz engine could not be started with environment path '" + sEnvPath + "'.";
				return false;
			}
			m_sScriptPath = sScriptPath;
			return true;
		}

		public string ScriptPath
		{
			get
			{
				return m_sScriptPath;
			}
		}

		/// <summary>
		/// Both branches end the engine only when this instance started it; the second branch goes
		/// through FinalizeEngine, which makes the same check.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (m_bEngineOK)
				{
					NativeMethods.EndEngine();
					m_bEngineOK = false;
				}
			}
			else
			{
				FinalizeEngine();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace CLUViz.Net
{
	public partial class EngineCtrl : IDisposable
	{
		/// <summary>
		/// True between a successful Start and End; the two-argument Start ends a running engine
		/// first, and Dispose skips End while this is false.
		/// </summary>
		private bool m_bEngineOK;

		private string m_sScriptPath;

		public EngineCtrl()
		{
			m_bEngineOK = false;
			m_sScriptPath = "";
		}

		private void FinalizeEngine()
		{
			if (m_bEngineOK)
			{
				End();
			}
		}

		/// <summary>
		/// Starts with an empty script path; like the two-argument form, it throws
		/// InvalidOperationException when the engine does not start.
		/// </summary>
		public void Start(string sEnvPath)
		{
			Start(sEnvPath, "");
		}

		public void Start()
		{
			Start(string.Empty, string.Empty);
		}

		public string ScriptPath
		{
			get
			{
				return m_sScriptPath;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (m_bEngineOK)
				{
					End();
					m_bEngineOK = false;
				}
			}
			else
			{
				FinalizeEngine();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace CLUViz.Net
{
	public class Path
	{
		public Path()
		{
		}
	}
}
namespace CLUViz.Net
{
	public partial class View : IDisposable
	{
		private string m_sLastError;

		private int m_iAccessTimeout;

		/// <summary>
		/// Engine view id; zero means none, and Destroy and the dispose paths act only when it is
		/// above zero.
		/// </summary>
		protected int m_iHandle;

		protected Mutex m_Lock;

		public View()
		{
			// Created owned by this thread and released at the end of the constructor, so the
			// mutex starts free for Destroy's timed wait.
			m_Lock = new Mutex(true);
			m_iAccessTimeout = 1000;
			m_sLastError = "";
			m_iHandle = 0;
			m_Lock.ReleaseMutex();
		}

		private void FinalizeView()
		{
			if (m_iHandle > 0)
			{
				Destroy();
			}
		}

		public string LastError
		{
			get
			{
				return m_sLastError;
			}
			set
			{
				m_sLastError = value;
			}
		}

		/// <summary>
		/// Milliseconds Destroy waits for m_Lock (1000 by default); on timeout Destroy sets
		/// LastError and keeps the view, and Timeout.Infinite (-1) waits without limit.
		/// </summary>
		public int AccessTimeout
		{
			get
			{
				return m_iAccessTimeout;
			}
			set
			{
				m_iAccessTimeout = value;
			}
		}

		/// <summary>
		/// If Destroy times out here, the handle stays above zero and LastError says why, so the
		/// view outlives this call.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (m_iHandle > 0)
				{
					Destroy();
				}
			}
			else
			{
				FinalizeView();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace CLUViz.Net
{
	/// <summary>
	/// One engine mouse event, copied field by field by ViewCtrl._OnNativeMouseEvent and handed to
	/// the ViewMouseEvent handlers; a handler may set eMouseEventReturnType, which is written back
	/// into the engine's struct and returned to the engine.
	/// </summary>
	public class SMouseEventData
	{
		public bool bIsScenePickable;

		public string sSceneNameList;

		public uint uScenePartId;

		public bool bIsLeftButtonDown;

		public bool bIsRightButtonDown;

		public bool bIsCtrlDown;

		public bool bIsShiftDown;

		public bool bIsAltDown;

		public int iScreenPosX;

		public int iScreenPosY;

		public int iScreenPosDeltaX;

		public int iScreenPosDeltaY;

		public Vector3D vMouseDragStart;

		public Vector3D vMouseDrag;

		public Vector3D vMouseDragDelta;

		public Vector3D vMouseDragLocalStart;

		public Vector3D vMouseDragLocal;

		public Vector3D vMouseDragLocalDelta;

		public Vector3D vDragDataStart;

		public Vector3D vDragData;

		public Vector3D vDragDataDelta;

		public EMouseEventType eMouseEventType;

		public EMouseEventButton eMouseEventButton;

		public EMouseEventReturnType eMouseEventReturnType;

		public string sExecScriptToolName;

		/// <summary>
		/// Points at the engine's struct that the values came from; only the return type is written
		/// back into it.
		/// </summary>
		public unsafe void* pNativeMouseEventData;

		/// <summary>
		/// Covers only the flags, the event kind and button, and the local drag vectors, on three
		/// lines; screen positions and scene fields are left out.
		/// </summary>
		public override string ToString()
		{
			return "Pickable: " + bIsScenePickable + ", "
				+ "LeftButton: " + bIsLeftButtonDown + ", "
				+ "RightButton: " + bIsRightButtonDown + ", "
				+ "Ctrl: " + bIsCtrlDown + ", "
				+ "Shift: " + bIsShiftDown + ", "
				+ "Alt: " + bIsAltDown + "\n"
				+ "MouseEventType: " + eMouseEventType.ToString() + ", "
				+ "eMouseEventButton: " + eMouseEventButton.ToString() + "\n"
				+ "Drag Start: " + vMouseDragLocalStart + ", "
				+ "Drag Current: " + vMouseDragLocal;
		}
	}
}
namespace CLUViz.Net
{
	public partial class ViewCtrl : UserControl
	{
		/// <summary>
		/// When true, OnMouseEnter gives the control keyboard focus, so keys reach the view without
		/// a click first.
		/// </summary>
		private bool m_bFocusOnMouseOver;

		private ViewMouseEventHandler m_xViewMouseEvent;

		/// <summary>
		/// Set once ReleaseControl has run OnDestroy; it stops a second OnDestroy on that path and
		/// stops OnHandleCreated from making a new view.
		/// </summary>
		private bool m_bIsDisposed;

		private bool m_bIsSuspended;

		/// <summary>
		/// Engine view handle from CreateView; ViewCtrl's own calls into the engine first check
		/// that it is above zero.
		/// </summary>
		private int m_iHandle;

		/// <summary>
		/// True from OnMouseDown to the end of OnMouseUp; while it is set, each forwarded mouse
		/// event repaints the control.
		/// </summary>
		private bool m_bMouseDown;

		/// <summary>
		/// m_bKeyPress and the three modifier flags hold the state of the latest key event;
		/// _ViewKey records them whether or not the key is forwarded.
		/// </summary>
		private bool m_bKeyPress;

		private bool m_bCtrlDown;

		private bool m_bShiftDown;

		private bool m_bAltDown;

		private bool m_bNumLock;

		private bool m_bCapsLock;

		private bool m_bScrollLock;

		private int m_iLastKeyPress;

		private long m_hSharedGLRC;

		/// <summary>
		/// Keeps the callback passed to SetViewMouseEventHandler referenced by this control, so the
		/// garbage collector does not reclaim it while the control lives.
		/// </summary>
		private NativeDelegateHolder m_xNativeMouseEventDelegate;

		private SMouseEventData m_xMouseEventData;

		private Mutex m_xMutexVisualization;

		private bool m_bPausingEnabled;

		private Container components;

		public long SharedGLRC
		{
			get
			{
				return m_hSharedGLRC;
			}
		}

		public bool FocusOnMouseOver
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bFocusOnMouseOver;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bFocusOnMouseOver = value;
			}
		}

		/// <summary>
		/// Only sets the flag that makes _SetPosSize skip; it does not call the base layout
		/// suspension.
		/// </summary>
		public void SuspendLayout()
		{
			m_bIsSuspended = true;
		}

		/// <summary>
		/// With bPerformLayout false, size changes made while suspended reach the engine only at
		/// the next resize.
		/// </summary>
		public void ResumeLayout([MarshalAs(UnmanagedType.U1)] bool bPerformLayout)
		{
			m_bIsSuspended = false;
			if (bPerformLayout)
			{
				_SetPosSize();
			}
		}

		/// <summary>
		/// The synchronized accessors lock the control instance, so concurrent subscribers do not
		/// overwrite each other's handler list.
		/// </summary>
		public event ViewMouseEventHandler ViewMouseEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_xViewMouseEvent = (ViewMouseEventHandler)Delegate.Combine(m_xViewMouseEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_xViewMouseEvent = (ViewMouseEventHandler)Delegate.Remove(m_xViewMouseEvent, value);
			}
		}

		/// <summary>
		/// Runs the handlers in subscription order, all on one shared xData, on the thread that
		/// entered _OnNativeMouseEvent; with no subscribers it does nothing.
		/// </summary>
		[SpecialName]
		protected void raise_ViewMouseEvent(SMouseEventData xData)
		{
			m_xViewMouseEvent?.Invoke(xData);
		}

		public void ClearScript()
		{
			ClearScript("CLUViz");
		}

		/// <summary>
		/// Drops the error flag; use the ref overload to tell normal output from an error report.
		/// </summary>
		public string GetScriptOutput()
		{
			bool bIsError = false;
			return GetScriptOutput(ref bIsError);
		}

		/// <summary>
		/// Replaces the base window style outright with a fixed value rather than adding bits to
		/// it.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.Style = 1442840576;
				return createParams;
			}
		}

		/// <summary>
		/// components can be null; the m_bIsDisposed guard makes this path run OnDestroy at most
		/// once.
		/// </summary>
		private void ReleaseControl()
		{
			components?.Dispose();
			if (!m_bIsDisposed)
			{
				OnDestroy();
				m_bIsDisposed = true;
			}
		}

		/// <summary>
		/// Maps editing, navigation, modifier, lock, keypad and function keys to the engine's key
		/// codes and returns true. Any other key, letters and digits included, returns false and
		/// leaves iCLUKey unchanged. Generic and left Shift share 65505, and generic and left
		/// Control share 65507.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool _TranslateControlKey(ref int iCLUKey, Keys eKey)
		{
			switch (eKey)
			{
			case Keys.Back:
				iCLUKey = 65288;
				return true;
			case Keys.Tab:
				iCLUKey = 65289;
				return true;
			case Keys.Return:
				iCLUKey = 65293;
				return true;
			case Keys.ShiftKey:
				iCLUKey = 65505;
				return true;
			case Keys.ControlKey:
				iCLUKey = 65507;
				return true;
			case Keys.Menu:
				iCLUKey = 65383;
				return true;
			case Keys.Pause:
				iCLUKey = 65299;
				return true;
			case Keys.Capital:
				iCLUKey = 65509;
				return true;
			case Keys.Escape:
				iCLUKey = 65307;
				return true;
			case Keys.PageUp:
				iCLUKey = 65365;
				return true;
			case Keys.PageDown:
				iCLUKey = 65366;
				return true;
			case Keys.End:
				iCLUKey = 65367;
				return true;
			case Keys.Home:
				iCLUKey = 65360;
				return true;
			case Keys.Left:
				iCLUKey = 65361;
				return true;
			case Keys.Up:
				iCLUKey = 65362;
				return true;
			case Keys.Right:
				iCLUKey = 65363;
				return true;
			case Keys.Down:
				iCLUKey = 65364;
				return true;
			case Keys.Print:
				iCLUKey = 65377;
				return true;
			case Keys.Insert:
				iCLUKey = 65379;
				return true;
			case Keys.Delete:
				iCLUKey = 65535;
				return true;
			case Keys.Help:
				iCLUKey = 65384;
				return true;
			case Keys.LWin:
				iCLUKey = 65511;
				return true;
			case Keys.RWin:
				iCLUKey = 65512;
				return true;
			case Keys.NumPad0:
				iCLUKey = 65456;
				return true;
			case Keys.NumPad1:
				iCLUKey = 65457;
				return true;
			case Keys.NumPad2:
				iCLUKey = 65458;
				return true;
			case Keys.NumPad3:
				iCLUKey = 65459;
				return true;
			case Keys.NumPad4:
				iCLUKey = 65460;
				return true;
			case Keys.NumPad5:
				iCLUKey = 65461;
				return true;
			case Keys.NumPad6:
				iCLUKey = 65462;
				return true;
			case Keys.NumPad7:
				iCLUKey = 65463;
				return true;
			case Keys.NumPad8:
				iCLUKey = 65464;
				return true;
			case Keys.NumPad9:
				iCLUKey = 65465;
				return true;
			case Keys.Multiply:
				iCLUKey = 65450;
				return true;
			case Keys.Add:
				iCLUKey = 65451;
				return true;
			case Keys.Subtract:
				iCLUKey = 65453;
				return true;
			case Keys.Decimal:
				iCLUKey = 65454;
				return true;
			case Keys.Divide:
				iCLUKey = 65455;
				return true;
			case Keys.F1:
				iCLUKey = 65470;
				return true;
			case Keys.F2:
				iCLUKey = 65471;
				return true;
			case Keys.F3:
				iCLUKey = 65472;
				return true;
			case Keys.F4:
				iCLUKey = 65473;
				return true;
			case Keys.F5:
				iCLUKey = 65474;
				return true;
			case Keys.F6:
				iCLUKey = 65475;
				return true;
			case Keys.F7:
				iCLUKey = 65476;
				return true;
			case Keys.F8:
				iCLUKey = 65477;
				return true;
			case Keys.F9:
				iCLUKey = 65478;
				return true;
			case Keys.F10:
				iCLUKey = 65479;
				return true;
			case Keys.F11:
				iCLUKey = 65480;
				return true;
			case Keys.F12:
				iCLUKey = 65481;
				return true;
			case Keys.NumLock:
				iCLUKey = 65407;
				return true;
			case Keys.Scroll:
				iCLUKey = 65300;
				return true;
			case Keys.LShiftKey:
				iCLUKey = 65505;
				return true;
			case Keys.RShiftKey:
				iCLUKey = 65506;
				return true;
			case Keys.LControlKey:
				iCLUKey = 65507;
				return true;
			case Keys.RControlKey:
				iCLUKey = 65508;
				return true;
			case Keys.LMenu:
				iCLUKey = 65513;
				return true;
			case Keys.RMenu:
				iCLUKey = 65514;
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Draws nothing, because OnPaint fills the whole client area itself with either BackColor
		/// or the rendered image.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// For the two messages handled here, it builds PaintEventArgs from a Graphics on the
		/// window handle and calls the matching handler; every message then still goes to the base
		/// procedure.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 15)
			{
				OnPaint(new PaintEventArgs(Graphics.FromHwnd(Handle), ClientRectangle));
			}
			else if (m.Msg == 20)
			{
				OnPaintBackground(new PaintEventArgs(Graphics.FromHwnd(Handle), ClientRectangle));
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Returning true for every key keeps arrows, Tab and similar keys from moving focus, so
		/// they reach OnKeyDown and OnKeyUp and from there the engine.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool IsInputKey(Keys eKey)
		{
			return true;
		}

		private void InitializeComponent()
		{
			AutoScaleMode = AutoScaleMode.None;
			BackColor = SystemColors.Highlight;
			Cursor = Cursors.Hand;
			Name = "ViewCtrl";
		}

		/// <summary>
		/// The disposing path goes through ReleaseControl and then base.Dispose, even if
		/// ReleaseControl throws; the other path calls OnDestroy directly, without the
		/// m_bIsDisposed guard.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseControl();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					OnDestroy();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
namespace CLUViz.Net
{
	public partial class ViewToolBase : IDisposable
	{
		private int m_iCircleEdgeCount;

		/// <summary>
		/// Scale that _SetVertex applies to positions only, never to colours; it is 1.0 here and
		/// 0.02 in View3dTool and ViewImageDepth3dTool.
		/// </summary>
		private double m_dUnitFactor;

		protected ViewCtrl m_xViewCtrl;

		/// <summary>
		/// Describes the current engine vertex buffer: _NewObject sets its pointer, count and mode,
		/// and Detach clears the pointer and count.
		/// </summary>
		protected StdVboMoniker m_xObject;

		/// <summary>
		/// AttachTo calls the virtual _LoadToolScript before any derived constructor body runs, so
		/// an override sees UnitFactor still at 1.0, not a subclass's 0.02.
		/// </summary>
		public ViewToolBase(ViewCtrl xViewCtrl)
		{
			m_xViewCtrl = null;
			m_xObject = new StdVboMoniker();
			m_dUnitFactor = 1.0;
			m_iCircleEdgeCount = 32;
			AttachTo(xViewCtrl);
		}

		public ViewToolBase()
		{
			m_xViewCtrl = null;
			m_xObject = new StdVboMoniker();
			m_dUnitFactor = 1.0;
			m_iCircleEdgeCount = 32;
		}

		public bool IsValid
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_xViewCtrl != null;
			}
		}

		public ViewCtrl ViewControl
		{
			get
			{
				return m_xViewCtrl;
			}
		}

		public int CircleEdgeCount
		{
			get
			{
				return m_iCircleEdgeCount;
			}
			set
			{
				m_iCircleEdgeCount = value;
			}
		}

		private void DetachTool()
		{
			Detach();
		}

		protected void _Init()
		{
			m_xViewCtrl = null;
			m_xObject = new StdVboMoniker();
			m_dUnitFactor = 1.0;
			m_iCircleEdgeCount = 32;
		}

		protected virtual void _LoadToolScript()
		{
		}

		/// <summary>
		/// Writes only floats 0–2 (position times m_dUnitFactor) and 9–12 (colour, unscaled) of the
		/// vertex; floats 3–8 keep whatever the buffer held. With UnitFactor 0.02, point (100, 50,
		/// 10) becomes 2, 1, 0.2.
		/// </summary>
		protected unsafe void _SetVertex(SStdVertex* xObjEl, Vector3D Pnt, Vector4D Col)
		{
			float* pData = (float*)xObjEl;
			pData[0] = (float)(m_dUnitFactor * Pnt.X);
			pData[1] = (float)(m_dUnitFactor * Pnt.Y);
			pData[2] = (float)(m_dUnitFactor * Pnt.Z);
			pData[9] = (float)Col.X;
			pData[10] = (float)Col.Y;
			pData[11] = (float)Col.Z;
			pData[12] = (float)Col.W;
		}

		/// <summary>
		/// Same layout as the 3D overload, with z written as 0; the ColorPoint overloads below do
		/// the same from one combined argument.
		/// </summary>
		protected unsafe void _SetVertex(SStdVertex* xObjEl, Vector2D Pnt, Vector4D Col)
		{
			float* pData = (float*)xObjEl;
			pData[0] = (float)(m_dUnitFactor * Pnt.X);
			pData[1] = (float)(m_dUnitFactor * Pnt.Y);
			pData[2] = 0f;
			pData[9] = (float)Col.X;
			pData[10] = (float)Col.Y;
			pData[11] = (float)Col.Z;
			pData[12] = (float)Col.W;
		}

		protected unsafe void _SetVertex(SStdVertex* xObjEl, ColorPoint3D ColPnt)
		{
			float* pData = (float*)xObjEl;
			pData[0] = (float)(ColPnt.Pnt.X * m_dUnitFactor);
			pData[1] = (float)(ColPnt.Pnt.Y * m_dUnitFactor);
			pData[2] = (float)(ColPnt.Pnt.Z * m_dUnitFactor);
			pData[9] = (float)ColPnt.Col.X;
			pData[10] = (float)ColPnt.Col.Y;
			pData[11] = (float)ColPnt.Col.Z;
			pData[12] = (float)ColPnt.Col.W;
		}

		protected unsafe void _SetVertex(SStdVertex* xObjEl, ColorPoint2D ColPnt)
		{
			float* pData = (float*)xObjEl;
			pData[0] = (float)(ColPnt.Pnt.X * m_dUnitFactor);
			pData[1] = (float)(ColPnt.Pnt.Y * m_dUnitFactor);
			pData[2] = 0f;
			pData[9] = (float)ColPnt.Col.X;
			pData[10] = (float)ColPnt.Col.Y;
			pData[11] = (float)ColPnt.Col.Z;
			pData[12] = (float)ColPnt.Col.W;
		}

		protected double UnitFactor
		{
			get
			{
				return m_dUnitFactor;
			}
			set
			{
				m_dUnitFactor = value;
			}
		}

		/// <summary>
		/// Only the disposing path detaches the tool, and Detach deletes the tool's engine buffer.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DetachTool();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace CLUViz.Net
{
	public class LineStripViewPars
	{
		public Color colPicked;

		public Color colSelected;

		public Color colPickSel;

		public float fLineWidth;

		public float fUnitsPerSecond;

		public float fPointsPerUnitLength;

		public float fGlowLength;
	}
}
namespace CLUViz.Net
{
	public class PointViewPars
	{
		public Color colPicked;

		public Color colSelected;

		public Color colPickSel;

		public float fPointSize;
	}
}
namespace CLUViz.Net
{
	public class CircleViewPars
	{
		public Color colPicked;

		public Color colSelected;

		public Color colPickSel;

		public float fLineWidth;

		public bool bEnableForPicking;
	}
}
namespace Jalrono.Net
{
	public class NativeDelegateHolder : IDisposable
	{
		private GCHandle m_hDelegate;

		private NativeViewMouseEventHandler m_xDelegate;

		public NativeViewMouseEventHandler Delegate
		{
			get
			{
				return m_xDelegate;
			}
			private set
			{
				m_xDelegate = value;
			}
		}

		/// <summary>
		/// Both branches free the GCHandle only when IsAllocated is true, so a second Dispose does
		/// nothing.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (m_hDelegate.IsAllocated)
				{
					m_hDelegate.Free();
				}
			}
			else
			{
				ReleaseHandle();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public NativeDelegateHolder(NativeViewMouseEventHandler xDel)
		{
			Delegate = xDel;
		}

		private void ReleaseHandle()
		{
			if (m_hDelegate.IsAllocated)
			{
				m_hDelegate.Free();
			}
		}
	}
}
namespace CLUViz.Net
{
	/// <summary>
	/// Scales positions by 0.02 by default: an input x of 50 is written to the engine as 1.0.
	/// </summary>
	public class View3dTool : ViewToolBase
	{
		public View3dTool(ViewCtrl xViewCtrl)
			: base(xViewCtrl)
		{
			UnitFactor = 0.02;
		}

		public View3dTool()
		{
			UnitFactor = 0.02;
		}

		public double UnitsPerMM
		{
			get
			{
				return UnitFactor;
			}
			set
			{
				UnitFactor = value;
			}
		}

		protected void _Init()
		{
			UnitFactor = 0.02;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
namespace CLUViz.Net
{
	public class ViewImageDepth3dTool : ViewToolBase
	{
		public ViewImageDepth3dTool(ViewCtrl xViewCtrl)
			: base(xViewCtrl)
		{
			UnitFactor = 0.02;
		}

		public ViewImageDepth3dTool()
		{
			UnitFactor = 0.02;
		}

		public double UnitsPerMM
		{
			get
			{
				return UnitFactor;
			}
			set
			{
				UnitFactor = value;
			}
		}

		public void Clear()
		{
		}

		protected void _Init()
		{
			UnitFactor = 0.02;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
namespace CLUViz.Net
{
	/// <summary>
	/// Keeps the base scale of 1.0, so positions pass to the engine unscaled.
	/// </summary>
	public class ViewImageTool : ViewToolBase
	{
		public ViewImageTool(ViewCtrl xViewCtrl)
			: base(xViewCtrl)
		{
		}

		public ViewImageTool()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
