/*
 * Connects a managed module to native C runtime and Win32 code, and supplies raw helpers that work
 * on native structures at fixed byte offsets. Startup runs through RunNativeMain. It adds this
 * domain to AppDomainCount, records a phase message in a GCHandle cell, and turns any failure into
 * a module-load exception. OnAppDomainUnload and FinishAppDomainExit later take the count back
 * down and run the exit callbacks. A counted lock object guards the exit lists that the
 * _initatexit methods set up, and locale facets sit in a linked list that is freed at module exit.
 * The other helpers read and write cString, cColour, cPop3Object, file wrapper and cMapManager
 * memory by offset, and the script routines split a shared text buffer into tokens by briefly
 * writing a terminator into it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;
using BRISATO.IO;
using Populous.Maps;
using cColour = BRISATO.Graphics.Colour.cColour;
using cString = BRISATO.Text.cString;

internal partial class Module1
{
	/// <summary>
	/// Once-only guard for OnAppDomainUnload: Interlocked.Exchange sets it to 1, so only the first
	/// caller that sees 0 runs the exit sequence. FixedAddressValueType keeps this static at one
	/// address for the life of the domain.
	/// </summary>
	[FixedAddressValueType]
	internal static int ExitGuard;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State ProgressStateA;

	[FixedAddressValueType]
	internal static bool IsShuttingDown;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State ProgressStateB;

	/// <summary>
	/// OnAppDomainUnload does nothing while this is 0, so unload events that arrive before exit
	/// registration is marked are ignored.
	/// </summary>
	[FixedAddressValueType]
	internal static int ExitRegistered;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State ProgressStateC;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State ProgressStateD;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Start of the per-domain exit list, stored in the form returned by _encode_pointer. It has to
	/// be decoded before the entries are read.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the domain object. GetAppDomainObject treats null as no handle, and
	/// both store paths set it to null before storing a new object.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* AppDomainHandle;

	/// <summary>
	/// Counts calls to EnsureAppDomainObject that have not yet been released. ReleaseLock and
	/// ReleaseLockDepth clear the lock object when the count returns to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockDepth;

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _getFiberPtrId();

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_amsg_exit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	[DllImport("msvcm90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ThrowModuleLoadException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0, Exception p1);

	[DllImport("msvcm90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ThrowModuleLoadException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0);

	[DllImport("msvcm90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReportBreak", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportBreak();

	[DllImport("msvcm90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReportNestedFailure", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportNestedFailure(Exception p0, Exception p1);

	[DllImport("msvcm90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegisterUnloadHandler", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterUnloadHandler(EventHandler p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encode_pointer(void* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _decode_pointer(void* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encoded_null();

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "FacetDecref", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.locale.facet* FacetDecref(std.locale.facet* p0);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "CopyNativeString", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.NativeString* CopyNativeString(std.NativeString* p0, std.NativeString* p1);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "DestroyNativeString", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyNativeString(std.NativeString* p0);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "NativeStringCStr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* NativeStringCStr(std.NativeString* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FreeMemory(void* p0);

	/// <summary>
	/// EnterLockit and ExitLockit take a lock kind number and must be called in pairs with the same
	/// kind. _Fac_tidy_m uses kind 0.
	/// </summary>
	[DllImport("msvcp90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "EnterLockit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void EnterLockit(int p0);

	[DllImport("msvcp90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ExitLockit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ExitLockit(int p0);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "CopyException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* CopyException(std.exception* p0, std.exception* p1);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "DestroyException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyException(std.exception* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void abort();

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "CopyNativeValue", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.NativeValue* CopyNativeValue(std.NativeValue* p0, std.NativeValue* p1);

	[DllImport("msvcp90", CallingConvention = CallingConvention.ThisCall, EntryPoint = "ExceptionWhat", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* ExceptionWhat(std.exception* p0);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetLastError", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetLastError();

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "lstrcmpiA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int lstrcmpiA(sbyte* p0, sbyte* p1);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "lstrlenA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int lstrlenA(sbyte* p0);

	/// <summary>
	/// The managed names differ from the entry points. NextRandom binds to rand, _time64 to time
	/// and CompareStrings to strcmp.
	/// </summary>
	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "rand", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int NextRandom();

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "srand", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void srand(uint p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "time", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern long _time64(long* p0);

	[DllImport("user32", CallingConvention = CallingConvention.StdCall, EntryPoint = "SendMessageW", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);

	[DllImport("user32", CallingConvention = CallingConvention.StdCall, EntryPoint = "PostQuitMessage", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void PostQuitMessage(int p0);

	[DllImport("user32", CallingConvention = CallingConvention.StdCall, EntryPoint = "PostMessageA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fwrite", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fopen", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern _iobuf* fopen(sbyte* p0, sbyte* p1);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fread", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fclose", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int fclose(_iobuf* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ftell", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ftell(_iobuf* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fseek", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int fseek(_iobuf* p0, int p1, int p2);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ferror", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ferror(_iobuf* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcmp", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CompareStrings(sbyte* p0, sbyte* p1);

	[DllImport("shlwapi", CallingConvention = CallingConvention.StdCall, EntryPoint = "PathFindExtensionA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* PathFindExtensionA(sbyte* p0);

	[DllImport("comdlg32", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetSaveFileNameA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetSaveFileNameA(tagOFNA* p0);

	[DllImport("comdlg32", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetOpenFileNameA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetOpenFileNameA(tagOFNA* p0);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetCurrentDirectoryA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint GetCurrentDirectoryA(uint p0, sbyte* p1);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "WriteFile", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReadFile", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseHandle", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CloseHandle(void* p0);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetFileSizeEx", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetFileSizeEx(void* p0, _LARGE_INTEGER* p1);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateFileA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcat", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* strcat(sbyte* p0, sbyte* p1);

	[DllImport("user32", CallingConvention = CallingConvention.StdCall, EntryPoint = "MessageBoxA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

	[DllImport("user32", CallingConvention = CallingConvention.StdCall, EntryPoint = "SendMessageA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);

	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetCurrentDirectoryA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SetCurrentDirectoryA(sbyte* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strncpy", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcpy", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* strcpy(sbyte* p0, sbyte* p1);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* AllocateMemory(uint p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memset", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memset(void* p0, int p1, uint p2);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strlen", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint strlen(sbyte* p0);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* CopyMemory(void* p0, void* p1, uint p2);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strstr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* NativeStrStr(sbyte* p0, sbyte* p1);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strrchr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* NativeStrRChr(sbyte* p0, int p1);

	[DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strchr", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* NativeStrChr(sbyte* p0, int p1);

	/// <summary>
	/// Returns true for any DllMain reason other than uint.MaxValue, which means a reason has been
	/// recorded. IsVcclritUninitialized applies the same test to the vcclrit reason.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainUninitialized()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainProcessAttach()
	{
		return __native_dllmain_reason == 1u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainProcessDetach()
	{
		return __native_dllmain_reason == 0u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclritUninitialized()
	{
		return __native_vcclrit_reason != uint.MaxValue;
	}

	/// <summary>
	/// Returns true, meaning the native exit is skipped, in three cases: the DllMain reason is
	/// still uint.MaxValue, a vcclrit reason is set, or the DllMain reason is neither 1 (attach)
	/// nor 0 (detach). It returns false only when the reason is 1 or 0 and no vcclrit reason is
	/// present.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldSkipNativeExit()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}

	internal unsafe static int UnusedCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Returns true while work is still pending. That is when per-process initialization exists but
	/// has not run, or when native initialization exists, has not run, and the native startup state
	/// is still __uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupDone()
	{
		if (HasPerProcess() && !InitializedPerProcess || HasNative() && !InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsReady()
	{
		return Entered;
	}

	internal static void ResetExitRegistered()
	{
		ExitRegistered = 0;
	}

	internal static void ResetExitGuard()
	{
		ExitGuard = 0;
	}

	internal static void ResetShuttingDown()
	{
		IsShuttingDown = false;
	}

	internal static void ResetProgressStateC()
	{
		ProgressStateC = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetProgressStateB()
	{
		ProgressStateB = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetProgressStateD()
	{
		ProgressStateD = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetProgressStateA()
	{
		ProgressStateA = CrtImplementationDetails.Progress.State.NotStarted;
	}

	/// <summary>
	/// Stores the phase message in the language support cell before the work starts. If the work
	/// throws, RunNativeMain reads back this text for the module-load exception.
	/// </summary>
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* languageSupport)
	{
		SetHandleTarget((HandleCell*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomainState();
	}

	/// <summary>
	/// Sets the failure message first, then hooks OnAppDomainUnload so that the exit sequence runs
	/// when the domain unloads.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(LanguageSupport* languageSupport)
	{
		SetHandleTarget((HandleCell*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback and clears the initialization flags. _cexit runs, and the native
	/// startup state is reset, only when native init was started from the static constructor. That
	/// lets a later load start native init again. It always returns 0.
	/// </summary>
	internal unsafe static int NativeExitCallback(void* cookie)
	{
		_exit_callback();
		InitializedPerProcess = false;
		if (InitializedNativeFromCctor)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			InitializedNativeFromCctor = false;
		}
		InitializedNative = false;
		return 0;
	}

	/// <summary>
	/// Runs at most once per domain, and only after ExitRegistered is set. The domain's app exit
	/// callback always runs. The default domain teardown runs only when this decrement brings
	/// AppDomainCount to 0, so it happens once, after the last domain leaves.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		if (ExitRegistered != 0 && Interlocked.Exchange(ref ExitGuard, 1) == 0)
		{
			// The decrement is taken before the callback runs so that the zero test reflects this
			// domain leaving, even if the callback changes other state.
			bool isZero = Interlocked.Decrement(ref AppDomainCount) == 0;
			_app_exit_callback();
			if (isZero)
			{
				RunDefaultDomainUninitialize();
			}
		}
	}

	/// <summary>
	/// Undoes the AppDomainCount increment from RunNativeMain after a failed load. Any exception
	/// raised during this cleanup is reported with the original load failure as a nested failure
	/// rather than replacing it.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void FinishAppDomainExit(LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			bool isZero = Interlocked.Decrement(ref AppDomainCount) == 0;
			RunAppExitCallback();
			if (isZero)
			{
				RunDefaultDomainUninitialize();
			}
		}
		catch (Exception e)
		{
			ReportNestedFailure(innerException, e);
		}
		catch
		{
			ReportNestedFailure(innerException, null);
		}
	}

	/// <summary>
	/// Drives module startup. It labels the phase, counts this domain in, and then runs
	/// InitializeModule. On any failure it undoes the count if the count was taken and rethrows as
	/// a module-load exception that carries the last phase message.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void RunNativeMain(LanguageSupport* languageSupport)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleTarget((HandleCell*)languageSupport, "The C++ module failed to load.\n");
			// The increment sits in the finally block of an empty try inside a constrained region,
			// so a thread abort cannot separate the increment from the flag being set. The catch
			// blocks rely on the flag to decide whether FinishAppDomainExit must undo the count.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref AppDomainCount);
				flag = true;
			}
			InitializeModule(languageSupport);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				FinishAppDomainExit(languageSupport, innerException);
			}
			// The message is read back from the cell, so the exception text names whichever phase
			// was recorded last before the failure.
			ThrowModuleLoadException(GetHandleTarget((HandleCell*)languageSupport), innerException);
		}
		catch
		{
			if (flag)
			{
				FinishAppDomainExit(languageSupport, null);
			}
			ThrowModuleLoadException(GetHandleTarget((HandleCell*)languageSupport), (Exception)null);
		}
	}

	/// <summary>
	/// Sets up the language support block by putting a fresh, empty GCHandle into its first
	/// pointer-sized slot. FreeLanguageSupport must release it later.
	/// </summary>
	internal unsafe static LanguageSupport* AllocateLanguageSupport(LanguageSupport* languageSupport)
	{
		AllocateHandleCell((HandleCell*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void FreeLanguageSupport(LanguageSupport* languageSupport)
	{
		FreeHandleCell((HandleCell*)languageSupport);
	}

	/// <summary>
	/// Allocates a normal GCHandle that holds null and writes its IntPtr value into the cell.
	/// SetHandleTarget and GetHandleTarget work through this stored value.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static HandleCell* AllocateHandleCell(HandleCell* area2Alloc)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(IntPtr*)area2Alloc = handle;
		return area2Alloc;
	}

	/// <summary>
	/// Frees the handle and zeroes the cell. Calling SetHandleTarget or GetHandleTarget on the cell
	/// afterwards would act on a zero handle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeHandleCell(HandleCell* area2Alloc)
	{
		IntPtr handle = *(IntPtr*)area2Alloc;
		GCHandle gCHandle = (GCHandle)handle;
		gCHandle.Free();
		*(IntPtr*)area2Alloc = IntPtr.Zero;
	}

	/// <summary>
	/// Changes the target of the existing handle rather than allocating a new one, so the cell
	/// keeps the same handle value for its whole life.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static HandleCell* SetHandleTarget(HandleCell* area2Alloc, string message)
	{
		IntPtr handle = *(IntPtr*)area2Alloc;
		GCHandle gCHandle = (GCHandle)handle;
		gCHandle.Target = message;
		return area2Alloc;
	}

	/// <summary>
	/// Casts the target to string. This matches the string targets written by SetHandleTarget.
	/// </summary>
	internal unsafe static string GetHandleTarget(HandleCell* area2Alloc)
	{
		IntPtr handle = *(IntPtr*)area2Alloc;
		GCHandle gCHandle = (GCHandle)handle;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Rebuilds a GCHandle from the stored raw pointer and returns it boxed. It returns null when
	/// no handle is stored.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetAppDomainObject()
	{
		if (AppDomainHandle != null)
		{
			IntPtr gCHandle = new IntPtr(AppDomainHandle);
			return (ValueType)GCHandle.FromIntPtr(gCHandle);
		}
		return null;
	}

	[DebuggerStepThrough]
	internal unsafe static void SetAppDomainObject(object value)
	{
		AppDomainHandle = null;
		StoreAppDomainObject(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasAppDomainObject()
	{
		return GetLockObject() != null;
	}

	/// <summary>
	/// Creates and stores a new lock object only when none exists, and resets LockDepth to 0 in
	/// that case. Every call then adds 1, so the first call leaves the depth at 1.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void EnsureAppDomainObject()
	{
		if (!HasAppDomainObject())
		{
			object value = new object();
			AppDomainHandle = null;
			StoreAppDomainObject(value);
			LockDepth = 0;
		}
		LockDepth++;
	}

	/// <summary>
	/// Each call undoes one EnsureAppDomainObject. When the depth reaches 0 the lock object is
	/// cleared, and the next Ensure call creates a new one.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		LockDepth--;
		if (LockDepth == 0)
		{
			ClearAppDomainObject();
		}
	}

	[DebuggerStepThrough]
	internal static void EnterAppDomainLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	internal static void ExitAppDomainLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Takes the monitor only if a lock object exists, and reports whether it did. Callers use the
	/// result to decide whether TryExitAppDomainLock is needed.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterAppDomainLock()
	{
		bool result = false;
		if (HasAppDomainObject())
		{
			Monitor.Enter(GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitAppDomainLock()
	{
		bool result = false;
		if (HasAppDomainObject())
		{
			Monitor.Exit(GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnsureAppDomainObject()
	{
		EnsureAppDomainObject();
		return HasAppDomainObject();
	}

	[DebuggerStepThrough]
	internal static void ReleaseLockDepth()
	{
		LockDepth--;
		if (LockDepth == 0)
		{
			ClearAppDomainObject();
		}
	}

	/// <summary>
	/// Sets up the module exit list only after the lock object is in place. It allocates 128 bytes
	/// of unmanaged memory, stores the encoded start pointer as both start and end, and sets the
	/// size to 32. It returns 1 on success and 0 when no lock object could be obtained.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (TryEnsureAppDomainObject() == flag)
		{
			// Begin and end start out as the same encoded pointer, so the list has no entries yet.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Sets up the per-domain exit list the same way as _initatexit_m, but returns 1 even when the
	/// lock object check fails and nothing is allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (TryEnsureAppDomainObject() == true)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[SpecialName]
	internal unsafe static std._Container_base_aux* ContainerBaseAuxUnused(std._Container_base_aux* _Left, std._Container_base_aux* _Right)
	{
		return _Left;
	}

	/// <summary>
	/// Reads the native string object at byte offset 12 of the exception and returns its C string
	/// pointer. GetRuntimeErrorMessage uses the same offset.
	/// </summary>
	internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* this_p)
	{
		sbyte* result = NativeStringCStr((std.NativeString*)((byte*)this_p + 12));
		return result;
	}

	internal unsafe static sbyte* GetRuntimeErrorMessage(std.runtime_error* this_p)
	{
		sbyte* result = NativeStringCStr((std.NativeString*)((byte*)this_p + 12));
		return result;
	}

	/// <summary>
	/// Adds a function to the domain exit list and calls abort if registration returns anything
	/// other than 0, so a failed registration ends the process.
	/// </summary>
	internal unsafe static void _AtModuleExit_m(delegate*<void> _Function)
	{
		if (_atexit_m_appdomain(_Function) != 0)
		{
			abort();
		}
	}

	/// <summary>
	/// A facet node holds the next-node pointer at offset 0 and the facet pointer at offset 8.
	/// RegisterFacet fills the same layout directly.
	/// </summary>
	internal unsafe static std._Fac_node* InitFacNode(std._Fac_node* this_p, std._Fac_node* _Nextarg, std.locale.facet* ptr__Facptrarg)
	{
		*(std._Fac_node**)this_p = _Nextarg;
		*(std.locale.facet**)((byte*)this_p + 8) = ptr__Facptrarg;
		return this_p;
	}

	/// <summary>
	/// Runs at module exit and frees every facet node while holding lock kind 0. The lock is
	/// entered inside a constrained finally, and the flag ensures that ExitLockit runs only if
	/// EnterLockit succeeded.
	/// </summary>
	internal unsafe static void _Fac_tidy_m()
	{
		bool flag = false;
		int lockKind = 0;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				EnterLockit(lockKind);
				flag = true;
			}
			while (_Fac_head != null)
			{
				std._Fac_node* ptr__Fac_iter = _Fac_head;
				// The head moves to the next node before the current node is destroyed, because
				// the next pointer is read from the node that is about to be freed.
				_Fac_head = *(std._Fac_node**)_Fac_head;
				DestroyFacNode(ptr__Fac_iter, 1u);
			}
		}
		finally
		{
			if (flag)
			{
				ExitLockit(lockKind);
			}
		}
	}

	/// <summary>
	/// Runs the node destructor, then frees the memory only when bit 0 of the flag is set. For
	/// example, flag 1 frees it and flag 0 leaves the memory to the caller.
	/// </summary>
	internal unsafe static void* DestroyFacNode(std._Fac_node* ptr, uint bDeleteIsRequired)
	{
		FacNodeDestructor(ptr);
		if ((bDeleteIsRequired & 1) != 0)
		{
			delete(ptr);
		}
		return ptr;
	}

	/// <summary>
	/// Adds a facet at the front of the list as a 16-byte node.
	/// </summary>
	internal unsafe static void RegisterFacet(std.locale.facet* ptr__Facptrarg)
	{
		// An empty list means no cleanup is scheduled yet, so _Fac_tidy_m is registered here.
		// After tidy runs, the next facet registers it again.
		if (_Fac_head == null)
		{
			_AtModuleExit_m(&_Fac_tidy_m);
		}
		std._Fac_node* ptr__Fac_node = (std._Fac_node*)@new(16u);
		bool flag = false;
		std._Fac_node* pFacetNodes;
		try
		{
			if (ptr__Fac_node != null)
			{
				*(std._Fac_node**)ptr__Fac_node = _Fac_head;
				*(std.locale.facet**)((byte*)ptr__Fac_node + 8) = ptr__Facptrarg;
				pFacetNodes = ptr__Fac_node;
			}
			else
			{
				pFacetNodes = null;
			}
			flag = true;
		}
		finally
		{
			// The finally block frees the node only if the try block did not finish. The flag is
			// set as the try block's last step for this reason.
			if (!flag)
			{
				delete(ptr__Fac_node);
			}
		}
		_Fac_head = pFacetNodes;
	}

	[SpecialName]
	internal unsafe static std.NativeBlock* BasicUnused(std.NativeBlock* this_p, std.NativeBlock* _Right)
	{
		return this_p;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer value as a metadata method token, resolves it against this module's
	/// handle, and returns the native entry point of the resolved method.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetModuleHandle();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	internal unsafe static sbyte* FindChar(sbyte* _Str, int _Ch)
	{
		sbyte* result = NativeStrChr(_Str, _Ch);
		return result;
	}

	internal unsafe static sbyte* FindLastChar(sbyte* _Str, int _Ch)
	{
		sbyte* result = NativeStrRChr(_Str, _Ch);
		return result;
	}

	internal unsafe static sbyte* FindSubstring(sbyte* _Str, sbyte* _SubStr)
	{
		sbyte* result = NativeStrStr(_Str, _SubStr);
		return result;
	}

	/// <summary>
	/// Layout of cString: data pointer at offset 0 and two uint counts at offsets 8 and 12.
	/// Clearing sets the pointer to null and both counts to 0 and frees nothing, so clearing a
	/// string that owns a buffer leaks that buffer.
	/// </summary>
	internal unsafe static void ClearCString(cString* this_p)
	{
		*(sbyte**)this_p = null;
		*(uint*)((byte*)this_p + 8) = 0u;
		*(uint*)((byte*)this_p + 12) = 0u;
	}

	internal unsafe static cString* ConstructCString(cString* this_p)
	{
		ClearCString(this_p);
		return this_p;
	}

	/// <summary>
	/// Copies a C string into a new malloc buffer. A null input or a failed allocation leaves the
	/// cleared, empty state.
	/// </summary>
	internal unsafe static cString* ConstructCString(cString* this_p, sbyte* szCharArray)
	{
		if (szCharArray == null)
		{
			ClearCString(this_p);
		}
		else
		{
			// The count at offset 8 includes the terminator and the count at offset 12 excludes
			// it. For "abc", strlen is 3, so 4 bytes are allocated, offset 8 holds 4 and offset 12
			// holds 3.
			uint num = strlen(szCharArray) + 1;
			sbyte* ptr = (sbyte*)AllocateMemory(num);
			*(sbyte**)this_p = ptr;
			if (*(sbyte**)this_p != null)
			{
				strcpy(*(sbyte**)this_p, szCharArray);
				*(uint*)((byte*)this_p + 8) = num;
				*(uint*)((byte*)this_p + 12) = num - 1;
			}
			else
			{
				ClearCString(this_p);
			}
		}
		return this_p;
	}

	/// <summary>
	/// Copies from a template. A null template, or one whose offset-8 count is 0, gives an empty
	/// string. A null data copy also clears the target.
	/// </summary>
	internal unsafe static cString* InitCStringFromTemplate(cString* this_p, cString* cstrTemplate)
	{
		if (cstrTemplate != null)
		{
			if (CStringLength(cstrTemplate) < 1u)
			{
				ClearCString(this_p);
			}
			else
			{
				*(sbyte**)this_p = CopyCStringData(cstrTemplate);
				if (*(sbyte**)this_p != null)
				{
					*(uint*)((byte*)this_p + 8) = CStringLength(cstrTemplate);
					*(uint*)((byte*)this_p + 12) = CStringCapacity(cstrTemplate);
				}
				else
				{
					ClearCString(this_p);
				}
			}
		}
		else
		{
			ClearCString(this_p);
		}
		return this_p;
	}

	/// <summary>
	/// Copy constructor. It clears the target, then takes a data copy and both counts from
	/// copyThis, which must not be null.
	/// </summary>
	[SpecialName]
	internal unsafe static cString* ConstructCString(cString* this_p, cString* copyThis)
	{
		ClearCString(this_p);
		*(sbyte**)this_p = CopyCStringData(copyThis);
		*(uint*)((byte*)this_p + 8) = CStringLength(copyThis);
		*(uint*)((byte*)this_p + 12) = CStringCapacity(copyThis);
		return this_p;
	}

	/// <summary>
	/// Frees the data buffer and sets the pointer to null, so a second call does nothing. The two
	/// counts at offsets 8 and 12 are left as they were.
	/// </summary>
	internal unsafe static void FreeCString(cString* this_p)
	{
		if (*(sbyte**)this_p != null)
		{
			FreeMemory(*(sbyte**)this_p);
			*(sbyte**)this_p = null;
		}
	}

	/// <summary>
	/// Returns a pointer to the byte at nIndex in the data buffer. The index is not checked against
	/// either count, so the caller must keep it within the buffer.
	/// </summary>
	internal unsafe static sbyte* CStringCharAt(cString* this_p, uint nIndex)
	{
		sbyte* ptr = *(sbyte**)this_p + nIndex;
		return ptr;
	}

	internal unsafe static sbyte* CStringCharPointer(cString* this_p, uint nIndex)
	{
		sbyte* ptr = *(sbyte**)this_p + nIndex;
		return ptr;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringEquals(cString* this_p, cString* str)
	{
		bool result = CStringContentEquals(this_p, str);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringEqualsOperator(cString* this_p, cString* str)
	{
		bool result = CStringContentEquals(this_p, str);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringNotEquals(cString* this_p, cString* str)
	{
		bool result = !CStringContentEquals(this_p, str);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringNotEqualsOperator(cString* this_p, cString* str)
	{
		bool result = !CStringContentEquals(this_p, str);
		return result;
	}

	/// <summary>
	/// Replaces the contents with a copy of str. The old buffer is freed first, then the counts are
	/// taken from str.
	/// </summary>
	internal unsafe static cString* AssignCString(cString* this_p, cString* str)
	{
		cString* result;
		// Self-assignment returns at once, because freeing the old buffer first would destroy the
		// source before it was copied.
		if (this_p == str)
		{
			result = this_p;
		}
		else
		{
			if (*(sbyte**)this_p != null)
			{
				FreeMemory(*(sbyte**)this_p);
			}
			ClearCString(this_p);
			*(sbyte**)this_p = CopyCStringData(str);
			*(uint*)((byte*)this_p + 12) = CStringCapacity(str);
			*(uint*)((byte*)this_p + 8) = CStringLength(str);
			result = this_p;
		}
		return result;
	}

	/// <summary>
	/// Returns false if either pointer is null, and true at once for the same object.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringContentEquals(cString* strA, cString* strB)
	{
		if (strA != null && strB != null)
		{
			if (strA == strB)
			{
				return true;
			}
			// Strings whose offset-12 character counts differ cannot match, so the byte loop is
			// skipped.
			if (CStringCapacity(strA) != CStringCapacity(strB))
			{
				return false;
			}
			// The loop runs to the offset-8 count, which includes the terminator. For "abc"
			// against "abd" it compares four positions and fails at index 2.
			for (int i = 0; i < CStringLength(strA); i++)
			{
				if (GetCStringChar(strA, (uint)i) != GetCStringChar(strB, (uint)i))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringEqualsCString(cString* this_p, cString* strA)
	{
		bool result = CStringContentEquals(this_p, strA);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringEqualsCStringOperator(cString* this_p, cString* strA)
	{
		bool result = CStringContentEquals(this_p, strA);
		return result;
	}

	internal unsafe static void AppendCString(cString* this_p, cString* cstrString)
	{
		CStringAppend(this_p, cstrString);
	}

	internal unsafe static uint CStringLength(cString* this_p)
	{
		uint result = *(uint*)((byte*)this_p + 8);
		return result;
	}

	internal unsafe static uint CStringCapacity(cString* this_p)
	{
		uint result = *(uint*)((byte*)this_p + 12);
		return result;
	}

	internal unsafe static sbyte* CStringData(cString* this_p)
	{
		sbyte* szf = *(sbyte**)this_p;
		return szf;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StartsWithCString(cString* cString1, cString* search_cString)
	{
		bool result = CStringStartsWith(cString1, search_cString);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EndsWithCString(cString* cString1, cString* search_cString)
	{
		bool result = CStringEndsWith(cString1, search_cString);
		return result;
	}

	/// <summary>
	/// Tests for a substring with strstr. It works on data copies from CopyCStringData and frees
	/// both copies on every path that gets them.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CStringContains(cString* this_p, cString* search_cString)
	{
		if (search_cString == null)
		{
			return false;
		}
		// A search string with more characters than this one cannot occur inside it. A null search
		// also returns false.
		if (CStringCapacity(search_cString) > CStringCapacity(this_p))
		{
			return false;
		}
		sbyte* ptr = CopyCStringData(this_p);
		sbyte* ptr2 = CopyCStringData(search_cString);
		if (ptr != null && ptr2 != null)
		{
			sbyte* found = FindSubstring(ptr, ptr2);
			FreeMemory(ptr);
			FreeMemory(ptr2);
			return found != null;
		}
		if (ptr != null)
		{
			FreeMemory(ptr);
		}
		if (ptr2 != null)
		{
			FreeMemory(ptr2);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ContainsCString(cString* this_p, cString* search_cString)
	{
		bool result = CStringContains(this_p, search_cString);
		return result;
	}

	internal unsafe static int CStringIndexOf(cString* this_p, cString* search_cString)
	{
		int result = CStringIndexOf(this_p, search_cString, 0u);
		return result;
	}

	internal unsafe static int IndexOfCString(cString* cString1, cString* search_cString)
	{
		int result = CStringIndexOf(cString1, search_cString);
		return result;
	}

	/// <summary>
	/// Returns the position of str within this string, searching from start, or -1. The position
	/// counts from the start of the data, not from start. Searching "abcabc" for "c" from 3 gives
	/// 5.
	/// </summary>
	internal unsafe static int CStringIndexOf(cString* this_p, cString* str, uint start)
	{
		if (str == null)
		{
			return -1;
		}
		// A start at or past the character count is rejected before any pointer arithmetic is done
		// on the data.
		if (start >= CStringCapacity(this_p))
		{
			return -1;
		}
		sbyte* ptr = CopyCStringData(str);
		if (ptr != null)
		{
			sbyte* ptr2 = FindSubstring(*(sbyte**)this_p + start, ptr);
			FreeMemory(ptr);
			// The match position is the pointer difference from the data start.
			int num = (ptr2 != null) ? ((int)(ptr2 - *(sbyte**)this_p)) : (-1);
			int result = ((num >= 0) ? num : (-1));
			return result;
		}
		return -1;
	}

	internal unsafe static int IndexOfCStringFrom(cString* cString1, cString* search_cString, uint start)
	{
		int result = CStringIndexOf(cString1, search_cString, start);
		return result;
	}

	/// <summary>
	/// Uses strrchr on the first character of search only, so a multi-byte search string is matched
	/// by its first byte alone. A null search returns -1.
	/// </summary>
	internal unsafe static int CStringLastIndexOfChar(cString* this_p, sbyte* search)
	{
		if (search == null)
		{
			return -1;
		}
		sbyte* ptr = FindLastChar(*(sbyte**)this_p, *search);
		int num = (ptr != null) ? ((int)(ptr - *(sbyte**)this_p)) : (-1);
		int result = ((num >= 0) ? num : (-1));
		return result;
	}

	internal unsafe static int LastIndexOfChar(cString* this_p, sbyte* search)
	{
		int result = CStringLastIndexOfChar(this_p, search);
		return result;
	}

	internal unsafe static int CStringIndexOfChar(cString* this_p, sbyte* search)
	{
		if (search == null)
		{
			return -1;
		}
		sbyte* ptr = FindChar(*(sbyte**)this_p, *search);
		int num = (ptr != null) ? ((int)(ptr - *(sbyte**)this_p)) : (-1);
		int result = ((num >= 0) ? num : (-1));
		return result;
	}

	internal unsafe static int IndexOfChar(cString* this_p, sbyte* search)
	{
		int result = CStringIndexOfChar(this_p, search);
		return result;
	}

	/// <summary>
	/// Maps ASCII 'A'–'Z' (65–90) to lower case by adding 32 and returns any other value unchanged.
	/// For example, 'G' (71) becomes 'g' (103).
	/// </summary>
	internal static sbyte ToLowerChar(sbyte c)
	{
		sbyte result = ((c < 91 && c > 64) ? ((sbyte)(c + 32)) : c);
		return result;
	}

	/// <summary>
	/// Maps ASCII 'a'–'z' (97–122) to upper case by subtracting 32 and returns any other value
	/// unchanged.
	/// </summary>
	internal static sbyte ToUpperChar(sbyte c)
	{
		sbyte result = ((c < 123 && c > 96) ? ((sbyte)(c - 32)) : c);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLowerChar(sbyte c)
	{
		bool result = c < 123 && c > 96;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsUpperChar(sbyte c)
	{
		bool result = c < 91 && c > 64;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDigitChar(sbyte c)
	{
		bool result = c > 47 && c < 58;
		return result;
	}

	/// <summary>
	/// Despite the name, this accepts ASCII letters only. IsLetterOrDigitChar adds the digits
	/// '0'–'9' (48–57).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAlphaNumericChar(sbyte c)
	{
		bool num = IsLowerChar(c) || IsUpperChar(c);
		bool result = num;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLetterOrDigitChar(sbyte c)
	{
		bool num = IsAlphaNumericChar(c) || IsDigitChar(c);
		bool result = num;
		return result;
	}

	/// <summary>
	/// Checks each character up to the offset-12 count. An empty string returns true and a null
	/// string returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDigitString(cString* str)
	{
		if (str != null)
		{
			for (int i = 0; i < CStringCapacity(str); i++)
			{
				if (!IsDigitChar(*CStringCharPointer(str, (uint)i)))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNumberString(cString* this_p)
	{
		bool result = IsDigitString(this_p);
		return result;
	}

	/// <summary>
	/// Accepts only ASCII letters and digits. An empty string returns true and a null string
	/// returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLetterOrDigitString(cString* this_p)
	{
		if (this_p == null)
		{
			return false;
		}
		for (int i = 0; i < CStringCapacity(this_p); i++)
		{
			if (!IsDigitChar(*CStringCharPointer(this_p, (uint)i)) && !IsAlphaNumericChar(*CStringCharPointer(this_p, (uint)i)))
			{
				return false;
			}
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWordString(cString* this_p)
	{
		bool result = IsLetterOrDigitString(this_p);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAlphaNumericString(cString* this_p)
	{
		bool result = IsLetterOrDigitString(this_p);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNumericString(cString* this_p)
	{
		bool result = IsDigitString(this_p);
		return result;
	}

	/// <summary>
	/// Frees the owned buffer, then releases the object itself only when bit 0 of the flag is set.
	/// </summary>
	internal unsafe static void* DeleteCString(cString* this_p, uint bDeleteIsRequired)
	{
		FreeCString(this_p);
		if ((bDeleteIsRequired & 1) != 0)
		{
			delete(this_p);
		}
		return this_p;
	}

	internal unsafe static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		int result = SendMessageA(hWnd, Msg, wParam, lParam);
		return result;
	}

	/// <summary>
	/// Layout of cColour: byte 0 is alpha, then red, green and blue. The default is opaque black,
	/// with alpha 255 and the three colour bytes 0.
	/// </summary>
	internal unsafe static cColour* ConstructColour(cColour* this_p)
	{
		((byte*)this_p)[0] = byte.MaxValue;
		((byte*)this_p)[1] = 0;
		((byte*)this_p)[2] = 0;
		((byte*)this_p)[3] = 0;
		return this_p;
	}

	[SpecialName]
	internal unsafe static cColour* ConstructColour(cColour* this_p, cColour* copy)
	{
		((byte*)this_p)[3] = ((byte*)copy)[3];
		((byte*)this_p)[2] = ((byte*)copy)[2];
		((byte*)this_p)[1] = ((byte*)copy)[1];
		((byte*)this_p)[0] = ((byte*)copy)[0];
		return this_p;
	}

	/// <summary>
	/// The three-channel form always sets alpha to 255.
	/// </summary>
	internal unsafe static cColour* ConstructColour(cColour* this_p, byte R, byte G, byte B)
	{
		((byte*)this_p)[0] = byte.MaxValue;
		((byte*)this_p)[1] = R;
		((byte*)this_p)[2] = G;
		((byte*)this_p)[3] = B;
		return this_p;
	}

	internal unsafe static cColour* ConstructColour(cColour* this_p, byte A, byte R, byte G, byte B)
	{
		((byte*)this_p)[0] = A;
		((byte*)this_p)[1] = R;
		((byte*)this_p)[2] = G;
		((byte*)this_p)[3] = B;
		return this_p;
	}

	internal unsafe static byte GetColourAlpha(cColour* this_p)
	{
		byte result = ((byte*)this_p)[0];
		return result;
	}

	internal unsafe static byte GetColourRed(cColour* this_p)
	{
		byte result = ((byte*)this_p)[1];
		return result;
	}

	internal unsafe static byte GetColourGreen(cColour* this_p)
	{
		byte result = ((byte*)this_p)[2];
		return result;
	}

	internal unsafe static byte GetColourBlue(cColour* this_p)
	{
		byte result = ((byte*)this_p)[3];
		return result;
	}

	/// <summary>
	/// Weights the given RGB by the alpha of withARGBColour and that colour's own RGB by the rest,
	/// then stores an opaque result.
	/// </summary>
	internal unsafe static cColour* BlendColour(cColour* this_p, byte R, byte G, byte B, cColour* withARGBColour)
	{
		// Dividing by 256 means even alpha 255 gives a weight of about 0.996. With alpha 128, red
		// 200 blended with red 100 gives 200×0.5 + 100×0.5 = 150.
		double num = (double)(int)GetColourAlpha(withARGBColour) / 256.0;
		byte b = ((byte)((uint)((double)(int)B * num + (double)(int)GetColourBlue(withARGBColour) * (1.0 - num)) & 0xFFu));
		byte b2 = ((byte)((uint)((double)(int)R * num + (double)(int)GetColourRed(withARGBColour) * (1.0 - num)) & 0xFFu));
		byte b3 = ((byte)((uint)((double)(int)G * num + (double)(int)GetColourGreen(withARGBColour) * (1.0 - num)) & 0xFFu));
		ConstructColour(this_p, 255, b2, b3, b);
		cColour* result = this_p;
		return result;
	}

	internal unsafe static cColour* AssignColour(cColour* this_p, cColour* colour)
	{
		((byte*)this_p)[3] = ((byte*)colour)[3];
		((byte*)this_p)[2] = ((byte*)colour)[2];
		((byte*)this_p)[1] = ((byte*)colour)[1];
		((byte*)this_p)[0] = ((byte*)colour)[0];
		return this_p;
	}

	/// <summary>
	/// A cPop3Object is 55 bytes, and every constructor and copy walks all 55 through SetPop3Byte.
	/// This one zeroes them all.
	/// </summary>
	internal unsafe static cPop3Object* ConstructPop3Object(cPop3Object* this_p)
	{
		for (int i = 0; i < 55; i++)
		{
			SetPop3Byte(this_p, (Pop3Obj_ByteIndices)i, 0);
		}
		return this_p;
	}

	[SpecialName]
	internal unsafe static cPop3Object* ConstructPop3Object(cPop3Object* this_p, cPop3Object* copyThis)
	{
		for (int i = 0; i < 55; i++)
		{
			SetPop3Byte(this_p, (Pop3Obj_ByteIndices)i, GetPop3Byte(copyThis, (Pop3Obj_ByteIndices)i));
		}
		return this_p;
	}

	internal unsafe static void CopyPop3Object(cPop3Object* this_p, cPop3Object* copyThis)
	{
		for (int i = 0; i < 55; i++)
		{
			SetPop3Byte(this_p, (Pop3Obj_ByteIndices)i, GetPop3Byte(copyThis, (Pop3Obj_ByteIndices)i));
		}
	}

	/// <summary>
	/// Returns true only when the object matches none of type A, type B or type D.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3ObjectValid(cPop3Object* this_p)
	{
		if (!IsPop3TypeA(this_p) && !IsPop3TypeB(this_p) && !IsPop3TypeD(this_p))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The type tests compare bytes 0 and 1. Type A is 6,6; type B is 2,6; type F is 7,1; type G is
	/// 1,1. Type D needs byte 1 to be 7 and byte 0 to be 24; type E needs byte 1 to be 7 and byte 0
	/// to be 17. Type C is type B with byte 7 equal to 6.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeA(cPop3Object* this_p)
	{
		if (*(byte*)this_p == 6 && *((byte*)this_p + 1) == 6)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeB(cPop3Object* this_p)
	{
		if (*(byte*)this_p == 2 && *((byte*)this_p + 1) == 6)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeC(cPop3Object* this_p)
	{
		if (IsPop3TypeB(this_p) && *((byte*)this_p + 7) == 6)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3FlagSet(cPop3Object* this_p)
	{
		bool result = *((byte*)this_p + 1) == 7;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeD(cPop3Object* this_p)
	{
		if (IsPop3FlagSet(this_p) && *(byte*)this_p == 24)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeE(cPop3Object* this_p)
	{
		if (IsPop3FlagSet(this_p) && *(byte*)this_p == 17)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeF(cPop3Object* this_p)
	{
		if (*(byte*)this_p == 7 && *((byte*)this_p + 1) == 1)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3TypeG(cPop3Object* this_p)
	{
		if (*(byte*)this_p == 1 && *((byte*)this_p + 1) == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns a newly allocated 55-byte copy of the object. The caller owns it and must free it. A
	/// failed malloc is not checked before the writes.
	/// </summary>
	internal unsafe static byte* ToByteArray(cPop3Object* this_p)
	{
		byte* ptr = (byte*)AllocateMemory(55u);
		for (int i = 0; i < 55; i++)
		{
			ptr[i] = GetPop3Byte(this_p, (Pop3Obj_ByteIndices)i);
		}
		return ptr;
	}

	internal unsafe static void ClearPop3Object(cPop3Object* this_p)
	{
		for (int i = 0; i < 55; i++)
		{
			SetPop3Byte(this_p, (Pop3Obj_ByteIndices)i, 0);
		}
	}

	/// <summary>
	/// Byte 1 is 0 for an empty slot. The map slot searches use this test to find free places.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPop3Empty(cPop3Object* this_p)
	{
		bool result = *((byte*)this_p + 1) <= 0;
		return result;
	}

	/// <summary>
	/// Index n maps to byte offset n. Indices 0–7 are handled by the switch cases, and higher
	/// indices reach base + 8 + (n − 8).
	/// </summary>
	internal unsafe static byte GetPop3Byte(cPop3Object* this_p, Pop3Obj_ByteIndices index)
	{
		byte result;
		switch (index)
		{
		case Pop3Obj_ByteIndices.Data0:
			result = *(byte*)this_p;
			break;
		case Pop3Obj_ByteIndices.Data1:
			result = *((byte*)this_p + 1);
			break;
		case Pop3Obj_ByteIndices.Data2:
			result = *((byte*)this_p + 2);
			break;
		case Pop3Obj_ByteIndices.Data3:
			result = *((byte*)this_p + 3);
			break;
		case Pop3Obj_ByteIndices.Data4:
			result = *((byte*)this_p + 4);
			break;
		case Pop3Obj_ByteIndices.Data5:
			result = *((byte*)this_p + 5);
			break;
		case Pop3Obj_ByteIndices.Data6:
			result = *((byte*)this_p + 6);
			break;
		case Pop3Obj_ByteIndices.Data7:
			result = *((byte*)this_p + 7);
			break;
		default:
			// An index of 8 or more reads the byte at that offset. Callers keep the index within
			// the 55-byte object.
			result = (((uint)index >= 8u) ? (*((byte*)this_p + 8 + ((int)(uint)index - 8))) : ((byte)0));
			break;
		}
		return result;
	}

	/// <summary>
	/// Mirror of GetPop3Byte. Each index n writes the byte at offset n.
	/// </summary>
	internal unsafe static void SetPop3Byte(cPop3Object* this_p, Pop3Obj_ByteIndices index, byte value)
	{
		switch (index)
		{
		case Pop3Obj_ByteIndices.Data0:
			*(byte*)this_p = value;
			break;
		case Pop3Obj_ByteIndices.Data1:
			*((byte*)this_p + 1) = value;
			break;
		case Pop3Obj_ByteIndices.Data2:
			*((byte*)this_p + 2) = value;
			break;
		case Pop3Obj_ByteIndices.Data3:
			*((byte*)this_p + 3) = value;
			break;
		case Pop3Obj_ByteIndices.Data4:
			*((byte*)this_p + 4) = value;
			break;
		case Pop3Obj_ByteIndices.Data5:
			*((byte*)this_p + 5) = value;
			break;
		case Pop3Obj_ByteIndices.Data6:
			*((byte*)this_p + 6) = value;
			break;
		case Pop3Obj_ByteIndices.Data7:
			*((byte*)this_p + 7) = value;
			break;
		default:
			if ((uint)index >= 8u)
			{
				*((byte*)this_p + 8 + ((int)(uint)index - 8)) = value;
			}
			break;
		}
	}

	internal unsafe static byte GetPop3Byte10(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x0A);
		return result;
	}

	internal unsafe static void SetPop3Byte10(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0A, value);
	}

	internal unsafe static byte GetPop3Byte11(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x0B);
		return result;
	}

	internal unsafe static void SetPop3Byte11(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0B, value);
	}

	internal unsafe static byte GetPop3Byte36(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x24);
		return result;
	}

	internal unsafe static void SetPop3Flag36(cPop3Object* this_p, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x24, value ? ((byte)1) : ((byte)0));
	}

	internal unsafe static byte GetPop3Byte35(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x23);
		return result;
	}

	internal unsafe static void SetPop3Byte35(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x23, value);
	}

	internal unsafe static byte GetPop3Byte37(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x25);
		return result;
	}

	internal unsafe static void SetPop3Byte37(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x25, value);
	}

	internal unsafe static byte GetPop3Byte8(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x08);
		return result;
	}

	internal unsafe static void SetPop3Byte8(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, value);
	}

	/// <summary>
	/// Normalizes the trigger list first, then counts how many of the 10 trigger indices are
	/// nonzero.
	/// </summary>
	internal unsafe static uint CountPop3Triggers(cPop3Object* this_p)
	{
		NormalizePop3Triggers(this_p);
		uint num = 0u;
		for (int i = 0; i < 10; i++)
		{
			if (GetPop3TriggerIndex(this_p, (Pop3Object_T_IDX_INDICES)i) > 0)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the first of the 10 trigger positions whose index is 0, after normalizing. It
	/// returns -1 when all 10 are in use.
	/// </summary>
	internal unsafe static int FindFreePop3Trigger(cPop3Object* this_p)
	{
		NormalizePop3Triggers(this_p);
		for (int i = 0; i < 10; i++)
		{
			if (GetPop3TriggerIndex(this_p, (Pop3Object_T_IDX_INDICES)i) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The trigger type and the discovery type are both read from byte 7, so each setter overwrites
	/// the other's value.
	/// </summary>
	internal unsafe static Pop3Obj_TriggerTypes GetPop3TriggerType(cPop3Object* this_p)
	{
		Pop3Obj_TriggerTypes result = (Pop3Obj_TriggerTypes)(*((byte*)this_p + 7));
		return result;
	}

	internal unsafe static void SetPop3TriggerType(cPop3Object* this_p, Pop3Obj_TriggerTypes T_Type)
	{
		*(Pop3Obj_TriggerTypes*)((byte*)this_p + 7) = T_Type;
	}

	internal unsafe static Pop3Obj_DiscoveryTypes GetPop3DiscoveryType(cPop3Object* this_p)
	{
		Pop3Obj_DiscoveryTypes result = (Pop3Obj_DiscoveryTypes)(*((byte*)this_p + 7));
		return result;
	}

	internal unsafe static void SetPop3DiscoveryType(cPop3Object* this_p, Pop3Obj_DiscoveryTypes value)
	{
		*(Pop3Obj_DiscoveryTypes*)((byte*)this_p + 7) = value;
	}

	internal unsafe static byte GetPop3Byte9(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x09);
		return result;
	}

	internal unsafe static void SetPop3Byte9(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x09, value);
	}

	internal unsafe static byte GetPop3Byte8Other(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x08);
		return result;
	}

	internal unsafe static void SetPop3Byte8Other(cPop3Object* this_p, byte value)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, value);
	}

	/// <summary>
	/// Zeroes bytes 8 to 54, which is 47 bytes. The first 8 bytes, including the type bytes and
	/// byte 7, are kept.
	/// </summary>
	internal unsafe static void ClearPop3Text(cPop3Object* this_p)
	{
		for (int i = 0; i < 47; i++)
		{
			*((byte*)this_p + 8 + i) = 0;
		}
	}

	internal unsafe static void ResetPop3Text(cPop3Object* this_p)
	{
		ClearPop3Text(this_p);
	}

	/// <summary>
	/// Clears bytes 8 onward, then, only for discovery types 2, 6 and 11, sets byte 7 to that type
	/// and bytes 8, 9 and 10 to 1. Any other type leaves byte 7 as it was and the cleared bytes at
	/// 0.
	/// </summary>
	internal unsafe static void SetPop3DiscoveryFlags(cPop3Object* this_p, Pop3Obj_DiscoveryTypes discovery_type)
	{
		ClearPop3Text(this_p);
		switch ((byte)discovery_type)
		{
		case 2:
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.Data7, 2);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, 1);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x09, 1);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0A, 1);
			break;
		case 6:
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.Data7, 6);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, 1);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x09, 1);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0A, 1);
			break;
		case 11:
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.Data7, 11);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, 1);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x09, 1);
			SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0A, 1);
			break;
		}
	}

	/// <summary>
	/// Clears bytes 8 onward, sets byte 7 to 3 and bytes 8, 10, 11 and 37 to 1, and sets the
	/// worship time to 32.
	/// </summary>
	internal unsafe static void InitPop3Defaults(cPop3Object* this_p)
	{
		ClearPop3Text(this_p);
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.Data7, 3);
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, 1);
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0A, 1);
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0B, 1);
		SetPop3WorshipTime(this_p, 32);
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x25, 1);
	}

	internal unsafe static byte GetPop3Byte8Alias(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x08);
		return result;
	}

	internal unsafe static void SetPop3Byte8Alias(cPop3Object* this_p, byte x)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x08, x);
	}

	internal unsafe static byte GetPop3Byte12(cPop3Object* this_p)
	{
		byte result = GetPop3Byte(this_p, Pop3Obj_ByteIndices.x0C);
		return result;
	}

	internal unsafe static void SetPop3Byte12(cPop3Object* this_p, byte y)
	{
		SetPop3Byte(this_p, Pop3Obj_ByteIndices.x0C, y);
	}

	/// <summary>
	/// X is stored in byte 8 and Y in byte 12. Byte 8 is also reached through the Byte8, Byte8Other
	/// and Byte8Alias accessors.
	/// </summary>
	internal unsafe static byte GetPop3X(cPop3Object* this_p)
	{
		byte result = GetPop3Byte8Alias(this_p);
		return result;
	}

	internal unsafe static void SetPop3X(cPop3Object* this_p, byte x)
	{
		SetPop3Byte8Alias(this_p, x);
	}

	internal unsafe static byte GetPop3Y(cPop3Object* this_p)
	{
		byte result = GetPop3Byte12(this_p);
		return result;
	}

	internal unsafe static void SetPop3Y(cPop3Object* this_p, byte y)
	{
		SetPop3Byte12(this_p, y);
	}

	/// <summary>
	/// Height 0 gives (0,0,150), and any height above 1024 gives (128,0,0). Heights 1 to 1024 give
	/// red 20, blue 0 and green scaled by height. Every result is opaque.
	/// </summary>
	internal unsafe static cColour* GetLandColour(cColour* this_p, ushort landHeight)
	{
		byte b = 20;
		byte b2 = 20;
		byte b3 = 0;
		cColour* result;
		if (landHeight == 0)
		{
			result = ConstructColour(this_p, (byte)0, (byte)0, (byte)150);
		}
		else if (landHeight > 1024)
		{
			result = ConstructColour(this_p, (byte)128, (byte)0, (byte)0);
		}
		else
		{
			// Green rises with height over the range 0 to 235. For example, height 512 gives 512 ×
			// 235 / 1024 = 117, and height 1024 gives 235.
			b2 = (byte)((uint)landHeight * (uint)(255 - b2) / 1024u);
			result = ConstructColour(this_p, b, b2, b3);
		}
		return result;
	}

	/// <summary>
	/// Layout of cFileReader: stream pointer at offset 0 and a long at offset 8. A value of -1 in
	/// the long means closed, and CloseFileReader writes -1 there.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFileReaderOpen(cFileReader* this_p)
	{
		return GetFileReaderPosition(this_p) > -1;
	}

	/// <summary>
	/// Returns true, meaning an error, when no stream is open. Otherwise it returns the stream's
	/// ferror state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFileReaderError(cFileReader* this_p)
	{
		bool result = true;
		if (*(_iobuf**)this_p != null)
		{
			result = ferror(*(_iobuf**)this_p) != 0;
		}
		return result;
	}

	/// <summary>
	/// Measures the size by seeking to the end (origin 2, SEEK_END) and reading ftell. It then
	/// always seeks back to the start (origin 0, SEEK_SET), so the previous read position is lost.
	/// It returns -1 with no stream.
	/// </summary>
	internal unsafe static long GetFileReaderSize(cFileReader* this_p)
	{
		long result = -1L;
		if (*(_iobuf**)this_p != null)
		{
			int num = 0;
			fseek(*(_iobuf**)this_p, 0, 2);
			num = ftell(*(_iobuf**)this_p);
			fseek(*(_iobuf**)this_p, 0, 0);
			result = num;
		}
		return result;
	}

	internal unsafe static long GetFileReaderPosition(cFileReader* this_p)
	{
		long i8fileSize = *(long*)((byte*)this_p + 8);
		return i8fileSize;
	}

	/// <summary>
	/// Compares the current ftell position with the long stored at offset 8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAtFileReaderEnd(cFileReader* this_p)
	{
		bool result = TellFileReader(this_p) == GetFileReaderPosition(this_p);
		return result;
	}

	/// <summary>
	/// Closes the stream, sets the pointer to null and marks the reader closed by writing -1 at
	/// offset 8, so IsFileReaderOpen then returns false.
	/// </summary>
	internal unsafe static void CloseFileReader(cFileReader* this_p)
	{
		if (*(_iobuf**)this_p != null)
		{
			fclose(*(_iobuf**)this_p);
			*(_iobuf**)this_p = null;
			*(long*)((byte*)this_p + 8) = -1L;
		}
	}

	internal unsafe static void SeekFileReader(cFileReader* this_p, File_Seek seek_where_from, int amount)
	{
		if (*(_iobuf**)this_p != null)
		{
			fseek(*(_iobuf**)this_p, amount, (int)seek_where_from);
		}
	}

	internal unsafe static int TellFileReader(cFileReader* this_p)
	{
		int result = -1;
		if (*(_iobuf**)this_p != null)
		{
			result = ftell(*(_iobuf**)this_p);
		}
		return result;
	}

	/// <summary>
	/// Closes and nulls the stream but leaves the offset-8 value unchanged. DeleteFileReader uses
	/// this form.
	/// </summary>
	internal unsafe static void CloseFileReaderRaw(cFileReader* this_p)
	{
		if (*(_iobuf**)this_p != null)
		{
			fclose(*(_iobuf**)this_p);
			*(_iobuf**)this_p = null;
		}
	}

	/// <summary>
	/// Layout of cFileInfo: a valid flag in byte 0 and a size at offset 8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFileInfoValid(cFileInfo* this_p)
	{
		bool result = *(byte*)this_p != 0;
		return result;
	}

	internal unsafe static long GetFileInfoSize(cFileInfo* this_p)
	{
		long i8fileSize = *(long*)((byte*)this_p + 8);
		return i8fileSize;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFileWriterError(cFileWriter* this_p)
	{
		bool result = true;
		if (*(_iobuf**)this_p != null)
		{
			result = ferror(*(_iobuf**)this_p) != 0;
		}
		return result;
	}

	internal unsafe static void CloseFileWriter(cFileWriter* this_p)
	{
		if (*(_iobuf**)this_p != null)
		{
			fclose(*(_iobuf**)this_p);
			*(_iobuf**)this_p = null;
		}
	}

	internal unsafe static void SeekFileWriter(cFileWriter* this_p, File_Seek seek_where_from, int amount)
	{
		if (*(_iobuf**)this_p != null)
		{
			fseek(*(_iobuf**)this_p, amount, (int)seek_where_from);
		}
	}

	internal unsafe static int TellFileWriter(cFileWriter* this_p)
	{
		int result = -1;
		if (*(_iobuf**)this_p != null)
		{
			result = ftell(*(_iobuf**)this_p);
		}
		return result;
	}

	internal unsafe static void DestroyFileWriter(cFileWriter* this_p)
	{
		CloseFileWriter(this_p);
	}

	internal unsafe static cFileInfo* OpenFileInfo(sbyte* path)
	{
		cFileInfo* result = CreateFileInfo(path);
		return result;
	}

	internal unsafe static cFileReader* OpenFileReader(sbyte* path)
	{
		cFileReader* result = CreateFileReader(path);
		return result;
	}

	internal unsafe static cFileWriter* OpenFileWriter(sbyte* path)
	{
		cFileWriter* result = CreateFileWriter(path);
		return result;
	}

	/// <summary>
	/// Frees the buffer at offset 0 if present but does not set the pointer to null. It must run
	/// only once per manager.
	/// </summary>
	internal unsafe static void CloseMapManager(cMapManager* this_p)
	{
		if (*(void**)this_p != null)
		{
			FreeMemory(*(void**)this_p);
		}
	}

	/// <summary>
	/// Saves to the stored path when one exists and saveAs is false. Otherwise it asks for a path
	/// with BrowseForMapFile. When bCancelled is not null, it is set to 0 if a save was attempted
	/// and to 1 if the dialog returned nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SaveMap(cMapManager* this_p, [MarshalAs(UnmanagedType.U1)] bool saveAs, bool* bCancelled)
	{
		bool result;
		// The stored path begins at byte 159989, and a first byte of 0 means no path has been
		// stored yet.
		if (!saveAs && *((sbyte*)this_p + 159989) != 0)
		{
			if (bCancelled != null)
			{
				*(sbyte*)bCancelled = 0;
			}
			result = SaveMapToPath(this_p, (sbyte*)this_p + 159989);
		}
		else if ((!saveAs && *((sbyte*)this_p + 159989) == 0) || saveAs == true)
		{
			// The path returned by the dialog is freed after the save whether the save succeeds or
			// fails.
			sbyte* ptr = BrowseForMapFile(0, true);
			if (ptr != null)
			{
				bool returnValue = true;
				returnValue &= SaveMapToPath(this_p, ptr);
				FreeMemory(ptr);
				if (bCancelled != null)
				{
					*(sbyte*)bCancelled = 0;
				}
				result = returnValue;
			}
			else
			{
				if (bCancelled != null)
				{
					*(sbyte*)bCancelled = 1;
				}
				result = false;
			}
		}
		else
		{
			if (bCancelled != null)
			{
				*(sbyte*)bCancelled = 1;
			}
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SaveMapToPath(cMapManager* this_p, sbyte* filepath)
	{
		bool result = SaveMapToPath(this_p, filepath, false);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SaveMapAs(cMapManager* this_p, sbyte* filepath)
	{
		bool result = SaveMapToPath(this_p, filepath, true);
		return result;
	}

	/// <summary>
	/// Map slots are 2000 cPop3Object records of 55 bytes each, starting at byte 49223. This
	/// returns the index after the last occupied slot: 0 when all are empty, and -1 when the final
	/// slot is taken.
	/// </summary>
	internal unsafe static int FindFreeMapSlot(cMapManager* this_p)
	{
		// 159168 equals 49223 + 1999 × 55, which is the final slot. If it is occupied there is no
		// room to append.
		if (!IsPop3Empty((cPop3Object*)((byte*)this_p + 159168)))
		{
			return -1;
		}
		// Scans backwards for the last occupied slot. If slots 0–4 are occupied and the rest are
		// empty, the scan stops at 4 and returns 5.
		for (int num = 1999; num >= 0; num--)
		{
			if (!IsPop3Empty((cPop3Object*)((byte*)this_p + 49223 + num * 55)))
			{
				return num + 1;
			}
		}
		return 0;
	}

	internal unsafe static int FindFirstEmptyMapSlot(cMapManager* this_p)
	{
		for (int i = 0; i < 2000; i++)
		{
			if (IsPop3Empty((cPop3Object*)((byte*)this_p + 49223 + i * 55)))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Despite the name, this counts occupied slots from the start until the first empty one. If
	/// slots 0–2 are occupied and slot 3 is empty, it returns 3.
	/// </summary>
	internal unsafe static uint CountEmptyMapSlots(cMapManager* this_p)
	{
		uint num = 0u;
		for (int i = 0; i < 2000; i++)
		{
			if (IsPop3Empty((cPop3Object*)((byte*)this_p + 49223 + i * 55)))
			{
				break;
			}
			num++;
		}
		return num;
	}

	/// <summary>
	/// Trigger references store a slot index plus 1, so 0 means none. In every type A slot, each of
	/// the 10 trigger indices equal to idx is replaced with newIdx.
	/// </summary>
	internal unsafe static void ReindexMapSlots(cMapManager* this_p, uint idx, uint newIdx)
	{
		for (int i = 0; i < 2000; i++)
		{
			if (IsPop3TypeA((cPop3Object*)((byte*)this_p + 49223 + i * 55)))
			{
				for (int j = 0; j < 10; j++)
				{
					if (GetPop3TriggerIndex((cPop3Object*)((byte*)this_p + 49223 + i * 55), (Pop3Object_T_IDX_INDICES)j) == idx)
					{
						SetPop3TriggerIndex((cPop3Object*)((byte*)this_p + 49223 + i * 55), (Pop3Object_T_IDX_INDICES)j, (ushort)newIdx);
					}
				}
			}
			// When references are being removed (newIdx 0), each slot's trigger list is normalized
			// as it is reached in the scan.
			if (newIdx == 0)
			{
				NormalizePop3Triggers((cPop3Object*)((byte*)this_p + 49223 + i * 55));
			}
		}
	}

	/// <summary>
	/// Returns the index of the last occupied slot, or 0 when every slot is empty. The result is
	/// also 0 when only slot 0 is occupied.
	/// </summary>
	internal unsafe static int FindLastEmptyMapSlot(cMapManager* this_p)
	{
		for (int num = 1999; num >= 0; num--)
		{
			if (!IsPop3Empty((cPop3Object*)((byte*)this_p + 49223 + num * 55)))
			{
				return num;
			}
		}
		return 0;
	}

	/// <summary>
	/// Moves each occupied slot one place left into an empty neighbour and repeats full passes
	/// until a pass moves nothing, so all occupied slots end up packed at the front.
	/// </summary>
	internal unsafe static void CompactMapSlots(cMapManager* this_p)
	{
		while (true)
		{
			int num = 0;
			for (int i = 0; i < 1999; i++)
			{
				if (IsPop3Empty((cPop3Object*)((byte*)this_p + 49223 + i * 55)) && !IsPop3Empty((cPop3Object*)((byte*)this_p + 49223 + (i + 1) * 55)))
				{
					// After the move the source slot is cleared, and references to it are
					// renumbered from i+2 to i+1. For example, with [A, empty, B], B moves to slot
					// 1 and references 3 become 2.
					CopyPop3Object((cPop3Object*)((byte*)this_p + 49223 + i * 55), (cPop3Object*)((byte*)this_p + 49223 + (i + 1) * 55));
					ClearPop3Object((cPop3Object*)((byte*)this_p + 49223 + (i + 1) * 55));
					ReindexMapSlots(this_p, (uint)(i + 2), (uint)(i + 1));
					num++;
				}
			}
			if (num != 0)
			{
				continue;
			}
			break;
		}
	}

	/// <summary>
	/// Deletes the slot whose index is stored at byte 160252 and shifts every later slot down by
	/// one, renumbering references to match. It returns false when the stored index is outside
	/// 0–1999.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ShiftMapSlots(cMapManager* this_p)
	{
		// References to the deleted slot (its index plus 1) are set to 0 before the shift, so they
		// are not renumbered onto the slot that moves into its place.
		if (*(int*)((byte*)this_p + 160252) > -1 && *(int*)((byte*)this_p + 160252) < 2000)
		{
			ClearPop3Object((cPop3Object*)((byte*)this_p + 49223 + *(int*)((byte*)this_p + 160252) * 55));
			ReindexMapSlots(this_p, (uint)(*(int*)((byte*)this_p + 160252) + 1), 0u);
			for (int i = *(int*)((byte*)this_p + 160252); i < 2000; i++)
			{
				// The final slot has no successor. It is cleared, and any references to index
				// 2001, one past the last slot, are set to 0.
				if (i == 1999)
				{
					ClearPop3Object((cPop3Object*)((byte*)this_p + 49223 + i * 55));
					ReindexMapSlots(this_p, (uint)(i + 2), 0u);
					continue;
				}
				CopyPop3Object((cPop3Object*)((byte*)this_p + 49223 + i * 55), (cPop3Object*)((byte*)this_p + 49223 + (i + 1) * 55));
				ReindexMapSlots(this_p, (uint)(i + 2), (uint)(i + 1));
			}
			return true;
		}
		return false;
	}

	internal unsafe static void* DeleteMapManager(cMapManager* this_p, uint bDeleteIsRequired)
	{
		CloseMapManager(this_p);
		if ((bDeleteIsRequired & 1) != 0)
		{
			delete(this_p);
		}
		return this_p;
	}

	/// <summary>
	/// Accepts ASCII letters, digits, '+' (43) and '/' (47).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsBase64Char(sbyte c)
	{
		bool num = IsLetterOrDigitChar(c) || c == 43 || c == 47;
		bool result = num;
		return result;
	}

	internal unsafe static void* DeleteFileWriter(cFileWriter* this_p, uint bDeleteIsRequired)
	{
		DestroyFileWriter(this_p);
		if ((bDeleteIsRequired & 1) != 0)
		{
			delete(this_p);
		}
		return this_p;
	}

	internal unsafe static void* DeleteFileReader(cFileReader* this_p, uint bDeleteIsRequired)
	{
		CloseFileReaderRaw(this_p);
		if ((bDeleteIsRequired & 1) != 0)
		{
			delete(this_p);
		}
		return this_p;
	}

	internal static melravo.Text.cString ToCString(string UnicodeString)
	{
		melravo.Text.cString result = new melravo.Text.cString(UnicodeString);
		return result;
	}

	internal static string FromCString(melravo.Text.cString ANSIString)
	{
		string result = ANSIString.UnicodeString;
		return result;
	}

	/// <summary>
	/// Rejects the string when IsNumber returns false, and otherwise converts it with
	/// Convert.ToInt32. A value outside the int range makes that call throw OverflowException.
	/// </summary>
	internal static int ParseCStringInt(melravo.Text.cString ANSIString)
	{
		if (!ANSIString.IsNumber())
		{
			throw new InvalidCastException("Supplied string has invalid characters!");
		}
		int result = Convert.ToInt32(ANSIString.UnicodeString);
		return result;
	}

	internal unsafe static long GetTime64(long* _Time)
	{
		long result = _time64(_Time);
		return result;
	}

	/// <summary>
	/// Pads str1 with spaces so that its length plus script_indent reaches align, then appends
	/// str2. For example, length 5, indent 2 and align 12 add 5 spaces, so str2 starts at index 10.
	/// The buffer must have room for the padding and str2.
	/// </summary>
	internal unsafe static void strcata(sbyte* str1, sbyte* str2, int align)
	{
		int num = lstrlenA(str1);
		// A width that is already reached or passed gives a value of 0 or less, and no padding is
		// added.
		int num2 = align - num - (int)script_indent;
		if (num2 > 0)
		{
			for (int i = 0; i < num2; i++)
			{
				str1[num++] = 32;
			}
			str1[num] = 0;
		}
		strcat(str1, str2);
	}

	/// <summary>
	/// Removes leading spaces and tabs in place by moving the rest of the string left. For example,
	/// "  ab" becomes "ab". A string of only whitespace becomes empty.
	/// </summary>
	internal unsafe static void TrimLeft(sbyte* sz)
	{
		int num = lstrlenA(sz);
		if (num == 0)
		{
			return;
		}
		int num2;
		// num2 stops at the first character that is neither a space (32) nor a tab (9). If it
		// stays at 0 the string is left untouched.
		for (num2 = 0; sz[num2] != 0; num2++)
		{
			if (sz[num2] != 32 && sz[num2] != 9)
			{
				break;
			}
		}
		if (num2 == 0)
		{
			return;
		}
		int num3 = 0;
		while (num2 < num)
		{
			sz[num3] = sz[num2];
			num2++;
			num3++;
		}
		// The terminator goes after the last moved character, which shortens the string by the
		// number of skipped bytes.
		sz[num3] = 0;
	}

	/// <summary>
	/// Marks the end of the token at script_p2 by saving the byte there into script_lockchar and
	/// writing a 0 in its place. ScriptWordUnlock must restore that byte before the buffer is
	/// scanned again.
	/// </summary>
	internal unsafe static void ScriptWordLock()
	{
		if (script_p2 >= script_size)
		{
			return;
		}
		script_lock = script_p2;
		// An opening or closing parenthesis (40 or 41) is a one-character token, so the terminator
		// goes directly after it.
		if (script_szf[script_lock] == 40 || script_szf[script_lock] == 41)
		{
			script_lock++;
			script_lockchar = script_szf[script_lock];
			script_szf[script_lock] = 0;
			return;
		}
		script_lock++;
		// Any other token ends at the first space, tab, CR, LF or parenthesis. A parenthesis
		// therefore ends a word and becomes the next token.
		while (script_lock <= script_size)
		{
			if (script_szf[script_lock] == 32 || script_szf[script_lock] == 9 || script_szf[script_lock] == 13 || script_szf[script_lock] == 10 || script_szf[script_lock] == 40 || script_szf[script_lock] == 41)
			{
				script_lockchar = script_szf[script_lock];
				script_szf[script_lock] = 0;
				break;
			}
			script_lock++;
		}
	}

	/// <summary>
	/// Puts back the byte replaced by the last lock. The check skips the write when the lock
	/// reached past script_size.
	/// </summary>
	internal unsafe static void ScriptWordUnlock()
	{
		if (script_lock <= script_size)
		{
			script_szf[script_lock] = script_lockchar;
		}
	}

	/// <summary>
	/// Copies the current token into sz and moves the cursor to the delimiter, not past it. The
	/// next read therefore begins at that delimiter.
	/// </summary>
	internal unsafe static void ScriptWordRead(sbyte* sz)
	{
		ScriptWordLock();
		strcpy(sz, script_szf + script_p2);
		ScriptWordUnlock();
		script_p2 = script_lock;
	}

	/// <summary>
	/// Ends the line at the first CR or LF after script_linep, saving the replaced byte so that
	/// ScriptLineUnlock can restore it.
	/// </summary>
	internal unsafe static void ScriptLineLock()
	{
		for (script_lock = script_linep; script_lock <= script_size; script_lock++)
		{
			if (script_szf[script_lock] == 13 || script_szf[script_lock] == 10)
			{
				script_lockchar = script_szf[script_lock];
				script_szf[script_lock] = 0;
				break;
			}
		}
	}

	internal unsafe static void ScriptLineUnlock()
	{
		if (script_lock <= script_size)
		{
			script_szf[script_lock] = script_lockchar;
		}
	}

	/// <summary>
	/// Copies the line into sz without its leading whitespace and restores the buffer. It does not
	/// move script_linep.
	/// </summary>
	internal unsafe static void ScriptLineRead(sbyte* sz)
	{
		ScriptLineLock();
		strcpy(sz, script_szf + script_linep);
		TrimLeft(sz);
		ScriptLineUnlock();
	}

	/// <summary>
	/// Stores the log string in the shared szLogString and resets it, or sets szLogString to null
	/// when no log is given, before running the main compile with -1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ScriptCompile(SCRIPTINFO* scriptinfo, sbyte* szf, cString* szLog)
	{
		if (szLog != null)
		{
			szLogString = szLog;
			ResetCString(szLogString);
		}
		else
		{
			szLogString = null;
		}
		bool result = ScriptCompile(scriptinfo, szf, -1);
		return result;
	}

	/// <summary>
	/// Steps forward with Script_inc_si until it reaches a code that is 0 or at least 1000, or
	/// until script_p reaches 4096, and returns 0. It returns -1 if Script_inc_si returns false
	/// first.
	/// </summary>
	internal static int ScriptDecompile_SkipError()
	{
		while (Script_inc_si())
		{
			if (script_code >= 1000 || script_code == 0)
			{
				return 0;
			}
			if (script_p >= 4096)
			{
				return 0;
			}
		}
		return -1;
	}
}
