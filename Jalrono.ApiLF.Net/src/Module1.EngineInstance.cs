/*
 * Helpers of Module1 that work on native objects through pointers. A status callback turns raw
 * text into strings and forwards it to StaticData.xLogWndMgr. A run of small helpers constructs or
 * releases buffers embedded in native structs, some of which also free the object. Thin CRxLibLF
 * wrappers send parameter get, set, range and support queries to the camera chosen by
 * GetCameraIndex. Struct members are reached at fixed byte offsets, so these must match the native
 * layout. chk rebuilds the static camera server, then scans a calibration folder named inside the
 * CRxLibLF object to refill the static list of calibration systems.
 */
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Camera.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Jalrono.ApiLF;
using Jalrono.ApiLF.Net;

internal partial class Module1
{
    /// <summary>
    /// MarshalAs U1 returns the result to native callers as a single byte. The result is true only
    /// while a log window manager is registered.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cbm()
    {
        return StaticData.xLogWndMgr != null;
    }
    /// <summary>
    /// When no log window manager exists, the message is dropped and the text pointers are never
    /// read.
    /// </summary>
    internal static unsafe void cbn(EStatusSource.ID eSource, EStatusMessage.ID eMsg, sbyte * pcSourceName, sbyte * pcMessage, int iValue, void * pvContext)
    {
        if (StaticData.xLogWndMgr != null)
        {
            string text, text2;
            text = (text2 = "");
            // Null text pointers become empty strings instead of being read.
            if (pcSourceName != null)
            {
                text2 = new string(pcSourceName);
            }
            if (pcMessage != null)
            {
                text = new string(pcMessage);
            }
            // The native enum IDs are cast directly to the Jalrono.Net enums, so their numeric
            // values must match.
            StaticData.xLogWndMgr.AddMessage((Jalrono.Net.EStatusSource)eSource, (Jalrono.Net.EStatusMessage)eMsg, text2, text, iValue);
        }
    }
    /// <summary>
    /// Every destroy helper of this shape follows the same rule. The object's resources are always
    /// released, and bit 0 of iFlags decides whether its memory is freed too. The same address is
    /// returned either way, so after a call with bit 0 set the caller must not dereference it.
    /// </summary>
    unsafe internal static void* ccd(Jalrono.ApiLF.CRxLibLF * xV, uint iFlags)
    {
        ReleaseLib(xV);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xV);
        }
        return (void*)xV;
    }
    /// <summary>
    /// Both CRxImage pointers are reinterpreted as IImage pointers for the conversion, so the two
    /// types must share that layout.
    /// </summary>
    unsafe internal static void cfi(Jalrono.CRxImage * xDstImage, Jalrono.CRxImage * xSrcImage, Jalrono.Interop.Runtime28.EPixelType.ID eDstPixelType, Jalrono.Interop.Runtime28.EDataType.ID eDstDataType)
    {
        ConvertNativeImage((Jalrono.Interop.Runtime28.IImage *)xDstImage, (Jalrono.Interop.Runtime28.IImage *)xSrcImage, eDstPixelType, eDstDataType, true);
    }
    /// <summary>
    /// The static camera server is replaced before the calibration scan. aiKeys must point to at
    /// least four ints, since DiscoverCalibSystems passes the first four to every CalibSystem it
    /// creates.
    /// </summary>
    unsafe internal static void chk(Jalrono.ApiLF.CRxLibLF * xThis, int * aiKeys)
    {
        Jalrono.ApiLF.Static.m_CamServ = new Server();
        DiscoverCalibSystems(xThis, aiKeys);
    }
    /// <summary>
    /// Releases the buffer without freeing the object, which stays owned by the caller.
    /// </summary>
    unsafe internal static void chs(std.cy * xThis)
    {
        ReleaseBuffer((std.da *)xThis);
    }
    /// <summary>
    /// Each initialiser in this run constructs the buffer in place and returns the same pointer, so
    /// the call can stand where the initialised object is expected.
    /// </summary>
    unsafe internal static Jalrono.dh * chw(Jalrono.dh * xRet)
    {
        InitBuffer((std.dn *)xRet);
        return xRet;
    }
    unsafe internal static Jalrono.di * chx(Jalrono.di * xRet)
    {
        InitBuffer((std.dp *)xRet);
        return xRet;
    }
    unsafe internal static Jalrono.dj * chy(Jalrono.dj * xRet)
    {
        InitBuffer((std.dq *)xRet);
        return xRet;
    }
    unsafe internal static Jalrono.dk * chz(Jalrono.dk * xRet)
    {
        InitBuffer((std.dr *)xRet);
        return xRet;
    }
    unsafe internal static Jalrono.dl * cia(Jalrono.dl * xRet)
    {
        InitBuffer((std.ds *)xRet);
        return xRet;
    }
    unsafe internal static Jalrono.dm * cib(Jalrono.dm * xRet)
    {
        InitBuffer((std.dt *)xRet);
        return xRet;
    }
    /// <summary>
    /// Uses the same release-then-optional-free rule as ccd, applied to each buffer type in this
    /// run.
    /// </summary>
    unsafe internal static void* cic(std.dg * xThis, uint iFlags)
    {
        ReleaseBuffer((std.dw *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cid(Jalrono.dh * xThis, uint iFlags)
    {
        ReleaseBuffer((std.dx *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cie(Jalrono.di * xThis, uint iFlags)
    {
        ReleaseBuffer((std.dy *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cif(Jalrono.dj * xThis, uint iFlags)
    {
        ReleaseBuffer((std.dz *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cig(Jalrono.dk * xThis, uint iFlags)
    {
        ReleaseBuffer((std.ea *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cih(Jalrono.dl * xThis, uint iFlags)
    {
        ReleaseBuffer((std.eb *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cii(Jalrono.dm * xThis, uint iFlags)
    {
        ReleaseBuffer((std.ec *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void cik(std.cz * xThis)
    {
        ReleaseBuffer((std.dc *)xThis);
    }
    /// <summary>
    /// The buffer sits 4 bytes into the object here, so only that member is released before the
    /// optional free.
    /// </summary>
    unsafe internal static void* cim(std.dd * xThis, uint iFlags)
    {
        ReleaseBuffer((std.du *)((byte*)xThis + 4));
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    /// <summary>
    /// Uses the same offset-4 release as cim, for a different buffer type.
    /// </summary>
    unsafe internal static void* cin(std.de * xThis, uint iFlags)
    {
        ReleaseBuffer((std.dv *)((byte*)xThis + 4));
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    /// <summary>
    /// The object itself is passed to ReleaseBuffer without a cast or offset.
    /// </summary>
    unsafe internal static void* cio(std.ee * xThis, uint iFlags)
    {
        ReleaseBuffer(xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cip(std.ed * xThis, uint iFlags)
    {
        ReleaseBuffer((std.ek *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* ciq(std.ef * xThis, uint iFlags)
    {
        ReleaseBuffer((std.em *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cir(std.eg * xThis, uint iFlags)
    {
        ReleaseBuffer((std.en *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    unsafe internal static void* cis(std.eh * xThis, uint iFlags)
    {
        ReleaseBuffer((std.eo *)xThis);
        if ((iFlags & 1u) != 0u)
        {
            delete((void*)xThis);
        }
        return (void*)xThis;
    }
    /// <summary>
    /// Copies from xW into xThis member by member at fixed offsets: single bytes at 0, 1 and 2, a
    /// buffer at 4, ints at 32 and 36, a vector at 40 and a buffer at 52. It returns xThis so that
    /// assignments can be chained.
    /// </summary>
    unsafe internal static Jalrono.ep * cjk(Jalrono.ep * xThis, Jalrono.ep * xW)
    {
        *(byte*)xThis = *(byte*)xW;
        *((byte*)xThis + 1) = *((byte*)xW + 1);
        *((byte*)xThis + 2) = *((byte*)xW + 2);
        CopyBuffer((std.cb *)((byte*)xThis + 4), (std.cb *)((byte*)xW + 4));
        *(int*)((byte*)xThis + 32) = *(int*)((byte*)xW + 32);
        *(int*)((byte*)xThis + 36) = *(int*)((byte*)xW + 36);
        CopyVector((Jalrono.ct *)((byte*)xThis + 40), (Jalrono.ct *)((byte*)xW + 40));
        CopyBuffer((Jalrono.df *)((byte*)xThis + 52), (Jalrono.df *)((byte*)xW + 52));
        return xThis;
    }
    /// <summary>
    /// Maps a parameter ID to the matching version, date or count property. Any value not listed,
    /// including gaps such as 131093 and 131100, yields (EProperty)0 instead of raising an error.
    /// </summary>
    unsafe internal static EProperty cjn(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar)
    {
        switch ((int)ePar)
        {
        case 131077:
            return EProperty._eSwVersion;
        case 131078:
            return EProperty._eDrvBuildDate;
        case 131079:
            return EProperty._eDrvVersion;
        case 131080:
            return EProperty._eDrvVersionLong;
        case 131081:
            return EProperty._eHWVersion;
        case 131082:
            return EProperty._eHWVersionLong;
        case 131083:
            return EProperty._eXMLVersion;
        case 131084:
            return EProperty._eCLDrvVersion;
        case 131085:
            return EProperty._eDeviceDriverVersion;
        case 131086:
            return EProperty._eDeviceDriverVersionLong;
        case 131087:
            return EProperty._eDeviceFirmwareVersion;
        case 131088:
            return EProperty._eDeviceFirmwareVersionLong;
        case 131089:
            return EProperty._eSwVersionLong;
        case 131090:
            return EProperty._eSwBuildDate;
        case 131091:
            return EProperty._eConnectionDeviceVersion;
        case 131092:
            return EProperty._eConnectionDriverVersion;
        case 131094:
            return EProperty._eDriverThroughput;
        case 131095:
            return EProperty._eGrabberCount;
        case 131096:
            return EProperty._eXMLVersionLf;
        case 131097:
            return EProperty._eXMLLastUpdate;
        case 131098:
            return EProperty._eApplicationID;
        case 131099:
            return EProperty._eCLDrvVersionLong;
        case 131101:
            return EProperty._eCameraCount;
        default:
            return (EProperty)0;
        }
    }
    /// <summary>
    /// The int at offset 58176 is zeroed only after ReleaseLib, so ReleaseLib still sees its
    /// earlier value.
    /// </summary>
    unsafe internal static void cjz(Jalrono.ApiLF.CRxLibLF * xThis)
    {
        ReleaseLib(xThis);
        *(int*)((byte*)xThis + 58176) = 0;
    }
    /// <summary>
    /// This method and the overloads below always address the camera that GetCameraIndex reports
    /// for xThis at the moment of the call. The overload is picked by the pointer type of the value
    /// argument.
    /// </summary>
    unsafe internal static void cka(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, bool* pbSupported)
    {
        IsParameterSupported(xThis, GetCameraIndex(xThis), ePar, pbSupported);
    }
    unsafe internal static void ckb(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, Jalrono.CRxString * pxValue)
    {
        GetParameter(xThis, GetCameraIndex(xThis), ePar, pxValue);
    }
    unsafe internal static void ckb(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, uint * puValue)
    {
        GetParameter(xThis, GetCameraIndex(xThis), ePar, puValue);
    }
    unsafe internal static void ckb(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, double * pdValue)
    {
        GetParameter(xThis, GetCameraIndex(xThis), ePar, pdValue);
    }
    unsafe internal static void ckb(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, Jalrono.CRxArrayString * paxValues)
    {
        GetParameter(xThis, GetCameraIndex(xThis), ePar, paxValues);
    }
    unsafe internal static void ckc(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, Jalrono.CRxString * pxValue)
    {
        SetParameter(xThis, GetCameraIndex(xThis), ePar, pxValue);
    }
    unsafe internal static void ckc(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, uint * puValue)
    {
        SetParameter(xThis, GetCameraIndex(xThis), ePar, puValue);
    }
    unsafe internal static void ckc(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, double * pdValue)
    {
        SetParameter(xThis, GetCameraIndex(xThis), ePar, pdValue);
    }
    /// <summary>
    /// The range overloads return either a min/max pair or a list of allowed values, depending on
    /// the pointer types passed.
    /// </summary>
    unsafe internal static void ckd(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, uint * puMin, uint * puMax)
    {
        GetParameterRange(xThis, GetCameraIndex(xThis), ePar, puMin, puMax);
    }
    unsafe internal static void ckd(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, double * pdMin, double * pdMax)
    {
        GetParameterRange(xThis, GetCameraIndex(xThis), ePar, pdMin, pdMax);
    }
    unsafe internal static void ckd(Jalrono.ApiLF.CRxLibLF * xThis, EPar.ID ePar, Jalrono.CRxArrayUInt * paxValues)
    {
        GetParameterRange(xThis, GetCameraIndex(xThis), ePar, paxValues);
    }
    unsafe internal static void cke(std.gx * xRet)
    {
        InitBuffer((std.gy *)xRet);
    }
    /// <summary>
    /// Releases only the member 4 bytes into the object, like cim and cin but without freeing the
    /// object itself.
    /// </summary>
    unsafe internal static void ckh(std.dd * xThis)
    {
        ReleaseBuffer((std.du *)((byte*)xThis + 4));
    }
    unsafe internal static void cki(std.de * xThis)
    {
        ReleaseBuffer((std.dv *)((byte*)xThis + 4));
    }
    unsafe internal static void ckj(std.ei * xThis)
    {
        ReleaseBuffer((std.du *)((byte*)xThis + 4));
    }
    unsafe internal static void ckk(std.ej * xThis)
    {
        ReleaseBuffer((std.dv *)((byte*)xThis + 4));
    }
    unsafe internal static void DiscoverCalibSystems(Jalrono.ApiLF.CRxLibLF * xThis, int * aiKeys)
    {
        // The list is replaced first, so a missing root folder or a scan with no valid entries
        // leaves it empty rather than still holding an earlier scan's systems.
        Jalrono.ApiLF.Static.m_lAllCalibSystems = new List<CalibSystem>();
        // The root path is read from the string stored 58084 bytes into the CRxLibLF object.
        string sCalibRoot = new string(GetStringText((std.cb *)((byte*)xThis + 58084)));
        DirectoryInfo directoryInfo = new DirectoryInfo(sCalibRoot);
        if (!directoryInfo.Exists)
        {
            return;
        }
        // Only immediate subdirectories are examined, and their names must begin with "Camera_".
        foreach (DirectoryInfo item in directoryInfo.EnumerateDirectories())
        {
            if (!item.Name.StartsWith("Camera_"))
            {
                continue;
            }
            char[] separator = new char[1] { '_' };
            string[] asNameParts = item.Name.Split(separator);
            int iNameParts = asNameParts.Length;
            // A name needs at least three underscore-separated parts. "Camera_A7_12_34" splits
            // into Camera, A7, 12 and 34. A7 becomes the first CalibSystem argument, and the parts
            // from index 2 on are joined back into the serial "12_34". "Camera_A7" has only two
            // parts and is skipped.
            if (iNameParts >= 3)
            {
                string sSerial = string.Join("_", asNameParts, 2, iNameParts - 2);
                // An exception from the constructor or LoadDB skips only this folder. A system is
                // added only after LoadDB returns.
                try
                {
                    CalibSystem calibSystem = new CalibSystem(asNameParts[1], sSerial, sCalibRoot, aiKeys[0], aiKeys[1], aiKeys[2], aiKeys[3]);
                    calibSystem.LoadDB();
                    Jalrono.ApiLF.Static.m_lAllCalibSystems.Add(calibSystem);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
