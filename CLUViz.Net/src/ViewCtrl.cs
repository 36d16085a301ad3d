/*
 * Connects a WinForms control to one engine view. Creating the window handle makes the view at the
 * client size and registers the engine's mouse callback. Resizes, mouse events and translated keys
 * are then forwarded under that handle. The engine's callback comes back through
 * _OnNativeMouseEvent, which copies the native data into SMouseEventData, raises ViewMouseEvent
 * and returns the handler's choice. Painting renders the view into a 32-bit ARGB bitmap and draws
 * it, while OnDestroy destroys the view; both hold the visualization mutex, so they do not run at
 * the same time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Jalrono.Net;

namespace CLUViz.Net
{
	public partial class ViewCtrl
	{
		/// <summary>
		/// The native callback wrapper is built before any window handle exists, so OnHandleCreated
		/// can register it right away.
		/// </summary>
		public ViewCtrl()
		{
			m_xMutexVisualization = new Mutex();
			m_xMouseEventData = new SMouseEventData();
			unsafe
			{
				m_xNativeMouseEventDelegate = new NativeDelegateHolder(_OnNativeMouseEvent);
			}
			InitializeComponent();
		}

		internal int ViewHandle
		{
			get
			{
				return m_iHandle;
			}
		}

		// The engine's view is made with the window (the engine must be running by then).
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Makes the view only once: a recreated window handle keeps the existing view, and no
			// view is made after disposal. A CreateView result of zero or less leaves the control
			// showing only BackColor.
			if (m_iHandle <= 0 && !m_bIsDisposed)
			{
				m_iHandle = NativeMethods.CreateView(ClientSize.Width, ClientSize.Height);
				if (m_iHandle > 0)
				{
					NativeMethods.SetViewMouseEventHandler(m_iHandle, m_xNativeMouseEventDelegate.Delegate);
				}
			}
		}

		protected void OnDestroy()
		{
			if (m_iHandle > 0)
			{
				// Waits without a timeout, so teardown blocks until a paint in progress has
				// finished RenderView.
				m_xMutexVisualization.WaitOne();
				try
				{
					NativeMethods.DestroyView(m_iHandle);
					m_iHandle = 0;
				}
				finally
				{
					m_xMutexVisualization.ReleaseMutex();
				}
			}
			// Runs whether or not a view existed, after the view that used the callback is gone.
			m_xNativeMouseEventDelegate?.Dispose();
		}

		private void _SetPosSize()
		{
			if (m_iHandle > 0 && !m_bIsSuspended)
			{
				NativeMethods.SetViewSize(m_iHandle, ClientSize.Width, ClientSize.Height);
				Invalidate();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			_SetPosSize();
		}

		public void ClearScript(string sName)
		{
			if (m_iHandle > 0)
			{
				NativeMethods.ClearScript(m_iHandle, sName);
				Invalidate();
			}
		}

		// The text output of the view's script; bIsError tells whether it reports an error.
		public string GetScriptOutput(ref bool bIsError)
		{
			int iError;
			// The first call only measures: with no buffer and size 0 it returns the text length.
			// A negative length, or no view, yields an empty string with bIsError false.
			int iLength = m_iHandle > 0 ? NativeMethods.GetScriptOutput(m_iHandle, null, 0, out iError) : -1;
			if (iLength < 0)
			{
				bIsError = false;
				return "";
			}
			// One extra slot for the terminator: 11 characters ask for a buffer of 12.
			StringBuilder sText = new StringBuilder(iLength + 1);
			NativeMethods.GetScriptOutput(m_iHandle, sText, iLength + 1, out iError);
			bIsError = iError != 0;
			return sText.ToString();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int iW = ClientSize.Width;
			int iH = ClientSize.Height;
			if (m_iHandle <= 0 || iW <= 0 || iH <= 0)
			{
				e.Graphics.Clear(BackColor);
				base.OnPaint(e);
				return;
			}
			using (Bitmap xImage = new Bitmap(iW, iH, PixelFormat.Format32bppArgb))
			{
				BitmapData xData = xImage.LockBits(new Rectangle(0, 0, iW, iH), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				// The mutex covers only RenderView; the bitmap is unlocked in the same finally
				// block, before it is drawn.
				m_xMutexVisualization.WaitOne();
				try
				{
					NativeMethods.RenderView(m_iHandle, xData.Scan0, iW, iH, xData.Stride);
				}
				finally
				{
					m_xMutexVisualization.ReleaseMutex();
					xImage.UnlockBits(xData);
				}
				e.Graphics.DrawImageUnscaled(xImage, 0, 0);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (m_bFocusOnMouseOver)
			{
				Focus();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Set before forwarding so the press repaints, and cleared only after Up is forwarded
			// so the release repaints too; plain moves repaint only while a button is down.
			m_bMouseDown = true;
			_ViewMouse(EMouseEventType.Down, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_ViewMouse(EMouseEventType.Up, e);
			m_bMouseDown = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			_ViewMouse(EMouseEventType.Move, e);
		}

		private void _ViewMouse(EMouseEventType eType, MouseEventArgs e)
		{
			if (m_iHandle <= 0)
			{
				return;
			}
			// X buttons and no button both reach the engine as None.
			EMouseEventButton eButton = e.Button == MouseButtons.Left ? EMouseEventButton.Left
				: e.Button == MouseButtons.Right ? EMouseEventButton.Right
				: e.Button == MouseButtons.Middle ? EMouseEventButton.Middle : EMouseEventButton.None;
			NativeMethods.ViewMouse(m_iHandle, eType, eButton, e.X, e.Y);
			if (m_bMouseDown)
			{
				Invalidate();
			}
		}

		// Called by the engine for each mouse event of the view: raises ViewMouseEvent.
		private unsafe EMouseEventReturnType _OnNativeMouseEvent(void* pNativeMouseEventData)
		{
			SNativeMouseEventData* p = (SNativeMouseEventData*)pNativeMouseEventData;
			SMouseEventData xData = new SMouseEventData();
			xData.bIsScenePickable = p->bIsScenePickable != 0;
			xData.sSceneNameList = Marshal.PtrToStringAnsi(p->sSceneNameList) ?? "";
			xData.uScenePartId = p->uScenePartId;
			xData.bIsLeftButtonDown = p->bIsLeftButtonDown != 0;
			xData.bIsRightButtonDown = p->bIsRightButtonDown != 0;
			xData.bIsCtrlDown = p->bIsCtrlDown != 0;
			xData.bIsShiftDown = p->bIsShiftDown != 0;
			xData.bIsAltDown = p->bIsAltDown != 0;
			xData.iScreenPosX = p->iScreenPosX;
			xData.iScreenPosY = p->iScreenPosY;
			xData.iScreenPosDeltaX = p->iScreenPosDeltaX;
			xData.iScreenPosDeltaY = p->iScreenPosDeltaY;
			xData.vMouseDragStart = p->vMouseDragStart;
			xData.vMouseDrag = p->vMouseDrag;
			xData.vMouseDragDelta = p->vMouseDragDelta;
			xData.vMouseDragLocalStart = p->vMouseDragLocalStart;
			xData.vMouseDragLocal = p->vMouseDragLocal;
			xData.vMouseDragLocalDelta = p->vMouseDragLocalDelta;
			xData.vDragDataStart = p->vDragDataStart;
			xData.vDragData = p->vDragData;
			xData.vDragDataDelta = p->vDragDataDelta;
			xData.eMouseEventType = p->eMouseEventType;
			xData.eMouseEventButton = p->eMouseEventButton;
			xData.eMouseEventReturnType = p->eMouseEventReturnType;
			xData.sExecScriptToolName = Marshal.PtrToStringAnsi(p->sExecScriptToolName) ?? "";
			xData.pNativeMouseEventData = pNativeMouseEventData;
			m_xMouseEventData = xData;
			raise_ViewMouseEvent(xData);
			// The handler's choice goes back into the engine's struct and is also the return
			// value.
			p->eMouseEventReturnType = xData.eMouseEventReturnType;
			return xData.eMouseEventReturnType;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			_ViewKey(e, true);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			_ViewKey(e, false);
		}

		private void _ViewKey(KeyEventArgs e, bool bDown)
		{
			int iCLUKey = 0;
			// Modifier state is recorded for every key; only keys that _TranslateControlKey maps
			// are sent, with bDown passed as 1 or 0.
			m_bKeyPress = bDown;
			m_bCtrlDown = e.Control;
			m_bShiftDown = e.Shift;
			m_bAltDown = e.Alt;
			if (m_iHandle > 0 && _TranslateControlKey(ref iCLUKey, e.KeyCode))
			{
				m_iLastKeyPress = iCLUKey;
				NativeMethods.ViewKey(m_iHandle, iCLUKey, bDown ? 1 : 0);
			}
		}
	}
}
