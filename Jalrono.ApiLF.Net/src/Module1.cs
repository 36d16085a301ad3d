/*
 * Gives the light field library's index-free parameter calls a managed body: it fetches the
 * library's camera index natively and forwards to Module1's indexed overloads. It also passes
 * engine status messages to the log window manager when one exists, and invalidates cached images
 * according to the level of a changed parameter. Point transforms between millimetres and the
 * projection spaces are dispatched to the native transforms. Initialize must run before any
 * parameter access, because it creates the camera server that the indexed overloads read; without
 * a server they throw or report the parameter unsupported. Small numeric helpers and a
 * managed-to-native string conversion complete the set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using EProperty = Jalrono.InteropNet.Runtime30.Camera.EProperty;

internal partial class Module1
{
	/// <summary>
	/// Returns the camera index of the library instance. Each index-free overload below calls it
	/// once per call and passes the result on unchanged.
	/// </summary>
	[DllImport(E, EntryPoint = "lf_camera_index"), MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetCameraIndex(Jalrono.ApiLF.CRxLibLF* pThis);

	/// <summary>
	/// Builds the native string pThis from zero-terminated text and returns a CRxString pointer,
	/// which ToNativeString ignores.
	/// </summary>
	[DllImport(E, EntryPoint = "lf_string_init", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Jalrono.CRxString* InitString(Jalrono.CRxString* pThis, sbyte* pcValue);

	/// <summary>
	/// True only while a log window manager is set. The U1 return marshals the bool as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLogWindowAvailable()
	{
		return Jalrono.ApiLF.Net.StaticData.xLogWndMgr != null;
	}

	/// <summary>
	/// Drops the message when no log window manager is set. Otherwise null text pointers become
	/// empty strings, and both enums are cast by numeric value into their Jalrono.Net counterparts,
	/// so their numeric values must match.
	/// </summary>
	internal static unsafe void OnStatusMessage(Jalrono.ApiLF.EStatusSource.ID eSource, Jalrono.ApiLF.EStatusMessage.ID eMsg, sbyte* pcSourceName, sbyte* pcMessage, int iValue, void* pvContext)
	{
		if (Jalrono.ApiLF.Net.StaticData.xLogWndMgr != null)
		{
			string sSourceName = "";
			string sMessage = "";
			if (pcSourceName != null)
			{
				sSourceName = new string(pcSourceName);
			}
			if (pcMessage != null)
			{
				sMessage = new string(pcMessage);
			}
			Jalrono.ApiLF.Net.StaticData.xLogWndMgr.AddMessage((Jalrono.Net.EStatusSource)eSource, (Jalrono.Net.EStatusMessage)eMsg, sSourceName, sMessage, iValue);
		}
	}

	internal static unsafe void ConvertImage(Jalrono.CRxImage* xDstImage, Jalrono.CRxImage* xSrcImage, Jalrono.Interop.Runtime28.EPixelType.ID eDstPixelType, Jalrono.Interop.Runtime28.EDataType.ID eDstDataType)
	{
		ConvertNativeImage((Jalrono.Interop.Runtime28.IImage*)xDstImage, (Jalrono.Interop.Runtime28.IImage*)xSrcImage, eDstPixelType, eDstDataType, true);
	}

	/// <summary>
	/// Creates a fresh camera server, replacing any earlier one, before discovering calibration
	/// systems with piKeys. The indexed parameter calls read this server, so they fail until
	/// Initialize has run.
	/// </summary>
	internal static unsafe void Initialize(Jalrono.ApiLF.CRxLibLF* pThis, int* piKeys)
	{
		Jalrono.ApiLF.Static.m_CamServ = new Jalrono.Camera.Net.Server();
		DiscoverCalibSystems(pThis, piKeys);
	}

	internal static unsafe EProperty GetCameraProperty(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar)
	{
		// Maps a parameter id to a camera property by its offset from 131077. For example, 131079
		// gives offset 2 and Gain, and 131091 gives offset 14 and Focus.
		switch ((int)ePar - 131077)
		{
		case 0:
			return EProperty.Exposure;
		case 1:
			return EProperty.TapBalance;
		case 2:
			return EProperty.Gain;
		case 3:
			return EProperty.GainRed;
		case 4:
			return EProperty.GainGreen;
		case 5:
			return EProperty.GainBlue;
		case 6:
			return EProperty.IsColor;
		case 7:
			return EProperty.IsBayer;
		case 8:
			return EProperty.Width;
		case 9:
			return EProperty.Height;
		case 10:
			return EProperty.OffsetX;
		case 11:
			return EProperty.OffsetY;
		case 12:
			return EProperty.Framerate;
		case 13:
			return EProperty.ActualFramerate;
		case 14:
			return EProperty.Focus;
		case 15:
			return EProperty.Iris;
		case 17:
			return EProperty.TapBalanceMode;
		case 18:
			return EProperty.PIVMode;
		case 19:
			return EProperty.IsOpen;
		case 20:
			return EProperty.IsCapturing;
		case 21:
			return EProperty.Temperature;
		case 22:
			return EProperty.TriggerMode;
		case 24:
			return EProperty.HasIPConfig;
		}
		// Offsets 16 and 23 have no case and yield None, as do any offset above 24 and any id
		// below 131077, which gives a negative offset.
		return EProperty.None;
	}

	/// <summary>
	/// This and the following overloads differ only in value type. Each gets the camera index from
	/// the engine and calls the indexed overload in the other partial file, which checks the
	/// parameter and the index.
	/// </summary>
	internal static unsafe void IsParameterSupported(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, bool* bSupported)
	{
		IsParameterSupported(pThis, GetCameraIndex(pThis), ePar, bSupported);
	}

	internal static unsafe void GetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, Jalrono.CRxString* sxValue)
	{
		GetParameter(pThis, GetCameraIndex(pThis), ePar, sxValue);
	}

	internal static unsafe void GetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, uint* uValue)
	{
		GetParameter(pThis, GetCameraIndex(pThis), ePar, uValue);
	}

	internal static unsafe void GetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, double* dValue)
	{
		GetParameter(pThis, GetCameraIndex(pThis), ePar, dValue);
	}

	/// <summary>
	/// The indexed overload always throws NotSupportedException for a list of values; the range
	/// list below behaves the same way.
	/// </summary>
	internal static unsafe void GetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, Jalrono.CRxArrayString* aValue)
	{
		GetParameter(pThis, GetCameraIndex(pThis), ePar, aValue);
	}

	internal static unsafe void SetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, Jalrono.CRxString* sxValue)
	{
		SetParameter(pThis, GetCameraIndex(pThis), ePar, sxValue);
	}

	internal static unsafe void SetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, uint* uValue)
	{
		SetParameter(pThis, GetCameraIndex(pThis), ePar, uValue);
	}

	internal static unsafe void SetParameter(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, double* dValue)
	{
		SetParameter(pThis, GetCameraIndex(pThis), ePar, dValue);
	}

	internal static unsafe void GetParameterRange(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, uint* uMin, uint* uMax)
	{
		GetParameterRange(pThis, GetCameraIndex(pThis), ePar, uMin, uMax);
	}

	internal static unsafe void GetParameterRange(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, double* dMin, double* dMax)
	{
		GetParameterRange(pThis, GetCameraIndex(pThis), ePar, dMin, dMax);
	}

	internal static unsafe void GetParameterRange(Jalrono.ApiLF.CRxLibLF* pThis, Jalrono.ApiLF.EPar.ID ePar, Jalrono.CRxArrayUInt* auValues)
	{
		GetParameterRange(pThis, GetCameraIndex(pThis), ePar, auValues);
	}

	/// <summary>
	/// The branches exclude each other. The camera, refocus and full-band levels each drop a fixed
	/// set of images, any other image parameter drops only VERIFICATION_BAND, and every remaining
	/// parameter leaves all images valid.
	/// </summary>
	internal static unsafe void InvalidateImagesForParameter(Jalrono.ApiLF.CImageManager* pThis, Jalrono.ApiLF.EPar.ID ePar)
	{
		if (ePar == Jalrono.ApiLF.EPar.ID.LEVEL_CAMERA)
		{
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.FULL_BAND);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.FULL_BAND_EXCLVIGNETTING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.FULL_BAND_WBALANCING);
		}
		else if (ePar == Jalrono.ApiLF.EPar.ID.LEVEL_REFOCUS)
		{
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.NORMALIZED_SUBAPERTURE);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.NORMALIZED_SUBAPERTURE_EXCLVIGNETTING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.NORMALIZED_SUBAPERTURE_WBALANCING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.ALL_INFOCUS_IMAGE);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.ALL_INFOCUS_IMAGE_EXCLVIGNETTING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.ALL_INFOCUS_IMAGE_WBALANCING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.REFOCUS_LAYER_BASE);
		}
		else if (ePar == Jalrono.ApiLF.EPar.ID.LEVEL_FULLBAND)
		{
			// The full-band level drops only the vignetting-excluded and white-balanced variants,
			// leaving FULL_BAND, NORMALIZED_SUBAPERTURE and ALL_INFOCUS_IMAGE valid.
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.ALL_INFOCUS_IMAGE_EXCLVIGNETTING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.FULL_BAND_EXCLVIGNETTING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.NORMALIZED_SUBAPERTURE_EXCLVIGNETTING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.ALL_INFOCUS_IMAGE_WBALANCING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.FULL_BAND_WBALANCING);
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.NORMALIZED_SUBAPERTURE_WBALANCING);
		}
		else if (IsImageParameter(ePar))
		{
			InvalidateImage(pThis, Jalrono.ApiLF.EImgID.ID.VERIFICATION_BAND);
		}
	}

	private static bool IsImageParameter(Jalrono.ApiLF.EPar.ID ePar)
	{
		// The ranges rely on the numeric order of EPar.ID and include both ends. For example,
		// FULLBAND_FLEXGRID, FULLBAND_Z_ESTIMATE and every id between them count.
		return ePar == Jalrono.ApiLF.EPar.ID.LEVEL_IMAGE
			|| ePar == Jalrono.ApiLF.EPar.ID.LEVEL_IMAGEARRAY
			|| (ePar >= Jalrono.ApiLF.EPar.ID.FULLBAND_FLEXGRID && ePar <= Jalrono.ApiLF.EPar.ID.FULLBAND_Z_ESTIMATE)
			|| ePar == Jalrono.ApiLF.EPar.ID.LEVEL_SUBAPERTURE
			|| (ePar >= Jalrono.ApiLF.EPar.ID.FULLBAND_RECENTERING && ePar <= Jalrono.ApiLF.EPar.ID.FULLBAND_CURVE180)
			|| (ePar >= Jalrono.ApiLF.EPar.ID.LEVEL_ALLINFOCUSLAYER && ePar <= Jalrono.ApiLF.EPar.ID.ALLINFOCUSLAYER_LAST)
			|| (ePar >= Jalrono.ApiLF.EPar.ID.LEVEL_FILE && ePar <= Jalrono.ApiLF.EPar.ID.FILE_LAST)
			|| (ePar >= Jalrono.ApiLF.EPar.ID.LEVEL_VIEW && ePar <= Jalrono.ApiLF.EPar.ID.VIEW_LAST);
	}

	/// <summary>
	/// The projection type is stored as an int in the first four bytes of the manager.
	/// GetProjectionType reads the same place, so the two must stay in step with the manager's
	/// layout.
	/// </summary>
	internal static unsafe void SetProjectionType(Jalrono.ApiLF.CProjectionManager* pThis, Jalrono.ApiLF.EProjectionType.ID eProjectionType)
	{
		*(int*)pThis = (int)eProjectionType;
	}

	internal static unsafe Jalrono.ApiLF.EProjectionType.ID GetProjectionType(Jalrono.ApiLF.CProjectionManager* pThis)
	{
		return (Jalrono.ApiLF.EProjectionType.ID)(*(int*)pThis);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TransformToSpace(Jalrono.Projection.hh* pThis, Jalrono.hi* vfSpcXPX_pxa, float* dScale, Jalrono.hi* vfSpc2MM_s, Jalrono.Projection.ESpace.ID eTargetSpace, Jalrono.CRxImageFormat* xF)
	{
		// CAMERA and OPTISPHERE share the camera transform with scale 1, and RELATIVE fails
		// without touching the outputs. ABSOLUTE uses *dScale as an input, while GRID lets the
		// native call write it. Any other space returns false.
		switch (eTargetSpace)
		{
		case Jalrono.Projection.ESpace.ID.CAMERA:
		case Jalrono.Projection.ESpace.ID.OPTISPHERE:
			*dScale = 1f;
			return MmToCamera(pThis, vfSpcXPX_pxa, vfSpc2MM_s, xF);
		case Jalrono.Projection.ESpace.ID.RELATIVE:
			return false;
		case Jalrono.Projection.ESpace.ID.ABSOLUTE:
			return MmToAbsolute(pThis, vfSpcXPX_pxa, *dScale, vfSpc2MM_s, xF);
		case Jalrono.Projection.ESpace.ID.GRID:
			return MmToGrid(pThis, vfSpcXPX_pxa, dScale, vfSpc2MM_s, xF);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TransformFromSpace(Jalrono.Projection.hh* pThis, Jalrono.hi* vfSpc2MM_s, float* dScale, Jalrono.hi* vfSpcXPX_pxa, Jalrono.Projection.ESpace.ID eSourceSpace, Jalrono.CRxImageFormat* xF)
	{
		// Mirrors TransformToSpace in the other direction, except that RELATIVE also sets the
		// scale to 0 before failing, and ABSOLUTE hands the scale pointer to the native call.
		switch (eSourceSpace)
		{
		case Jalrono.Projection.ESpace.ID.CAMERA:
		case Jalrono.Projection.ESpace.ID.OPTISPHERE:
			*dScale = 1f;
			return CameraToMm(pThis, vfSpc2MM_s, vfSpcXPX_pxa, xF);
		case Jalrono.Projection.ESpace.ID.RELATIVE:
			*dScale = 0f;
			return false;
		case Jalrono.Projection.ESpace.ID.ABSOLUTE:
			return AbsoluteToMm(pThis, vfSpc2MM_s, dScale, vfSpcXPX_pxa, xF);
		case Jalrono.Projection.ESpace.ID.GRID:
			return GridToMm(pThis, vfSpc2MM_s, dScale, vfSpcXPX_pxa, xF);
		}
		return false;
	}

	internal static unsafe Jalrono.cr* Compose(Jalrono.cr* pThis, Jalrono.cr* pRight, Jalrono.cr* xSencondFrame_l_sf)
	{
		// The composition of pThis and pRight is written into the third frame, but pRight is what
		// is returned; callers wanting the composed frame must read the third argument.
		ComposeFrames(pThis, pRight, xSencondFrame_l_sf);
		return pRight;
	}

	internal static unsafe int GetDimension(Jalrono.Core.Projection.cj* pThis)
	{
		// Always 3, whatever pThis points to.
		return 3;
	}

	internal static double Abs(double tValue)
	{
		// -0.0 is not below zero, so it comes back unchanged.
		return tValue < 0.0 ? -tValue : tValue;
	}

	internal static double Sign(double tA, double tB)
	{
		// Gives the magnitude of tA with the sign of tB, with zero counting as positive: Sign(-3,
		// 0) is 3 and Sign(3, -0.5) is -3.
		double tAbsA = tA < 0.0 ? -tA : tA;
		return tB >= 0.0 ? tAbsA : -tAbsA;
	}

	internal static double Max(double tA, double tB)
	{
		// When either argument is NaN the comparison fails and tB is returned.
		return tA >= tB ? tA : tB;
	}

	internal static double Pythag(double tA, double tB)
	{
		// Computes sqrt(a²+b²) by scaling with the larger magnitude, so the squares cannot
		// overflow. For 3 and 4, the ratio is 0.75 and the result is sqrt(1.5625)·4 = 5.
		double tAbsA = tA < 0.0 ? -tA : tA;
		double tAbsB = tB < 0.0 ? -tB : tB;
		double tRatio;
		if (tAbsA > tAbsB)
		{
			tRatio = tAbsB / tAbsA;
			return Math.Sqrt(tRatio * tRatio + 1.0) * tAbsA;
		}
		if (tAbsB == 0.0)
		{
			// Both magnitudes are zero here, so returning 0 avoids dividing 0 by 0.
			return 0.0;
		}
		tRatio = tAbsA / tAbsB;
		return Math.Sqrt(tRatio * tRatio + 1.0) * tAbsB;
	}

	internal static unsafe void ToNativeString(string sInput, Jalrono.CRxString* sOutput)
	{
		// The ANSI copy lives only for the InitString call and is freed right after it. A null
		// sInput gives InitString a zero pointer, and characters outside the ANSI code page do not
		// survive the conversion.
		IntPtr pInput = Marshal.StringToHGlobalAnsi(sInput);
		InitString(sOutput, (sbyte*)pInput.ToPointer());
		Marshal.FreeHGlobal(pInput);
	}
}
