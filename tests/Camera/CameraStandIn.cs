// Test helper for the camera server on the GigE camera stand-in (stubs/gigecam):
// - Run(action): runs the action in network namespace "gcamtest" holding the test card gcam0
//   (02:47:43:00:00:01, 192.168.77.1/24) the stand-in's cameras are reached through;
//   AddTestCard(namespace) puts the same card into another namespace;
// - DriverFolder: the stand-in plug-in, libgigecam.so and cameras.txt in a temporary folder;
// - LoadServer / DiscoveredServer: a Server with the stand-in driver loaded behind the signature
//   check, exactly where Server.InitializeDriverFiles puts a verified driver;
// - FindCamera(server, MAC), ResetCameras(): a camera's device; the cameras back to their list.
// Test classes using the cameras join [Collection(CameraStandIn.Collection)].
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Jalrono.Camera.Net;
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Net;

namespace Tests.Camera
{
    public static class CameraStandIn
    {
        /// <summary>File name of the stand-in plug-in (as Server._GetDLLs looks for it).</summary>
        public const string DriverFile = "Jalrono.CameraNet.TypeGigE.3.0.x64.dll";

        /// <summary>
        /// The test card the stand-in's cameras are reached through (cameras.txt names its MAC):
        /// a veth end in a network namespace of its own, so no card of this machine is touched.
        /// </summary>
        public const string TestCard = "gcam0";
        public const string TestCardMac = "02:47:43:00:00:01";
        public const string TestCardIp = "192.168.77.1";
        public const string TestCardMask = "255.255.255.0";

        /// <summary>
        /// The stand-in's cameras (stubs/gigecam/cameras.txt): InSubnetCamera starts inside the test
        /// card's subnet (192.168.77.20/24), OutOfSubnetCamera outside it (169.254.10.7/16); a third
        /// sits behind a card this machine lacks and is not discovered.
        /// </summary>
        public const string InSubnetCamera = "00:30:53:1A:00:01";
        public const string OutOfSubnetCamera = "00:30:53:1A:00:02";

        /// <summary>xunit collection for every test class using the stand-in's cameras (run one at a time).</summary>
        public const string Collection = "Camera stand-in";

        [DllImport("libc", SetLastError = true)] static extern int setns(int fd, int nstype);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        const int CLONE_NEWNET = 0x40000000;

        private static string s_sNamespace;

        private static string _BinDir()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Adds the test card to network namespace sNamespace: veth gcam0 (MAC 02:47:43:00:00:01,
        /// 192.168.77.1/24, up) with its peer gcam0p. Needs root.
        /// </summary>
        public static void AddTestCard(string sNamespace)
        {
            _Ip("-n " + sNamespace + " link add " + TestCard + " address " + TestCardMac + " type veth peer name " + TestCard + "p");
            _Ip("-n " + sNamespace + " addr add " + TestCardIp + "/24 dev " + TestCard);
            _Ip("-n " + sNamespace + " link set " + TestCard + "p up");
            _Ip("-n " + sNamespace + " link set " + TestCard + " up");
        }

        private static void _Ip(string sArguments)
        {
            ProcessStartInfo xStart = new ProcessStartInfo("ip", sArguments);
            xStart.UseShellExecute = false;
            xStart.RedirectStandardError = true;
            using (Process xProcess = Process.Start(xStart))
            {
                string sError = xProcess.StandardError.ReadToEnd();
                xProcess.WaitForExit();
                if (xProcess.ExitCode != 0)
                    throw new InvalidOperationException("ip " + sArguments + ": " + sError);
            }
        }

        /// <summary>
        /// Runs xAction on a thread inside the test namespace "gcamtest" (made afresh with the
        /// test card on first use in a process, removed at its exit), where the stand-in sees the
        /// test card as this machine's card.
        /// </summary>
        public static void Run(Action xAction)
        {
            lock (typeof(CameraStandIn))
            {
                if (s_sNamespace == null)
                {
                    string sName = "gcamtest";
                    if (File.Exists("/var/run/netns/" + sName))
                        _Ip("netns delete " + sName);               // left by an earlier run
                    _Ip("netns add " + sName);
                    AppDomain.CurrentDomain.ProcessExit += (o, e) => { try { _Ip("netns delete " + sName); } catch (Exception) { } };
                    AddTestCard(sName);
                    s_sNamespace = sName;
                }
            }
            Exception xError = null;
            Thread xThread = new Thread(() =>
            {
                try
                {
                    int fd = open("/var/run/netns/" + s_sNamespace, 0);
                    if (fd < 0 || setns(fd, CLONE_NEWNET) != 0)
                        throw new InvalidOperationException("setns failed: " + Marshal.GetLastWin32Error());
                    close(fd);
                    xAction();
                }
                catch (Exception ex)
                {
                    xError = ex;
                }
            });
            xThread.Start();
            xThread.Join();
            if (xError != null)
                ExceptionDispatchInfo.Capture(xError).Throw();
        }

        private static string s_sDriverFolder;

        /// <summary>
        /// The driver folder of this test run: the stand-in plug-in, libgigecam.so and a copy of
        /// the stand-in's cameras.txt in a temporary folder. One per process: a plug-in assembly
        /// loads once, and the cameras keep the state tests give them (as real cameras do until
        /// switched off), so a test sets the camera state it relies on. Named after the process, so
        /// that tests in other application domains of the process share it.
        /// </summary>
        public static string DriverFolder
        {
            get
            {
                lock (typeof(CameraStandIn))
                {
                    // Where the program's start (the camera installation path) has loaded the
                    // plug-in already, its folder is the one every server of this domain uses.
                    foreach (Assembly xLoaded in AppDomain.CurrentDomain.GetAssemblies())
                        if (s_sDriverFolder == null && !xLoaded.IsDynamic && System.IO.Path.GetFileName(xLoaded.Location) == DriverFile)
                            s_sDriverFolder = System.IO.Path.GetDirectoryName(xLoaded.Location);
                    if (s_sDriverFolder == null)
                    {
                        string sFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gigecam-" + Process.GetCurrentProcess().Id);
                        Directory.CreateDirectory(sFolder);
                        foreach (string sFile in new string[] { DriverFile, "libgigecam.so", "cameras.txt" })
                            if (!File.Exists(System.IO.Path.Combine(sFolder, sFile)))
                                File.Copy(System.IO.Path.Combine(_BinDir(), sFile), System.IO.Path.Combine(sFolder, sFile));
                        s_sDriverFolder = sFolder;
                    }
                    return s_sDriverFolder;
                }
            }
        }

        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string sFile, int iMode);
        [DllImport("libdl.so.2")] static extern IntPtr dlsym(IntPtr pxHandle, string sSymbol);
        delegate void PowerCycle(string sDataFile);

        /// <summary>
        /// Brings the stand-in's cameras back to their start (cameras.txt as shipped, every camera
        /// switched off and on: its listed configuration, held by no device), for a test that
        /// relies on the listed state. Runs the native layer the plug-in of DriverFolder uses.
        /// </summary>
        public static void ResetCameras()
        {
            string sDataFile = System.IO.Path.Combine(DriverFolder, "cameras.txt");
            File.Copy(System.IO.Path.Combine(_BinDir(), "cameras.txt"), sDataFile, true);
            IntPtr pxLibrary = dlopen(System.IO.Path.Combine(DriverFolder, "libgigecam.so"), 2);
            ((PowerCycle)Marshal.GetDelegateForFunctionPointer(dlsym(pxLibrary, "gc_PowerCycle"), typeof(PowerCycle)))(sDataFile);
        }

        /// <summary>
        /// A Server whose status messages go to lMessages (when given), with the stand-in driver
        /// of sFolder loaded behind the signature check: the driver files are listed by the
        /// server's own _GetDLLs, and each DeviceDriver is put into the camera driver list as
        /// InitializeDriverFiles does after a successful VerifyAssembly. DiscoverDevices follows.
        /// </summary>
        public static Server LoadServer(string sFolder, List<string> lMessages = null)
        {
            Server xServer = new Server();
            if (lMessages != null)
                xServer.StatusMessage += (eSource, eMsg, sSourceName, sMessage, iValue) => { lock (lMessages) lMessages.Add(sMessage); };

            BindingFlags eFlags = BindingFlags.Instance | BindingFlags.NonPublic;
            List<DeviceDLL> lDlls = (List<DeviceDLL>)typeof(Server).GetMethod("_GetDLLs", eFlags).Invoke(xServer, new object[] { sFolder });
            List<DeviceDLL> lCams = (List<DeviceDLL>)typeof(Server).GetField("m_lDeviceDriverCams", eFlags).GetValue(xServer);
            foreach (DeviceDLL dcs in lDlls)
            {
                if (dcs.DontUse)
                    continue;
                Assembly ydll = Assembly.LoadFrom(dcs.Filename);
                foreach (Type c in ydll.GetExportedTypes())
                {
                    if (c.Name.Equals("DeviceDriver"))
                    {
                        dcs.DeviceDriver = Activator.CreateInstance(c) as IDeviceDriver;
                        lCams.Add(dcs);
                        break;
                    }
                }
            }
            return xServer;
        }

        /// <summary>
        /// LoadServer(DriverFolder) and DiscoverDevices in one (call it inside Run, or inside a
        /// namespace holding the test card).
        /// </summary>
        public static Server DiscoveredServer(List<string> lMessages = null)
        {
            Server xServer = LoadServer(DriverFolder, lMessages);
            xServer.DiscoverDevices();
            return xServer;
        }

        /// <summary>The discovered device of the camera with the given MAC ("00:30:53:1A:00:01"), or null.</summary>
        public static Device FindCamera(Server xServer, string sMac)
        {
            foreach (Device xDevice in xServer.Devices)
            {
                System.Net.IPAddress xIp = null, xSubnet = null, xGateway = null;
                Jalrono.InteropNet.Runtime30.EThreeState eDhcp = 0, ePersistent = 0;
                System.Net.NetworkInformation.PhysicalAddress xMac = null;
                xDevice.GetNetworkSettings(ref xIp, ref xSubnet, ref xGateway, ref eDhcp, ref ePersistent, ref xMac);
                if (xMac.ToString() == sMac.Replace(":", ""))
                    return xDevice;
            }
            return null;
        }
    }

    [Xunit.CollectionDefinition(CameraStandIn.Collection)]
    public class CameraStandInCollection
    {
    }
}
