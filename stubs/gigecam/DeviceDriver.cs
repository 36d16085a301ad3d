/*
 * STAND-IN for the vendor's GigE camera driver plug-in of the camera server: an assembly named
 * as Server._GetDLLs looks for (Jalrono.CameraNet.Type*.x64.dll) exporting DeviceDriver with one
 * GigE connector, written from IDeviceDriver / IDeviceConnector. The cameras themselves are played
 * by the native stand-in libgigecam (native/gigecam.c) from cameras.txt beside this assembly.
 * It is not signed with the maker's key, so Server.InitializeDriverFiles refuses it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Jalrono.Interop.Runtime30;
using Jalrono.Interop.Runtime30.Camera;
using Jalrono.InteropNet.Runtime30.Camera;

namespace Jalrono.CameraNet.TypeGigE
{
    /// <summary>
    /// The GigE camera driver: one connector reaching the cameras through the network cards.
    /// </summary>
    public class DeviceDriver : IDeviceDriver
    {
        private List<IDeviceConnector> m_lConnectors = new List<IDeviceConnector>();

        public void Initialize()
        {
            ReleaseDriver();
            string sDirectory = System.IO.Path.GetDirectoryName(typeof(DeviceDriver).Assembly.Location);
            m_lConnectors.Add(new GigEConnector(System.IO.Path.Combine(sDirectory, "cameras.txt")));
        }

        public void ReleaseDriver()
        {
            foreach (IDeviceConnector xConnector in m_lConnectors)
            {
                unsafe { xConnector.Release(null); }
            }
            m_lConnectors.Clear();
        }

        public List<IDeviceConnector> GetDeviceConnectors()
        {
            return new List<IDeviceConnector>(m_lConnectors);
        }

        public string DriverName
        {
            get { return "GigE"; }
        }

        public EDriverType DriverType
        {
            get { return EDriverType.Camera; }
        }
    }

    /// <summary>
    /// GigE connector: discovers the cameras answering through this machine's cards.
    /// </summary>
    public unsafe class GigEConnector : IDeviceConnector
    {
        private const string Lib = "gigecam";

        [DllImport(Lib)] private static extern IntPtr gc_CreateConnector(string sDataFile);
        [DllImport(Lib)] private static extern int gc_DiscoverDevices(IntPtr pxConnector, IStatusCameraCallback* pxCallback);
        [DllImport(Lib)] private static extern int gc_DeviceCount(IntPtr pxConnector);
        [DllImport(Lib)] private static extern INativeDeviceDo* gc_CreateNativeDeviceDriver(IntPtr pxConnector, int iCamId, IStatusCameraCallback* pxCallback);
        [DllImport(Lib)] private static extern void gc_ReleaseConnector(IntPtr pxConnector);

        private IntPtr m_pxConnector;

        public GigEConnector(string sDataFile)
        {
            m_pxConnector = gc_CreateConnector(sDataFile);
        }

        public string ConnectorName
        {
            get { return "GigE Vision"; }
        }

        public int DeviceCount
        {
            get { return m_pxConnector == IntPtr.Zero ? 0 : gc_DeviceCount(m_pxConnector); }
        }

        public EConnectorType Type
        {
            get { return EConnectorType.GigE; }
        }

        public int DiscoverDevices(IStatusCameraCallback* pxMessageCall)
        {
            return gc_DiscoverDevices(m_pxConnector, pxMessageCall);
        }

        public void Release(IStatusCameraCallback* pxMessageCall)
        {
            if (m_pxConnector != IntPtr.Zero)
                gc_ReleaseConnector(m_pxConnector);
            m_pxConnector = IntPtr.Zero;
        }

        public INativeDeviceDo* CreateNativeDeviceDriver(int iCamID, IStatusCameraCallback* pxMessageCall)
        {
            return gc_CreateNativeDeviceDriver(m_pxConnector, iCamID, pxMessageCall);
        }

        public string[] GetDependencies()
        {
            return new string[] { "lib" + Lib + ".so" };
        }
    }
}
