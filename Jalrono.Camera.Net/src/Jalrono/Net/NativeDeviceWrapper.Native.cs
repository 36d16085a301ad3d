using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
    /// <summary>
    /// Lifecycle of the native device object: the device releases its camera and the object is freed.
    /// </summary>
    public unsafe partial class NativeDeviceWrapper
    {
        ~NativeDeviceWrapper()
        {
            Dispose(false);
        }

        /// <summary>The native device object (null once disposed).</summary>
        public Camera.CNativeDeviceBase* Ref()
        {
            return m_pNativeObject;
        }

        private void _ReleaseNative()
        {
            if (m_pNativeObject != null)
            {
                Module1.ReleaseDevice(m_pNativeObject);
                Module1.delete(m_pNativeObject);
                m_pNativeObject = null;
            }
            IsDisposed = true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            _ReleaseNative();
        }
    }
}
