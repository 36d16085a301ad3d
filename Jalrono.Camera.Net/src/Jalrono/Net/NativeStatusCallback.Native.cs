using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
    /// <summary>
    /// Lifecycle helper class for unmanaged <c>CStatusCallback</c>.
    /// This class releases the native <c>CStatusCallback</c>.
    /// </summary>
    public unsafe partial class NativeStatusCallback
    {
        ~NativeStatusCallback()
        {
            Dispose(false);
        }

        /// <summary>The native callback to hand to native drivers.</summary>
        public Jalrono.Camera.CStatusCallback* Ref()
        {
            return m_pNativeObject;
        }

        /// <summary>
        /// Destroys the native callback instance.
        /// </summary>
        private void _onDestroy()
        {
            if (m_pNativeObject != null)
            {
                _ReleaseNative();
            }
        }

        private void _ReleaseNative()
        {
            if (m_pNativeObject != null)
            {
                Module1.delete(m_pNativeObject);
                m_pNativeObject = null;
            }
            IsDisposed = true;
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                if (m_pNativeObject != null)
                {
                    _ReleaseNative();
                }
            }
            else
            {
                // invoked via finalizer
                _ReleaseNative();
            }
        }

        #endregion
    }
}
