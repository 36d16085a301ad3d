/*
 * Binds the managed side to the native camera library and carries the module's load, unload and
 * per-thread state plumbing. The Set*Values helpers construct, reset and fill native vectors and
 * matrices in caller storage from double arrays, and GetMatrix3x3Values reads a 3x3 matrix back in
 * the same order SetMatrix3x3Values writes it. RunModuleLoad raises domainCount and runs
 * InitializeModule. On failure it undoes that count through SafeUnloadCleanup, then throws a
 * ModuleLoadException carrying the message kept in a GCHandle slot. OnAppDomainUnload does the
 * matching decrement once per latch. Thread state is reference-counted by AcquireThreadState and
 * ReleaseThreadState and also serves as a Monitor lock object.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Microsoft.VisualC;
using Microsoft.Win32;
using Jalrono;
using Jalrono.Camera;
using Jalrono.Core.Network;
using Jalrono.Interop.Runtime30;
using Jalrono.Interop.Runtime30.Camera;
using std;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these static value fields at one address. The
	/// Reset*Progress methods below set the four Progress.State markers back to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State startupProgress;

	/// <summary>
	/// Set back to false by ClearExitPending.
	/// </summary>
	[FixedAddressValueType]
	internal static bool exitPending;

	[FixedAddressValueType]
	internal static Progress.State unloadProgress;

	[FixedAddressValueType]
	internal static Progress.State shutdownProgress;

	/// <summary>
	/// OnAppDomainUnload sets this to 1 with Interlocked.Exchange, so only the first caller after a
	/// reset runs the unload body. ClearUnloadLatch puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadLatch;

	/// <summary>
	/// OnAppDomainUnload does nothing while this is 0. ClearUnloadRequested zeroes it.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadRequested;

	[FixedAddressValueType]
	internal static Progress.State loadProgress;

	/// <summary>
	/// Entry count of the app-domain exit list. _initatexit_app_domain sets it to 32, which fills a
	/// 256-byte block at eight bytes per entry.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of that list, stored in EncodePointer form, so it has to go through DecodePointer
	/// before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// End of the used part of the list. It equals the start right after _initatexit_app_domain,
	/// which means the list has no entries yet.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Number of AcquireThreadState calls not yet matched by ReleaseThreadState. The state object
	/// is freed when the count returns to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int threadRefCount;

	/// <summary>
	/// Raw GCHandle value. When it is null, GetThreadStateValue returns null, and
	/// SetThreadStateValue sets it to null.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* threadStateHandle;

	/// <summary>
	/// Win32 inverse of EncodePointer for the same process. The reliability contract allows calling
	/// it inside constrained regions.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public unsafe static extern void* DecodePointer(void* Ptr);

	/// <summary>
	/// Encoded form of a null pointer from the C runtime. An encoded null need not be zero, so
	/// encoded slots are checked against this value rather than against null.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public unsafe static extern void* _encoded_null();

	/// <summary>
	/// Both _initatexit methods store their list start through this, so the raw address never sits
	/// in the fields.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public unsafe static extern void* EncodePointer(void* Ptr);

	/// <summary>
	/// Two overloads bind two entry points: this one constructs the address in place at p0 with no
	/// value, and the next one also takes the address as one 32-bit value.
	/// </summary>
	[DllImport(Lib, EntryPoint = "ConstructIPv4")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CRxIPv4* ConstructIPv4(CRxIPv4* p0);

	[DllImport(Lib, EntryPoint = "ConstructIPv4Value")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRxIPv4* ConstructIPv4(CRxIPv4* pxIp, uint uAddress);

	[DllImport(Lib, EntryPoint = "ConstructSubnetmask")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CRxIPv4Subnetmask* ConstructSubnetmask(CRxIPv4Subnetmask* p0);

	[DllImport(Lib, EntryPoint = "ConstructMac")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CRxMAC* ConstructMac(CRxMAC* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe exception* ChainException(exception* p0, exception* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetImageCallback(CNativeDeviceBase* p0, INativeDeviceImageCallback* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* GetArrayIntData(CRxArrayInt* pxArray, ulong uIndex);

	/// <summary>
	/// pxValues receives the property's values as an integer array. GetArrayIntData gives a pointer
	/// to one of its elements by index.
	/// </summary>
	[DllImport(Lib, EntryPoint = "GetDeviceProperty")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetDeviceProperty(CNativeDeviceBase* pxBase, EProperty.ID eProperty, CRxArrayInt* pxValues);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void FreeArrayInt(CRxArrayInt* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRxArrayInt* CreateArrayInt(CRxArrayInt* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe sbyte* GetStringBuffer(CRxString* p0);

	/// <summary>
	/// The value is passed as a native string, whereas GetDeviceProperty returns integers.
	/// </summary>
	[DllImport(Lib, EntryPoint = "SetDeviceProperty")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void SetDeviceProperty(CNativeDeviceBase* pxBase, EProperty.ID eProperty, CRxString* pxValue);

	/// <summary>
	/// CreateString is overloaded: this form binds CreateString with no text, and the
	/// CreateStringText form further down also takes a C string.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe CRxString* CreateString(CRxString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void SetDeviceString(CNativeDeviceBase* p0, EProperty.ID p1, CRxString* p2);

	/// <summary>
	/// The seven-argument overload binds GetNetworkSettings and returns addresses, DHCP and
	/// persistent-IP three-state values and the MAC through out pointers. The four-argument
	/// overload below binds GetAdapterNetworkSettings instead.
	/// </summary>
	[DllImport(Lib, EntryPoint = "GetNetworkSettings")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void GetNetworkSettings(CNativeDeviceBase* pxBase, CRxIPv4* pxIp, CRxIPv4Subnetmask* pxSubnet, CRxIPv4* pxGateway, EThreeState.ID* peDhcp, EThreeState.ID* pePersistentIp, CRxMAC* pxMac);

	/// <summary>
	/// With only pxBase this binds SetIpConfiguration. The overload with addresses and bPersistent
	/// binds SetIpConfigurationValues, and both report an ESetIpCode.ID.
	/// </summary>
	[DllImport(Lib, EntryPoint = "SetIpConfiguration")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ESetIpCode.ID SetIpConfiguration(CNativeDeviceBase* pxBase);

	/// <summary>
	/// bPersistent crosses as a single byte because of the U1 marshaling.
	/// </summary>
	[DllImport(Lib, EntryPoint = "SetIpConfigurationValues")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe ESetIpCode.ID SetIpConfiguration(CNativeDeviceBase* pxBase, CRxIPv4* pxIp, CRxIPv4Subnetmask* pxSubnet, CRxIPv4* pxGateway, [MarshalAs(UnmanagedType.U1)] bool bPersistent);

	[DllImport(Lib, EntryPoint = "GetAdapterNetworkSettings")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetNetworkSettings(CNativeDeviceBase* pxBase, CRxIPv4* pxIp, CRxIPv4Subnetmask* pxSubnet, CRxMAC* pxMac);

	/// <summary>
	/// iTimeoutMs is passed through unchanged, and the result comes back as a one-byte bool.
	/// </summary>
	[DllImport(Lib, EntryPoint = "IsDeviceConnected")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe bool IsDeviceConnected(CNativeDeviceBase* pxBase, int iTimeoutMs);

	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe bool GetDeviceRange(CNativeDeviceBase* p0, sbyte* p1, double* p2, uint* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetDeviceRange(CNativeDeviceBase* p0, sbyte* p1, double* p2, uint* p3);

	/// <summary>
	/// Pixel and data types use the Runtime28 enums, not the Runtime30 namespace imported at the
	/// top.
	/// </summary>
	[DllImport(Lib, EntryPoint = "GetPixelType")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Jalrono.Interop.Runtime28.EPixelType.ID GetPixelType(CNativeDeviceBase* pxBase);

	[DllImport(Lib, EntryPoint = "GetDataType")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Jalrono.Interop.Runtime28.EDataType.ID GetDataType(CNativeDeviceBase* pxBase);

	[DllImport(Lib, EntryPoint = "ResetDevice")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ResetDevice(CNativeDeviceBase* pxBase);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int __CxxQueryExceptionSize();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// bOwner crosses as one byte. The call returns a CNativeDeviceBase pointer tied to the
	/// supplied INativeDeviceDo.
	/// </summary>
	[DllImport(Lib, EntryPoint = "AttachDeviceCallback")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CNativeDeviceBase* AttachDeviceCallback(CNativeDeviceBase* pxBase, INativeDeviceDo* pxDeviceDo, [MarshalAs(UnmanagedType.U1)] bool bOwner);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void FreeException(exception* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CreateStringText", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CRxString* CreateString(CRxString* pxString, sbyte* pcText);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void FreeString(CRxString* p0);

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the name. ReleaseFacNode passes facet nodes to
	/// delete below.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong uSize);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void delete(void* p0);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void SetDistortionParams(CRxLFCameraFormat.SMlaImageDistortion* p0, double p1, double p2, int p3, int p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRxLFCameraFormat* CreateLFCameraFormat(CRxLFCameraFormat* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void FreeLFCameraFormat(CRxLFCameraFormat* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseLFCameraFormat(CRxLFCameraFormat* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetLFCameraFormat(CRxLFCameraFormat* p0, int p1, int p2, double p3, double p4, int p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeString* AssignNativeString(NativeString* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void FreeNativeString(NativeString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe sbyte* GetNativeStringBuffer(NativeString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe ulong GetNativeStringLength(NativeString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeStringArray* CreateNativeStringArray(NativeStringArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeNativeStringArray(NativeStringArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeStringArray* AssignNativeStringArray(NativeStringArray* p0, NativeStringArray* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeMatrix3x3* ConstructMatrix3x3(NativeMatrix3x3* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeMatrix3x3* ConstructMatrix3x3(NativeMatrix3x3* p0, NativeMatrix3x3* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double* GetMatrix3x3Element(NativeMatrix3x3* p0, int p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeMatrix3x3* ResetMatrix3x3(NativeMatrix3x3* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeVector3* CreateVector3(NativeVector3* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeVector3* ResetVector3(NativeVector3* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeVector2* CreateVector2(NativeVector2* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeVector2Base* ResetVector2(NativeVector2Base* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeMatrix3x4* CreateMatrix3x4(NativeMatrix3x4* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeMatrix3x4* ResetMatrix3x4(NativeMatrix3x4* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe double* GetMatrix3x4Element(NativeMatrix3x4* p0, ulong p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeVector10* CreateVector10(NativeVector10* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativeVector10* ResetVector10(NativeVector10* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeVector6* CreateVector6(NativeVector6* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ResetVector6(NativeVector6* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe double* GetVector6Element(NativeVector6* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeVector5* CreateVector5(NativeVector5* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ResetVector5(NativeVector5* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe NativePair* CreatePair(NativePair* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ResetPair(NativePair* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double* GetPairElement(NativePair* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeVector2* MultiplyVector2(NativeVector2* p0, NativeVector2* p1, double* p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double GetVector2Scalar(NativeVector2* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double* GetVector3Element(NativeVector3* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe double* GetVector2Element(NativeVector2Base* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe double* GetVector10Element(NativeVector10* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe double* GetVector5Element(NativeVector5* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void FreeImage(CRxImage* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe CRxImage* CreateImage(CRxImage* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void EncodeFrame(CEncode* p0, NativeString* p1, NativeString* p2, void* p3, uint p4, int p5, uint p6, uint p7);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe byte* GetArrayUCharData(CRxArrayUChar* p0, ulong p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void EncodeWithMemory(CEncode* p0, NativeString* p1, NativeString* p2, IMemory* p3, uint p4, uint p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void FreeEncode(CEncode* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CEncode* CreateEncode(CEncode* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void FreeArrayUChar(CRxArrayUChar* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe CRxArrayUChar* CreateArrayUChar(CRxArrayUChar* p0);

	/// <summary>
	/// Same as ProcessRay below except for the extra CRxLFCameraFormat argument.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ProcessRayWithFormat(Jalrono.File.CRay* p0, sbyte* p1, CRxImage* p2, CRxLFCameraFormat* p3, int p4, int p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ProcessRay(Jalrono.File.CRay* p0, sbyte* p1, CRxImage* p2, int p3, int p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void FreeRay(Jalrono.File.CRay* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Jalrono.File.CRay* CreateRay(Jalrono.File.CRay* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe byte* GetArrayUCharBuffer(CRxArrayUChar* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);

	[DllImport(Lib, EntryPoint = "CreateStatusCallback")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CStatusCallback* CreateStatusCallback(CStatusCallback* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _amsg_exit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void terminate();

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe locale.facet* GetLocaleFacet(locale.facet* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeMemory(void* p0);

	/// <summary>
	/// RunAtExitFacetCleanup passes lock number 0 here and then the same number to ExitFacetLock.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void EnterFacetLock(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ExitFacetLock(int p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* CopyMemory(void* p0, void* p1, ulong p2);

	/// <summary>
	/// Constructs the vector in caller storage at t, resets it, then copies at most two values. For
	/// example { 4.0 } sets element 0 and leaves element 1 as reset, while a third value would be
	/// ignored. The method returns t, and a null array throws NullReferenceException at
	/// aValues.Length.
	/// </summary>
	internal static unsafe NativeVector2* SetVector2Values(NativeVector2* t, double[] aValues)
	{
		CreateVector2(t);
		// Reset and element access take the base type, hence the casts.
		ResetVector2((NativeVector2Base*)t);
		for (int i = 0; i < Math.Min(2, aValues.Length); i++)
		{
			*GetVector2Element((NativeVector2Base*)t, i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// Writes up to twelve values in the flat index order of GetMatrix3x4Element, and elements past
	/// aValues.Length keep their reset value. FillDoubleArray yields exactly twelve values for
	/// this.
	/// </summary>
	internal static unsafe NativeMatrix3x4* SetMatrix3x4Values(NativeMatrix3x4* t, double[] aValues)
	{
		CreateMatrix3x4(t);
		ResetMatrix3x4(t);
		for (int i = 0; i < Math.Min(12, aValues.Length); i++)
		{
			*GetMatrix3x4Element(t, (ulong)i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// An empty array leaves the matrix as reset. Any other array is read as nine values, with
	/// aValues[j * 3 + i] going to element (j, i). So { 1, 2, 3, 4, 5, 6, 7, 8, 9 } puts 6 at (1,
	/// 2), and values past the ninth are ignored.
	/// </summary>
	internal static unsafe NativeMatrix3x3* SetMatrix3x3Values(NativeMatrix3x3* t, double[] aValues)
	{
		ConstructMatrix3x3(t);
		ResetMatrix3x3(t);
		if (aValues.Length != 0)
		{
			// There is no length check inside the loops, so a non-empty array must hold at least
			// nine values or indexing stops with IndexOutOfRangeException.
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					*GetMatrix3x3Element(t, j, i) = aValues[i + j * 3];
				}
			}
		}
		return t;
	}

	/// <summary>
	/// Same pattern as SetVector2Values with ten elements: for example { 1, 2, 3 } fills indices 0
	/// to 2 and leaves 3 to 9 as reset.
	/// </summary>
	internal static unsafe NativeVector10* SetVector10Values(NativeVector10* t, double[] aValues)
	{
		CreateVector10(t);
		ResetVector10(t);
		for (int i = 0; i < Math.Min(10, aValues.Length); i++)
		{
			*GetVector10Element(t, (ulong)i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// Copies at most three values. A longer array such as { 1, 2, 3, 4 } drops the 4.
	/// </summary>
	internal static unsafe NativeVector3* SetVector3Values(NativeVector3* t, double[] aValues)
	{
		CreateVector3(t);
		ResetVector3(t);
		for (int i = 0; i < Math.Min(3, aValues.Length); i++)
		{
			*GetVector3Element(t, i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// Copies at most six values into the reset vector.
	/// </summary>
	internal static unsafe NativeVector6* SetVector6Values(NativeVector6* t, double[] aValues)
	{
		CreateVector6(t);
		ResetVector6(t);
		for (int i = 0; i < Math.Min(6, aValues.Length); i++)
		{
			*GetVector6Element(t, i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// Copies at most five values into the reset vector.
	/// </summary>
	internal static unsafe NativeVector5* SetVector5Values(NativeVector5* t, double[] aValues)
	{
		CreateVector5(t);
		ResetVector5(t);
		for (int i = 0; i < Math.Min(5, aValues.Length); i++)
		{
			*GetVector5Element(t, i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// Copies at most two values into the pair, the same rule as SetVector2Values.
	/// </summary>
	internal static unsafe NativePair* SetPairValues(NativePair* t, double[] aValues)
	{
		CreatePair(t);
		ResetPair(t);
		for (int i = 0; i < Math.Min(2, aValues.Length); i++)
		{
			*GetPairElement(t, i) = aValues[i];
		}
		return t;
	}

	/// <summary>
	/// Reads element (k / 3, k % 3) into array[k], the layout SetMatrix3x3Values writes. A matrix
	/// set from an array therefore reads back as that array's first nine values.
	/// </summary>
	internal static unsafe double[] GetMatrix3x3Values(NativeMatrix3x3* tMat)
	{
		double[] array = new double[9];
		array[0] = *GetMatrix3x3Element(tMat, 0, 0);
		array[1] = *GetMatrix3x3Element(tMat, 0, 1);
		array[2] = *GetMatrix3x3Element(tMat, 0, 2);
		array[3] = *GetMatrix3x3Element(tMat, 1, 0);
		array[4] = *GetMatrix3x3Element(tMat, 1, 1);
		array[5] = *GetMatrix3x3Element(tMat, 1, 2);
		array[6] = *GetMatrix3x3Element(tMat, 2, 0);
		array[7] = *GetMatrix3x3Element(tMat, 2, 1);
		array[8] = *GetMatrix3x3Element(tMat, 2, 2);
		return array;
	}

	/// <summary>
	/// Widens each float to double, which is exact but keeps float rounding: 0.1f comes back as
	/// 0.100000001490116..., not 0.1. An empty input gives an empty result.
	/// </summary>
	internal static double[] ToDoubleArray(float[] aArrayToClone)
	{
		int length = aArrayToClone.Length;
		double[] array = new double[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = aArrayToClone[i];
		}
		return array;
	}

	/// <summary>
	/// Always twelve entries, matching SetMatrix3x4Values. FillDoubleArray(0) gives twelve zeros.
	/// </summary>
	internal static double[] FillDoubleArray(double tValue)
	{
		double[] array = new double[12];
		for (int i = 0; i < 12; i++)
		{
			array[i] = tValue;
		}
		return array;
	}

	/// <summary>
	/// True when __native_dllmain_reason is uint.MaxValue, when __native_vcclrit_reason is anything
	/// but uint.MaxValue, or when the DllMain reason is neither 0 nor 1. For example a reason of 1
	/// with vcclrit at uint.MaxValue gives false, and a reason of 3 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsProcessDetaching()
	{
		return (__native_dllmain_reason == uint.MaxValue) || (__native_vcclrit_reason != uint.MaxValue) || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u);
	}

	/// <summary>
	/// Always throws. nestedException is null when SafeUnloadCleanup caught a throw not derived
	/// from Exception.
	/// </summary>
	internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both overloads always throw. RunModuleLoad passes the message read from the GCHandle slot.
	/// </summary>
	internal static void ThrowModuleLoadFailure(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadFailure(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// OnUnloadRegistrationFailed uses this to subscribe OnAppDomainUnload.
	/// </summary>
	internal static void RegisterUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Returns 0 without reading cookie. The KeepAlive call only touches a boxed constant.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int ReleaseCookieCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True in two cases: in the default domain before defaultDomainInitialized is set, or after
	/// the native DllMain ran while native vtables are uninitialized and native startup is still
	/// __uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunStartupCleanup()
	{
		return (IsDefaultDomain() && !defaultDomainInitialized) || (IsNativeDllMainCalled() && !nativeVtablesInitialized && __native_startup_state == __enative_startup_state.__uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitialized()
	{
		return moduleInitialized;
	}

	/// <summary>
	/// Zeroing the request makes OnAppDomainUnload a no-op until it is set again. Zeroing the
	/// latch, below, lets the next unload through once more.
	/// </summary>
	internal static void ClearUnloadRequested()
	{
		unloadRequested = 0;
	}

	internal static void ClearUnloadLatch()
	{
		unloadLatch = 0;
	}

	internal static void ClearExitPending()
	{
		exitPending = false;
	}

	internal static void ResetStartupProgress()
	{
		startupProgress = Progress.State.NotStarted;
	}

	internal static void ResetShutdownProgress()
	{
		shutdownProgress = Progress.State.NotStarted;
	}

	internal static void ResetLoadProgress()
	{
		loadProgress = Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		unloadProgress = Progress.State.NotStarted;
	}

	/// <summary>
	/// Stores this stage's message in the slot before calling InitializeDefaultDomain. If that call
	/// throws and the exception reaches RunModuleLoad, GetGCHandleTarget then reports this stage. t
	/// needs a handle from InitNativeHandle first.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void OnAppDomainInitFailed(LanguageSupport* t)
	{
		SetGCHandleTarget((GCHandleSlot*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	/// <summary>
	/// Same pattern: the registration-stage message is recorded first, then OnAppDomainUnload is
	/// subscribed through RegisterUninitializer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void OnUnloadRegistrationFailed(LanguageSupport* t)
	{
		SetGCHandleTarget((GCHandleSlot*)t, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializer(OnAppDomainUnload);
	}

	[SecurityCritical]
	internal unsafe static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears defaultDomainInitialized. _cexit runs only if
	/// nativeLibraryInitialized is set, and that flag is cleared with it, so a second call skips
	/// _cexit. Native vtables are marked uninitialized either way, and the result is always 0
	/// regardless of the cookie.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int ProcessExitCallback(void* cookie)
	{
		_exit_callback();
		defaultDomainInitialized = false;
		if (nativeLibraryInitialized)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			nativeLibraryInitialized = false;
		}
		nativeVtablesInitialized = false;
		return 0;
	}

	/// <summary>
	/// Acts only when unloadRequested is nonzero and this call is the one that swaps unloadLatch
	/// from 0 to 1. Repeated unload events therefore run the body once per latch reset.
	/// </summary>
	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		if (unloadRequested != 0 && Interlocked.Exchange(ref unloadLatch, 1) == 0)
		{
			// The count drops before the exit callback, but UninitializeModule runs after it and
			// only at 0. With two domains loaded, the first unload leaves 1 and skips it, and the
			// second reaches 0 and runs it.
			bool lastReference = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				UninitializeModule();
			}
		}
	}

	/// <summary>
	/// Runs the same decrement, callback and uninitialize sequence as OnAppDomainUnload without the
	/// latch check, to undo the increment RunModuleLoad made. A failure here becomes a
	/// ModuleLoadExceptionHandlerException carrying both the original load exception and the new
	/// one.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SafeUnloadCleanup(LanguageSupport* t, Exception innerException)
	{
		try
		{
			bool lastReference = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				UninitializeModule();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedLoadFailure(innerException, nestedException);
		}
		catch
		{
			// Reached for throws that do not derive from Exception, so no nested exception object
			// exists to pass.
			ThrowNestedLoadFailure(innerException, null);
		}
	}

	/// <summary>
	/// Must run before SetGCHandleTarget or GetGCHandleTarget on t, since both read the handle this
	/// stores in the slot.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* InitNativeHandle(LanguageSupport* t)
	{
		AllocGCHandle((GCHandleSlot*)t);
		return t;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. t must not reach the target methods afterwards.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void ReleaseNativeHandle(LanguageSupport* t)
	{
		FreeGCHandle((GCHandleSlot*)t);
	}

	/// <summary>
	/// Counts this domain, initializes the module, and turns any failure into a ModuleLoadException
	/// after undoing the count.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void RunModuleLoad(LanguageSupport* t)
	{
		// Records whether domainCount was raised, so the catch blocks undo the count only when it
		// actually went up.
		bool domainCountRaised = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// A generic message goes into the slot first. Later stages can overwrite it with a
			// more specific one before they run.
			SetGCHandleTarget((GCHandleSlot*)t, "The C++ module failed to load.\n");
			// The increment and the flag sit in the finally of an empty try inside a constrained
			// region. A thread abort therefore cannot land between raising domainCount and
			// recording that it was raised.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				domainCountRaised = true;
			}
			InitializeModule(t);
		}
		catch (Exception ex)
		{
			if (domainCountRaised)
			{
				// SafeUnloadCleanup can itself throw a nested-failure exception, in which case the
				// ThrowModuleLoadFailure below is not reached.
				SafeUnloadCleanup(t, ex);
			}
			// The message is whatever the last SetGCHandleTarget on t stored, at least the generic
			// one set above.
			ThrowModuleLoadFailure(GetGCHandleTarget((GCHandleSlot*)t), ex);
		}
		catch
		{
			if (domainCountRaised)
			{
				SafeUnloadCleanup(t, null);
			}
			ThrowModuleLoadFailure(GetGCHandleTarget((GCHandleSlot*)t), null);
		}
	}

	/// <summary>
	/// Allocates a Normal GCHandle with no target and writes its IntPtr value into the first eight
	/// bytes at t, so the slot must be at least that large.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static GCHandleSlot* AllocGCHandle(GCHandleSlot* t)
	{
		long* ptr = (long*)t;
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*ptr = (long)intPtr.ToPointer();
		return t;
	}

	/// <summary>
	/// Reads the stored handle, frees it, then writes 0 so the slot no longer holds a freed handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGCHandle(GCHandleSlot* t)
	{
		long* ptr = (long*)t;
		IntPtr intPtr = new IntPtr(*ptr);
		GCHandle handle = (GCHandle)intPtr;
		handle.Free();
		*ptr = 0L;
	}

	/// <summary>
	/// Replaces the handle's target with the message, which stays reachable through the handle
	/// until it is replaced or the handle is freed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static GCHandleSlot* SetGCHandleTarget(GCHandleSlot* t, string state)
	{
		long* ptr = (long*)t;
		IntPtr intPtr = new IntPtr(*ptr);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = state;
		return t;
	}

	/// <summary>
	/// Casts the target to string. It returns null when no message was set and throws
	/// InvalidCastException if the target is another type.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetGCHandleTarget(GCHandleSlot* t)
	{
		long* ptr = (long*)t;
		IntPtr intPtr = new IntPtr(*ptr);
		GCHandle handle = (GCHandle)intPtr;
		return (string)handle.Target;
	}

	/// <summary>
	/// Takes facet lock 0 inside a finally, so lockTaken is true exactly when the lock was entered.
	/// The outer finally then releases it even if a node release throws.
	/// </summary>
	internal unsafe static void RunAtExitFacetCleanup()
	{
		bool lockTaken = false;
		int localeLock = 0;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				EnterFacetLock(localeLock);
				lockTaken = true;
			}
			// Unlinks and releases every node until the list is empty. The first pointer-sized
			// field of each node holds the next node.
			while (facetListHead != null)
			{
				_Fac_node* ptr = facetListHead;
				// The next pointer is read before ReleaseFacNode runs, because flags 1 deletes the
				// node and its link with it.
				facetListHead = *(_Fac_node**)facetListHead;
				ReleaseFacNode(ptr, 1u);
			}
		}
		finally
		{
			if (lockTaken)
			{
				ExitFacetLock(localeLock);
			}
		}
	}

	/// <summary>
	/// Runs DestroyFacetNode, then deletes the node only when bit 0 of flags is set: 1 destroys and
	/// deletes, 0 only destroys. When bit 0 is set, the returned f points at freed memory.
	/// </summary>
	internal unsafe static void* ReleaseFacNode(_Fac_node* f, uint flags)
	{
		DestroyFacetNode(f);
		if ((flags & 1) != 0)
		{
			delete(f);
		}
		return f;
	}

	/// <summary>
	/// The &amp; takes a managed function pointer to OnAtExitCleanup, which only works because that
	/// method is static, and hands it to _atexit_m_appdomain.
	/// </summary>
	internal unsafe static void RegisterAtExitCleanup()
	{
		_atexit_m_appdomain(&OnAtExitCleanup);
	}

	internal static void OnAtExitCleanup()
	{
		RunAtExitFacetCleanup();
	}

	/// <summary>
	/// Rebuilds a GCHandle from threadStateHandle and returns that handle struct boxed as
	/// ValueType, not the handle's Target.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetThreadStateValue()
	{
		if (threadStateHandle != null)
		{
			IntPtr intPtr = new IntPtr(threadStateHandle);
			return (ValueType)GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// Clears threadStateHandle before storing value, so GetThreadStateValue returns null
	/// afterwards until the field is set again.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetThreadStateValue(object value)
	{
		threadStateHandle = null;
		SetThreadStateObject(value);
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasThreadState()
	{
		return GetThreadStateObject() != null;
	}

	/// <summary>
	/// Creates the state object on first use, then increments. After three acquires threadRefCount
	/// is 3, and three ReleaseThreadState calls are needed before the object is freed.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AcquireThreadState()
	{
		if (!HasThreadState())
		{
			SetThreadStateValue(new object());
			// Starting at 0 here drops any count left over from an earlier state object.
			threadRefCount = 0;
		}
		threadRefCount++;
	}

	/// <summary>
	/// Frees only on the exact step to 0. A release with no matching acquire drives the count
	/// negative and frees nothing.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseThreadState()
	{
		threadRefCount--;
		if (threadRefCount == 0)
		{
			FreeThreadStateObject();
		}
	}

	/// <summary>
	/// Locks on the thread state object, so a prior AcquireThreadState is needed, because
	/// Monitor.Enter throws ArgumentNullException on null.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterStateLock()
	{
		Monitor.Enter(GetThreadStateObject());
	}

	/// <summary>
	/// Must run on the thread that entered, since Monitor.Exit throws SynchronizationLockException
	/// when that thread does not hold the lock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitStateLock()
	{
		Monitor.Exit(GetThreadStateObject());
	}

	/// <summary>
	/// Returns false and skips locking when no thread state exists, instead of handing null to
	/// Monitor.Enter.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterStateLock()
	{
		bool result = false;
		if (HasThreadState())
		{
			EnterStateLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Counterpart of TryEnterStateLock: unlocks only if the state object exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitStateLock()
	{
		bool result = false;
		if (HasThreadState())
		{
			ExitStateLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Reports whether the state object exists after the acquire. The _initatexit methods allocate
	/// their lists only when it does.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireAndCheck()
	{
		AcquireThreadState();
		return HasThreadState();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseThreadStateAndDone()
	{
		ReleaseThreadState();
	}

	/// <summary>
	/// Allocates 256 bytes for 32 eight-byte function-pointer entries. The start is stored encoded,
	/// the end is set equal to it to mark the list empty, and the method returns 1. It returns 0
	/// when AcquireAndCheck fails, and Marshal.AllocHGlobal throws OutOfMemoryException rather than
	/// returning null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (AcquireAndCheck())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same allocation for the app-domain list, but this returns 1 even when AcquireAndCheck is
	/// false and nothing was allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		if (AcquireAndCheck())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Handle of the module that declares ThisModule. ResolveFunctionPointer resolves tokens
	/// against it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the incoming pointer value as a metadata method token: it is cut through long to its
	/// low 32 bits and resolved in this module. The method's native entry point is returned as a
	/// function pointer.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(long)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
