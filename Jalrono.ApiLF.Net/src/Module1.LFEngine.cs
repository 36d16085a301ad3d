/*
 * The native light field engine functions the Module1 code of this assembly calls, bound to the
 * engine stand-in libLFEngine (stubs/LFEngine), plus the few Module1 functions that ran as
 * managed code: the camera parameter access by camera index through the camera server, the
 * CRT's floor and the log's clock.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Jalrono.ApiLF;
using Jalrono.Projection;
using Jalrono.Core.Projection;
using Jalrono.InteropNet.Runtime30.Camera;
using std;
using Jalrono;
using R28 = Jalrono.Interop.Runtime28;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("LogConsoleExample")]

internal partial class Module1
{
    /// <summary>
    /// Library name that every DllImport of Module1 uses, in this file and in the other partial
    /// file alike; the runtime adds the platform's prefix and suffix when it resolves the name.
    /// </summary>
    const string E = "LFEngine";

    /// <summary>
    /// Returns the zero-terminated text of a native string. SetParameter reads it with new
    /// string(sbyte*), which copies up to the first zero byte.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_string_text")] internal static extern unsafe sbyte* GetStringText(cb* pThis);
    [DllImport(E, EntryPoint = "lf_lib_release")] internal static extern unsafe void ReleaseLib(CRxLibLF* pThis);
    [DllImport(E, EntryPoint = "lf_delete")] internal static extern unsafe void delete(void* p);
    /// <summary>
    /// bScale crosses as a single byte (U1). ConvertImage in the other file always passes true
    /// here.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_convert_image")] internal static extern unsafe void ConvertNativeImage(R28.IImage* xDst, R28.IImage* xSrc, R28.EPixelType.ID ePix, R28.EDataType.ID eData, [MarshalAs(UnmanagedType.U1)] bool bScale);
    /// <summary>
    /// InvalidateImagesForParameter calls this once for each image id that a changed parameter
    /// level affects.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_image_invalidate")] internal static extern unsafe void InvalidateImage(CImageManager* pThis, EImgID.ID eImg);

    // Buffers: constructors, destructors and copies of the engine's strings and containers.
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(gy* p);
    /// <summary>
    /// The InitBuffer, ReleaseBuffer and CopyBuffer overloads each bind one shared entry point per
    /// operation. C# picks the overload by the pointer's static type, and the native side receives
    /// only the address.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(dn* p);
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(dp* p);
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(dq* p);
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(dr* p);
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(ds* p);
    [DllImport(E, EntryPoint = "lf_buf_init")] internal static extern unsafe void InitBuffer(dt* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(da* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(dc* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(dx* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(dz* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(dw* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(dy* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(ea* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(eb* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(ec* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(du* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(dv* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(ee* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(ek* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(em* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(en* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(eo* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(CRxString* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(NativeBlock40* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(NativeValue24* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(NativeBlock32* p);
    [DllImport(E, EntryPoint = "lf_buf_release")] internal static extern unsafe void ReleaseBuffer(NativeRecord24* p);
    /// <summary>
    /// Every CopyBuffer and CopyVector overload takes the destination first and the source second.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(cb* pDst, cb* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(df* pDst, df* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(CRxString* pDst, CRxString* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(NativeBlock40* pDst, NativeBlock40* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(NativeValue24* pDst, NativeValue24* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(NativeBlock32* pDst, NativeBlock32* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(NativeRecord24* pDst, NativeRecord24* pSrc);
    [DllImport(E, EntryPoint = "lf_buf_copy")] internal static extern unsafe void CopyBuffer(NativeCopyHelper* pDst, NativeCopyHelper* pSrc);
    [DllImport(E, EntryPoint = "lf_vector_copy")] internal static extern unsafe void CopyVector(ct* pDst, ct* pSrc);

    // The set of image ids: iterator steps, node release.
    [DllImport(E, EntryPoint = "lf_tree_next")] internal static extern unsafe void TreeNext(ih* pIt);
    /// <summary>
    /// TreeNext and TreePrev move the iterator in place through the pointer and return nothing, so
    /// the caller reads the new position from pIt.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_tree_prev")] internal static extern unsafe void TreePrev(ih* pIt);
    /// <summary>
    /// uCount is passed on unchanged as the node count to free through pAl.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_tree_free_node")] internal static extern unsafe void TreeFreeNode(_Alloc* pAl, ie._Node* pNode, ulong uCount);
    [DllImport(E, EntryPoint = "lf_tree_destroy_value")] internal static extern unsafe void TreeDestroyValue(_Alloc* pAl, EImgID.ID* pVal);
    [DllImport(E, EntryPoint = "lf_tree_adopt")] internal static extern unsafe void TreeAdopt(_Iterator_base0* pIt, hz* pSet);

    // Projection: virtual depth and the transforms between millimetres and the spaces.
    [DllImport(E, EntryPoint = "lf_vd_from_relative")] internal static extern unsafe float VirtualDepthFromRelative(hh* e, float fRelativeDepth, ESpace.ID eSpace);
    /// <summary>
    /// SetProjectionFormat gives e the light field camera format. The transforms below also take an
    /// image format on each call.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_projection_set_format")] internal static extern unsafe void SetProjectionFormat(hh* e, CRxLFCameraFormat* xLF);
    /// <summary>
    /// Each transform writes vOut from vIn and returns whether it succeeded. TransformToSpace and
    /// TransformFromSpace in the other file choose among them by space.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_mm_to_camera")] internal static extern unsafe bool MmToCamera(hh* e, hi* vOut, hi* vIn, Jalrono.CRxImageFormat* xF);
    /// <summary>
    /// Unlike MmToGrid, this takes the scale by value as an input. TransformToSpace therefore
    /// passes *dScale here and the pointer itself to MmToGrid.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_mm_to_absolute")] internal static extern unsafe bool MmToAbsolute(hh* e, hi* vOut, float fScale, hi* vIn, Jalrono.CRxImageFormat* xF);
    [DllImport(E, EntryPoint = "lf_mm_to_grid")] internal static extern unsafe bool MmToGrid(hh* e, hi* vOut, float* pfScale, hi* vIn, Jalrono.CRxImageFormat* xF);
    [DllImport(E, EntryPoint = "lf_camera_to_mm")] internal static extern unsafe bool CameraToMm(hh* e, hi* vOut, hi* vIn, Jalrono.CRxImageFormat* xF);
    /// <summary>
    /// AbsoluteToMm and GridToMm take the scale by pointer. TransformFromSpace passes its own
    /// dScale through, so the native call decides what it holds afterwards.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_absolute_to_mm")] internal static extern unsafe bool AbsoluteToMm(hh* e, hi* vOut, float* pfScale, hi* vIn, Jalrono.CRxImageFormat* xF);
    [DllImport(E, EntryPoint = "lf_grid_to_mm")] internal static extern unsafe bool GridToMm(hh* e, hi* vOut, float* pfScale, hi* vIn, Jalrono.CRxImageFormat* xF);
    /// <summary>
    /// The third pointer receives the composition. Compose in the other file passes it through and
    /// returns pRight.
    /// </summary>
    [DllImport(E, EntryPoint = "lf_frame_compose")] internal static extern unsafe void ComposeFrames(cr* pThis, cr* pRight, cr* pResult);

    /// <summary>
    /// Math.Floor rounds toward negative infinity: floor(2.7) is 2 and floor(-2.3) is -3.
    /// </summary>
    internal static double floor(double d) { return Math.Floor(d); }

    /// <summary>Seconds on the engine's clock (the log's time stamps).</summary>
    internal static double GetClockSeconds() { return System.Diagnostics.Stopwatch.GetTimestamp() / (double)System.Diagnostics.Stopwatch.Frequency; }

    // Camera parameters by camera index: the parameter's camera property on the camera server's device.
    private static unsafe Jalrono.Camera.Net.Device _Camera(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, out EProperty eProp)
    {
        // An EProperty.None from cjn marks ePar as having no camera property, and the check below
        // rejects it.
        eProp = cjn(xThis, ePar);
        // The conditions are tested left to right, so a null server is caught before DeviceCount
        // is read. Casting DeviceCount to uint lets one unsigned compare reject any index at or
        // past the count; with 2 devices, index 2 throws ArgumentException.
        if (eProp == EProperty.None || Jalrono.ApiLF.Static.m_CamServ == null || uCamera >= (uint)Jalrono.ApiLF.Static.m_CamServ.DeviceCount)
            throw new ArgumentException("Parameter " + ePar + " is no parameter of camera " + uCamera);
        // uCamera has passed the bound check, so the int cast stays below the device count.
        return Jalrono.ApiLF.Static.m_CamServ.GetDevice((int)uCamera);
    }

    /// <summary>
    /// Tests the same three conditions as _Camera, in the same order, but writes false wherever
    /// _Camera would throw.
    /// </summary>
    internal static unsafe void IsParameterSupported(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, bool* pbSupported)
    {
        EProperty eProp = cjn(xThis, ePar);
        *pbSupported = eProp != EProperty.None && Jalrono.ApiLF.Static.m_CamServ != null && uCamera < (uint)Jalrono.ApiLF.Static.m_CamServ.DeviceCount;
    }

    internal static unsafe void GetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, CRxString* pxValue)
    {
        EProperty eProp;
        // _Camera throws ArgumentException first when ePar is no camera parameter of uCamera.
        // Otherwise the integer property is formatted with the invariant culture (1500 becomes
        // "1500") and copied into the native string by ToNativeString.
        ToNativeString(_Camera(xThis, uCamera, ePar, out eProp).GetProperty(eProp).ToString(System.Globalization.CultureInfo.InvariantCulture), pxValue);
    }

    /// <summary>
    /// Same lookup as the string overload, with the int result cast to uint.
    /// </summary>
    internal static unsafe void GetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, uint* puValue)
    {
        EProperty eProp;
        *puValue = (uint)_Camera(xThis, uCamera, ePar, out eProp).GetProperty(eProp);
    }

    /// <summary>
    /// The int widens to double exactly, so 1500 arrives as 1500.0.
    /// </summary>
    internal static unsafe void GetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, double* pdValue)
    {
        EProperty eProp;
        *pdValue = _Camera(xThis, uCamera, ePar, out eProp).GetProperty(eProp);
    }

    internal static unsafe void GetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, CRxArrayString* paxValues)
    {
        // No parameter has a list of values here. This overload always throws
        // NotSupportedException, before any camera check.
        throw new NotSupportedException("Parameter " + ePar + " has no list of values");
    }

    internal static unsafe void SetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, CRxString* pxValue)
    {
        EProperty eProp;
        Jalrono.Camera.Net.Device xCam = _Camera(xThis, uCamera, ePar, out eProp);
        // The text must be a whole integer in invariant format. int.Parse throws FormatException
        // for text such as "12.5" and OverflowException beyond the int range.
        xCam.SetProperty(eProp, int.Parse(new string(GetStringText((cb*)pxValue)), System.Globalization.CultureInfo.InvariantCulture));
    }

    internal static unsafe void SetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, uint* puValue)
    {
        EProperty eProp;
        // The uint is cast to int unchecked, so values above int.MaxValue arrive negative.
        _Camera(xThis, uCamera, ePar, out eProp).SetProperty(eProp, (int)*puValue);
    }

    internal static unsafe void SetParameter(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, double* pdValue)
    {
        EProperty eProp;
        // Math.Round rounds halves to the even neighbour, so 2.5 sets 2 and 3.5 sets 4.
        _Camera(xThis, uCamera, ePar, out eProp).SetProperty(eProp, (int)Math.Round(*pdValue));
    }

    internal static unsafe void GetParameterRange(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, uint* puMin, uint* puMax)
    {
        EProperty eProp;
        // _Camera runs only to validate ePar and uCamera, throwing when either is not valid. Its
        // device is discarded, and the range is the fixed 0 to int.MaxValue for every parameter.
        _Camera(xThis, uCamera, ePar, out eProp);
        *puMin = 0;
        *puMax = int.MaxValue;
    }

    internal static unsafe void GetParameterRange(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, double* pdMin, double* pdMax)
    {
        EProperty eProp;
        // Same validation; the double range is the full int range, matching the int that the
        // setter finally sends.
        _Camera(xThis, uCamera, ePar, out eProp);
        *pdMin = int.MinValue;
        *pdMax = int.MaxValue;
    }

    internal static unsafe void GetParameterRange(CRxLibLF* xThis, uint uCamera, EPar.ID ePar, CRxArrayUInt* paxValues)
    {
        // Always throws NotSupportedException, as the list read does.
        throw new NotSupportedException("Parameter " + ePar + " has no list of values");
    }
}
