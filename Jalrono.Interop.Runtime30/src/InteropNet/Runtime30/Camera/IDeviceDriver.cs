using System.Collections.Generic;

namespace Jalrono.InteropNet.Runtime30.Camera
{
    /// <summary>
    /// With this interface we create a device driver virtual class, which is the start point to use
    /// a camera or a FrameGrabber.
    /// To create a class which implements this interfrace has the purpose to register it to the
    /// CameraManager, which enumerates all drivers for different devices.
    /// </summary>
    public interface IDeviceDriver
    {
        /// <summary>
        /// Initialize the driver and may create connectors
        /// </summary>
        void Initialize();
        /// <summary>
        /// Destroys all resources
        /// </summary>
        void ReleaseDriver();

        /// <summary>
        /// Gets all the device connectors that this driver supports
        /// </summary>
        /// <returns>A list of all connectors</returns>
        List<IDeviceConnector> GetDeviceConnectors();

        /// <summary>
        /// The driver name
        /// </summary>
        string DriverName { get; }

        EDriverType DriverType { get; }
    }

}
