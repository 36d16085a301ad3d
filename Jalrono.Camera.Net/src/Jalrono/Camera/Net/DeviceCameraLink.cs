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

        /// <summary>
        /// Wraps the native device a CameraLink connector created for a camera on a frame grabber.
        /// </summary>
        public unsafe DeviceCameraLink(INativeDeviceDo* pxDeviceDo, string sDriverName)
            : base(pxDeviceDo, sDriverName)
        {
            m_pNativeDeviceCameraLink = (INativeDeviceCameraLink*)pxDeviceDo;
        }
    }
}
