/*
 * Exercises three XML-backed stores by round trips through temporary files. A LogFile is built in
 * memory, saved, loaded and read back by event index. CameraLF and MainLensDB are serialized and
 * parsed again. A DongleDB is loaded from a fixed string, queried by dongle and licence selection,
 * rewritten by UpgradeOldDatabase and reloaded. Each file comes from Path.GetTempFileName and is
 * deleted in a finally block, so a failing assertion still removes it.
 */
using System;
using System.IO;
using System.Xml;
using Jalrono.Net;
using Jalrono.Spec.V2.Net;
using Xunit;
using Path = System.IO.Path;

namespace Tests.Net
{
	public class XmlLogTests
	{
		[Fact]
		public void LogIsCreatedSavedLoadedAndReadBack()
		{
			string sFile = Path.GetTempFileName();
			try
			{
				LogFile xFile = new LogFile();
				// New starts the log with one event named "Log Created" whose Success is true.
				xFile.New();
				xFile.Log.Description = "camera setup";
				Assert.Equal("Log Created", xFile.Log.Event.Name);
				Assert.True(xFile.Log.Event.Success);

				XmlLogEvent xEvent = xFile.Log.Event;
				// CreateInParent adds a second event element, and the setters that follow fill
				// that new event while the first one keeps its values.
				xEvent.CreateInParent(xFile.Log.Root);
				xEvent.SetDateTime(new DateTime(2024, 2, 29, 13, 5, 7));
				xEvent.Name = "Set IP";
				xEvent.Command = "SetIpAddress 10.0.0.2";
				xEvent.Success = false;
				xFile.Save(sFile);

				LogFile xLoaded = new LogFile();
				xLoaded.Load(sFile);
				Assert.Equal("camera setup", xLoaded.Log.Description);
				// After Load the accessor sits on the first event, so Name reads the creation
				// entry while Count covers both events.
				Assert.Equal(2, xLoaded.Log.Event.Count);
				Assert.Equal("Log Created", xLoaded.Log.Event.Name);
				// Moving to index 1 makes SelectedName and the other getters read the second
				// event, including the leap-day date written before saving.
				xLoaded.Log.Event.SelectedIndex = 1;
				Assert.Equal("Set IP", xLoaded.Log.Event.SelectedName);
				Assert.Equal("SetIpAddress 10.0.0.2", xLoaded.Log.Event.Command);
				Assert.False(xLoaded.Log.Event.Success);
				Assert.Equal(29, xLoaded.Log.Event.Day);
				Assert.Equal(2024, xLoaded.Log.Event.Year);
				Assert.Equal(7, xLoaded.Log.Event.Second);

				LogFile xTarget = new LogFile();
				xTarget.New();
				// Afterwards the target's current Name is "Set IP", the event selected in the
				// source, rather than the "Log Created" entry that New gave it.
				xLoaded.Log.CopyDataTo(xTarget.Log);
				Assert.Equal("Set IP", xTarget.Log.Event.Name);

				// An index beyond the two events is not kept: SelectedIndex falls back to -1 and
				// Name reads as empty.
				xLoaded.Log.Event.SelectedIndex = 5;
				Assert.Equal(-1, xLoaded.Log.Event.SelectedIndex);
				Assert.Equal("", xLoaded.Log.Event.Name);
			}
			finally { File.Delete(sFile); }
		}

		[Fact]
		public void LoadingAnotherDocumentThrows()
		{
			string sFile = Path.GetTempFileName();
			try
			{
				// The root is rx_log but its id is not the log's own, so Load throws
				// RxXmlInvalidDocumentException rather than returning an empty log.
				File.WriteAllText(sFile, "<rx_log id=\"Other\" version=\"1.0\"/>");
				Assert.Throws<RxXmlInvalidDocumentException>(() => new LogFile().Load(sFile));
			}
			finally { File.Delete(sFile); }
		}
	}

	public class SpecificationTests
	{
		[Fact]
		public void CameraAndLensSpecsRoundTripThroughXml()
		{
			CameraLF xCam = new CameraLF();
			xCam.ID = "R42";
			xCam.Sensor.WidthInPixels = 4096;
			xCam.MLA.FocalLengthsInMM = new[] { 0.1, 0.2 };
			xCam.MLA.LensMaterial.Name = "Glass";
			xCam.MLA.LensMaterial.RefractiveIndex = 1.5;

			// BaseMaterial is never set, yet it reads "Air" after the trip, so defaults survive
			// alongside the nested values and the focal length array.
			CameraLF xBack = CameraLF.FromXmlString(xCam.ToXmlString());
			Assert.Equal("R42", xBack.ID);
			Assert.Equal(4096, xBack.Sensor.WidthInPixels);
			Assert.Equal(new[] { 0.1, 0.2 }, xBack.MLA.FocalLengthsInMM);
			Assert.Equal("Glass", xBack.MLA.LensMaterial.Name);
			Assert.Equal(1.5, xBack.MLA.LensMaterial.RefractiveIndex);
			Assert.Equal("Air", xBack.MLA.BaseMaterial.Name);

			MainLensDB xDB = new MainLensDB();
			xDB.MainLenses.Add(new MainLens { Vendor = "V", Type = "50mm" });
			xDB.MainLenses.Add(new MainLens());
			XmlDocument xDoc = xDB.ToXmlDocument();
			Assert.Equal("dorbemex", xDoc.DocumentElement.Name);
			Assert.Equal("MainLensDatabase", xDoc.DocumentElement.GetAttribute("type"));

			string sFile = Path.GetTempFileName();
			try
			{
				xDoc.Save(sFile);
				MainLensDB xLoaded = MainLensDB.FromXmlDocument(sFile);
				Assert.Equal(2, xLoaded.MainLenses.Count);
				Assert.Equal(xDB.MainLenses[0], xLoaded.MainLenses[0]);
				// The all-default lens must read back equal to a copy made by the MainLens copy
				// constructor.
				Assert.Equal(new MainLens(xDB.MainLenses[1]), xLoaded.MainLenses[1]);
			}
			finally { File.Delete(sFile); }
		}
	}

	public class DongleDBTests
	{
		/// <summary>
		/// Dongle 7 has three licences: one with an expiry date, one with a feature and one empty.
		/// Dongle 9 has one licence whose expiry is February 31.
		/// </summary>
		const string sDB =
			"<dongles>" +
			"<dongle id=\"7\"><licence id=\"3\"><expire><day>31</day><month>12</month><year>2030</year></expire></licence>" +
			"<licence id=\"12\"><feature>RxLive</feature></licence><licence id=\"5\"/></dongle>" +
			"<dongle id=\"9\"><licence id=\"1\"><expire><day>31</day><month>2</month><year>2030</year></expire></licence></dongle>" +
			"</dongles>";

		[Fact]
		public void DatabaseIsLoadedQueriedUpgradedAndSaved()
		{
			string sFile = Path.GetTempFileName();
			try
			{
				File.WriteAllText(sFile, sDB);
				DongleDB xDB = new DongleDB();
				Assert.True(xDB.Load(sFile));
				Assert.Equal(2, xDB.Count);
				Assert.True(xDB.Exists(9));
				Assert.False(xDB.Exists(8));

				Assert.True(xDB.Select(7));
				Assert.Equal(3, xDB.LicenceCount);
				// SelectLicLast lands on licence id 12, the largest id, and not on id 5, which
				// comes last in the document.
				xDB.SelectLicLast();
				Assert.Equal("12", xDB.GetLicAttribute("id"));
				Assert.Equal("RxLive", xDB.GetLicData("feature"));
				// Licence 12 has no expire element, so GetLicExpire throws instead of returning a
				// default date.
				Assert.Throws<ElementNotAvailable>(() => xDB.GetLicExpire());
				xDB.SelectLic(0);
				Assert.Equal(new DateTime(2030, 12, 31), xDB.GetLicExpire());

				// After the upgrade the file is written back: a reloaded licence without an expiry
				// reads 2000-01-01, and licence 0 keeps its own date.
				xDB.UpgradeOldDatabase();
				DongleDB xLoaded = new DongleDB();
				Assert.True(xLoaded.Load(sFile));
				xLoaded.Select(7);
				xLoaded.SelectLic(1);
				Assert.Equal(new DateTime(2000, 1, 1), xLoaded.GetLicExpire());
				xLoaded.SelectLic(0);
				Assert.Equal(new DateTime(2030, 12, 31), xLoaded.GetLicExpire());
			}
			finally { File.Delete(sFile); }
		}

		[Fact]
		public void MissingSelectionsAndBadDataThrow()
		{
			string sFile = Path.GetTempFileName();
			try
			{
				File.WriteAllText(sFile, sDB);
				DongleDB xDB = new DongleDB();
				Assert.False(xDB.Load(sFile + ".missing"));
				Assert.False(xDB.IsOK);
				Assert.NotEqual("", xDB.ErrorDetail);

				Assert.True(xDB.Load(sFile));
				// A successful Load selects no dongle, and a failed Select(8) leaves none
				// selected, so SelectLic still throws.
				Assert.Throws<NoDongleSelected>(() => xDB.SelectLic(0));
				Assert.False(xDB.Select(8));
				Assert.Throws<NoDongleSelected>(() => xDB.SelectLic(0));
				xDB.Select(9);
				Assert.Throws<NoLicenceSelected>(() => xDB.GetLicData("expire"));
				Assert.Throws<ElementNotAvailable>(() => xDB.SelectLic(1));
				xDB.SelectLic(0);
				Assert.Throws<AttributeNotAvailable>(() => xDB.GetLicAttribute("owner"));
				// February 31 is present as elements but is no valid date, so the getter throws
				// InvalidElementData rather than ElementNotAvailable.
				InvalidElementData xEx = Assert.Throws<InvalidElementData>(() => xDB.GetLicExpire());
				Assert.Contains("Invalid element data", xEx.Message);
			}
			finally { File.Delete(sFile); }
		}
	}
}
