/*
 * Wraps a native meta data object held by a MetaDataHandle. Each operation passes the handle's
 * Ref() pointer to a matching Rx_Net_PInvokes call, and GetDataIntPtr hands that same pointer out
 * as an IntPtr. Dispose disposes the handle and sets the field to null. The other methods
 * dereference that field, so they must not be called once the object is disposed.
 */
using System;
using System.Runtime.ExceptionServices;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
    /// <summary>
    /// Holds meta data information.
    /// </summary>
    public partial class MetaData : System.IDisposable
    {
        #region Operators

        /// <summary>
        /// Assignment operator.
        /// </summary>
        /// <param name="xData">source object</param>
        /// <returns> current instance</returns>
        public MetaData op_Assign(MetaData xData)
        {
            unsafe
            {
                // Passes both native pointers to the native assignment, target first and source
                // second. Returning this lets calls be chained.
                Rx_Net_PInvokes.MetaData_op_Assign(this.m_xMetaData.Ref(), xData.m_xMetaData.Ref());
            }
            return this;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Clears this meta data object.
        /// </summary>
        public void Clear()
        {
            unsafe
            {
                Rx_Net_PInvokes.MetaData_Clear(this.m_xMetaData.Ref());
            }
        }

        /// <summary>
        /// Gets the element count.
        /// </summary>
        public UInt32 GetElementCount()
        {
            unsafe
            {
                return Rx_Net_PInvokes.MetaData_GetElementCount(this.m_xMetaData.Ref());
            }
        }

        public IntPtr GetDataIntPtr()
        {
            unsafe
            {
                // This is the handle's raw pointer, so it is usable only while the handle is
                // alive. Holding the IntPtr does not keep this object from being disposed.
                return new IntPtr(this.m_xMetaData.Ref());
            }
        }

        #endregion
        #region Construction/Destruction

        private MetaDataHandle m_xMetaData;

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Dispose() passes true. The other branch also releases the handle, so both paths end
            // with the field set to null.
            if (disposing)
            {
                // managed code ...
                if (this.m_xMetaData != null)
                {
                    this.m_xMetaData.Dispose();
                    this.m_xMetaData = null;
                }
            }
            else
            {
                // ... cleanup unmanaged code
                this.Dispose_Private();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the GC not to finalize this object, since the handle has already been
            // released.
            System.GC.SuppressFinalize(this);
        }

        private void Dispose_Managed()
        {
            if (this.m_xMetaData != null)
            {
                this.m_xMetaData.Dispose();
                this.m_xMetaData = null;
            }
        }

        private void Dispose_Private()
        {
            if (this.m_xMetaData != null)
            {
                this.m_xMetaData.Dispose();
                this.m_xMetaData = null;
            }
        }

        #endregion
    } // class MetaData
}
