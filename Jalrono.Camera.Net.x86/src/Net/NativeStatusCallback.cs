using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
    /// <summary>
    /// Lifecycle helper class for unmanaged <c>CStatusCallback</c>.
    /// This class releases the native <c>CStatusCallback</c>.
    /// </summary>
    public unsafe partial class NativeStatusCallback : IDisposable
    {
        /// <summary>The pointer to the unmanaged <c>CStatusCallback</c>.</summary>
        private Jalrono.Camera.CStatusCallback* m_pNativeStatusCallback = null;

        /// <summary>
        /// Constructor for using the C++ interface.
        /// </summary>
        /// <param name="pNativeObject">Pointer to CStatusCallback</param>
        public NativeStatusCallback(Jalrono.Camera.CStatusCallback* pNativeObject)
        {
            if (pNativeObject != null)
            {
                m_pNativeStatusCallback = pNativeObject;
            }
        }

        /// <summary>
        /// Destroys the native callback instance.
        /// </summary>
        private void _onDestroy()
        {
            if (m_pNativeStatusCallback != null)
            {
                _ReleaseNative();
            }
        }

        /// <summary>Determines whether the native object is disposed.</summary>
        /// <value> <c>true</c> if this instance is disposed; otherwise, <c>false</c>. </value>
        public bool IsDisposed
        {
            get
            {
                return (m_pNativeStatusCallback == null);
            }
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                if (m_pNativeStatusCallback != null)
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

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
