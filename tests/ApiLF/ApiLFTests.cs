// Tests of the light field API's managed half (Jalrono.ApiLF.Net): the log window, the callbacks the
// native engine makes (on the engine stand-in stubs/LFEngine and the camera stand-in), and the
// camera calibration system of Jalrono.Camera.Net on databases the tests write.
extern alias ApiLF;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiLF::Jalrono.ApiLF;
using ApiLF::Jalrono.ApiLF.Net;
using FormLogConsole = ApiLF::Jalrono.Net.FormLogConsole;
using CtrlLogListView = ApiLF::Jalrono.Net.CtrlLogListView;
using NSource = global::Jalrono.ApiLF.EStatusSource;
using NMsg = global::Jalrono.ApiLF.EStatusMessage;
using Path = System.IO.Path;
using CRxLFCameraFormat = Jalrono.CRxLFCameraFormat;
using Jalrono.Camera.Net;
using Jalrono.Net;
using Jalrono.Spec.V2.Net;
using Xunit;
using M = ApiLF::Module1;
using NSpace = ApiLF::Jalrono.Projection.ESpace;

namespace Tests.ApiLF
{
    /// <summary>An engine instance in unmanaged memory (zeroed), with libLFEngine beside the API assembly.</summary>
    internal sealed unsafe class Engine : IDisposable
    {
        /// <summary>
        /// Points at a zeroed block the size of CRxLibLF in unmanaged memory. This object owns the
        /// block and releases and frees it in Dispose.
        /// </summary>
        public readonly CRxLibLF* Lib;

        /// <summary>
        /// Calling Load from the static constructor puts the engine library in place before any
        /// Engine is built. Tests that call Module1 without an Engine call Load themselves.
        /// </summary>
        static Engine()
        {
            Load();
        }

        /// <summary>Puts the engine stand-in beside the API assembly.</summary>
        public static void Load()
        {
            // The runner shadow-copies the assemblies: the engine stand-in goes beside the copy (and
            // the camera stand-in's beside the camera server's, for the server Initialize starts).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Camera.CameraStandIn).TypeHandle);
            string sTo = Path.Combine(Path.GetDirectoryName(typeof(StaticData).Assembly.Location), "libLFEngine.so");
            // The lock and the existence check make the copy happen once even when test classes
            // run in parallel. File.Copy without overwrite would throw on an existing file.
            lock (typeof(Engine))
                if (!File.Exists(sTo))
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libLFEngine.so"), sTo);
        }

        /// <summary>
        /// uCamera is the camera index the engine uses. With sCalibRoot null, the bytes at offset
        /// 58084 stay zero.
        /// </summary>
        public Engine(uint uCamera = 0, string sCalibRoot = null)
        {
            Lib = (CRxLibLF*)Marshal.AllocHGlobal(sizeof(CRxLibLF));
            // AllocHGlobal does not clear memory, so the instance is zeroed before the camera
            // index is set.
            new Span<byte>(Lib, sizeof(CRxLibLF)).Clear();
            Lib->m_uCameraIndex = uCamera;
            if (sCalibRoot != null)
                M.ToNativeString(sCalibRoot, (ApiLF::Jalrono.CRxString*)((byte*)Lib + 58084));
        }

        public void Dispose()
        {
            // ReleaseLib runs while the memory is still allocated, and the memory is freed only
            // afterwards.
            M.ReleaseLib(Lib);
            Marshal.FreeHGlobal((IntPtr)Lib);
        }
    }

    public class LogConsoleTests
    {
        /// <summary>
        /// Reads a private instance field by name through reflection. A wrong name makes GetField
        /// return null, and the GetValue call then throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object xObj, string sName)
        {
            return (T)xObj.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(xObj);
        }

        [Fact]
        public unsafe void LogWindow_ListsMessages_DrivesProgress_RevealsDeviceInfo_OnlyMinimisesOnClose()
        {
            // The callbacks below are sent while this manager is set in StaticData; the finally
            // block clears it so no later test sees it.
            LogConsoleManager xMgr = new LogConsoleManager();
            StaticData.xLogWndMgr = xMgr;
            try
            {
                xMgr.Start();
                // Waits up to 20 seconds for m_evInitDone, which the test treats as the window
                // having been shown.
                Assert.True(Field<System.Threading.ManualResetEvent>(xMgr, "m_evInitDone").WaitOne(20000));   // shown
                Assert.True(M.IsLogWindowAvailable());
                FormLogConsole xWnd = Field<FormLogConsole>(xMgr, "m_xWnd");
                Assert.NotNull(xWnd.Icon);

                // Both arrays end in 0, so they read as null-terminated strings: the source is
                // "Cam" and the message is "hi".
                fixed (sbyte* pcSource = new sbyte[] { (sbyte)'C', (sbyte)'a', (sbyte)'m', 0 })
                fixed (sbyte* pcMessage = new sbyte[] { (sbyte)'h', (sbyte)'i', 0 })
                {
                    // Both builds of the engine's status callback reach the window.
                    M.OnStatusMessage((NSource.ID)Jalrono.Net.EStatusSource.Compute, (NMsg.ID)Jalrono.Net.EStatusMessage.Info, pcSource, pcMessage, 0, null);
                    // The checks below expect only the first two calls to add rows: Info with
                    // message hi and source Cam, then Error with a null message. The PROGRESS_INIT
                    // value 10 is expected as the bar's maximum, and the PROGRESS_STEP value 3 as
                    // its value.
                    M.cbn((NSource.ID)Jalrono.Net.EStatusSource.API, (NMsg.ID)Jalrono.Net.EStatusMessage.Error, pcSource, null, 0, null);
                    M.cbn(0, (NMsg.ID)Jalrono.Net.EStatusMessage.PROGRESS_INIT, null, null, 10, null);
                    M.cbn(0, (NMsg.ID)Jalrono.Net.EStatusMessage.PROGRESS_STEP, null, null, 3, null);
                }
                xMgr.SetCudaDeviceInfo("GPU 0");

                CtrlLogListView xList = Field<CtrlLogListView>(xWnd, "xLogListView");
                // The controls are read through Invoke, so the checks run on the thread that owns
                // the window's handle.
                xWnd.Invoke((MethodInvoker)delegate
                {
                    ListView xView = Field<ListView>(xList, "rxListView");
                    Assert.Equal(2, xView.Items.Count);
                    // The sub-item order is type, message, source.
                    Assert.Equal(new[] { "Info", "hi", "Cam" }, new[] { xView.Items[0].SubItems[0].Text, xView.Items[0].SubItems[1].Text, xView.Items[0].SubItems[2].Text });
                    Assert.Equal("Error", xView.Items[1].Text);
                    ProgressBar xBar = Field<ProgressBar>(xList, "progBarLog");
                    Assert.Equal(10, xBar.Maximum);
                    Assert.Equal(3, xBar.Value);
                    TabControl xTabs = Field<TabControl>(xWnd, "tabCtrlLog");
                    // After SetCudaDeviceInfo, two tabs are expected, and rtboxCuda should hold
                    // exactly the text given.
                    Assert.Equal(2, xTabs.TabPages.Count);
                    Assert.Equal("GPU 0", Field<RichTextBox>(xWnd, "rtboxCuda").Text);

                    // The user's close only minimises (the state itself needs a window manager).
                    xWnd.Close();
                    Assert.True(xWnd.Visible && !xWnd.IsDisposed);
                });

                xMgr.End();
                // After End, the init event is expected to be reset, so a wait with zero timeout
                // fails.
                Assert.False(Field<System.Threading.ManualResetEvent>(xMgr, "m_evInitDone").WaitOne(0));
            }
            finally
            {
                StaticData.xLogWndMgr = null;
            }
        }
    }

    /// <summary>
    /// xUnit runs the classes of one collection one after another, so the global Static.m_CamServ
    /// is never used by two of these tests at once.
    /// </summary>
    [Collection(Tests.Camera.CameraStandIn.Collection)]
    public class EngineCallbackTests
    {
        [Fact]
        public unsafe void CameraParameters_AreReadAndWrittenByCameraIndex_ThroughTheCameraServer()
        {
            Tests.Camera.CameraStandIn.Run(() =>
            {
                using (Server xServer = Tests.Camera.CameraStandIn.DiscoveredServer())
                {
                    Device xCamera = Tests.Camera.CameraStandIn.FindCamera(xServer, Tests.Camera.CameraStandIn.InSubnetCamera);
                    // The engine addresses the camera by its position in the server's device list,
                    // so the index comes from xServer.Devices.
                    using (Engine xEngine = new Engine((uint)xServer.Devices.IndexOf(xCamera)))
                    {
                        // The engine calls reach this server through the global; it is set back to
                        // null before the server is disposed.
                        Static.m_CamServ = xServer;
                        EPar.ID eExposure = (EPar.ID)0x20005, eGain = (EPar.ID)0x20007;
                        bool bSupported = false;
                        M.IsParameterSupported(xEngine.Lib, eExposure, &bSupported);
                        Assert.True(bSupported);
                        M.cka(xEngine.Lib, (EPar.ID)0x20015, &bSupported);      // no camera parameter
                        Assert.False(bSupported);

                        // Exposure is written as a uint and gain as a double, through both entry
                        // points. Only the exposure, 1234, is checked on the device.
                        uint uValue = 1234;
                        M.SetParameter(xEngine.Lib, eExposure, &uValue);
                        double dGain = 7;
                        M.ckc(xEngine.Lib, eGain, &dGain);
                        Assert.Equal(1234, xCamera.GetProperty(Jalrono.InteropNet.Runtime30.Camera.EProperty.Exposure));

                        uint uRead = 0;
                        M.ckb(xEngine.Lib, eExposure, &uRead);
                        double dRead = 0;
                        M.GetParameter(xEngine.Lib, eGain, &dRead);
                        ApiLF::Jalrono.CRxString xText;
                        M.GetParameter(xEngine.Lib, eExposure, &xText);
                        // Exposure is read back as the uint 1234 and as the text "1234", and gain
                        // as 7.0. The text result has to be handed back with ReleaseBuffer.
                        Assert.Equal(new object[] { 1234u, 7.0, "1234" }, new object[] { uRead, dRead, new string(M.GetStringText((ApiLF::std.cb*)&xText)) });
                        M.ReleaseBuffer(&xText);
                        Static.m_CamServ = null;
                    }
                }
            });
        }

        [Fact]
        public unsafe void BothBuilds_MapTheSameCameraProperties_AndInvalidateTheSameImages()
        {
            Engine.Load();
            // Compares the 32 parameters from 0x20000 to 0x2001F, each mapped through both entry
            // points with no engine instance.
            for (int iPar = 0x20000; iPar < 0x20020; iPar++)
                Assert.Equal(M.GetCameraProperty(null, (EPar.ID)iPar), M.cjn(null, (EPar.ID)iPar));
            Assert.Equal(Jalrono.InteropNet.Runtime30.Camera.EProperty.Exposure, M.cjn(null, (EPar.ID)0x20005));

            CImageManager xNamed, xTwin;
            // Covers 563 parameters: 0x200001, 0x220000, and all 561 values from 0x2200F0 to
            // 0x220320 inclusive.
            foreach (int iPar in new[] { 0x200001, 0x220000 }.Concat(Range(0x2200F0, 0x220320)))
            {
                // Both managers start with every bit set, so any difference in which bits a
                // parameter clears shows up in the comparison.
                xNamed._uValidImages = xTwin._uValidImages = uint.MaxValue;
                M.InvalidateImagesForParameter(&xNamed, (EPar.ID)iPar);
                M.cmn(&xTwin, (EPar.ID)iPar);
                Assert.True(xNamed._uValidImages == xTwin._uValidImages, "parameter 0x" + iPar.ToString("X"));
            }
            xNamed._uValidImages = uint.MaxValue;
            M.InvalidateImagesForParameter(&xNamed, EPar.ID.LEVEL_CAMERA);
            // The expected value is 0xFFFFFFFF with bits 8192, 16384 and 32768 cleared, which is
            // 0xFFFF1FFF.
            Assert.Equal(uint.MaxValue & ~(16384u | 32768u | 8192u), xNamed._uValidImages);
        }

        /// <summary>
        /// Unlike Enumerable.Range, which takes a count, this includes both ends: Range(1, 3) gives
        /// 1, 2, 3.
        /// </summary>
        private static IEnumerable<int> Range(int iFrom, int iTo)
        {
            for (int i = iFrom; i <= iTo; i++)
                yield return i;
        }

        [Fact]
        public unsafe void Projection_DepthConversions_AndSpaceTransforms_RoundTrip()
        {
            Engine.Load();
            // The default value is all zero, so only the fields set below carry values.
            CProjectionManager xPM = default(CProjectionManager);
            M.SetProjectionType(&xPM, ApiLF::Jalrono.ApiLF.EProjectionType.ID.ACQUISITION);
            Assert.Equal(ApiLF::Jalrono.ApiLF.EProjectionType.ID.ACQUISITION, M.cob(&xPM));
            xPM._xProjectionAcquisition._dVDMin = 2;
            xPM._xProjectionAcquisition._dVDMax = 6;
            xPM._xProjectionAcquisition._xProjectionParameter._dFDistFnc2 = 10;
            xPM._xProjectionAcquisition._xProjectionParameter._dFDistFnc7 = 25;
            // With virtual depth running from 2 to 6, the relative position 0.5 is expected to
            // give 4, the midpoint.
            Assert.Equal(4f, M.InterpolateVirtualDepth(&xPM, 0.5f));
            // The two entry points are expected to agree at a second position, 0.25.
            Assert.Equal(M.InterpolateVirtualDepth(&xPM, 0.25f), M.VirtualDepthFromRelative(&xPM, 0.25f));

            // Virtual depth 3 with lens type 1 is 50 mm, and back; a lens without distance function gives -1.
            float dVD = 3, dMM = 50;
            int iLens = 1;
            // Values go in by pointer. The expected 50 mm, for virtual depth 3 and lens type 1,
            // comes with the distance function values 10 and 25 set above.
            Assert.Equal(50f, M.VirtualDepthToMm(&xPM._xProjectionAcquisition._xProjectionParameter, &dVD, &iLens));
            Assert.Equal(3f, M.MmToVirtualDepth(&xPM._xProjectionAcquisition._xProjectionParameter, &dMM, &iLens));
            xPM._xProjectionAcquisition._xProjectionParameter._dFDistFnc2 = 0;
            Assert.Equal(-1f, M.VirtualDepthToMm(&xPM._xProjectionAcquisition._xProjectionParameter, &dVD, &iLens));

            CRxLFCameraFormat xLF = default(CRxLFCameraFormat);
            // A 400 by 200 format with pitch 10; the image format below has the same size.
            xLF.iWidth = 400; xLF.iHeight = 200; xLF.dMlaPitch = 10;
            M.SetProjectionFormat(&xPM, &xLF);
            Jalrono.CRxImageFormat xF = default(Jalrono.CRxImageFormat);
            xF.iWidth = 400; xF.iHeight = 200;
            ApiLF::Jalrono.hi vMM = default(ApiLF::Jalrono.hi), vPX, vBack;
            vMM._fX = 5; vMM._fY = -2; vMM._fZ = 3;
            foreach (NSpace.ID eSpace in new[] { NSpace.ID.CAMERA, NSpace.ID.ABSOLUTE, NSpace.ID.GRID, NSpace.ID.OPTISPHERE })
            {
                // The scale values are passed by pointer, and each space starts from 2 in both
                // directions.
                float fScale = 2, fScaleBack = 2;
                Assert.True(M.TransformToSpace(&xPM._xProjectionAcquisition, &vPX, &fScale, &vMM, eSpace, &xF));
                Assert.True(M.coz(&xPM._xProjectionAcquisition, &vBack, &fScaleBack, &vPX, eSpace, &xF));
                // Exact float equality is expected after the round trip through each of the four
                // spaces.
                Assert.Equal(new[] { 5f, -2f, 3f }, new[] { vBack._fX, vBack._fY, vBack._fZ });
            }
            float fRel = 1;
            // RELATIVE is expected to be refused, so cox returns false.
            Assert.False(M.cox(&xPM._xProjectionAcquisition, &vPX, &fRel, &vMM, NSpace.ID.RELATIVE, &xF));
            // In camera space the sensor centre is the image centre (SensorMmToPixel's rule).
            vMM._fX = vMM._fY = 0;
            M.TransformToSpace(&xPM._xProjectionAcquisition, &vPX, &fRel, &vMM, NSpace.ID.CAMERA, &xF);
            // The centre of a 400 by 200 image is (200, 100), and fRel is expected to come back as
            // 1.
            Assert.Equal(new[] { 200f, 100f, 1f }, new[] { vPX._fX, vPX._fY, fRel });
        }
    }

    [Collection(Tests.Camera.CameraStandIn.Collection)]     // the engine's camera server is shared
    public class CalibSystemTests
    {
        /// <summary>
        /// For driver GigE and serial SN_01, this writes
        /// &lt;root&gt;/Camera_GigE_SN_01/V2/CalibDB_GigE_SN_01.dat in UTF-16. It returns the V2
        /// folder, where calibration images go.
        /// </summary>
        private static string WriteDatabase(string sRoot, string sDriver, string sSerial, CalibDatabase xDB)
        {
            string sFolder = Path.Combine(sRoot, "Camera_" + sDriver + "_" + sSerial, "V2");
            Directory.CreateDirectory(sFolder);
            File.WriteAllText(Path.Combine(sFolder, "CalibDB_" + sDriver + "_" + sSerial + ".dat"), xDB.ToXmlString(), System.Text.Encoding.Unicode);
            return sFolder;
        }

        [Fact]
        public unsafe void EngineDiscovery_LoadsEachCamerasDatabase_ThenCalibrationsAreFoundListedAndDeleted()
        {
            // Format N gives the GUID as 32 hex digits without hyphens, so each run gets its own
            // root, which is removed recursively in the finally block.
            string sRoot = Path.Combine(Path.GetTempPath(), "calib-" + Guid.NewGuid().ToString("N"));
            try
            {
                CalibDatabase xDB = new CalibDatabase();
                xDB.CameraDorbemexName = "R42";
                xDB.MasterCalibration.WidthInPixels = 4000;
                xDB.MasterCalibration.HeightInPixels = 3000;
                xDB.MasterCalibration.MLAType = 3;
                xDB.MasterCalibration.MLAPitchInPixels = 23.5;
                CalibCamera xA = new CalibCamera(), xB = new CalibCamera();
                xA.MLAPitchInPixels = 24.25; xA.DistortionK1 = 0.5; xA.DistortionCenterX = 7;
                xA.CalibImages.Add(new CalibImage { Filename = "white_a.png" });
                xDB.Calibrations.Add(xA);
                xDB.Calibrations.Add(xB);
                xDB.DefaultCalibrationUID = xA.UniqueID.ToString();
                string sFolder = WriteDatabase(sRoot, "GigE", "SN_01", xDB);
                // An empty image file is placed beside the database so its deletion can be checked
                // later.
                File.WriteAllText(Path.Combine(sFolder, "white_a.png"), "");

                // Four camera folders are set up, and the test expects only Camera_GigE_SN_01 to
                // become a calibration system. The others hold a database of version 3.0, hold no
                // database, or lack the Camera_ prefix.
                CalibDatabase xNewer = new CalibDatabase();
                xNewer.DBVersion = "3.0";
                WriteDatabase(sRoot, "GigE", "SN02", xNewer);
                Directory.CreateDirectory(Path.Combine(sRoot, "Camera_NoDB_1"));
                Directory.CreateDirectory(Path.Combine(sRoot, "Other_GigE_3"));

                // LoadDB on a hand-built CalibSystem loads the written database before the engine
                // discovers it.
                new CalibSystem("GigE", "SN_01", sRoot, 1, 2, 3, 4).LoadDB();
                using (Engine xEngine = new Engine(0, sRoot))
                    {
                    int* aiKeys = stackalloc int[] { 1, 2, 3, 4 };
                    // Initialize also creates Static.m_CamServ, which the test disposes and clears
                    // at once. The engine itself is released when the using block ends.
                    M.Initialize(xEngine.Lib, aiKeys);
                    Static.m_CamServ.Dispose();
                    Static.m_CamServ = null;
                }
                Assert.Single(Static.m_lAllCalibSystems);
                CalibSystem xSys = Static.m_lAllCalibSystems[0];
                // Driver and serial come from the folder name, and the underscore in SN_01 is
                // kept. The camera name is the database's CameraDorbemexName.
                Assert.Equal(new[] { "GigE", "SN_01", "R42", "SN_01" }, new[] { xSys.DriverName, xSys.InternalSerial, xSys.CameraName, xSys.CameraSerial });
                Assert.Equal(2, xSys.DB.Calibrations.Count);

                // A calibration's format: the master's sensor, the calibration's micro lens array.
                CRxLFCameraFormat* pLF = (CRxLFCameraFormat*)Marshal.AllocHGlobal(sizeof(CRxLFCameraFormat));
                // The UID is passed in upper case while Guid.ToString gives lower case, so the
                // lookup is expected to ignore case.
                xSys.GetLFCameraFormat(pLF, xA.UniqueID.ToString().ToUpperInvariant());
                // Sensor size and MLA type come from the master (4000, 3000 and 3); pitch 24.25
                // and the distortion values come from calibration A.
                Assert.Equal(new object[] { 4000, 3000, 3, 24.25, 0.5, 7 }, new object[] { pLF->iWidth, pLF->iHeight, pLF->iMlaType, pLF->dMlaPitch, pLF->xDistortion.dK1, pLF->xDistortion.iCenterX });
                xSys.GetLFCameraFormat(pLF, xDB.MasterCalibration.UniqueID.ToString());
                Assert.Equal(23.5, pLF->dMlaPitch);
                pLF->iWidth = 2000; pLF->dMlaPitch = 11;
                xSys.UpdateFromLFCameraFormat(pLF, xB.UniqueID.ToString());
                xSys.GetLFCameraFormat(pLF, xB.UniqueID.ToString());
                // After calibration B is updated with width 2000 and pitch 11, the pitch is kept,
                // but reading back gives the master's width of 4000.
                Assert.Equal(new object[] { 4000, 11.0 }, new object[] { pLF->iWidth, pLF->dMlaPitch });
                pLF->iWidth = 2000;
                xSys.UpdateFromLFCameraFormat(pLF, xSys.DB.MasterCalibration.UniqueID.ToString());
                // Updating the master calibration, by contrast, does change the stored width.
                Assert.Equal(2000, xSys.DB.MasterCalibration.WidthInPixels);
                // A UID that belongs to no calibration is expected to throw ArgumentException.
                Assert.Throws<ArgumentException>(() => xSys.GetLFCameraFormat(pLF, Guid.NewGuid().ToString()));
                Marshal.FreeHGlobal((IntPtr)pLF);

                // Deleting the default calibration deletes its images and makes another the default.
                xSys.DeleteCalibration(xA.UniqueID.ToString());
                // white_a.png was listed among A's calibration images, and the last check expects
                // only B's UID to remain.
                Assert.False(File.Exists(Path.Combine(sFolder, "white_a.png")));
                Assert.Equal(xB.UniqueID.ToString(), xSys.DB.DefaultCalibrationUID);
                Assert.Equal(new[] { xB.UniqueID }, xSys.DB.Calibrations.ConvertAll(c => c.UniqueID).ToArray());

                CalibSystem xNewerSys = new CalibSystem("GigE", "SN02", sRoot, 1, 2, 3, 4);
                // The database written with version 3.0 is expected to make LoadDB throw
                // CalibSystemVersionTooHigh.
                Assert.Throws<CalibSystemVersionTooHigh>(() => xNewerSys.LoadDB());
            }
            finally
            {
                Directory.Delete(sRoot, true);
            }
        }
    }
}
