using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;

using Jalrono.Camera;
using Jalrono.Core.Network;
using Jalrono.Interop.Runtime30;
using Jalrono.InteropNet.Runtime28;
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Net;

#pragma warning disable 1591

namespace Jalrono.Camera.Net
{
    /// <summary>
    /// The calls of Device into its native device; every call runs between _Lock and _Unlock, and a
    /// native error becomes the matching RxCameraException.
    /// </summary>
    public unsafe partial class Device
    {
        /// <summary>
        /// Wraps the native device a connector created (CreateNativeDeviceDriver) for one camera.
        /// </summary>
        public Device(Jalrono.Interop.Runtime30.Camera.INativeDeviceDo* pxDeviceDo, string sDriverName)
        {
            m_xMutex = new Mutex();
            m_sDriverName = sDriverName;
            DriverName = sDriverName;
            CNativeDeviceBase* pxBase = (CNativeDeviceBase*)Module1.@new((ulong)sizeof(CNativeDeviceBase));
            m_xNativeDeviceBase = new NativeDeviceWrapper(Module1.AttachDeviceCallback(pxBase, pxDeviceDo, true));
        }

        /// <summary>
        /// Acquires the mutex for this class. All calls to the device must be in a Lock/Unlock sequence.
        /// </summary>
        protected void _Lock()
        {
            m_xMutex.WaitOne();
        }

        private CNativeDeviceBase* _Native()
        {
            if (m_xNativeDeviceBase == null || m_xNativeDeviceBase.IsDisposed)
                throw new ObjectDisposedException("Device", "The native device has been released");
            return m_xNativeDeviceBase.Ref();
        }

        /// <summary>
        /// Raises the exception the last native call left, as the class its GUID names.
        /// </summary>
        private void _CheckNative()
        {
            CIException* pxEx = Module1.GetDeviceException(m_xNativeDeviceBase.Ref());
            if (pxEx == null)
                return;
            string sMessage = new string(pxEx->pcMessage);
            ValueType xGuid = pxEx->xGuid;
            if (xGuid.Equals(ExceptionGUIDs.CameraNetInitialized))
                throw RxCameraInitializeException.Create(sMessage, pxEx->pcFile, pxEx->pcFunction, pxEx->uLine);
            if (xGuid.Equals(ExceptionGUIDs.CameraNetInvalidIp))
                throw RxInvalidIPConfigException.Create(sMessage, pxEx->pcFile, pxEx->pcFunction, pxEx->uLine);
            if (xGuid.Equals(ExceptionGUIDs.CameraNetInUse))
                throw RxCameraInUseException.Create(sMessage, pxEx->pcFile, pxEx->pcFunction, pxEx->uLine);
            if (xGuid.Equals(ExceptionGUIDs.CameraNetCaptureStopped))
                throw RxCameraCaptureStoppedException.Create(sMessage, pxEx->pcFile, pxEx->pcFunction, pxEx->uLine);
            throw RxCameraException.Create(sMessage, pxEx->pcFile, pxEx->pcFunction, pxEx->uLine);
        }

        private delegate void NativeCall(CNativeDeviceBase* pxBase);

        private void _Call(NativeCall xCall)
        {
            _Lock();
            try
            {
                xCall(_Native());
                _CheckNative();
            }
            finally
            {
                _Unlock();
            }
        }

        /// <summary>True once Initialize has taken the camera for this device.</summary>
        public bool IsInitialized
        {
            get
            {
                _Lock();
                try { return Module1.IsDeviceInitialized(_Native()); }
                finally { _Unlock(); }
            }
        }

        /// <summary>True while the camera answers through its network card.</summary>
        public bool IsConnected
        {
            get
            {
                _Lock();
                try { return Module1.IsDeviceConnected(_Native(), 0); }
                finally { _Unlock(); }
            }
        }

        /// <summary>Takes the camera for this device (RxCameraInitializeException, RxCameraInUseException).</summary>
        public void Initialize()
        {
            _Call(p => Module1.InitializeDevice(p));
        }

        public void Open()
        {
            _Call(p => Module1.OpenDevice(p));
        }

        public void Close()
        {
            _Call(p => Module1.CloseDevice(p));
        }

        public void StartCapture()
        {
            _Call(p => Module1.StartDeviceCapture(p));
        }

        public void StopCapture()
        {
            _Call(p => Module1.StopDeviceCapture(p));
        }

        /// <summary>Resets the camera to its start state (closed, first video mode).</summary>
        public void Reset()
        {
            _Call(p => Module1.ResetDevice(p));
        }

        /// <summary>Sets an integer property (mapped to the device's range).</summary>
        public void SetProperty(EProperty eProperty, int iValue)
        {
            string sValue = _MapToIntern(eProperty, iValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
            byte[] abValue = System.Text.Encoding.ASCII.GetBytes(sValue + "\0");
            _Call(p =>
            {
                CRxString xValue;
                fixed (byte* pbValue = abValue)
                {
                    Module1.CreateString(&xValue, (sbyte*)pbValue);
                }
                try
                {
                    Module1.SetDeviceProperty(p, (Jalrono.Interop.Runtime30.Camera.EProperty.ID)eProperty, &xValue);
                }
                finally
                {
                    Module1.FreeString(&xValue);
                }
            });
        }

        /// <summary>Reads an integer property (mapped to the extern range).</summary>
        public int GetProperty(EProperty eProperty)
        {
            int iValue = 0;
            _Call(p =>
            {
                CRxArrayInt xValues;
                Module1.CreateArrayInt(&xValues);
                try
                {
                    Module1.GetDeviceProperty(p, (Jalrono.Interop.Runtime30.Camera.EProperty.ID)eProperty, &xValues);
                    int* piValue = Module1.GetArrayIntData(&xValues, 0);
                    if (piValue != null)
                        iValue = *piValue;
                }
                finally
                {
                    Module1.FreeArrayInt(&xValues);
                }
            });
            return _MapToExtern(eProperty, iValue);
        }

        /// <summary>
        /// Makes xImage an image of the format the camera delivers in its current video mode.
        /// </summary>
        public void GetImagePrototype(ref Jalrono.Net.Image xImage)
        {
            int iWidth = GetProperty(EProperty.Width);
            int iHeight = GetProperty(EProperty.Height);
            EPixelType ePixelType = EPixelType.Unknown;
            EDataType eDataType = EDataType.Unknown;
            _Call(p =>
            {
                ePixelType = (EPixelType)Module1.GetPixelType(p);
                eDataType = (EDataType)Module1.GetDataType(p);
            });
            if (xImage == null)
                xImage = new Jalrono.Net.Image();
            if (!xImage.Create(iWidth, iHeight, ePixelType, eDataType))
                throw RxCameraException.Create("Image prototype " + iWidth + "x" + iHeight + " " + ePixelType + "/" + eDataType + " cannot be created", null, null, 0);
        }

        /// <summary>
        /// Captures one frame into xImage (its format as GetImagePrototype made it) and gives the
        /// sensor temperature and its status. False when no frame came in time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoCapture(Jalrono.InteropNet.Runtime28.IImage xImage, ref double dTemperature, ref uint uiTemperatureStatus)
        {
            double dTemp = 0;
            uint uStatus = 0;
            bool bCaptured;
            _Lock();
            try
            {
                bCaptured = Module1.DoCapture(_Native(), xImage.GetDataPtr(), xImage.Width, xImage.Height, xImage.GetBytesPerPixel(), &dTemp, &uStatus);
                _CheckNative();
            }
            finally
            {
                _Unlock();
            }
            if (bCaptured)
            {
                dTemperature = dTemp;
                uiTemperatureStatus = uStatus;
            }
            return bCaptured;
        }

        /// <summary>
        /// Reads the camera's network settings: address, subnet mask, gateway, DHCP state, whether
        /// the current configuration is the persistent one, and the camera's MAC.
        /// </summary>
        public void GetNetworkSettings(ref IPAddress xIp, ref IPAddress xSubnet, ref IPAddress xGateway,
            ref Jalrono.InteropNet.Runtime30.EThreeState eDhcp, ref Jalrono.InteropNet.Runtime30.EThreeState ePersistentIp, ref PhysicalAddress xMac)
        {
            CRxIPv4 xNativeIp, xNativeGateway;
            CRxIPv4Subnetmask xNativeSubnet;
            CRxMAC xNativeMac;
            Jalrono.Interop.Runtime30.EThreeState.ID eNativeDhcp = 0, eNativePersistent = 0;
            Module1.ConstructIPv4(&xNativeIp);
            Module1.ConstructIPv4(&xNativeGateway);
            Module1.ConstructSubnetmask(&xNativeSubnet);
            Module1.ConstructMac(&xNativeMac);
            _Lock();
            try
            {
                Module1.GetNetworkSettings(_Native(), &xNativeIp, &xNativeSubnet, &xNativeGateway, &eNativeDhcp, &eNativePersistent, &xNativeMac);
                _CheckNative();
            }
            finally
            {
                _Unlock();
            }
            xIp = Conv.ToSystemIPAddress(&xNativeIp);
            xSubnet = Conv.ToSystemIPAddress(&xNativeSubnet);
            xGateway = Conv.ToSystemIPAddress(&xNativeGateway);
            eDhcp = (Jalrono.InteropNet.Runtime30.EThreeState)eNativeDhcp;
            ePersistentIp = (Jalrono.InteropNet.Runtime30.EThreeState)eNativePersistent;
            xMac = _ToPhysicalAddress(xNativeMac);
        }

        /// <summary>
        /// Reads the settings of the network card the camera is reached through: its address and
        /// subnet mask (0.0.0.0 when it has none) and its MAC.
        /// </summary>
        public void GetAdapterNetworkSettings(ref IPAddress xIp, ref IPAddress xSubnet, ref PhysicalAddress xMac)
        {
            CRxIPv4 xNativeIp;
            CRxIPv4Subnetmask xNativeSubnet;
            CRxMAC xNativeMac;
            Module1.ConstructIPv4(&xNativeIp);
            Module1.ConstructSubnetmask(&xNativeSubnet);
            Module1.ConstructMac(&xNativeMac);
            _Lock();
            try
            {
                Module1.GetNetworkSettings(_Native(), &xNativeIp, &xNativeSubnet, &xNativeMac);
                _CheckNative();
            }
            finally
            {
                _Unlock();
            }
            xIp = Conv.ToSystemIPAddress(&xNativeIp);
            xSubnet = Conv.ToSystemIPAddress(&xNativeSubnet);
            xMac = _ToPhysicalAddress(xNativeMac);
        }

        /// <summary>
        /// Gives the camera a new address, subnet mask and gateway, kept over power cycles when
        /// bPersistent (RxInvalidIPConfigException for an invalid configuration,
        /// RxCameraInUseException when another application holds the camera).
        /// </summary>
        public ESetIpCode SetIpConfiguration(IPAddress xIp, IPAddress xSubnet, IPAddress xGateway, bool bPersistent)
        {
            CRxIPv4 xNativeIp, xNativeGateway;
            CRxIPv4Subnetmask xNativeSubnet;
            Module1.ConstructIPv4(&xNativeIp, _ToNative(xIp));
            Module1.ConstructIPv4(&xNativeGateway, _ToNative(xGateway));
            Module1.ConstructSubnetmask(&xNativeSubnet);
            xNativeSubnet.uMask = _ToNative(xSubnet);
            _Lock();
            try
            {
                ESetIpCode eCode = (ESetIpCode)Module1.SetIpConfiguration(_Native(), &xNativeIp, &xNativeSubnet, &xNativeGateway, bPersistent);
                _CheckNative();
                return eCode;
            }
            finally
            {
                _Unlock();
            }
        }

        /// <summary>
        /// Lets the camera choose a valid address in the subnet of the card it is reached through.
        /// </summary>
        public ESetIpCode SetIpConfiguration()
        {
            Jalrono.Interop.Runtime30.Camera.ESetIpCode.ID eCode = 0;
            _Call(p => { eCode = Module1.SetIpConfiguration(p); });
            return (ESetIpCode)eCode;
        }

        private static uint _ToNative(IPAddress xAddress)
        {
            return xAddress == null ? 0u : BitConverter.ToUInt32(xAddress.GetAddressBytes(), 0);
        }

        private static PhysicalAddress _ToPhysicalAddress(CRxMAC xMac)
        {
            byte[] abMac = new byte[6];
            for (int i = 0; i < 6; i++)
                abMac[i] = (byte)(xMac.uMAC >> (8 * i));
            return new PhysicalAddress(abMac);
        }

        /// <summary>
        /// Releases the native device (and with it the camera when this device holds it).
        /// </summary>
        public void _ReleaseNativeDevice()
        {
            if (m_xMutex == null || m_xNativeDeviceBase == null)
                return;
            _Lock();
            try
            {
                m_xNativeDeviceBase.Dispose();
            }
            finally
            {
                _Unlock();
            }
        }
    }
}
