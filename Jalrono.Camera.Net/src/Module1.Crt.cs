/*
 * The module start-up and exit state of the C++ runtime that Module1.cs (the assembly's former
 * native half) refers to: flags, exit lists, thread state, and as opaque blocks the runtime's
 * native types its declarations name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	// start-up state: default domain initialized, native vtables initialized, native library initialized
	internal static bool defaultDomainInitialized;
	internal static bool nativeVtablesInitialized;
	internal static bool nativeLibraryInitialized;
	/// <summary>
	/// Set by InitializeModule and cleared by UninitializeModule; defaultDomainInitialized is set
	/// only when InitializeModule runs in the default domain.
	/// </summary>
	internal static bool moduleInitialized;
	// domains using the module
	internal static int domainCount;
	// exit list of the process (begin, end, capacity)
	internal unsafe static delegate*<void>* __onexitbegin_m;
	internal unsafe static delegate*<void>* __onexitend_m;
	internal static ulong __exit_list_size_m;
	// facet list head
	internal unsafe static std._Fac_node* facetListHead;

	/// <summary>
	/// uint.MaxValue means no reason has been recorded yet; IsNativeDllMainCalled treats any other
	/// value as "called".
	/// </summary>
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	/// <summary>
	/// Defaults to __uninitialized, the enum's zero value.
	/// </summary>
	internal static __enative_startup_state __native_startup_state;

	/// <summary>
	/// Functions registered through _atexit_m_appdomain; every access locks the list itself.
	/// </summary>
	private static readonly List<Action> s_lExitCallbacks = new List<Action>();
	/// <summary>
	/// At most one thread state object is held: SetThreadStateObject frees the earlier handle
	/// before allocating the new one, and the handle keeps its target alive until freed.
	/// </summary>
	private static GCHandle s_xThreadState;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDefaultDomain()
	{
		return AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeDllMainCalled()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	// initializes the default domain's part of the module
	internal static void InitializeDefaultDomain()
	{
		defaultDomainInitialized = true;
	}

	// runs the module's initialization in this domain
	internal unsafe static void InitializeModule(LanguageSupport* t)
	{
		// The LanguageSupport pointer is not used.
		if (AppDomain.CurrentDomain.IsDefaultAppDomain())
			InitializeDefaultDomain();
		moduleInitialized = true;
	}

	// uninitializes the module when its last domain goes
	internal static void UninitializeModule()
	{
		moduleInitialized = false;
	}

	// destroys a facet node
	internal unsafe static void DestroyFacetNode(std._Fac_node* f)
	{
	}

	internal static void SetThreadStateObject(object value)
	{
		if (s_xThreadState.IsAllocated)
			s_xThreadState.Free();
		s_xThreadState = GCHandle.Alloc(value);
	}

	internal static object GetThreadStateObject()
	{
		return s_xThreadState.IsAllocated ? s_xThreadState.Target : null;
	}

	internal static void FreeThreadStateObject()
	{
		if (s_xThreadState.IsAllocated)
			s_xThreadState.Free();
	}

	/// <summary>
	/// Copies and clears the list under the lock, then runs the copies outside it, so callbacks
	/// registered while these run are not run in this pass.
	/// </summary>
	internal static void _app_exit_callback()
	{
		Action[] axCallbacks;
		lock (s_lExitCallbacks)
		{
			axCallbacks = s_lExitCallbacks.ToArray();
			s_lExitCallbacks.Clear();
		}
		// Runs in reverse order of registration: A, B, C registered run as C, B, A.
		for (int i = axCallbacks.Length - 1; i >= 0; i--)
			axCallbacks[i]();
	}

	internal static void _exit_callback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Wraps the function pointer in a closure so it can sit in the Action list; always returns 0.
	/// </summary>
	internal unsafe static int _atexit_m_appdomain(delegate*<void> pfn)
	{
		IntPtr pf = (IntPtr)pfn;
		lock (s_lExitCallbacks)
		{
			s_lExitCallbacks.Add(() => ((delegate*<void>)pf)());
		}
		return 0;
	}
}

internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}

internal class Progress
{
	internal enum State
	{
		NotStarted,
		Started,
		Completed
	}
}

internal class ThisModule
{
}

internal class ModuleLoadException : Exception
{
	public ModuleLoadException(string message) : base(message) { }
	public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
}

internal class ModuleLoadExceptionHandlerException : ModuleLoadException
{
	/// <summary>
	/// Keeps a second exception alongside the inner one passed to the base constructor.
	/// </summary>
	public Exception NestedException { get; private set; }

	public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
		: base(message, innerException)
	{
		NestedException = nestedException;
	}
}

/// <summary>
/// A stack, so handlers pushed through AddHandler come off last first; AddHandler locks the stack
/// itself.
/// </summary>
internal class ModuleUninitializer : Stack<EventHandler>
{
	internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

	internal void AddHandler(EventHandler handler)
	{
		lock (this)
		{
			Push(handler);
		}
	}
}

/// <summary>
/// These structs have no fields: only their Size gives them a layout, so sizeof and pointer
/// arithmetic over them use exactly these byte counts.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct LanguageSupport { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct GCHandleSlot { }
[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct NativeMatrix3x3 { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct _s__ThrowInfo { }

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct exception { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Fac_node { }

	internal struct locale
	{
		[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct facet { }
	}
}

// strings, string arrays, matrices and vectors of the calibration types
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct NativeString { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct NativeStringArray { }
[StructLayout(LayoutKind.Sequential, Size = 96)] internal struct NativeMatrix3x4 { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NativeVector2 { }
[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct NativeVector10 { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct NativeVector3 { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct NativeVector6 { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct NativeVector5 { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NativePair { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NativeVector2Base { }
