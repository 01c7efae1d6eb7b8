// Stand-in declarations for the C++/CLI module start-up code in Module1.cs (IsInDllMain …
// _initatexit_app_domain): the C runtime's functions as externs, its globals as fields, and the
// lock helpers. No job runs that code; these only let it compile.
using System.Runtime.InteropServices;
using System.Security;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct o { }

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

namespace g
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
	internal static bool kr, kt, ks, ke, lc;
	internal static int kj, jz, ku, lk;
	internal static g.Progress.State km, kh, kp, kc;
	internal static void* lj;
	internal static delegate*<void>* lh, li, __onexitbegin_app_domain, __onexitend_app_domain;
	internal static uint lg, __exit_list_size_app_domain;

	[DllImport("*")] [SuppressUnmanagedCodeSecurity] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool wx();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool wy();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void xb();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void xp(g.LanguageSupport* support);
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void xs();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void bjj(string message, System.Exception innerException);
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void bjl(System.Exception innerException, System.Exception nestedException);
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void _app_exit_callback();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void _exit_callback();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void _cexit();
	[DllImport("*")] [SuppressUnmanagedCodeSecurity] internal static extern void* _encode_pointer(void* pointer);

	internal static void bjm(System.EventHandler handler) { System.AppDomain.CurrentDomain.DomainUnload += handler; }
	internal static void yf(object value) { lj = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(value)); }
	internal static object yg() { return lj == null ? null : GCHandle.FromIntPtr(new System.IntPtr(lj)).Target; }
	internal static void yh() { GCHandle.FromIntPtr(new System.IntPtr(lj)).Free(); lj = null; }
}
