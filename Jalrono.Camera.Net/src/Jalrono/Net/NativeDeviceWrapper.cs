/*
 * Holds a pointer to a native device object for managed code. The constructor stores the pointer
 * only when it is non-null, otherwise the field keeps its default of null. The public Dispose
 * forwards to Dispose(true) and then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

// Disable warnings for missing XML comments.
#pragma warning disable 1591

namespace Jalrono.Net
{
    public unsafe partial class NativeDeviceWrapper : IDisposable
    {
        #region Members (1)

        private Camera.CNativeDeviceBase* m_pNativeObject;

        #endregion Members

        #region Constructors (1)

        public NativeDeviceWrapper(Camera.CNativeDeviceBase* pNativeObject)
        {
            if (null != pNativeObject)
            {
                m_pNativeObject = pNativeObject;
            }
        }

        #endregion Constructors

        #region Properties (1)

        public bool IsDisposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get; private set;
        }

        #endregion Properties


        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
