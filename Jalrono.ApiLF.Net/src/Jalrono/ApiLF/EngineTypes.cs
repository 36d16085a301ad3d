/*
 * The native types of the light field engine (the native half of this assembly) that the managed
 * code here reads, writes or passes by pointer, laid out as the engine stand-in (stubs/lfengine)
 * keeps them. Engine internals the code only hands on are opaque blocks: an owned buffer
 * (pointer and byte count) for the engine's strings and containers.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalrono.ApiLF
{
    /// <summary>The engine instance: the camera it works on and the calibration root folder.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 58180)]
    internal struct CRxLibLF
    {
        /// <summary>
        /// Size = 58180 fixes the whole struct at that many bytes, so Marshal.SizeOf and pointer
        /// steps see the full engine block, while only m_uCameraIndex, at offset 0, is named.
        /// </summary>
        public uint m_uCameraIndex;
    }

    /// <summary>The images the engine holds, one bit of _uValidImages per EImgID while valid.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CImageManager
    {
        /// <summary>
        /// EImgID values are distinct powers of two, so an image is valid when (_uValidImages &amp;
        /// (uint)id) != 0; ALL_INFOCUS_IMAGE, 1024, is bit 10.
        /// </summary>
        public uint _uValidImages;
    }

    /// <summary>
    /// Sequential layout: two 4-byte enums at offsets 0 and 4, then the acquisition projection
    /// inline by value at offset 8, so its full size counts toward this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CProjectionManager
    {
        public EProjectionType.ID _eProjectionType;
        public Jalrono.Projection.ESpace.ID _eSpace;
        public Jalrono.Projection.hh _xProjectionAcquisition;
    }

    /// <summary>
    /// Enums are nested as ID inside static classes, so values read as
    /// EProjectionType.ID.ACQUISITION; all are int-based and cross to native code as 32-bit
    /// integers.
    /// </summary>
    internal static class EProjectionType { public enum ID : int { ACQUISITION = 0 } }

    internal static class EImgID
    {
        public enum ID : int
        {
            /// <summary>
            /// Every value is a single power of two, from 4 (bit 2) to 32768 (bit 15).
            /// </summary>
            VERIFICATION_BAND = 4, NORMALIZED_SUBAPERTURE_WBALANCING = 64, NORMALIZED_SUBAPERTURE = 128,
            NORMALIZED_SUBAPERTURE_EXCLVIGNETTING = 256, ALL_INFOCUS_IMAGE_WBALANCING = 512, ALL_INFOCUS_IMAGE = 1024,
            ALL_INFOCUS_IMAGE_EXCLVIGNETTING = 2048, REFOCUS_LAYER_BASE = 4096, FULL_BAND_WBALANCING = 8192,
            FULL_BAND = 16384, FULL_BAND_EXCLVIGNETTING = 32768
        }
    }

    /// <summary>Engine parameters: the camera ones (0x20005...) map to camera properties.</summary>
    internal static class EPar
    {
        public enum ID : int
        {
            /// <summary>
            /// The values are not contiguous; an int outside this list still casts to ID, only
            /// without a name.
            /// </summary>
            LEVEL_CAMERA = 0x200001, LEVEL_REFOCUS = 0x220000, LEVEL_IMAGE = 0x220100, LEVEL_IMAGEARRAY = 0x220103,
            FULLBAND_FLEXGRID = 0x220108, FULLBAND_Z_ESTIMATE = 0x22010D, LEVEL_FULLBAND = 0x220110,
            LEVEL_SUBAPERTURE = 0x220111, FULLBAND_RECENTERING = 0x220115, FULLBAND_CURVE180 = 0x22011D,
            LEVEL_ALLINFOCUSLAYER = 0x220200, ALLINFOCUSLAYER_LAST = 0x220211, LEVEL_FILE = 0x220213, FILE_LAST = 0x220215,
            LEVEL_VIEW = 0x220300, VIEW_LAST = 0x220305
        }
    }

    internal unsafe partial class StatusMessageDelegateNET
    {
        private long dzk;
    }
}

namespace Jalrono.Projection
{
    /// <summary>
    /// Five spaces numbered 0 to 4, with no gaps.
    /// </summary>
    internal static class ESpace { public enum ID : int { CAMERA = 0, RELATIVE = 1, ABSOLUTE = 2, GRID = 3, OPTISPHERE = 4 } }

    /// <summary>The acquisition projection: virtual depth range, lens distance functions, sensor size [mm].</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct hh
    {
        /// <summary>
        /// Two 4-byte floats; the next field holds doubles, so with default packing it starts at
        /// offset 8, the cn field lands at offset 104, and the struct is 112 bytes in all.
        /// </summary>
        public float _dVDMin, _dVDMax;
        public Jalrono.Core.Projection.cj _xProjectionParameter;
        public Jalrono.cn _xSensor;
    }
}

namespace Jalrono.Core.Projection
{
    /// <summary>Focus distance factor per lens type (12 lens types).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct cj
    {
        /// <summary>
        /// Twelve doubles packed back to back, 96 bytes.
        /// </summary>
        public double _dFDistFnc2, _dFDistFnc7, _dFDistFnc12, _dFDistFnc17, _dFDistFnc22, _dFDistFnc27,
            _dFDistFnc32, _dFDistFnc37, _dFDistFnc42, _dFDistFnc47, _dFDistFnc52, _dFDistFnc57;
    }
}

namespace Jalrono
{
    /// <summary>
    /// Small value structs read by field: hi holds 12 bytes, and cg, io and cn hold 8 each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] internal struct hi { public float _fX, _fY, _fZ; }
    [StructLayout(LayoutKind.Sequential)] internal struct cg { public float _fX, _fY; }
    [StructLayout(LayoutKind.Sequential)] internal struct io { public int _iX, _iY; }
    [StructLayout(LayoutKind.Sequential)] internal struct cn { public float _fW, _fH; }
    /// <summary>A frame: rotation (row major) and translation.</summary>
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct cr { public fixed float _afR[9]; public fixed float _afT[3]; }
    /// <summary>
    /// Opaque blocks with empty bodies and a fixed Size: dh to dm and df reserve 16 bytes, ct 12
    /// and ep 72, and none has named fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dh { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct di { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dj { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dk { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dl { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dm { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ct { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct df { }
    [StructLayout(LayoutKind.Sequential, Size = 72)] internal struct ep { }
}

namespace Jalrono.Interop.Runtime28
{
    /// <summary>
    /// Four 4-byte fields, then the data pointer at offset 16: 24 bytes in a 64-bit process, 20 in
    /// a 32-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct IImage { public int iWidth, iHeight; public EPixelType.ID ePixelType; public EDataType.ID eDataType; public void* pvData; }
    /// <summary>
    /// Both enums declare no names, so any value stays a bare int.
    /// </summary>
    internal static class EPixelType { public enum ID : int { } }
    internal static class EDataType { public enum ID : int { } }
}

namespace std
{
    // Owned buffers: the engine's strings and containers.
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct cb { public sbyte* _pData; public ulong _uBytes; }
    /// <summary>
    /// Opaque blocks with no named fields: 16 bytes each, except dd, de, ei and ej, which take 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct cy { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct cz { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct da { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dc { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct dd { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct de { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dg { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dn { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dp { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dq { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dr { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ds { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dt { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct du { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dv { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dw { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dx { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dy { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dz { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ea { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct eb { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ec { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ed { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ee { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ef { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct eg { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct eh { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct ei { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct ej { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ek { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct em { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct en { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct eo { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct gx { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct gy { }

    // The engine's set of image ids (a red-black tree) and its iterators.
    [StructLayout(LayoutKind.Sequential)] internal struct ib { public int _iValue; }
    /// <summary>
    /// One byte each; hz and ig embed these after their size field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] internal struct _Alloc { public byte _bUnused; }
    /// <summary>
    /// No fields, though C# still gives an empty struct a size of 1 byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] internal struct _Iterator_base0 { }
    /// <summary>
    /// ie only scopes the _Node type and has no fields of its own.
    /// </summary>
    internal struct ie
    {
        /// <summary>
        /// Three node pointers, then two sbyte flags and the ib value: in a 64-bit process these
        /// sit at offsets 0, 8, 16, 24, 25 and 28, for 32 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal unsafe struct _Node { public _Node* _Left, _Parent, _Right; public sbyte _Color, _Isnil; public ib _Myval; }
    }
    /// <summary>
    /// Head pointer, 8-byte count and two 1-byte _Alloc fields: 18 bytes of data, padded to 24 in a
    /// 64-bit process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct hz { public ie._Node* _Myhead; public ulong _Mysize; public _Alloc _Alval, _Alnod; }
    /// <summary>
    /// One _Alloc fewer than hz: 17 bytes of data, still padded to 24 in a 64-bit process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct ig { public ie._Node* _Myhead; public ulong _Mysize; public _Alloc _Alnod; }
    /// <summary>
    /// ia, hw and ih each wrap a single node pointer, so they are pointer-sized and alike in
    /// layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct ia { public ie._Node* _Ptr; }
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct hw { public ie._Node* _Ptr; }
    [StructLayout(LayoutKind.Sequential)] internal unsafe struct ih { public ie._Node* _Ptr; }
}
