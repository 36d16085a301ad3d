/*
 * The native types of this assembly's native half that its managed code uses by pointer: the
 * device and status callback objects (laid out as the native device layer keeps them), the
 * native enum wrappers (a C++ struct holding an enum ID each, with the managed enums' numbers),
 * and, as opaque blocks, the types only the native declarations of Module1 name.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalrono.Camera
{
    /// <summary>Native device object: the driver's device it calls and whether it owns it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CNativeDeviceBase
    {
        public Jalrono.Interop.Runtime30.Camera.INativeDeviceDo* pxDevice;
        public int bOwner;
    }

    /// <summary>Native status callback (an IStatusCameraCallback): function and context it calls.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CStatusCallback
    {
        public IntPtr pfnStatus;
        public void* pvContext;
    }
}

namespace Jalrono
{
    /// <summary>A native array of ints.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRxArrayInt
    {
        public int* piData;
        public ulong uCount;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CRxArrayUChar { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct CEncode { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct IMemory { }

    /// <summary>Light field camera format of a calibration.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxLFCameraFormat
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct SMlaImageDistortion
        {
            public double dK1, dK2;
            public int iCenterX, iCenterY;
        }

        public int iWidth, iHeight;
        public double dMlaPitch, dMlaRotation;
        public int iMlaType;
        public SMlaImageDistortion xDistortion;
    }
}

namespace Jalrono.File
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct CRay { }
}

namespace Jalrono.Interop.Runtime30
{
    internal static class EThreeState { public enum ID : int { } }
}

namespace Jalrono.Interop.Runtime30.Camera
{
    internal static class EProperty { public enum ID : int { } }
    internal static class ESetIpCode { public enum ID : int { } }

    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct INativeDeviceFrameGrabber { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct INativeDeviceCameraLink { }
}

namespace Jalrono.Interop.Runtime28
{
    internal static class EPixelType { public enum ID : int { } }
    internal static class EDataType { public enum ID : int { } }
}
