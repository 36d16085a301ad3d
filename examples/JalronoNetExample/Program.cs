// Calls the jobs of the Jalrono.Net library on data made here and prints what they give.
using System;
using System.IO;
using System.Xml;
using System.Text;
using Jalrono.InteropNet.Runtime28;
using Jalrono.Net;
using Jalrono.Spec.V2.Net;
using Image = Jalrono.Net.Image;

namespace JalronoNetExample
{
	static class Program
	{
		/// <summary>
		/// Main is unsafe because the image pixels are written through a raw pointer below.
		/// </summary>
		static unsafe void Main()
		{
			// All output files go into one folder under the temp path; CreateDirectory does
			// nothing if the folder already exists.
			string sDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "JalronoNetExample");
			Directory.CreateDirectory(sDir);

			// Index lists
			IndexList xList = new IndexList();
			// Arguments are evaluated left to right, so Parse has run before string.Join reads
			// Indices.
			Console.WriteLine("IndexList \"1-5,7\": {0} -> {1}", xList.Parse("1-5,7", 10), string.Join(",", xList.Indices));
			Console.WriteLine("IndexList \"9-5\": {0}", IndexList.ToString(xList.Parse("9-5", 10)));

			// Units
			Console.WriteLine("Unit: {0} = {1} = {2}", EUnit.Micrometer, Unit.ToID(EUnit.Micrometer), Unit.FromName("micrometer"));

			// Value constraints and definitions
			DecimalDefinition xExposure = new DecimalDefinition(10m, "0.0", 0m, 100m, 0.5m);
			Console.Write("Constraint report for 100.3: " + xExposure.Constraints.GetReport(100.3m));
			// The setter reports a rejected value with ArgumentException. Line breaks in its
			// message become spaces, so the report stays on one console line.
			try { xExposure.Value = 3.2m; } catch (ArgumentException xEx) { Console.WriteLine("Rejected 3.2: " + xEx.Message.Replace("\n", " ")); }

			// Specification files
			CameraLF xCam = new CameraLF { ID = "CAM-1", Name = "Example camera" };
			xCam.Sensor.WidthInPixels = 2048;
			string sCamFile = System.IO.Path.Combine(sDir, "camera.xml");
			xCam.ToXmlDocument().Save(sCamFile);
			// The saved file is parsed twice, once for each value printed.
			Console.WriteLine("CameraLF read back: {0}, sensor width {1}", CameraLF.FromXmlDocument(sCamFile).Name, CameraLF.FromXmlDocument(sCamFile).Sensor.WidthInPixels);

			// XML log
			string sLogFile = System.IO.Path.Combine(sDir, "log.xml");
			LogFile xLog = new LogFile();
			xLog.New();
			xLog.Log.Description = "example session";
			xLog.Log.Event.CreateInParent(xLog.Log.Root);
			xLog.Log.Event.SetDateTime(DateTime.Now);
			xLog.Log.Event.Name = "Images made";
			xLog.Save(sLogFile);
			LogFile xLoaded = new LogFile();
			xLoaded.Load(sLogFile);
			xLoaded.Log.Event.SelectedIndex = 1;
			Console.WriteLine("Log read back: '{0}', {1} events, last '{2}'", xLoaded.Log.Description, xLoaded.Log.Event.Count, xLoaded.Log.Event.Name);

			// Dongle database
			string sDBFile = System.IO.Path.Combine(sDir, "dongles.xml");
			// The database is written by hand: one dongle with id 1 holding two licence elements,
			// with ids 4 and 8.
			File.WriteAllText(sDBFile, "<dongles><dongle id=\"1\"><licence id=\"4\"/><licence id=\"8\"/></dongle></dongles>");
			DongleDB xDB = new DongleDB();
			xDB.Load(sDBFile);
			// UpgradeOldDatabase runs after Load and before any selection, so Select and the
			// licence calls work on the upgraded data.
			xDB.UpgradeOldDatabase();
			xDB.Select(1);
			xDB.SelectLicLast();
			Console.WriteLine("Dongle 1: {0} licences, last id {1}, expires {2:d}", xDB.LicenceCount, xDB.GetLicAttribute("id"), xDB.GetLicExpire());

			// Images and compression
			using (Image xImage = new Image(64, 64, EPixelType.T_GRAY, EDataType.T_UINT8))
			{
				byte* pucData = (byte*)xImage.GetDataPtr();
				// The loop assumes 64 rows of exactly 64 bytes with no padding: 4096 bytes in all,
				// with each row holding 0 to 63.
				for (int i = 0; i < 64 * 64; i++) pucData[i] = (byte)(i % 64);
				StringBuilder xXml = new StringBuilder();
				// WriteXml writes inside an Image element that the caller opens and closes.
				// Compression.LastRatio is printed right after this call.
				using (XmlWriter xW = XmlWriter.Create(xXml)) { xW.WriteStartElement("Image"); xImage.WriteXml(xW); xW.WriteEndElement(); }
				Console.WriteLine("Image {0}: {1} bytes, XML {2} chars, compression ratio {3:F1}", xImage.Format, xImage.GetByteCount(), xXml.Length, Compression.LastRatio);
			}
			using (System.Drawing.Bitmap xBmp = new System.Drawing.Bitmap(8, 4))
			{
				// The cast picks the conversion that takes System.Drawing.Image, because Image in
				// this file means Jalrono.Net.Image.
				Image xFromBitmap = Conv.ToImage((System.Drawing.Image)xBmp);
				Console.WriteLine("Bitmap converted: " + xFromBitmap.Format);
			}

			// Timer
			Jalrono.Net.Timer xTimer = new Jalrono.Net.Timer();
			xTimer.Start();
			// A 20 ms sleep lies between Start and the read, and the elapsed time is printed with
			// no decimals.
			System.Threading.Thread.Sleep(20);
			Console.WriteLine("Timer: {0:F0} ms elapsed", xTimer.ElapsedMilliseconds());
		}
	}
}
