using System;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Jalrono.Camera.Net;
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Net;


// Disable warnings for missing XML comments.
#pragma warning disable 1591

namespace Jalrono.Camera.Net
{
    /// <summary>
    /// Camera class that wraps all driver dependent function calls of a native device.
    /// </summary>
    public partial class Device : IDisposable
    {
        #region Members (4)

        protected string m_sDriverName;

        protected System.Threading.Mutex m_xMutex = null; // used to secure all device calls

        protected NativeDeviceWrapper m_xNativeDeviceBase = null; // wrapper of the native device object

        private string m_sDriverNameValue;

        #endregion Members

        #region Destructors (1)

        private void _Destroy()
        {
            _ReleaseNativeDevice();
        }

        #endregion Destructors

        #region Methods (10)

        /// <summary>
        /// This method is deprecated. Please use the LightField SDK.
        /// 
        ///  Function to get an image from the camera.
        /// </summary>
        /// <param name="xImage">An RxImage object, which contains size and pixeltype.
        /// This function fills the xImage.data pointer.
        /// On native side this only calles DoCapture(RxImage xImage, double &dTemperature, unsigned int &uiTemperatureStatus)</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoCapture(Jalrono.InteropNet.Runtime28.IImage xImage)
        {
            uint uiTemperatureStatus = 0;
            double dTemperature = 0;
            return DoCapture(xImage, ref dTemperature, ref uiTemperatureStatus);
        }

        /// <summary>
        /// This function gives the caller direct access to the raw device interface.
        /// You have to know exactly what you are doing when using this function
        /// </summary>
        public unsafe Jalrono.Interop.Runtime30.Camera.INativeDeviceControl* GetNativeDeviceControlInterface()
        {
            return ((Jalrono.Interop.Runtime30.Camera.INativeDeviceControl*) m_xNativeDeviceBase.Ref());
        }

        /// <summary>
        /// Returns the DriverName of the camera.
        /// </summary>
        public string DriverName
        {
            get { return m_sDriverNameValue; }
            set { m_sDriverNameValue = value; }
        }

        /// <summary>
        /// Used by the _Get function for float values.
        /// Getting the min and max values uf the intern and extern value range;
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool _MapGetRanges(EProperty eParameter, ref int iIntMin, ref int iIntMax, ref int iExtMin, ref int iExtMax)
        {
            return false;
        }

        /// <summary>
        /// Maps a given camera property(like gain, integration time) from the intern value range to a new extern value range
        /// </summary>
        protected float _MapToExtern(EProperty eParameter, float fValue)
        {
            int iExtMin = 0;
            int iExtMax = 0;

            int iIntMin = 0;
            int iIntMax = 0;

            if (false == _MapGetRanges(eParameter, ref iIntMin, ref iIntMax, ref iExtMin, ref iExtMax))
            {
                return fValue; // no conversion because no values are present
            }

            return Jalrono.Net.Math.Clamp((((fValue - iIntMin) / ((float)(iIntMax - iIntMin) / (float)(iExtMax - iExtMin))) + iExtMin), (float)iExtMin, (float)iExtMax);
        }


        /// <summary>
        /// returns the given integer value
        /// </summary>
        protected int _MapToExtern(EProperty eParameter, int iValue)
        {
            return iValue;
        }

        /// <summary>
        /// Maps a given camera property(like gain, integration time) from the extern value range to a new intern value range
        /// </summary>
        protected float _MapToIntern(EProperty eParameter, float fValue)
        {
            int iExtMin = 0;
            int iExtMax = 0;

            int iIntMin = 0;
            int iIntMax = 0;

            if (false == _MapGetRanges(eParameter, ref iIntMin, ref iIntMax, ref iExtMin, ref iExtMax))
            {
                return fValue; // no conversion because no values are present
            }

            return Jalrono.Net.Math.Clamp((((float)(iIntMax - iIntMin) / (float)(iExtMax - iExtMin)) * (fValue - iExtMin)) + iIntMin, (float)iIntMin, (float)iIntMax);
        }


        /// <summary>
        /// returns the given integer value
        /// </summary>
        protected int _MapToIntern(EProperty eParameter, int iValue)
        {
            return iValue;
        }


        /// <summary>
        /// Releases the mutex for this class. All calls to the device must be in a Lock/Unlock sequence.
        /// </summary>
        protected void _Unlock()
        {
            m_xMutex.ReleaseMutex();
        }

        /// <summary>
        /// Releases the native device.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
                _ReleaseNativeDevice();
            else
            {
                _ReleaseNativeDevice();
            }
        }

        #endregion Methods


        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
