/*
 * Declares fixed-size value types marked as native C++ classes, plus shared static state and
 * module unload support. Each sized struct names one 8-byte field but reserves its full byte count
 * through StructLayout, and its CopyValue and Release helpers hand raw pointers to Module1
 * functions. ModuleUninitializer collects EventHandler delegates under a lock and runs them,
 * newest first, when the application domain unloads or the process exits. The exception types in
 * namespace b carry a primary and a nested exception and keep both through serialization and
 * ToString.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Drawing;
using Microsoft.Win32;
using Microsoft.VisualC;

namespace Jalrono
{
	/// <summary>
	/// The layout reserves 24 bytes although only m_data, which is 8 bytes, is named, so the other
	/// 16 bytes are reachable only through a pointer.
	/// </summary>
	[StructLayout ( LayoutKind.Sequential, Size = 24 )]
	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits ( 64 )]
	[CLSCompliant ( false )]
	public unsafe struct CRxString
	{
		private long m_data;
		
		/// <summary>
		/// Both arguments are raw pointers, so each must point at storage that stays in place for
		/// the call, such as a local, a fixed block or unmanaged memory.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static void CopyValue ( CRxString* s0, CRxString* s1 )
		{
			global::Module1.CopyBuffer ( s0, s1 );
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void Release ( CRxString* _0 )
		{
			global::Module1.ReleaseBuffer ( _0 );
		}
	}
}
namespace std
{
	/// <summary>
	/// Same pattern at 40 bytes: 8 named and 32 reserved.
	/// </summary>
	[StructLayout ( LayoutKind.Sequential, Size = 40 )]
	[NativeCppClass]
	[UnsafeValueType]
	[DebugInfoInPDB]
	[MiscellaneousBits ( 64 )]
	internal unsafe struct NativeBlock40
	{
		private long m_data;
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void CopyValue ( NativeBlock40* s0, NativeBlock40* s1 )
		{
			global::Module1.CopyBuffer ( s0, s1 );
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void Release ( NativeBlock40* _0 )
		{
			global::Module1.ReleaseBuffer ( _0 );
		}
	}
}
namespace Jalrono
{
	[StructLayout ( LayoutKind.Sequential, Size = 24 )]
	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits ( 64 )]
	internal unsafe struct NativeValue24
	{
		private long m_data;
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void CopyValue ( NativeValue24* s0, NativeValue24* s1 )
		{
			global::Module1.CopyBuffer ( s0, s1 );
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void Release ( NativeValue24* _0 )
		{
			global::Module1.ReleaseBuffer ( _0 );
		}
	}
}
namespace std
{
	[StructLayout ( LayoutKind.Sequential, Size = 32 )]
	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits ( 64 )]
	internal unsafe struct NativeBlock32
	{
		private long m_data;
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void CopyValue ( NativeBlock32* s0, NativeBlock32* s1 )
		{
			global::Module1.CopyBuffer ( s0, s1 );
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void Release ( NativeBlock32* _0 )
		{
			global::Module1.ReleaseBuffer ( _0 );
		}
	}
}
namespace Jalrono
{
	[StructLayout ( LayoutKind.Sequential, Size = 24 )]
	[NativeCppClass]
	[MiscellaneousBits ( 64 )]
	[DebugInfoInPDB]
	internal unsafe struct NativeRecord24
	{
		private long m_data;
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void CopyValue ( NativeRecord24* s0, NativeRecord24* s1 )
		{
			global::Module1.CopyBuffer ( s0, s1 );
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void Release ( NativeRecord24* _0 )
		{
			global::Module1.ReleaseBuffer ( _0 );
		}
	}
}
namespace Jalrono.ApiLF
{
	internal unsafe partial class StatusMessageDelegateNET
	{
		/// <summary>
		/// The Context property stores and returns this pointer as given, and nothing here checks
		/// or frees it.
		/// </summary>
		private void* m_pContext;
		
		public StatusMessageDelegateNET()
		{
			dzk = 0L;
		}
		
		public void* Context
		{
			get
			{
				return m_pContext;
			}
			set
			{
				m_pContext = value;
			}
		}
	}
}
namespace Jalrono.ApiLF
{
	/// <summary>
	/// Every field here is static and starts null, so readers must handle null until the fields are
	/// assigned, and nothing here locks them.
	/// </summary>
	internal class Static
	{
		public static Jalrono.Camera.Net.Server m_CamServ;
		public static Jalrono.Net.ImageMoniker[] m_aImgCam;
		public static List<StatusMessageDelegateNET> m_lStatusMessageDelegateList;
		public static Jalrono.Camera.Net.CalibSystem[] sm_aCalibSystem;
		public static List<Jalrono.Camera.Net.CalibSystem> m_lAllCalibSystems;
	}
}
namespace std
{
	/// <summary>
	/// Has no fields and no explicit size, so CopyValue receives only its address.
	/// </summary>
	[DebugInfoInPDB]
	[NativeCppClass]
	[MiscellaneousBits ( 64 )]
	internal unsafe struct NativeCopyHelper
	{
		[System.Runtime.CompilerServices.SpecialName]
		public static void CopyValue ( NativeCopyHelper* s0, NativeCopyHelper* s1 )
		{
			global::Module1.CopyBuffer ( s0, s1 );
		}
	}
}
namespace b
{
	[Serializable]
	internal class ModuleLoadException : Exception
	{
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
		
		/// <summary>
		/// Needed so that a [Serializable] exception can be rebuilt when it is deserialized.
		/// </summary>
		protected ModuleLoadException ( SerializationInfo info, StreamingContext context ) : base ( info, context )
		{
		}
		
		public ModuleLoadException ( string message, Exception innerException ) : base ( message, innerException )
		{
		}
		
		public ModuleLoadException ( string message ) : base ( message )
		{
		}
	}
	
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
		private Exception nestedException;
		
		protected ModuleLoadExceptionHandlerException ( SerializationInfo info, StreamingContext context ) : base ( info, context )
		{
			// Reads the key that GetObjectData writes, so the two names must stay identical or the
			// nested exception is lost.
			NestedException = (Exception) info.GetValue ( "NestedException", typeof ( Exception ) );
		}
		public ModuleLoadExceptionHandlerException ( string message, Exception innerException, Exception nestedException ) : base ( message, innerException )
		{
			NestedException = nestedException;
		}
		public Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}
		public override string ToString ()
		{
			string inner;
			string nested;
			if ( InnerException != null )
			{
				inner = InnerException.ToString ();
			}
			else
			{
				inner = string.Empty;
			}
			if ( NestedException != null )
			{
				nested = NestedException.ToString ();
			}
			else
			{
				nested = string.Empty;
			}
			// The placeholders take the type name, the message, the primary text and the nested
			// text, each replaced by an empty string when null. For example, Message "load failed"
			// with no inner exception gives a primary section with only an empty line between its
			// start and end markers.
			return string.Format ( formatString, new object[] { GetType (), (Message != null) ? Message : string.Empty, (inner != null) ? inner : string.Empty, (nested != null) ? nested : string.Empty } );
		}
		[System.Security.SecurityCritical]
		public override void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData ( info, context );
			info.AddValue ( "NestedException", NestedException, typeof ( Exception ) );
		}
	}
	
	internal class ModuleUninitializer : System.Collections.Stack
	{
		/// <summary>
		/// Created in the static constructor before the singleton, so it exists before any
		/// AddHandler call.
		/// </summary>
		private static object @lock;
		internal static ModuleUninitializer _ModuleUninitializer;
		
		[System.Security.SecuritySafeCritical]
		internal void AddHandler ( EventHandler handler )
		{
			bool lockTaken = false;
			// Prepared regions plus Monitor.Enter with lockTaken let the finally release the lock
			// only when it was really taken, even if an asynchronous exception strikes between the
			// two.
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions ();
				System.Threading.Monitor.Enter ( @lock, ref lockTaken );
				// Preparing the delegate now lets it run later during unload without first being
				// compiled.
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate ( handler );
				Push ( handler );
			}
			finally
			{
				if ( lockTaken )
					System.Threading.Monitor.Exit ( @lock );
			}
		}
		
		[System.Security.SecurityCritical]
		static ModuleUninitializer ()
		{
			@lock = new object ();
			_ModuleUninitializer = new ModuleUninitializer ();
		}
		
		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer ()
		{
			// One handler serves both events, so the stack runs on domain unload and on process
			// exit.
			EventHandler handler = new EventHandler ( SingletonDomainUnload );
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}
		
		[System.Runtime.ConstrainedExecution.PrePrepareMethod]
		[System.Security.SecurityCritical]
		private void SingletonDomainUnload ( object source, EventArgs arguments )
		{
			System.Collections.IEnumerator enumerator;
			IDisposable disposable;
			bool lockTaken = false;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions ();
				System.Threading.Monitor.Enter ( @lock, ref lockTaken );
				// A Stack enumerates newest first, so handlers run in reverse order of AddHandler,
				// and the one added last runs first.
				enumerator = GetEnumerator ();
				try
				{
					// An exception from a handler ends the loop and skips the older handlers,
					// while both finally blocks still dispose the enumerator and release the lock.
					while ( enumerator.MoveNext () )
					{
						( (EventHandler) enumerator.Current ) ( source, arguments );
					}
				}
				finally
				{
					disposable = enumerator as IDisposable;
					if ( disposable != null )
					{
						disposable.Dispose ();
					}
				}
			}
			finally
			{
				if ( lockTaken )
					System.Threading.Monitor.Exit ( @lock );
			}
		}
	}
}
/// <summary>
/// These global structs request 35 to 41 bytes, one byte apart, and each names only an 8-byte field
/// and has no copy or release helpers.
/// </summary>
[StructLayout ( LayoutKind.Sequential, Size = 35 )]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits ( 65 )]
[UnsafeValueType]
internal unsafe struct NativeBlock35
{
	private long m_data;
	
}

[StructLayout ( LayoutKind.Sequential, Size = 36 )]
[NativeCppClass]
[UnsafeValueType]
[DebugInfoInPDB]
[MiscellaneousBits ( 65 )]
internal unsafe struct NativeBlock36
{
	private long m_data;
	
}

[StructLayout ( LayoutKind.Sequential, Size = 37 )]
[DebugInfoInPDB]
[UnsafeValueType]
[NativeCppClass]
[MiscellaneousBits ( 65 )]
internal unsafe struct NativeBlock37
{
	private long m_data;
	
}

[StructLayout ( LayoutKind.Sequential, Size = 38 )]
[DebugInfoInPDB]
[NativeCppClass]
[UnsafeValueType]
[MiscellaneousBits ( 65 )]
internal unsafe struct NativeBlock38
{
	private long m_data;
	
}

[StructLayout ( LayoutKind.Sequential, Size = 39 )]
[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits ( 65 )]
internal unsafe struct NativeBlock39
{
	private long m_data;
	
}

[StructLayout ( LayoutKind.Sequential, Size = 40 )]
[DebugInfoInPDB]
[UnsafeValueType]
[MiscellaneousBits ( 65 )]
[NativeCppClass]
internal unsafe struct NativeRecord40
{
	private long m_data;
	
}

[StructLayout ( LayoutKind.Sequential, Size = 41 )]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits ( 65 )]
[UnsafeValueType]
internal unsafe struct NativeRecord41
{
	private long m_data;
	
}
