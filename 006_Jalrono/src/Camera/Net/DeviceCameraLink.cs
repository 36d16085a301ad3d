using Jalrono.Interop.Runtime30.Camera;
using Jalrono.Net;

namespace Jalrono.Camera.Net
{
    /// <summary>
    /// CameraLink Device
    /// </summary>
    public class DeviceCameraLink : Device
    {
        /// <summary>
        /// Pointer to CameraLink data set
        /// </summary>
        private unsafe INativeDeviceCameraLink* m_pNativeDeviceCameraLink = null;
    }
}
