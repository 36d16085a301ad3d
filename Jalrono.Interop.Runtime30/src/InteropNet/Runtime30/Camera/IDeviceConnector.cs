using System;
using System.Linq;
using Jalrono.Interop.Runtime30;
using Jalrono.Interop.Runtime30.Camera;

namespace Jalrono.InteropNet.Runtime30.Camera
{
    /// <summary>
    /// Defines the methods that has to be implemented in order to register it as a device connection to the CameraManager
    /// </summary>
    public interface IDeviceConnector
    {
        /// <summary>
        /// Gets the name of the connector
        /// </summary>
        string ConnectorName { get; }

        int DeviceCount { get; }

        EConnectorType Type { get; }

        /// <summary>
        /// Counts the number of devices the connector could access
        /// </summary>
        /// <returns>The number of devices</returns>
        unsafe int DiscoverDevices(IStatusCameraCallback* pxMessageCall); // int -> number of devices

        /// <summary>
        /// Release all objects that the connector created and destroy the connector
        /// </summary>
        /// <returns>void</returns>
        unsafe void Release(IStatusCameraCallback* pxMessageCall);


        /// <summary>
        /// Creates native device driver class for a specified device
        /// </summary>
        /// <param name="iCamID">id from {0... \i DiscoverDevices()-1} specifies the device</param>
        /// <returns>A pointer to a native object which has the interface \ref INativeDeviceDo to driver this special camera instance</returns>
        unsafe INativeDeviceDo* CreateNativeDeviceDriver(int iCamID, IStatusCameraCallback* pxMessageCall);

        /// <summary>
        /// An array of dependencies that are needed to load libraries or so.
        /// One element of this array may be the path to the frame grabber SDK or the camera SDK,
        /// another may be the file format converter library.
        /// The dependencies-path may be relative to the path of the CameraManager library.
        /// Thus, there may be no difference between 32bit and 64bit systems because of the SDK/Driver installation path.
        /// </summary>
        /// <returns>string[]</returns>
        string[] GetDependencies();
    }
}
