/*
 * Exercises the engine wrapper, views, the view control and a view tool through xUnit facts.
 * TestViewCtrl calls the control's protected input handlers directly, so mouse and key input can
 * be injected without a message loop. Click listens to ViewMouseEvent for a single press and
 * release. Most tests start an EngineCtrl before making a control, because NewViewCtrl forces the
 * window handle, and the engine's view comes with that window. xUnit runs the facts of one class
 * one after another, so they never share the engine at the same time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CLUViz.Net;
using Jalrono;
using Jalrono.Net;
using Xunit;
using View = CLUViz.Net.View;

namespace Tests.CLUViz
{
	// One class: the engine (stubs/cluviz) is one per process.
	public class CLUVizTests
	{
		/// <summary>
		/// Calls the protected On* handlers so tests can simulate input. Move events carry no
		/// button, so any button reported during a drag must be remembered by the control from the
		/// earlier press.
		/// </summary>
		class TestViewCtrl : ViewCtrl
		{
			public void MouseDown(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			public void MouseMove(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0)); }
			public void MouseUp(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			/// <summary>
			/// KeyEventArgs takes the key together with its modifier flags. Passing Keys.ControlKey
			/// | Keys.Control therefore sets the Control modifier as well.
			/// </summary>
			public void Key(Keys eKey, bool bDown)
			{
				if (bDown) OnKeyDown(new KeyEventArgs(eKey)); else OnKeyUp(new KeyEventArgs(eKey));
			}
			public void MouseEnter() { OnMouseEnter(EventArgs.Empty); }
		}

		class PointTool : View3dTool
		{
			public PointTool(ViewCtrl xViewCtrl) : base(xViewCtrl) { }

			/// <summary>
			/// _NewObject returns a raw pointer to storage for exactly aPoints.Length vertices.
			/// Each vertex is written through pointer arithmetic, so the loop must not run past
			/// that count.
			/// </summary>
			public unsafe void SetPoints(params ColorPoint3D[] aPoints)
			{
				SStdVertex* pxVertex = _NewObject(aPoints.Length, EGlDrawMode.ID.POINTS);
				for (int i = 0; i < aPoints.Length; ++i) _SetVertex(pxVertex + i, aPoints[i]);
			}
		}

		class TestView : View
		{
			/// <summary>
			/// Sets the handle directly, so a view can carry handle 7 even though the engine never
			/// created it.
			/// </summary>
			public TestView(int iHandle) { m_iHandle = iHandle; }
			public int Handle { get { return m_iHandle; } }
			public Mutex Lock { get { return m_Lock; } }
		}

		static TestViewCtrl NewViewCtrl()
		{
			// At 200 by 200 pixels the view's centre is at pixel 100,100, and the coordinates in
			// the tests below depend on that.
			TestViewCtrl xCtrl = new TestViewCtrl { Size = new Size(200, 200) };
			IntPtr h = xCtrl.Handle; // the engine's view comes with the window
			return xCtrl;
		}

		static string NewScript(string sText)
		{
			string sPath = System.IO.Path.GetTempFileName();
			System.IO.File.WriteAllText(sPath, sText);
			return sPath;
		}

		/// <summary>
		/// The handler is attached only for one press and release. It returns the data of the last
		/// event raised, which is the release, or null if no event fired.
		/// </summary>
		static SMouseEventData Click(TestViewCtrl xCtrl, int x, int y)
		{
			SMouseEventData xLast = null;
			ViewMouseEventHandler xHandler = d => xLast = d;
			xCtrl.ViewMouseEvent += xHandler;
			xCtrl.MouseDown(x, y);
			xCtrl.MouseUp(x, y);
			xCtrl.ViewMouseEvent -= xHandler;
			return xLast;
		}

		[Fact]
		public void EngineCtrl_StartsAndEndsTheEngine()
		{
			string sScript = NewScript("a\n");
			using (EngineCtrl xEngine = new EngineCtrl())
			{
				xEngine.Start(System.IO.Path.GetTempPath(), sScript);
				// A fresh Engine reports the engine started through EngineCtrl, because there is
				// one engine per process. Disposing the EngineCtrl ends it.
				Assert.True(new Engine().IsRunning);
				Assert.Equal(sScript, xEngine.ScriptPath);
			}
			Assert.False(new Engine().IsRunning);
		}

		[Fact]
		public void Engine_StartFailure_SetsLastError_AndEndStopsTheEngine()
		{
			using (Engine xEngine = new Engine())
			{
				// Starting with a missing directory fails, leaves the engine stopped and puts the
				// path into LastError. EngineCtrl.Start throws InvalidOperationException instead
				// of returning false.
				Assert.False(xEngine.Start("/no/such/dir", ""));
				Assert.False(xEngine.IsRunning);
				Assert.Contains("/no/such/dir", xEngine.LastError);
				Assert.Throws<InvalidOperationException>(() => new EngineCtrl().Start("/no/such/dir"));

				Assert.True(xEngine.Start("", "s.clu"));
				Assert.Equal("s.clu", xEngine.ScriptPath);
				xEngine.End();
				Assert.False(xEngine.IsRunning);
			}
		}

		[Fact]
		public void View_Destroy_WaitsForTheLock_AndReportsAnUnknownView()
		{
			TestView xView = new TestView(7) { AccessTimeout = 50 };
			// The main thread sleeps so the holder owns the mutex first and keeps it for 300 ms.
			// Destroy gives up after the 50 ms AccessTimeout, so the handle stays 7. ReleaseMutex
			// has to run on the thread that took the mutex.
			Thread xHolder = new Thread(() => { xView.Lock.WaitOne(); Thread.Sleep(300); xView.Lock.ReleaseMutex(); });
			xHolder.Start();
			Thread.Sleep(50);
			xView.Destroy();
			Assert.Equal(7, xView.Handle);
			Assert.Contains("in use", xView.LastError);
			xHolder.Join();

			// Once the lock is free, Dispose clears the handle. The engine never knew handle 7, so
			// LastError reports that it does not exist.
			xView.Dispose();
			Assert.Equal(0, xView.Handle);
			Assert.Contains("does not exist", xView.LastError);
		}

		[Fact]
		public void ViewCtrl_ShowsScriptOutput_AndClearScriptClearsIt()
		{
			using (EngineCtrl xEngine = new EngineCtrl())
			{
				xEngine.Start("", NewScript("one\ntwo\nthree\n"));
				using (TestViewCtrl xCtrl = NewViewCtrl())
				{
					// bError starts as the opposite of the expected value, which proves that
					// GetScriptOutput writes it.
					bool bError = true;
					Assert.Contains("3 lines", xCtrl.GetScriptOutput(ref bError));
					Assert.False(bError);
					xCtrl.ClearScript();
					Assert.Equal("", xCtrl.GetScriptOutput());
				}
				// Restarting the engine with a missing script makes a new control report "not
				// found" and set the error flag.
				xEngine.Start("", "/no/such/script.clu");
				using (TestViewCtrl xCtrl = NewViewCtrl())
				{
					bool bError = false;
					Assert.Contains("not found", xCtrl.GetScriptOutput(ref bError));
					Assert.True(bError);
				}
			}
		}

		[Fact]
		public void ViewCtrl_RaisesViewMouseEvent_WithDragAndTranslatedKeys()
		{
			using (EngineCtrl xEngine = new EngineCtrl())
			{
				xEngine.Start();
				using (TestViewCtrl xCtrl = NewViewCtrl())
				{
					List<SMouseEventData> aEvents = new List<SMouseEventData>();
					xCtrl.ViewMouseEvent += d => { aEvents.Add(d); d.eMouseEventReturnType = EMouseEventReturnType.Handled; };
					// Ctrl goes down, the button is pressed at 100,100 and the mouse moves 50
					// pixels right. Ctrl is released before the button. Expected events are Down,
					// Drag, Up, with a 50-pixel delta equal to 0.5 view units.
					xCtrl.Key(Keys.ControlKey | Keys.Control, true);
					xCtrl.MouseDown(100, 100);
					xCtrl.MouseMove(150, 100);
					xCtrl.Key(Keys.ControlKey, false);
					xCtrl.MouseUp(150, 100);

					Assert.Equal(new[] { EMouseEventType.Down, EMouseEventType.Drag, EMouseEventType.Up }, aEvents.ConvertAll(d => d.eMouseEventType).ToArray());
					Assert.True(aEvents[0].bIsCtrlDown && aEvents[0].bIsLeftButtonDown);
					Assert.Equal(EMouseEventButton.Left, aEvents[1].eMouseEventButton);
					Assert.Equal(50, aEvents[1].iScreenPosDeltaX);
					Assert.Equal(0.5, aEvents[1].vMouseDragDelta.X, 6);
					Assert.False(aEvents[2].bIsCtrlDown || aEvents[2].bIsLeftButtonDown);
				}
			}
		}

		[Fact]
		public void ViewCtrl_FocusOnMouseOver()
		{
			using (EngineCtrl xEngine = new EngineCtrl())
			using (Form xForm = new Form())
			{
				xEngine.Start();
				TestViewCtrl xCtrl = new TestViewCtrl();
				Button xOther = new Button();
				xForm.Controls.Add(xOther);
				xForm.Controls.Add(xCtrl);
				xForm.Show();
				// DoEvents lets the focus change reach the form. Without FocusOnMouseOver, the
				// first MouseEnter must leave focus on the button.
				xOther.Focus();
				Application.DoEvents();
				xCtrl.MouseEnter();
				Assert.False(xCtrl.Focused);
				xCtrl.FocusOnMouseOver = true;
				xCtrl.MouseEnter();
				Application.DoEvents();
				Assert.True(xCtrl.Focused);
			}
		}

		[Fact]
		public void ViewTool_WritesPointsIntoTheView_SizedByResumeLayout_AndDetaches()
		{
			using (EngineCtrl xEngine = new EngineCtrl())
			{
				xEngine.Start();
				using (TestViewCtrl xCtrl = NewViewCtrl())
				{
					PointTool xTool = new PointTool(xCtrl);
					Assert.True(xTool.IsValid);
					// 25 mm at 0.02 units per mm: 0.5 units right of the centre, 100 pixels per unit
					xTool.SetPoints(new ColorPoint3D { Pnt = new Vector3D(25, 0, 0), Col = new Vector4D(1, 0, 0, 1) });
					// With 100 pixels per unit, 0.5 units puts the point at pixel 100 + 50 = 150.
					// A click 10 pixels away must miss it.
					SMouseEventData xHit = Click(xCtrl, 150, 100);
					Assert.True(xHit.bIsScenePickable);
					Assert.StartsWith("Object", xHit.sSceneNameList);
					Assert.False(Click(xCtrl, 140, 100).bIsScenePickable);

					// While layout is suspended the view keeps its 200-pixel mapping, so the point
					// stays at 150. After ResumeLayout the view is 400 pixels wide: the centre
					// moves to 200 and 0.5 units lands on 300.
					xCtrl.SuspendLayout();
					xCtrl.Size = new Size(400, 400);
					Assert.True(Click(xCtrl, 150, 100).bIsScenePickable);
					xCtrl.ResumeLayout(true);
					Assert.True(Click(xCtrl, 300, 200).bIsScenePickable);

					// Disposing the tool invalidates it and removes its point, so the same click
					// no longer hits anything.
					xTool.Dispose();
					Assert.False(xTool.IsValid);
					Assert.False(Click(xCtrl, 300, 200).bIsScenePickable);
				}
			}
		}
	}
}
