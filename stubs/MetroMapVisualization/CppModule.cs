// Stand-in declarations for the C++/CLI module start-up code in Module1.cs (IsInDllMain …
// _initatexit_app_domain): the C runtime's functions as externs, its globals as fields, and the
// lock helpers. Nothing runs that code; these only let it compile.
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// gcroot here is an empty 4-byte block with no members, unlike the C++/CLI template of that name,
/// which wraps a GC handle and reaches the managed object through it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gcroot { }

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

namespace CrtImplementationDetails
{
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
	internal class ThisModule { }
	internal class Progress { internal enum State { NotStarted, Started, Finished } }
}

internal unsafe partial class Module1
{
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool InitializedPerProcess, InitializedNative, Initialized, Started, NativeStartedByModule;
	internal static int Loaded, Unloading, ModuleReferenceCount, LockReferenceCount;
	internal static CrtImplementationDetails.Progress.State VtablesProgress, NativeProgress, ProcessProgress, DomainProgress;
	internal static void* LockHandle;
	internal static delegate*<void>* __onexitbegin_m, __onexitend_m, __onexitbegin_app_domain, __onexitend_app_domain;
	internal static uint __exit_list_size, __exit_list_size_app_domain;

	[DllImport("*")] [SuppressUnmanagedCodeSecurity] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool HasPerProcess();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool HasNative();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void InitializeDefaultDomain();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* support);
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void UninitializeDefaultDomain();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void ThrowModuleLoadException(string message, System.Exception innerException);
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException);
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void _app_exit_callback();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void _exit_callback();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void _cexit();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void* _encode_pointer(void* pointer);

	internal static void AddDomainUnloadHandler(System.EventHandler handler) { System.AppDomain.CurrentDomain.DomainUnload += handler; }
	internal static void StoreLockObject(object value) { LockHandle = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(value)); }
	internal static object GetLockObject() { return LockHandle == null ? null : GCHandle.FromIntPtr(new System.IntPtr(LockHandle)).Target; }
	internal static void FreeLockObject() { GCHandle.FromIntPtr(new System.IntPtr(LockHandle)).Free(); LockHandle = null; }
}
