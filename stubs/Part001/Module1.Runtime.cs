// Stand-in: what the C++ runtime does in managed code for Module1, written from Module1's calls: the exit lock's
// handle, the at-exit lists' callbacks, the module start's steps and the default domain's uninitialisation, the
// safe string copy's worker and the large allocation; and the declarations of the runtime's, the standard
// library's, ATL's and Windows' native functions that Module1 calls but does not declare.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>The process's at-exit list: its start and end (encoded, so plain pointers: Mono's JIT stops on a pointer to function pointers) and its room.</summary>
	internal static unsafe void* __onexitbegin_m;

	internal static unsafe void* __onexitend_m;

	internal static ulong __exit_list_size;

	/// <summary>The domains that have started the module and not yet unloaded it.</summary>
	internal static int domainCount;

	/// <summary>The native start has run (nativeStarted), its exits are owed (perProcessExitOwed, nativeExitOwed), the CRT must be shut (crtExitOwed).</summary>
	internal static bool nativeStarted;

	internal static bool perProcessExitOwed;

	internal static bool crtExitOwed;

	internal static bool nativeExitOwed;

	/// <summary>The reason of the native DllMain call under way; none while it is uint.MaxValue.</summary>
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	/// <summary>Keeps the exit lock's object through a GC handle in exitLockHandle.</summary>
	internal static unsafe void AllocExitLockHandle(object value)
	{
		exitLockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	/// <summary>The exit lock's object, or null while there is none.</summary>
	internal static object GetExitLockObject()
	{
		ValueType handle = GetExitLock();
		return handle == null ? null : ((GCHandle)handle).Target;
	}

	/// <summary>Frees the exit lock's handle.</summary>
	internal static unsafe void FreeExitLockHandle()
	{
		ValueType handle = GetExitLock();
		if (handle != null)
		{
			((GCHandle)handle).Free();
			exitLockHandle = null;
		}
	}

	/// <summary>
	/// The module's start: the native part's, the default domain's (the process's at-exit list), this domain's
	/// (its at-exit list), then the registration for the unload; each step first names itself as the failure to report.
	/// </summary>
	internal static unsafe void InitializeModule(CrtImplementationDetails.LanguageSupport* h)
	{
		SetHandleTarget((gcroot*)h, "The C++ module failed to load during native initialization.\n");
		nativeProgress = CrtImplementationDetails.Progress.Started;
		if (NeedsNativeInitialization())
		{
			__scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
			__security_init_cookie();
			__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
			nativeStarted = true;
			perProcessExitOwed = true;
			crtExitOwed = true;
			nativeExitOwed = true;
		}
		nativeProgress = CrtImplementationDetails.Progress.Finished;
		isDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
		if (isDefaultDomain)
		{
			perProcessProgress = CrtImplementationDetails.Progress.Started;
			InitializeDefaultAppDomain(h);
			perProcessProgress = CrtImplementationDetails.Progress.Finished;
		}
		SetHandleTarget((gcroot*)h, "The C++ module failed to load during appdomain initialization.\n");
		perAppDomainProgress = CrtImplementationDetails.Progress.Started;
		_initatexit_app_domain();
		perAppDomainProgress = CrtImplementationDetails.Progress.Finished;
		initialized = 1;
		InitializeUninitializer(h);
	}

	/// <summary>The default domain's start: the process's at-exit list.</summary>
	internal static void InitializePerProcess()
	{
		_initatexit_m();
	}

	/// <summary>The default domain's uninitialisation, once the last domain has let the module go.</summary>
	internal static unsafe void UninitializeDefaultDomain()
	{
		ExitCallback(null);
	}

	internal static unsafe void _exit_callback()
	{
		if (__onexitbegin_m != null)
		{
			RunExitList(__onexitbegin_m, __onexitend_m);
			__onexitbegin_m = null;
			__onexitend_m = null;
			__exit_list_size = 0ul;
		}
	}

	/// <summary>Runs this domain's at-exit list, once it has been made (it has room).</summary>
	internal static void _app_exit_callback()
	{
		if (__exit_list_size_app_domain != 0ul)
		{
			RunAppDomainExitList();
		}
	}

	/// <summary>Apart, as Mono's JIT stops on code that names the list's fields (a pointer to function pointers).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static unsafe void RunAppDomainExitList()
	{
		RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
		__onexitbegin_app_domain = null;
		__onexitend_app_domain = null;
		__exit_list_size_app_domain = 0ul;
	}

	/// <summary>Calls a list's functions (encoded), the last added first, then frees the list and its exit lock reference.</summary>
	private static unsafe void RunExitList(void* begin, void* end)
	{
		void** first = (void**)DecodePointer(begin);
		void** last = (void**)DecodePointer(end);
		while (--last >= first)
		{
			if (*last != null)
			{
				((delegate*<void>)DecodePointer(*last))();
			}
		}
		Marshal.FreeHGlobal(new IntPtr(first));
		ReleaseExitLock();
	}

	/// <summary>
	/// Copies at most cchToCopy characters of pszSrc into pszDest (room for cchDest, terminator included) and ends it;
	/// a copy cut short by the room returns STRSAFE_E_INSUFFICIENT_BUFFER. A non-zero pcchNewDestLength is the address
	/// that gets the copied length.
	/// </summary>
	internal static unsafe int StringCopyWorkerW(char* pszDest, ulong cchDest, ulong pcchNewDestLength, char* pszSrc, ulong cchToCopy)
	{
		ulong copied = 0ul;
		while (copied + 1ul < cchDest && copied < cchToCopy && pszSrc[copied] != '\0')
		{
			pszDest[copied] = pszSrc[copied];
			copied++;
		}
		pszDest[copied] = '\0';
		if (pcchNewDestLength != 0ul)
		{
			*(ulong*)pcchNewDestLength = copied;
		}
		return copied < cchToCopy && pszSrc[copied] != '\0' ? -2147024774 : 0;
	}

	/// <summary>A large block: from operator new, as the small ones.</summary>
	internal static unsafe void* AllocateLarge(ulong size)
	{
		return @new(size);
	}

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool HasPerProcess();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool HasNative();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe tagSIZE* UninitializedMove(tagSIZE* first, tagSIZE* last, tagSIZE* destination, std.tagSIZE_allocator* allocator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyRange(std.bu* first, std.bu* last, std.hy* allocator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe lannedex.peripheral.input_device_dx8** UninitializedMove(lannedex.peripheral.input_device_dx8** first, lannedex.peripheral.input_device_dx8** last, lannedex.peripheral.input_device_dx8** destination, std.input_device_allocator* allocator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ClearVector(std.input_device_vector* vector);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bu* amv(std.bu* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void auo(ATL.hg* value);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AtlThrow(int hr);

	[DllImport("USER32.dll", EntryPoint = "CallWindowProcW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long CallWindowProcW(void* previousProc, HWND__* window, uint message, ulong wparam, long lparam);
}
