using Jalrono.Interop.Runtime30.Camera;
using Jalrono.Net;

namespace Jalrono.Camera.Net
{
	/// <summary>
	/// Frame grabber device.
	/// </summary>
	public class DeviceFrameGrabber : Device
	{
    	/// <summary>
    	/// pointer to frame grabber data set
    	/// </summary>
    	private unsafe INativeDeviceFrameGrabber* m_pNativeDeviceFrameGrabber;

		/// <summary>
		/// Wraps the native device a frame grabber connector created.
		/// </summary>
		public unsafe DeviceFrameGrabber(INativeDeviceDo* pxDeviceDo, string sDriverName)
			: base(pxDeviceDo, sDriverName)
		{
			m_pNativeDeviceFrameGrabber = (INativeDeviceFrameGrabber*)pxDeviceDo;
		}
	}
}
