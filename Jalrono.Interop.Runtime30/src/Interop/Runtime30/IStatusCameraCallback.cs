/*
 * An 8-byte value type marked as a native C++ class for camera status callbacks, with no usable
 * member beyond its size.
 */
namespace Jalrono.Interop.Runtime30
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    [DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, CLSCompliant(false), MiscellaneousBits(0x40)]
    public struct IStatusCameraCallback
    {
        private long opaque;
    }
}
