/*
 * Keeps an engine running for as long as a window shows a view with 400 points on a spiral. The
 * points are built once the form is shown and written into the view through a view tool. Every
 * mouse event on the view except moves is printed to the console. The tool is disposed after the
 * window closes, and the engine is disposed after that at the end of the using block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CLUViz.Net;
using Jalrono;
using Jalrono.Net;

namespace CLUVizExample
{
	// A view tool writing coloured points (in mm) into its view.
	class PointTool : View3dTool
	{
		public PointTool(ViewCtrl xViewCtrl) : base(xViewCtrl)
		{
		}

		public unsafe void SetPoints(ColorPoint3D[] aPoints)
		{
			SStdVertex* pxVertex = _NewObject(aPoints.Length, EGlDrawMode.ID.POINTS);
			// If no vertex storage comes back, no point is written and the view is not redrawn.
			if (pxVertex == null)
			{
				return;
			}
			for (int i = 0; i < aPoints.Length; ++i)
			{
				_SetVertex(pxVertex + i, aPoints[i]);
			}
			ViewControl.Invalidate();
		}
	}

	// Starts the engine, shows a ViewCtrl with a spiral of points and prints its mouse events.
	static class Program
	{
		[STAThread]
		static void Main()
		{
			using (EngineCtrl xEngine = new EngineCtrl())
			{
				xEngine.Start();
				Form xForm = new Form { Text = "CLUViz.Net example", ClientSize = new Size(480, 480) };
				ViewCtrl xView = new ViewCtrl { Dock = DockStyle.Fill, FocusOnMouseOver = true };
				xForm.Controls.Add(xView);
				xView.ViewMouseEvent += xData =>
				{
					if (xData.eMouseEventType != EMouseEventType.Move)
					{
						Console.WriteLine(xData + "\n");
					}
				};
				PointTool xTool = new PointTool(xView);
				xForm.Shown += (s, e) =>
				{
					ColorPoint3D[] aPoints = new ColorPoint3D[400];
					for (int i = 0; i < aPoints.Length; ++i)
					{
						// t runs from 0 to 399/400, so the radius grows from 0 towards 40 mm over
						// three full turns. For example, i = 200 gives t = 0.5, a radius of 20 mm
						// and an angle of 3π, which puts the point at (-20, 0, 0). The first
						// colour component rises with t while the third falls.
						double t = i / (double)aPoints.Length;
						aPoints[i].Pnt = new Vector3D(40 * t * System.Math.Cos(t * 6 * System.Math.PI), 40 * t * System.Math.Sin(t * 6 * System.Math.PI), 0);
						aPoints[i].Col = new Vector4D(t, 0.5, 1 - t, 1);
					}
					xTool.SetPoints(aPoints);
					Console.WriteLine("Engine running: " + new Engine().IsRunning + ", points written: " + aPoints.Length);
				};
				Application.Run(xForm);
				xTool.Dispose();
			}
		}
	}
}
