/*
 * Declares the native calls for one device's lifecycle: initialize and check that, open, close,
 * start and stop capture, pull one frame with a temperature reading, release, and fetch the
 * pending exception. Each declaration takes the CNativeDeviceBase pointer first, so every call
 * acts on the same native device object.
 */
using System.Runtime.InteropServices;
using System.Security;
using Jalrono;
using Jalrono.Camera;
using Jalrono.Interop.Runtime30;

// The device operations of the native device layer that Device calls besides those declared in
// Module1.cs (the native library they all bind to: libgigecam, see stubs/gigecam).
internal partial class Module1
{
	/// <summary>
	/// Module name used by these DllImports and by most in Module1.cs; the KERNEL32 and MSVCR100
	/// imports name their own modules.
	/// </summary>
	internal const string Lib = "gigecam";

	/// <summary>
	/// Suppressing the unmanaged-code check skips the per-call security stack walk on each native
	/// call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "InitializeDevice")]
	internal static extern unsafe void InitializeDevice(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "IsDeviceInitialized")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IsDeviceInitialized(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "OpenDevice")]
	internal static extern unsafe void OpenDevice(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "CloseDevice")]
	internal static extern unsafe void CloseDevice(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "StartDeviceCapture")]
	internal static extern unsafe void StartDeviceCapture(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "StopDeviceCapture")]
	internal static extern unsafe void StopDeviceCapture(CNativeDeviceBase* pxBase);

	/// <summary>
	/// The frame goes into pvData, described by iWidth, iHeight and iBytesPerPixel. Temperature and
	/// its status come back through the two out pointers, and the one-byte bool is the call's
	/// result.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "DoCapture")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool DoCapture(CNativeDeviceBase* pxBase, void* pvData, int iWidth, int iHeight, int iBytesPerPixel, double* pdTemperature, uint* puTemperatureStatus);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "ReleaseDevice")]
	internal static extern unsafe void ReleaseDevice(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, EntryPoint = "GetDeviceException")]
	internal static extern unsafe CIException* GetDeviceException(CNativeDeviceBase* pxBase);
}
