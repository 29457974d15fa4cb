// Stand-in for the Visual C++ CLR module-startup support (the C runtime's mixed-assembly
// load/unload code). Module1.cs's load/unload helpers name these; nothing public reaches them,
// so they are declarations with the plainest bodies.
using System.Runtime.CompilerServices;
using CrtImplementationDetails;

namespace CrtImplementationDetails
{
	internal static class Progress
	{
		internal enum State { NotStarted, Started, Finished }
	}

	internal struct LanguageSupport { public System.IntPtr Handle; }

	internal struct HandleCell { public System.IntPtr Handle; }

	internal class ThisModule { }
}

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

internal partial class Module1
{
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool InitializedPerProcess;
	internal static bool InitializedNative;
	internal static bool InitializedNativeFromCctor;
	internal static bool Entered;
	internal static int AppDomainCount;
	internal unsafe static delegate*<void>* __onexitbegin_m;
	internal unsafe static delegate*<void>* __onexitend_m;
	internal static uint __exit_list_size;
	internal unsafe static std._Fac_node* _Fac_head;
	private static object AppDomainLockObject;

	internal static bool HasPerProcess() { return false; }
	internal static bool HasNative() { return false; }
	internal static void _app_exit_callback() { }
	internal static void _exit_callback() { }
	internal static void RunDefaultDomainUninitialize() { }
	internal unsafe static void InitializeModule(LanguageSupport* languageSupport) { }
	internal static void InitializeDefaultAppDomainState() { }
	internal static void StoreAppDomainObject(object value) { AppDomainLockObject = value; }
	internal static object GetLockObject() { return AppDomainLockObject; }
	internal static void ClearAppDomainObject() { AppDomainLockObject = null; }
	/// <summary>
	/// This returns 0 without recording the function, so nothing registered here runs at unload,
	/// unlike the C runtime's version, which keeps it on the domain's exit list.
	/// </summary>
	internal unsafe static int _atexit_m_appdomain(delegate*<void> function) { return 0; }
	internal unsafe static void FacNodeDestructor(std._Fac_node* node) { }
}
