using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Jalrono.Interop.Runtime30;
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Net;

namespace Jalrono.Camera.Net
{
    /// <summary>
    /// Camera server: loads the camera and frame grabber device drivers and discovers the devices
    /// connected to them. Status messages of the native drivers reach StatusMessage through the
    /// native status callback handed to every connector.
    /// </summary>
    public unsafe partial class Server
    {
        public Server()
        {
            m_lDeviceDriverCams = new List<DeviceDLL>(0);
            m_lDeviceDriverGrab = new List<DeviceDLL>(0);
            m_lDevicesCams = new List<Device>(0);
            m_lDevicesGrab = new List<Device>(0);

            m_xNativeDelegate = new NativeStatusMessageHandler(_OnNativeStatusMessage);
            CStatusCallback* pxCallback = (CStatusCallback*)Module1.@new((ulong)sizeof(CStatusCallback));
            Module1.CreateStatusCallback(pxCallback);
            pxCallback->pfnStatus = Marshal.GetFunctionPointerForDelegate(m_xNativeDelegate);
            m_xStatusCallback = new NativeStatusCallback(pxCallback);
        }

        /// <summary>
        /// The discovered cameras (DiscoverDevices fills it).
        /// </summary>
        public List<Device> Devices
        {
            get { return m_lDevicesCams != null ? new List<Device>(m_lDevicesCams) : new List<Device>(0); }
        }

        /// <summary>
        /// The discovered camera with the given index.
        /// </summary>
        public Device GetDevice(int iIndex)
        {
            return m_lDevicesCams[iIndex];
        }

        /// <summary>
        /// The discovered frame grabbers.
        /// </summary>
        public List<Device> FrameGrabbers
        {
            get { return m_lDevicesGrab != null ? new List<Device>(m_lDevicesGrab) : new List<Device>(0); }
        }

        private IStatusCameraCallback* _Callback()
        {
            return (IStatusCameraCallback*)m_xStatusCallback.Ref();
        }

        /// <summary>
        /// Releases all devices (cameras and frame grabbers) and their native devices.
        /// </summary>
        public void ReleaseDevices()
        {
            if (m_lDevicesCams != null)
            {
                foreach (Device xDevice in m_lDevicesCams)
                    xDevice.Dispose();
                m_lDevicesCams.Clear();
            }
            if (m_lDevicesGrab != null)
            {
                foreach (Device xDevice in m_lDevicesGrab)
                    xDevice.Dispose();
                m_lDevicesGrab.Clear();
            }
        }

        /// <summary>
        /// Initializes the frame grabber drivers and creates a DeviceFrameGrabber per grabber found.
        /// </summary>
        public void _A_FrameGrabberDiscover()
        {
            m_lDevicesGrab = new List<Device>(0);

            foreach (DeviceDLL dcs in m_lDeviceDriverGrab)
            {
                _StatusInfo("Initialize " + dcs.Filename + " frame grabber driver", 0);
                try
                {
                    dcs.DeviceDriver.Initialize();
                }
                catch (RxException ex)
                {
                    _StatusError("Error:\n" + ex.ToString(), 1);
                    continue;
                }

                int iDeviceCount = 0;
                foreach (IDeviceConnector xConnector in dcs.DeviceDriver.GetDeviceConnectors())
                {
                    _StatusInfo(string.Format("- {0}", xConnector.ConnectorName), 2);
                    int iFound = xConnector.DiscoverDevices(_Callback());
                    for (int iDevice = 0; iDevice < iFound; ++iDevice)
                    {
                        Jalrono.Interop.Runtime30.Camera.INativeDeviceDo* pxDo = xConnector.CreateNativeDeviceDriver(iDevice, _Callback());
                        if (pxDo == null)
                            continue;
                        m_lDevicesGrab.Add(new DeviceFrameGrabber(pxDo, dcs.DeviceDriver.DriverName));
                        ++iDeviceCount;
                    }
                }

                _StatusInfo(string.Format("{0} frame grabber(s) found", iDeviceCount), 1);
                if (iDeviceCount <= 0)
                {
                    dcs.DeviceDriver.ReleaseDriver();
                }
            }
        }

        /// <summary>
        /// Prepares the frame grabbers for the CameraLink cameras on them: each grabber is
        /// initialized, so the CameraLink connectors of the camera drivers reach their cameras.
        /// </summary>
        public void _B_CameraLinkCamerasDiscover()
        {
            foreach (Device xGrabber in m_lDevicesGrab)
            {
                try
                {
                    if (!xGrabber.IsInitialized)
                        xGrabber.Initialize();
                    _StatusInfo("Frame grabber " + xGrabber.DriverName + " ready for CameraLink cameras", 1);
                }
                catch (RxException ex)
                {
                    _StatusError("Error:\n" + ex.ToString(), 1);
                }
            }
        }

        /// <summary>
        /// Lets the connector discover its devices; returns their number.
        /// </summary>
        public int _C_CamerasDiscoverConnector(DeviceDLL dcs, IDeviceConnector xConnector)
        {
            int iCount = 0;
            try
            {
                iCount = xConnector.DiscoverDevices(_Callback());
            }
            catch (RxException ex)
            {
                _StatusError("Error discovering devices of " + xConnector.ConnectorName + ":\n" + ex.ToString(), 2);
                return 0;
            }
            _StatusInfo(string.Format("{0}: {1} device(s)", xConnector.ConnectorName, iCount), 2);
            return iCount;
        }

        /// <summary>
        /// Creates a device per device the connector discovered (a DeviceCameraLink on CameraLink
        /// connectors); returns how many were created.
        /// </summary>
        public int _C_CamerasInitialize(DeviceDLL dcs, IDeviceConnector xConnector)
        {
            int iCreated = 0;
            for (int iDevice = 0; iDevice < xConnector.DeviceCount; ++iDevice)
            {
                Jalrono.Interop.Runtime30.Camera.INativeDeviceDo* pxDo = null;
                try
                {
                    pxDo = xConnector.CreateNativeDeviceDriver(iDevice, _Callback());
                }
                catch (RxException ex)
                {
                    _StatusError("Error creating device " + iDevice + ":\n" + ex.ToString(), 2);
                }
                if (pxDo == null)
                    continue;

                Device xDevice = (xConnector.Type == EConnectorType.CameraLink)
                    ? new DeviceCameraLink(pxDo, dcs.DeviceDriver.DriverName)
                    : new Device(pxDo, dcs.DeviceDriver.DriverName);
                m_lDevicesCams.Add(xDevice);
                ++iCreated;
            }
            return iCreated;
        }

        /// <summary>
        /// Releases devices, drivers and the native status callback.
        /// </summary>
        public void _Release()
        {
            ReleaseDevices();
            foreach (List<DeviceDLL> lDrivers in new List<DeviceDLL>[] { m_lDeviceDriverCams, m_lDeviceDriverGrab })
            {
                if (lDrivers == null)
                    continue;
                foreach (DeviceDLL dcs in lDrivers)
                {
                    if (dcs.DeviceDriver != null)
                        dcs.DeviceDriver.ReleaseDriver();
                }
                lDrivers.Clear();
            }
            if (m_xStatusCallback != null)
            {
                m_xStatusCallback.Dispose();
                m_xStatusCallback = null;
            }
        }
    }
}
