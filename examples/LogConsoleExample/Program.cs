/*
 * Drives the managed half of the light field API from the engine's side. It starts the log window
 * and writes one calibration database into a temp folder. It then builds a zeroed engine instance
 * pointing at that folder, initialises it and logs each calibration system found. It routes camera
 * server status into the log and asks for the exposure parameter. Each log line goes through Send,
 * which hands native copies of its strings to Module1.OnStatusMessage. Progress opens with
 * PROGRESS_INIT and a value of 4, followed by four PROGRESS_STEP messages with value 1. After
 * Enter, the log window is ended before the instance is released and freed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Jalrono.ApiLF;
using Jalrono.ApiLF.Net;
using Jalrono.Camera.Net;
using Jalrono.Spec.V2.Net;
using NSource = Jalrono.ApiLF.EStatusSource;
using NMsg = Jalrono.ApiLF.EStatusMessage;

namespace LogConsoleExample
{
    // Plays the native light field engine: it opens the log window and calls the engine callbacks
    // of Jalrono.ApiLF.Net the way the engine does. Press Enter to end.
    static unsafe class Program
    {
        static void Send(Jalrono.Net.EStatusSource eSource, Jalrono.Net.EStatusMessage eMsg, string sSource, string sMessage, int iValue = 0)
        {
            // The ANSI copies live in unmanaged memory and are freed once OnStatusMessage returns,
            // so the pointers are valid only during the call.
            IntPtr pSource = Marshal.StringToHGlobalAnsi(sSource), pMessage = Marshal.StringToHGlobalAnsi(sMessage);
            // The managed enum values are passed to the native enums by number, through casts.
            Module1.OnStatusMessage((NSource.ID)eSource, (NMsg.ID)eMsg, (sbyte*)pSource, (sbyte*)pMessage, iValue, null);
            Marshal.FreeHGlobal(pSource);
            Marshal.FreeHGlobal(pMessage);
        }

        static void Main()
        {
            // The application's base directory is later given to the camera server as the folder
            // to search for driver files.
            string sBin = AppDomain.CurrentDomain.BaseDirectory;
            StaticData.xLogWndMgr = new LogConsoleManager();
            StaticData.xLogWndMgr.Start();
            Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.Info, "Engine", "Light field engine started");
            StaticData.xLogWndMgr.SetCudaDeviceInfo("Device 0: (none, engine stand-in)");

            // A calibration database for camera GigE/SN0001 under a calibration root folder.
            string sRoot = Path.Combine(Path.GetTempPath(), "LogConsoleExample-calib");
            // The database goes into Camera_<driver>_<serial>\V2 as CalibDB_<driver>_<serial>.dat,
            // written below as UTF-16.
            string sFolder = Path.Combine(sRoot, "Camera_GigE_SN0001", "V2");
            Directory.CreateDirectory(sFolder);
            CalibDatabase xDB = new CalibDatabase();
            xDB.CameraDorbemexName = "Example camera";
            xDB.MasterCalibration.WidthInPixels = 4000;
            xDB.MasterCalibration.HeightInPixels = 3000;
            xDB.MasterCalibration.MLAPitchInPixels = 23.5;
            CalibCamera xCalib = new CalibCamera();
            xCalib.Name = "f/8, 50 mm";
            xCalib.MLAPitchInPixels = 23.61;
            xDB.Calibrations.Add(xCalib);
            // Making this calibration the default lets GetLFCameraFormat below find it through
            // DefaultCalibrationUID.
            xDB.DefaultCalibrationUID = xCalib.UniqueID.ToString();
            File.WriteAllText(Path.Combine(sFolder, "CalibDB_GigE_SN0001.dat"), xDB.ToXmlString(), System.Text.Encoding.Unicode);

            // The engine instance: camera 0, the calibration root; Initialize starts the camera
            // server and discovers the calibrations.
            CRxLibLF* pxLib = (CRxLibLF*)Marshal.AllocHGlobal(sizeof(CRxLibLF));
            // AllocHGlobal returns uninitialised memory, so the whole instance is zeroed before
            // any field is written.
            new Span<byte>(pxLib, sizeof(CRxLibLF)).Clear();
            std.cb xRoot;
            xRoot._pData = (sbyte*)Marshal.StringToHGlobalAnsi(sRoot);
            // The byte count includes the terminating zero that StringToHGlobalAnsi appends.
            // CopyBuffer then targets byte offset 58084 of the instance, and the ANSI memory is
            // freed right after that call.
            xRoot._uBytes = (ulong)sRoot.Length + 1;
            Module1.CopyBuffer((std.cb*)((byte*)pxLib + 58084), &xRoot);
            Marshal.FreeHGlobal((IntPtr)xRoot._pData);
            int* aiKeys = stackalloc int[] { 1, 2, 3, 4 };
            Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.PROGRESS_INIT, "Engine", "", 4);
            Module1.Initialize(pxLib, aiKeys);
            Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.PROGRESS_STEP, "Engine", "", 1);

            // The loop reads m_lAllCalibSystems after Initialize has run and the first progress
            // step has been sent.
            foreach (CalibSystem xSys in Static.m_lAllCalibSystems)
            {
                Jalrono.CRxLFCameraFormat xLF;
                xSys.GetLFCameraFormat(&xLF, xSys.DB.DefaultCalibrationUID);
                Send(Jalrono.Net.EStatusSource.App, Jalrono.Net.EStatusMessage.Info, "Calibration",
                    string.Format("{0} {1}: {2} calibration(s), default {3}x{4}, MLA pitch {5} px", xSys.CameraName, xSys.CameraSerial,
                        xSys.DB.Calibrations.Count, xLF.iWidth, xLF.iHeight, xLF.dMlaPitch));
            }
            Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.PROGRESS_STEP, "Engine", "", 1);

            // The camera server with the GigE stand-in's driver folder: its status goes to the log.
            Static.m_CamServ.StatusMessage += (eSource, eMsg, sSource, sMessage, iValue) => StaticData.xLogWndMgr.AddMessage(eSource, eMsg, sSource, sMessage, iValue);
            // The StatusMessage handler is attached just before this, so the status raised while
            // loading driver files and discovering devices reaches the log.
            Static.m_CamServ.InitializeDriverFiles(sBin);
            Static.m_CamServ.DiscoverDevices();
            Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.PROGRESS_STEP, "Engine", "", 1);

            // The engine asks for the camera's exposure (parameter 0x20005).
            bool bSupported = false;
            // bSupported starts false, so the warning branch runs if the call leaves it unset.
            Module1.IsParameterSupported(pxLib, (EPar.ID)0x20005, &bSupported);
            if (bSupported)
            {
                uint uExposure = 0;
                Module1.GetParameter(pxLib, (EPar.ID)0x20005, &uExposure);
                Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.Info, "Engine", "Camera 0 exposure: " + uExposure);
            }
            else
                Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.Warning, "Engine", "Camera 0 has no exposure parameter (" + Static.m_CamServ.DeviceCount + " camera(s))");
            Send(Jalrono.Net.EStatusSource.API, Jalrono.Net.EStatusMessage.PROGRESS_STEP, "Engine", "", 1);

            Console.WriteLine("Press Enter to end.");
            Console.ReadLine();
            StaticData.xLogWndMgr.End();
            Module1.ReleaseLib(pxLib);
            Marshal.FreeHGlobal((IntPtr)pxLib);
        }
    }
}
