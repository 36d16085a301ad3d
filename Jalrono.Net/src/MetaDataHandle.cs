/*
 * Owns a pointer to a native CRxMetaData object. Dispose runs Dispose(true) and then stops the GC
 * from finalizing the object. IsDisposed can only be set from inside the class.
 */
using System;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
    public partial class MetaDataHandle : System.IDisposable
    {
        #region Construction/Destruction

        private unsafe CRxMetaData* m_pNativeObject;

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    } // class MetaDataHandle

}
