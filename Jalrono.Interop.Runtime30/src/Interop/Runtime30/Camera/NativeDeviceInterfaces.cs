/*
 * Declares three 8-byte value types, each marked as a native C++ class, for device control, device
 * actions and image callbacks. Each has one private long and no other members, so managed code can
 * only size them and pass their addresses on.
 */
namespace Jalrono.Interop.Runtime30.Camera
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    [DebugInfoInPDB, MiscellaneousBits(0x40), StructLayout(LayoutKind.Sequential, Size=8), CLSCompliant(false), NativeCppClass]
    public struct INativeDeviceControl
    {
        private long opaque;
    }

    [MiscellaneousBits(0x40), NativeCppClass, DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size=8), CLSCompliant(false)]
    public struct INativeDeviceDo
    {
        private long opaque;
    }

    [MiscellaneousBits(0x40), StructLayout(LayoutKind.Sequential, Size=8), DebugInfoInPDB, NativeCppClass, CLSCompliant(false)]
    public struct INativeDeviceImageCallback
    {
        private long opaque;
    }
}
