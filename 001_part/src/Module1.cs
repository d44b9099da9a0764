/*
 * Declares native entry points from Win32, the C and C++ runtime libraries, COM, Direct3D 9,
 * DirectInput 8 and a sound library, and adds three kinds of managed helper. Hardware-tier
 * heuristics read static memory, shader and vendor figures. Allocator and container glue turns
 * element counts into byte sizes. The rest is startup and shutdown logic for a mixed managed and
 * native module. Startup keeps a GCHandle-held failure string in the LanguageSupport struct's
 * first eight bytes, so a thrown load error carries the text of the stage that set it last.
 * Shutdown hinges on domainCount and the once-only uninitialized flag, and the exit lists are
 * built only after the reference-counted exit lock exists.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for the whole process,
	/// which native code holding a pointer to them relies on. This field is the end of the
	/// app-domain exit list. _initatexit_app_domain sets it equal to the begin pointer, so an equal
	/// pair means an empty list, and like the begin pointer it holds the EncodePointer form.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw value of the GCHandle that roots the exit-lock object. Null means no handle is stored,
	/// which GetExitLock reports by returning null instead of a boxed handle.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* exitLockHandle;

	/// <summary>
	/// Number of AddExitLockReference calls not yet matched by RemoveExitLockReference. It is reset
	/// to 0 whenever a fresh lock object is made, and reaching 0 on removal frees the handle.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitLockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list counted in entries, not bytes: 32 slots of 8 bytes
	/// exactly fill the 256-byte block that _initatexit_app_domain allocates.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list as returned by EncodePointer, so it has to go through
	/// DecodePointer before it can be used as an address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Once-only flag for DomainUnload. The first caller swaps 0 for 1 with Interlocked.Exchange
	/// and does the unload work; every later caller reads back 1 and skips it. ResetUninitialized
	/// puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;

	/// <summary>
	/// Stage markers for module initialization; each one has a Reset method below that returns it
	/// to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress nativeProgress;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perAppDomainProgress;

	/// <summary>
	/// Nonzero once the module counts as initialized; while it is 0, DomainUnload does nothing at
	/// all.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;

	/// <summary>
	/// Cleared by ResetIsDefaultDomain; no other method of this class writes it.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isDefaultDomain;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress vtablesProgress;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perProcessProgress;

	/// <summary>
	/// EncodePointer and DecodePointer work as a pair. The exit-list begin pointers are stored in
	/// encoded form, so reading them back as addresses needs the matching decode in the same
	/// process.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Externs like this one carry MethodImplOptions.Unmanaged but no DllImport, so no DLL is named
	/// for them. Their signatures must still match the native definitions exactly, because nothing
	/// marshals or checks the arguments.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* criticalSection, uint spinCount, uint flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* module);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestructAtlComModule(ATL.CAtlComModule* module);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void TermAtlComModule(ATL.CAtlComModule* module);

	/// <summary>
	/// The MSVCP140 imports bind by C++ decorated names, so each EntryPoint string must match the
	/// exported symbol character for character. The decoration also fixes the parameter types the
	/// managed signature mirrors, and bool results are marshalled as one byte to match C++ bool.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?good@ios_base@std@@QEBA_NXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IosGood(std.ios_base* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "?flags@ios_base@std@@QEBAHXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int IosFlags(std.ios_base* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "?setf@ios_base@std@@QEAAHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int IosSetf(std.ios_base* stream, int flags, int mask);

	/// <summary>
	/// The two IosPrecision overloads map to the getter and the setter of ios_base::precision; the
	/// setter, just below, returns the previous precision, as the standard stream API does.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?precision@ios_base@std@@QEBA_JXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long IosPrecision(std.ios_base* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "?precision@ios_base@std@@QEAA_J_J@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long IosPrecision(std.ios_base* stream, long precision);

	/// <summary>
	/// The Destroy imports run C++ destructors on storage the caller owns; they end the object's
	/// lifetime but do not release its memory.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "??1?$basic_iostream@DU?$char_traits@D@std@@@std@@UEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyIostream(std.iostream* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "??6?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAAEAV01@I@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ostream* OstreamWrite(std.ostream* stream, uint value);

	[DllImport("MSVCP140.dll", EntryPoint = "??1?$basic_streambuf@DU?$char_traits@D@std@@@std@@UEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyStreambuf(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "??1?$basic_ios@DU?$char_traits@D@std@@@std@@UEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyBasicIos(std.ios* ios);

	/// <summary>
	/// The Construct imports build C++ stream objects in place in memory the caller supplies and
	/// return that same pointer. The caller must supply enough suitably aligned storage and later
	/// call the matching Destroy import.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "??0?$basic_iostream@DU?$char_traits@D@std@@@std@@QEAA@PEAV?$basic_streambuf@DU?$char_traits@D@std@@@1@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.iostream* ConstructIostream(std.iostream* stream, std.streambuf* buffer, int isStd);

	[DllImport("MSVCP140.dll", EntryPoint = "?eback@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEBAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufEback(std.streambuf* buffer);

	/// <summary>
	/// The three-pointer setp sets the start, current position and end of the put area. The
	/// two-pointer overload further down sets only start and end, with the current position placed
	/// at the start.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?setp@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEAAXPEAD00@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StreambufSetp(std.streambuf* buffer, sbyte* first, sbyte* next, sbyte* last);

	[DllImport("MSVCP140.dll", EntryPoint = "?gptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEBAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufGptr(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "?setg@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEAAXPEAD00@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StreambufSetg(std.streambuf* buffer, sbyte* first, sbyte* next, sbyte* last);

	/// <summary>
	/// pbump moves the put position by a signed int offset, so a single call can move it by at most
	/// int.MaxValue bytes in either direction.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?pbump@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEAAXH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StreambufPbump(std.streambuf* buffer, int offset);

	[DllImport("MSVCP140.dll", EntryPoint = "?egptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEBAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufEgptr(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "?pbase@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEBAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufPbase(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "?pptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEBAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufPptr(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "?epptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEBAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufEpptr(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "??0?$basic_ios@DU?$char_traits@D@std@@@std@@IEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ios* ConstructBasicIos(std.ios* ios);

	[DllImport("MSVCP140.dll", EntryPoint = "?fill@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte BasicIosFill(std.ios* ios);

	[DllImport("MSVCP140.dll", EntryPoint = "?rdbuf@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBAPEAV?$basic_streambuf@DU?$char_traits@D@std@@@2@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.streambuf* BasicIosRdbuf(std.ios* ios);

	[DllImport("MSVCP140.dll", EntryPoint = "?setstate@?$basic_ios@DU?$char_traits@D@std@@@std@@QEAAXH_N@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void BasicIosSetstate(std.ios* ios, int state, [MarshalAs(UnmanagedType.U1)] bool reraise);

	[DllImport("MSVCP140.dll", EntryPoint = "?flush@?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAAEAV12@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ostream* OstreamFlush(std.ostream* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Osfx@?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OstreamOsfx(std.ostream* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "?setp@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEAAXPEAD0@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StreambufSetp(std.streambuf* buffer, sbyte* first, sbyte* last);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Gndec@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEAAPEADXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StreambufGndec(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "??0?$basic_streambuf@DU?$char_traits@D@std@@@std@@IEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.streambuf* ConstructStreambuf(std.streambuf* buffer);

	[DllImport("MSVCP140.dll", EntryPoint = "?tie@?$basic_ios@DU?$char_traits@D@std@@@std@@QEBAPEAV?$basic_ostream@DU?$char_traits@D@std@@@2@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ostream* BasicIosTie(std.ios* ios);

	/// <summary>
	/// sputc returns the written character as an int, or the end-of-file value on failure. sputn
	/// returns how many bytes were actually stored, which can be fewer than count.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?sputc@?$basic_streambuf@DU?$char_traits@D@std@@@std@@QEAAHD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int StreambufSputc(std.streambuf* buffer, sbyte ch);

	[DllImport("MSVCP140.dll", EntryPoint = "?sputn@?$basic_streambuf@DU?$char_traits@D@std@@@std@@QEAA_JPEBD_J@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long StreambufSputn(std.streambuf* buffer, sbyte* data, long count);

	/// <summary>
	/// Sizes are ulong because size_t is 64 bits wide for the platform these signatures describe.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(ulong size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetModulePath(HINSTANCE__* module, bool* found, std.bs* path);

	/// <summary>
	/// _invalid_parameter_noinfo_noreturn does not return to its caller, so code placed after a
	/// call to it is never reached.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// QueryPerformanceCounter pairs with QueryPerformanceFrequency below: the difference between
	/// two counter readings divided by the frequency gives elapsed seconds. Both return nonzero on
	/// success.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "QueryPerformanceCounter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* count);

	[DllImport("ucrtbase.dll", EntryPoint = "isdigit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int isdigit(int ch);

	[DllImport("KERNEL32.dll", EntryPoint = "GlobalMemoryStatus", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GlobalMemoryStatus(_MEMORYSTATUS* status);

	[DllImport("USER32.dll", EntryPoint = "GetDC", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HDC__* GetDC(HWND__* window);

	[DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, char* wideText, int wideLength, sbyte* text, int length, sbyte* defaultChar, int* usedDefaultChar);

	[DllImport("ucrtbase.dll", EntryPoint = "atof", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double atof(sbyte* text);

	[DllImport("KERNEL32.dll", EntryPoint = "FreeLibrary", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* module);

	[DllImport("KERNEL32.dll", EntryPoint = "GetModuleHandleW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* moduleName);

	[DllImport("ucrtbase.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* block);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("USER32.dll", EntryPoint = "GetSystemMetrics", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetSystemMetrics(int index);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateBytes(ulong size);

	[DllImport("KERNEL32.dll", EntryPoint = "LoadLibraryW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* LoadLibraryW(char* fileName);

	[DllImport("KERNEL32.dll", EntryPoint = "GetSystemInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetSystemInfo(_SYSTEM_INFO* info);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);

	[DllImport("KERNEL32.dll", EntryPoint = "QueryPerformanceFrequency", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* frequency);

	[DllImport("KERNEL32.dll", EntryPoint = "GetLogicalProcessorInformation", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetLogicalProcessorInformation(_SYSTEM_LOGICAL_PROCESSOR_INFORMATION* buffer, uint* length);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReportFailure(uint code, void* expression, void* function, void* file, void* reserved);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ulong GetTickCount64();

	[DllImport("KERNEL32.dll", EntryPoint = "GetLastError", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint milliseconds);

	[DllImport("KERNEL32.dll", EntryPoint = "MultiByteToWideChar", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MultiByteToWideChar(uint codePage, uint flags, sbyte* text, int length, char* wideText, int wideLength);

	/// <summary>
	/// Sized delete. The Deallocate helpers pass a fixed node size with every pointer, so a block
	/// must reach delete with the size it was allocated under.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* block, ulong size);

	[DllImport("GDI32.dll", EntryPoint = "GetDeviceCaps", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetDeviceCaps(HDC__* deviceContext, int index);

	[DllImport("KERNEL32.dll", EntryPoint = "GetLocaleInfoA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetLocaleInfoA(uint locale, uint type, sbyte* data, int length);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* source, __std_exception_data* destination);

	[DllImport("KERNEL32.dll", EntryPoint = "GetVersionExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetVersionExW(_OSVERSIONINFOW* versionInfo);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Xlength_error@std@@YAXPEBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ThrowLengthError(sbyte* message);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Xout_of_range@std@@YAXPEBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ThrowOutOfRange(sbyte* message);

	[DllImport("MSVCP140.dll", EntryPoint = "?uncaught_exception@std@@YA_NXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool UncaughtException();

	/// <summary>
	/// Every Allocate helper uses this for nonzero byte counts below 4,096; larger requests go to
	/// AllocateLarge instead.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong size);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[DllImport("USER32.dll", EntryPoint = "EnumDisplaySettingsW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int EnumDisplaySettingsW(char* deviceName, uint modeNumber, _devicemodeW* mode);

	[DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetCurrentProcess();

	[DllImport("VCRUNTIME140.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* destination, void* source, ulong count);

	[DllImport("USER32.dll", EntryPoint = "ReleaseDC", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReleaseDC(HWND__* window, HDC__* deviceContext);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeBytes(void* block, ulong size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeBytes(void* block);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* data);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _vsnwprintf(char* buffer, ulong count, char* format, sbyte* args);

	/// <summary>
	/// wcstombs_s writes the number of converted bytes, terminator included, through converted and
	/// returns an errno value, 0 meaning success.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "wcstombs_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int wcstombs_s(ulong* converted, sbyte* destination, ulong destinationSize, char* source, ulong count);

	[DllImport("OLEAUT32.dll", EntryPoint = "VariantInit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VariantInit(tagVARIANT* variant);

	/// <summary>
	/// CoCreateInstance returns an HRESULT that is negative on failure. instance receives the
	/// interface pointer only on success, and COM must already be initialized on the calling
	/// thread, for example through CoInitialize.
	/// </summary>
	[DllImport("ole32.dll", EntryPoint = "CoCreateInstance", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CoCreateInstance(_GUID* classId, IUnknown* outer, uint context, _GUID* interfaceId, void** instance);

	[DllImport("ole32.dll", EntryPoint = "CoUninitialize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CoUninitialize();

	[DllImport("ole32.dll", EntryPoint = "CoInitialize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CoInitialize(void* reserved);

	[DllImport("OLEAUT32.dll", EntryPoint = "VariantChangeType", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantChangeType(tagVARIANT* destination, tagVARIANT* source, ushort flags, ushort type);

	[DllImport("OLEAUT32.dll", EntryPoint = "VariantClear", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantClear(tagVARIANT* variant);

	[DllImport("MSVCP140.dll", EntryPoint = "??1?$basic_ostream@DU?$char_traits@D@std@@@std@@UEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyOstream(std.ostream* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "??0?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAA@PEAV?$basic_streambuf@DU?$char_traits@D@std@@@1@_N@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ostream* ConstructOstream(std.ostream* stream, std.streambuf* buffer, [MarshalAs(UnmanagedType.U1)] bool isStd, int virtualBase);

	[DllImport("ucrtbase.dll", EntryPoint = "fread", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong fread(void* buffer, ulong elementSize, ulong count, _iobuf* file);

	[DllImport("ucrtbase.dll", EntryPoint = "fwrite", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong fwrite(void* buffer, ulong elementSize, ulong count, _iobuf* file);

	[DllImport("SHELL32.dll", EntryPoint = "SHGetFolderPathW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SHGetFolderPathW(HWND__* owner, int folder, void* token, uint flags, char* path);

	[DllImport("KERNEL32.dll", EntryPoint = "GetFileAttributesW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetFileAttributesW(char* fileName);

	[DllImport("ucrtbase.dll", EntryPoint = "wcsncat_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int wcsncat_s(char* destination, ulong destinationSize, char* source, ulong count);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowBadAlloc();

	[DllImport("ucrtbase.dll", EntryPoint = "fclose", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int fclose(_iobuf* file);

	/// <summary>
	/// _wfopen_s returns 0 on success and writes the FILE pointer through its first argument; a
	/// nonzero errno result leaves no open file to pass to fclose.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "_wfopen_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _wfopen_s(_iobuf** file, char* fileName, char* mode);

	[DllImport("KERNEL32.dll", EntryPoint = "OutputDebugStringA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OutputDebugStringA(sbyte* text);

	[DllImport("KERNEL32.dll", EntryPoint = "CreateDirectoryW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CreateDirectoryW(char* path, _SECURITY_ATTRIBUTES* securityAttributes);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int OpenMutex(KS.CMutex* mutex, sbyte* name);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseMutex(KS.CMutex* mutex);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetSoundWorkSize(_ks_init_info* initInfo, uint* workSize);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InitializeSound(_ks_init_info* initInfo, void* work, uint workSize);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void FinalizeSound(int mode);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int UpdateSound();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int PlaySound(_ks_play_info* playInfo, ulong* playbackId);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int SetSoundVolume(ulong playbackId, float volume, int fadeTime);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int SetSoundParameter(ulong playbackId, int parameter, int fadeTime, float value);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int LoadSoundData(void* data, uint size, void* work, sbyte* name, short* cueIndex);

	/// <summary>
	/// DestroySpectra calls this on the object pointer it reads from its argument and then sets
	/// that pointer to null.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void criAtomDspSpectra_Destroy(CriAtomDspSpectraObj* spectra);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CriAtomDspSpectraObj* criAtomDspSpectra_Create(CriAtomDspSpectraConfigTag* config, void* work, int workSize);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int criAtomDspSpectra_CalculateWorkSize(CriAtomDspSpectraConfigTag* config);

	/// <summary>
	/// Returns a pointer to the process-wide printf option bits. GetFormattedLength reads them and
	/// ORs in extra bits for a single call, without writing anything back.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong* __local_stdio_printf_options();

	[DllImport("MSVCP140.dll", EntryPoint = "?fail@ios_base@std@@QEBA_NXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IosFail(std.ios_base* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "?clear@ios_base@std@@QEAAXH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void IosClear(std.ios_base* stream, int state);

	[DllImport("MSVCP140.dll", EntryPoint = "??1?$basic_istream@DU?$char_traits@D@std@@@std@@UEAA@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyIstream(std.istream* stream);

	[DllImport("MSVCP140.dll", EntryPoint = "??6?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAAEAV01@H@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ostream* OstreamWrite(std.ostream* stream, int value);

	[DllImport("MSVCP140.dll", EntryPoint = "?seekg@?$basic_istream@DU?$char_traits@D@std@@@std@@QEAAAEAV12@_JH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.istream* IstreamSeekg(std.istream* stream, long offset, int direction);

	[DllImport("MSVCP140.dll", EntryPoint = "?read@?$basic_istream@DU?$char_traits@D@std@@@std@@QEAAAEAV12@PEAD_J@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.istream* IstreamRead(std.istream* stream, sbyte* buffer, long count);

	[DllImport("MSVCP140.dll", EntryPoint = "??0?$basic_istream@DU?$char_traits@D@std@@@std@@QEAA@PEAV?$basic_streambuf@DU?$char_traits@D@std@@@1@_N@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.istream* ConstructIstream(std.istream* stream, std.streambuf* buffer, [MarshalAs(UnmanagedType.U1)] bool isStd, int virtualBase);

	[DllImport("KERNEL32.dll", EntryPoint = "GetProcessHeap", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetProcessHeap();

	[DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetComputerNameW(char* buffer, uint* size);

	[DllImport("KERNEL32.dll", EntryPoint = "HeapDestroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapDestroy(void* heap);

	[DllImport("KERNEL32.dll", EntryPoint = "HeapAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapAlloc(void* heap, uint flags, ulong size);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "wcsstr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* wcsstr(char* text, char* search);

	[DllImport("KERNEL32.dll", EntryPoint = "HeapReAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapReAlloc(void* heap, uint flags, void* block, ulong size);

	[DllImport("ucrtbase.dll", EntryPoint = "_errno", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	[DllImport("ucrtbase.dll", EntryPoint = "__stdio_common_vswprintf", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __stdio_common_vswprintf(ulong options, char* buffer, ulong count, char* format, __crt_locale_pointers* locale, sbyte* arglist);

	[DllImport("ucrtbase.dll", EntryPoint = "strncmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strncmp(sbyte* first, sbyte* second, ulong count);

	[DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[DllImport("KERNEL32.dll", EntryPoint = "HeapSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong HeapSize(void* heap, uint flags, void* block);

	[DllImport("ucrtbase.dll", EntryPoint = "tolower", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int tolower(int ch);

	[DllImport("ucrtbase.dll", EntryPoint = "toupper", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int toupper(int ch);

	[DllImport("KERNEL32.dll", EntryPoint = "HeapFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapFree(void* heap, uint flags, void* block);

	[DllImport("ucrtbase.dll", EntryPoint = "__stdio_common_vswprintf_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __stdio_common_vswprintf_s(ulong options, char* buffer, ulong count, char* format, __crt_locale_pointers* locale, sbyte* arglist);

	[DllImport("d3d9.dll", EntryPoint = "Direct3DCreate9", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe IDirect3D9* Direct3DCreate9(uint sdkVersion);

	[DllImport("DINPUT8.dll", EntryPoint = "DirectInput8Create", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DirectInput8Create(HINSTANCE__* instance, uint version, _GUID* interfaceId, void** directInput, IUnknown* outer);

	[DllImport("USER32.dll", EntryPoint = "SetWindowLongPtrW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long SetWindowLongPtrW(HWND__* window, int index, long value);

	[DllImport("USER32.dll", EntryPoint = "RegisterDeviceNotificationW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* RegisterDeviceNotificationW(void* recipient, void* filter, uint flags);

	[DllImport("KERNEL32.dll", EntryPoint = "SetLastError", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetLastError(uint errorCode);

	[DllImport("USER32.dll", EntryPoint = "UnregisterDeviceNotification", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterDeviceNotification(void* notification);

	[DllImport("VCRUNTIME140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint timeout);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	/// <summary>
	/// Writes hr into the first four bytes of the exception object and returns the same pointer, so
	/// a caller can build the object and pass it on in one expression. Only that int is written;
	/// the object's other bytes are left as they were.
	/// </summary>
	internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* exception, int hr)
	{
		*(int*)exception = hr;
		return exception;
	}

	/// <summary>
	/// Sets flag 2048 within mask 3584. IosSetf clears every bit of the mask and then sets the
	/// given flag bits, so any other flag of that group already set on the stream is dropped. The
	/// stream pointer is returned so calls can chain like a manipulator.
	/// </summary>
	internal static unsafe std.ios_base* SetHex(std.ios_base* _Iosbase)
	{
		IosSetf(_Iosbase, 2048, 3584);
		return _Iosbase;
	}

	/// <summary>
	/// Buckets system memory into tier 0, 1 or 3; tier 2 never comes out of this method. Memory
	/// becomes megabytes, is rounded up to a multiple of 128, then compared with 14,745.6 (14.4 ×
	/// 1024) and 7,372.8 (7.2 × 1024). Example: 8,000 MB rounds up to 8,064, which is above 7,372.8
	/// but not above 14,745.6, so the result is 1. 4,096 MB gives 3, and 16,384 MB gives 0.
	/// </summary>
	internal static uint GetSystemMemoryTier()
	{
		// Shifting right by 20 turns bytes into whole megabytes and drops the remainder before the
		// round-up on the next line.
		int megabytes = (int)(systemMemory >> 20);
		int rounded = megabytes % 128 == 0 ? megabytes : (megabytes / 128 + 1) * 128;
		float roundedMegabytes = rounded;
		// The comparisons are strict, but rounded values are multiples of 128, so neither
		// threshold can be hit exactly. 14,720 MB is the largest rounded value still in tier 1.
		if (roundedMegabytes > 14745.6f)
		{
			return 0u;
		}
		if (roundedMegabytes > 7372.8f)
		{
			return 1u;
		}
		return 3u;
	}

	/// <summary>
	/// Combines shader support, the video-memory tier and the vendor id into one tier. If either
	/// shader version is below 5, the answer is 3 at once. Otherwise the video-memory tier is kept
	/// for two vendor ids. For a third id it is raised to at least 2, so 0 or 1 becomes 2 and 3
	/// stays 3. For every other vendor it is replaced by 3.
	/// </summary>
	internal static uint GetRecommendedGraphicsTier()
	{
		// The checks are written as !(x < 5f), so a NaN version counts as passing rather than as
		// failing.
		if (!(pixelShaderVersion < 5f) && !(vertexShaderVersion < 5f))
		{
			uint tier = GetVideoMemoryTier();
			if (vendorId != 4098u && vendorId != 4318u)
			{
				if (vendorId != 32902u)
				{
					tier = 3u;
				}
				else
				{
					tier = tier >= 2u ? tier : 2u;
				}
			}
			return tier;
		}
		return 3u;
	}

	/// <summary>
	/// Rounds dedicated and shared video memory up to multiples of 16 MB and maps them to tiers.
	/// With unifiedMemory the sum decides, and tier 0 is impossible: at least 8,192 gives 1, under
	/// 2,048 gives 3, otherwise 2. Without it, dedicated memory alone gives 0 at 8,192 or more and
	/// 1 at 2,048 or more; below that the sum picks 2 or 3. Example: dedicated 1,000 MB rounds to
	/// 1,008 and shared 3,000 MB to 3,008; their sum of 4,016 gives 2.
	/// </summary>
	internal static uint GetVideoMemoryTier()
	{
		int dedicated = (int)(dedicatedVideoMemory >> 20);
		int dedicatedRounded = dedicated % 16 == 0 ? dedicated : (dedicated / 16 + 1) * 16;
		int shared = (int)(sharedVideoMemory >> 20);
		int sharedRounded = shared % 16 == 0 ? shared : (shared / 16 + 1) * 16;
		if (unifiedMemory)
		{
			int total = sharedRounded + dedicatedRounded;
			if (total >= 8192)
			{
				return 1u;
			}
			return total < 2048 ? 3u : 2u;
		}
		if (dedicatedRounded >= 8192)
		{
			return 0u;
		}
		if (dedicatedRounded >= 2048)
		{
			return 1u;
		}
		return sharedRounded + dedicatedRounded < 2048 ? 3u : 2u;
	}

	/// <summary>
	/// Unified memory always counts as low, whatever its size. Otherwise the test is dedicated
	/// memory, rounded up to 16 MB, being under 2,048 MB. That is the same line GetVideoMemoryTier
	/// draws between tier 1 and the lower tiers.
	/// </summary>
	internal static bool IsLowVideoMemory()
	{
		if (unifiedMemory)
		{
			return true;
		}
		int dedicated = (int)(dedicatedVideoMemory >> 20);
		int dedicatedRounded = dedicated % 16 == 0 ? dedicated : (dedicated / 16 + 1) * 16;
		return dedicatedRounded < 2048;
	}

	/// <summary>
	/// Rounds dedicated video memory up to the next multiple of round. Unlike GetSystemMemoryMB,
	/// round is not clamped here, so it must be nonzero or the % operator throws
	/// DivideByZeroException. Example: 1,000 MB with round 64 gives (15 + 1) × 64 = 1,024.
	/// </summary>
	internal static int GetDedicatedVideoMemoryMB(int round)
	{
		int megabytes = (int)(dedicatedVideoMemory >> 20);
		if (megabytes % round == 0)
		{
			return megabytes;
		}
		return (megabytes / round + 1) * round;
	}

	/// <summary>
	/// Same round-up as GetDedicatedVideoMemoryMB applied to shared memory, with the same
	/// requirement that round be nonzero.
	/// </summary>
	internal static int GetSharedVideoMemoryMB(int round)
	{
		int megabytes = (int)(sharedVideoMemory >> 20);
		if (megabytes % round == 0)
		{
			return megabytes;
		}
		return (megabytes / round + 1) * round;
	}

	internal static bool IsUnifiedMemory()
	{
		return unifiedMemory;
	}

	internal static bool GetDeviceFlag()
	{
		return deviceFlag;
	}

	/// <summary>
	/// Stores the guid, description and module pointers it is handed and returns 1 on every call.
	/// Each call overwrites all three fields, so across several calls the last one wins. Only the
	/// pointers are kept, not copies of the text, and list is ignored.
	/// </summary>
	internal static unsafe int SoundDeviceEnumCallback(_GUID* guid, char* desc, char* mod, void* list)
	{
		soundDeviceId = guid;
		soundDeviceDescription = desc;
		soundDeviceModule = mod;
		return 1;
	}

	/// <summary>
	/// Clamps round to at least 1, so zero or negative input cannot divide by zero, then rounds
	/// system memory up to a multiple of it. Example: round 0 becomes 1 and returns the exact
	/// megabyte count. 8,000 MB with round 1,024 gives (7 + 1) × 1,024 = 8,192.
	/// </summary>
	internal static int GetSystemMemoryMB(int round)
	{
		round = round >= 1 ? round : 1;
		int megabytes = (int)(systemMemory >> 20);
		if (megabytes % round == 0)
		{
			return megabytes;
		}
		return (megabytes / round + 1) * round;
	}

	internal static float GetVertexShaderVersion()
	{
		return vertexShaderVersion;
	}

	internal static float GetPixelShaderVersion()
	{
		return pixelShaderVersion;
	}

	/// <summary>
	/// Counts the 1 bits of bitMask with a single test bit that starts at bit 63 and moves right
	/// for exactly 64 steps, so the loop length never depends on the input. Example: 0b1011 gives
	/// 3, and ulong.MaxValue gives 64.
	/// </summary>
	internal static uint CountSetBits(ulong bitMask)
	{
		uint count = 0u;
		ulong bit = 1ul << 63;
		for (uint remaining = 64u; remaining > 0u; remaining--)
		{
			if ((bit & bitMask) != 0ul)
			{
				count++;
			}
			bit >>= 1;
		}
		return count;
	}

	/// <summary>
	/// CountLogicalProcessors runs first so that logicalProcessorCount is filled before it is read;
	/// the value is then narrowed to int.
	/// </summary>
	internal static int GetLogicalProcessorCount()
	{
		CountLogicalProcessors();
		return (int)logicalProcessorCount;
	}

	/// <summary>
	/// The Destroy, DestroyRange and ReleaseHead overloads with empty bodies have nothing to
	/// release for their types, so calling them has no effect and needs no ordering.
	/// </summary>
	internal static unsafe void Destroy(std.cg* h)
	{
	}

	internal static unsafe void Destroy(std.ci* h)
	{
	}

	internal static unsafe void Destroy(std.cj._Bxty* h)
	{
	}

	internal static unsafe void Destroy(std.ck._Bxty* h)
	{
	}

	/// <summary>
	/// MaxSize results are fixed limits that ignore h: long.MaxValue here, and long.MaxValue − 1
	/// for the std.bu and std.hd overloads.
	/// </summary>
	internal static unsafe ulong MaxSize(std.bs* h)
	{
		return 9223372036854775807ul;
	}

	internal static unsafe void DestroyRange(std.tagSIZE_vector* h, tagSIZE* _First, tagSIZE* _Last)
	{
	}

	/// <summary>
	/// Translates one set of mode bits into another. Bit 0 clear gives 4, bit 1 clear adds 2, bit 3
	/// maps to 8 and bit 2 maps to 16. Examples: 0 gives 6, 1 gives 2, 3 gives 0, and 12 gives 4 |
	/// 2 | 8 | 16 = 30.
	/// </summary>
	internal static int ToNativeMode(int _Mode)
	{
		int flags = (_Mode & 1) != 0 ? 0 : 4;
		if ((_Mode & 2) == 0)
		{
			flags |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			flags |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			flags |= 16;
		}
		return flags;
	}

	/// <summary>
	/// Forwards to UninitializedMove and treats the vector pointer as its allocator. That cast
	/// assumes the allocator sits at the very start of the vector.
	/// </summary>
	internal static unsafe void MoveRange(std.tagSIZE_vector* h, tagSIZE* _First, tagSIZE* _Last, tagSIZE* _Dest)
	{
		UninitializedMove(_First, _Last, _Dest, (std.tagSIZE_allocator*)h);
	}

	internal static unsafe tagSIZE* Allocate(std.tagSIZE_allocator* h, ulong _Count)
	{
		ulong size = _Count * 8ul;
		// 2305843009213693951 is ulong.MaxValue / 8 rounded down, the largest count for which the
		// multiplication above cannot overflow.
		if (2305843009213693951ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (tagSIZE*)block;
	}

	internal static unsafe ulong MaxSize(std.bu* h)
	{
		return 9223372036854775806ul;
	}

	/// <summary>
	/// Elements are 2 bytes, so the overflow bound is ulong.MaxValue / 2, which equals
	/// long.MaxValue. A count of 2,048 gives exactly 4,096 bytes and already takes the
	/// AllocateLarge path.
	/// </summary>
	internal static unsafe char* Allocate(std.wchar_allocator* h, ulong _Count)
	{
		ulong size = _Count * 2ul;
		if (9223372036854775807ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (char*)block;
	}

	/// <summary>
	/// Copies a wide string into a buffer of cchDest characters. A size of 0 or above int.MaxValue
	/// fails with a negative HRESULT before any copying. In that case the first character is set to
	/// the terminator only when cchDest is nonzero, because a zero-length buffer has no room.
	/// Otherwise StringCopyWorkerW does the copy, reading at most 2,147,483,646 source characters,
	/// and its result is returned.
	/// </summary>
	internal static unsafe int StringCchCopyW(char* pszDest, ulong cchDest, char* pszSrc)
	{
		int hr = 0;
		if (cchDest == 0ul || cchDest > 2147483647ul)
		{
			hr = -2147024809;
		}
		int result = hr;
		if (hr >= 0)
		{
			result = StringCopyWorkerW(pszDest, cchDest, 0ul, pszSrc, 2147483646ul);
		}
		else if (cchDest > 0ul)
		{
			*pszDest = '\0';
		}
		return result;
	}

	/// <summary>
	/// Applies the same size check as StringCchCopyW with the limit passed in. A size of 0 or above
	/// cchMax yields the negative HRESULT; anything else yields 0. pszDest itself is not examined.
	/// </summary>
	internal static unsafe int ValidateDestination(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int hr = 0;
		if (cchDest == 0ul || cchDest > cchMax)
		{
			hr = -2147024809;
		}
		return hr;
	}

	internal static void EmptyInitializer()
	{
	}

	internal static unsafe void DestroyRange(std.ge* h, sbyte* _First, sbyte* _Last)
	{
	}

	/// <summary>
	/// These AsBase casts return the same address under the base type. That only works if the base
	/// part starts at the very beginning of the derived object.
	/// </summary>
	internal static unsafe std.cn* AsBase(std.gg* h)
	{
		return (std.cn*)h;
	}

	/// <summary>
	/// Reads the first pointer field of h as the spectra object, destroys it and nulls the field. A
	/// second call therefore passes null to criAtomDspSpectra_Destroy rather than a pointer that
	/// was already destroyed. It always returns 0.
	/// </summary>
	internal static unsafe int DestroySpectra(KS.CAdx2DspSpectra* h)
	{
		CriAtomDspSpectraObj** spectra = (CriAtomDspSpectraObj**)h;
		criAtomDspSpectra_Destroy(*spectra);
		*spectra = null;
		return 0;
	}

	/// <summary>
	/// Measures how many characters the format would produce: with a null buffer and a count of 0
	/// nothing is written, and the return value is used as the length. The process's option bits
	/// get 6 ORed in for this call only. Any negative result becomes -1.
	/// </summary>
	internal static unsafe int GetFormattedLength(char* pszFormat, sbyte* args)
	{
		int length = __stdio_common_vswprintf(*__local_stdio_printf_options() | 6ul, null, 0ul, pszFormat, null, args);
		return length >= 0 ? length : -1;
	}

	internal static unsafe ATL.IAtlStringMgr* AsBase(ATL.CAtlStringMgr* h)
	{
		return (ATL.IAtlStringMgr*)h;
	}

	internal static void EmptyTerminator()
	{
	}

	internal static unsafe void Destroy(ATL.CAtlStringMgr* h)
	{
	}

	internal static unsafe void Destroy(lannedex.atomic_t* h)
	{
	}

	internal static unsafe void Destroy(lannedex.refrence_counter* h)
	{
	}

	/// <summary>
	/// Rejects every character. -1 is the end-of-file value, which overflow uses to report that
	/// nothing could be stored, so any write past the end of the put area fails.
	/// </summary>
	internal static unsafe int Overflow(lannedex.storage.memory_streambuf* h, int ch)
	{
		return -1;
	}

	/// <summary>
	/// Forwards h, reinterpreted as ATL.hg*, to auo.
	/// </summary>
	internal static unsafe void Destroy(ATL.hf* h)
	{
		auo((ATL.hg*)h);
	}

	internal static unsafe void Destroy(std.hh* h)
	{
	}

	/// <summary>
	/// Frees the head node, whose pointer is the first field of h, through the 48-byte Deallocate.
	/// The field is not cleared, so the owner must not use or free that head again.
	/// </summary>
	internal static unsafe void FreeHead(std.hp* h)
	{
		Deallocate((std.hz*)h, *(std.hn**)h);
	}

	internal static unsafe void FreeHead(std.hu* h)
	{
		Deallocate((std.hx*)h, *(std.hs**)h);
	}

	internal static unsafe void Destroy(std.hi._Bxty* h)
	{
	}

	/// <summary>
	/// Stores the node pointer as the iterator's position and returns the iterator. The list
	/// pointer is ignored, so no owning container is recorded.
	/// </summary>
	internal static unsafe std.hw* SetIterator(std.hw* h, std.hj* _Pnode, std.hk* _Plist)
	{
		*(std.hj**)h = _Pnode;
		return h;
	}

	internal static unsafe ulong MaxSize(std.hd* h)
	{
		return 9223372036854775806ul;
	}

	internal static unsafe ushort* Allocate(std.ushort_allocator* h, ulong _Count)
	{
		ulong size = _Count * 2ul;
		if (9223372036854775807ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (ushort*)block;
	}

	/// <summary>
	/// Forwards to the three-argument DestroyRange, reinterpreting h as the std.hy allocator.
	/// </summary>
	internal static unsafe void DestroyRange(std.he* h, std.bu* _First, std.bu* _Last)
	{
		DestroyRange(_First, _Last, (std.hy*)h);
	}

	internal static unsafe std.hq* SetIterator(std.hq* h, std.hs* _Pnode, std.ht* _Plist)
	{
		*(std.hs**)h = _Pnode;
		return h;
	}

	internal static unsafe std.hn* Allocate(std.hz* h, ulong _Count)
	{
		ulong size = _Count * 48ul;
		if (384307168202282325ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (std.hn*)block;
	}

	internal static unsafe std.hs* Allocate(std.hx* h, ulong _Count)
	{
		ulong size = _Count * 48ul;
		if (384307168202282325ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (std.hs*)block;
	}

	internal static unsafe void Deallocate(std.hx* _Al, std.hs* _Ptr)
	{
		delete(_Ptr, 48ul);
	}

	internal static unsafe void Deallocate(std.hz* _Al, std.hn* _Ptr)
	{
		delete(_Ptr, 48ul);
	}

	/// <summary>
	/// Hands AtlThrow a negative HRESULT that stands for the out-of-memory case.
	/// </summary>
	internal static void ThrowOutOfMemory()
	{
		AtlThrow(-2147024882);
	}

	/// <summary>
	/// The FreeNode overloads send a node to the Deallocate for its size and treat the list pointer
	/// as the matching allocator. std.hn and std.hs nodes are 48 bytes, std.hj nodes 40 and std.jg
	/// nodes 48.
	/// </summary>
	internal static unsafe void FreeNode(std.hp* h, std.hn* _Pnode)
	{
		Deallocate((std.hz*)h, _Pnode);
	}

	internal static unsafe void FreeNode(std.gz* h, std.hn* _Newnode)
	{
		Deallocate((std.hz*)h, _Newnode);
	}

	internal static unsafe void FreeNode(std.hu* h, std.hs* _Pnode)
	{
		Deallocate((std.hx*)h, _Pnode);
	}

	internal static unsafe void FreeNode(std.hb* h, std.hs* _Newnode)
	{
		Deallocate((std.hx*)h, _Newnode);
	}

	/// <summary>
	/// Frees the head node of a std.hl list, read from its first field, as a 40-byte std.hj node;
	/// the field is left unchanged.
	/// </summary>
	internal static unsafe void FreeHead(std.hl* h)
	{
		Deallocate((std.iv*)h, *(std.hj**)h);
	}

	internal static unsafe std.hj* Allocate(std.iv* h, ulong _Count)
	{
		ulong size = _Count * 40ul;
		if (461168601842738790ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (std.hj*)block;
	}

	internal static unsafe void Deallocate(std.iv* _Al, std.hj* _Ptr)
	{
		delete(_Ptr, 40ul);
	}

	internal static unsafe std.bu* Allocate(std.hy* h, ulong _Count)
	{
		ulong size = _Count * 32ul;
		if (576460752303423487ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (std.bu*)block;
	}

	internal static unsafe void ReleaseHead(std.gw* h, std._Not_a_node_tag tag)
	{
	}

	internal static unsafe void FreeNode(std.hl* h, std.hj* _Pnode)
	{
		Deallocate((std.iv*)h, _Pnode);
	}

	/// <summary>
	/// The input_physical_device members from here to SetValue are inert defaults. They report not
	/// connected, no name, unknown type, no objects, not pressed and value 0. FindObject answers -1
	/// for not found, and SetValue ignores its value.
	/// </summary>
	internal static unsafe bool IsConnected(lannedex.peripheral.input_physical_device* h)
	{
		return false;
	}

	internal static unsafe bool GetName(lannedex.peripheral.input_physical_device* h, std.bu* name)
	{
		return false;
	}

	internal static unsafe lannedex.peripheral.input_physical_device.device_type GetDeviceType(lannedex.peripheral.input_physical_device* h)
	{
		return lannedex.peripheral.input_physical_device.device_type.unknown;
	}

	internal static unsafe bool GetObjectName(lannedex.peripheral.input_physical_device* h, byte id, std.bu* name)
	{
		return false;
	}

	internal static unsafe byte GetObjectCount(lannedex.peripheral.input_physical_device* h)
	{
		return 0;
	}

	internal static unsafe bool IsPressed(lannedex.peripheral.input_physical_device* h, byte id)
	{
		return false;
	}

	internal static unsafe float GetValue(lannedex.peripheral.input_physical_device* h, byte id)
	{
		return 0f;
	}

	internal static unsafe bool GetObjectInfo(lannedex.peripheral.input_physical_device* h, byte id, lannedex.peripheral.input_physical_device.object_type* otype, int* on)
	{
		return false;
	}

	internal static unsafe int FindObject(lannedex.peripheral.input_physical_device* h, lannedex.peripheral.input_physical_device.object_type type, int n)
	{
		return -1;
	}

	internal static unsafe void SetValue(lannedex.peripheral.input_physical_device* h, byte id, float val)
	{
	}

	/// <summary>
	/// The input defaults behave the same way one level up: Initialize and Update report false, no
	/// devices are counted or connected, and GetDevice returns null, so callers must check for
	/// null.
	/// </summary>
	internal static unsafe bool Initialize(lannedex.peripheral.input* h)
	{
		return false;
	}

	internal static unsafe bool Update(lannedex.peripheral.input* h, float elapsed)
	{
		return false;
	}

	internal static unsafe int GetDeviceCount(lannedex.peripheral.input* h, lannedex.peripheral.input_physical_device.device_type tp)
	{
		return 0;
	}

	internal static unsafe bool IsDeviceConnected(lannedex.peripheral.input* h, lannedex.peripheral.input_physical_device.device_type tp, int no)
	{
		return false;
	}

	internal static unsafe lannedex.peripheral.input_physical_device* GetDevice(lannedex.peripheral.input* h, lannedex.peripheral.input_physical_device.device_type tp, int no)
	{
		return null;
	}

	/// <summary>
	/// Fixed type answers for the DirectInput joystick and keyboard classes, independent of any
	/// device state.
	/// </summary>
	internal static unsafe lannedex.peripheral.input_physical_device.device_type GetDeviceType(lannedex.peripheral.input_joystick_dx8* h)
	{
		return lannedex.peripheral.input_physical_device.device_type.joystick;
	}

	/// <summary>
	/// DirectInput object-enumeration callback. pvRef carries the keyboard object passed when
	/// enumeration began, and EnumKeyboardObject's bool becomes 1 to continue enumerating or 0 to
	/// stop.
	/// </summary>
	internal static unsafe int EnumKeyboardObjectsCallback(DIDEVICEOBJECTINSTANCEW* lpddoi, void* pvRef)
	{
		return EnumKeyboardObject((lannedex.peripheral.input_keyboard_dx8*)pvRef, lpddoi) ? 1 : 0;
	}

	internal static unsafe lannedex.peripheral.input_physical_device.device_type GetDeviceType(lannedex.peripheral.input_keyboard_dx8* h)
	{
		return lannedex.peripheral.input_physical_device.device_type.keyboard;
	}

	/// <summary>
	/// Runs amv on h viewed as std.bu* and returns h, so the start of obj_info must have the layout
	/// of std.bu.
	/// </summary>
	internal static unsafe lannedex.peripheral.input_joystick_dx8.obj_info* InitObjInfo(lannedex.peripheral.input_joystick_dx8.obj_info* h)
	{
		amv((std.bu*)h);
		return h;
	}

	/// <summary>
	/// Same bridge as the keyboard callback, for joystick objects: the bool from EnumJoystickObject
	/// becomes 1 or 0.
	/// </summary>
	internal static unsafe int EnumJoystickObjectsCallback(DIDEVICEOBJECTINSTANCEW* lpddoi, void* pvRef)
	{
		return EnumJoystickObject((lannedex.peripheral.input_joystick_dx8*)pvRef, lpddoi) ? 1 : 0;
	}

	/// <summary>
	/// Passes every message, with its parameters unchanged, to previousInputProc through
	/// CallWindowProcW and returns its result, so it adds no handling of its own. previousInputProc
	/// must be set before this procedure receives any message.
	/// </summary>
	internal static unsafe long inputProc(HWND__* hwnd, uint message, ulong wparam, long lparam)
	{
		return CallWindowProcW(previousInputProc, hwnd, message, wparam, lparam);
	}

	/// <summary>
	/// Device-enumeration callback. pvRef is the input_dx8 object, and EnumDevice's result decides
	/// whether enumeration continues (1) or stops (0).
	/// </summary>
	internal static unsafe int DIEnumDevicesCallback(DIDEVICEINSTANCEW* lpddi, void* pvRef)
	{
		return EnumDevice((lannedex.peripheral.input_dx8*)pvRef, lpddi) ? 1 : 0;
	}

	/// <summary>
	/// Replaces the null-returning default above by delegating to GetDx8Device for the requested
	/// type and index.
	/// </summary>
	internal static unsafe lannedex.peripheral.input_physical_device* GetDevice(lannedex.peripheral.input_dx8* h, lannedex.peripheral.input_physical_device.device_type tp, int no)
	{
		return GetDx8Device(h, tp, no);
	}

	/// <summary>
	/// Delegates to ClearVector.
	/// </summary>
	internal static unsafe void Clear(std.input_device_vector* h)
	{
		ClearVector(h);
	}

	/// <summary>
	/// Frees the head node of a std.ji list, read from its first field, as a 48-byte std.jg node;
	/// the field is left unchanged.
	/// </summary>
	internal static unsafe void FreeHead(std.ji* h)
	{
		Deallocate((std.jk*)h, *(std.jg**)h);
	}

	internal static unsafe void DestroyRange(std.input_device_vector* h, lannedex.peripheral.input_device_dx8** _First, lannedex.peripheral.input_device_dx8** _Last)
	{
	}

	internal static unsafe std.jf* SetIterator(std.jf* h, std.jg* _Pnode, std.jh* _Plist)
	{
		*(std.jg**)h = _Pnode;
		return h;
	}

	/// <summary>
	/// Stores the element pointer as the iterator's position; the vector argument is not recorded.
	/// </summary>
	internal static unsafe std.input_device_vector_iterator* SetIterator(std.input_device_vector_iterator* h, lannedex.peripheral.input_device_dx8** _Parg, std._Container_base0* _Pvector)
	{
		*(lannedex.peripheral.input_device_dx8***)h = _Parg;
		return h;
	}

	internal static unsafe std.jg* Allocate(std.jk* h, ulong _Count)
	{
		ulong size = _Count * 48ul;
		if (384307168202282325ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (std.jg*)block;
	}

	internal static unsafe void Deallocate(std.jk* _Al, std.jg* _Ptr)
	{
		delete(_Ptr, 48ul);
	}

	/// <summary>
	/// Same forwarding as the tagSIZE MoveRange, here for vectors of device pointers with their
	/// allocator at the start of the vector.
	/// </summary>
	internal static unsafe void MoveRange(std.input_device_vector* h, lannedex.peripheral.input_device_dx8** _First, lannedex.peripheral.input_device_dx8** _Last, lannedex.peripheral.input_device_dx8** _Dest)
	{
		UninitializedMove(_First, _Last, _Dest, (std.input_device_allocator*)h);
	}

	internal static unsafe lannedex.peripheral.input_device_dx8** Allocate(std.input_device_allocator* h, ulong _Count)
	{
		ulong size = _Count * 8ul;
		if (2305843009213693951ul < _Count)
		{
			size = ulong.MaxValue;
		}
		void* block;
		if (size >= 4096ul)
		{
			block = AllocateLarge(size);
		}
		else if (size != 0ul)
		{
			block = @new(size);
		}
		else
		{
			block = null;
		}
		return (lannedex.peripheral.input_device_dx8**)block;
	}

	internal static unsafe void ReleaseHead(std.jd* h, std._Not_a_node_tag tag)
	{
	}

	internal static unsafe void FreeNode(std.ji* h, std.jg* _Pnode)
	{
		Deallocate((std.jk*)h, _Pnode);
	}

	/// <summary>
	/// Rebuilds a GCHandle from the stored raw value and returns it boxed, or returns null when no
	/// handle is stored. The caller has to unbox it to reach the lock object.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetExitLock()
	{
		if (exitLockHandle != null)
		{
			IntPtr handle = new IntPtr(exitLockHandle);
			return GCHandle.FromIntPtr(handle);
		}
		return null;
	}

	/// <summary>
	/// Clears the stored handle, then has AllocExitLockHandle root value in a new one.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SetExitLock(object value)
	{
		exitLockHandle = null;
		AllocExitLockHandle(value);
	}

	/// <summary>
	/// Initialized means GetExitLockObject yields an object, not merely that exitLockHandle is
	/// non-null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool IsExitLockInitialized()
	{
		return GetExitLockObject() != null;
	}

	/// <summary>
	/// The first reference creates the lock object and resets the count, so the first call leaves
	/// exitLockRefCount at 1 and each later call adds one more.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddExitLockReference()
	{
		if (!IsExitLockInitialized())
		{
			SetExitLock(new object());
			exitLockRefCount = 0;
		}
		exitLockRefCount = exitLockRefCount + 1;
	}

	/// <summary>
	/// Each call undoes one AddExitLockReference, and the handle is freed when the count drops to
	/// exactly 0. A call without a matching addition takes the count below 0, where the == 0 test
	/// no longer frees anything.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveExitLockReference()
	{
		exitLockRefCount = exitLockRefCount - 1;
		if (exitLockRefCount == 0)
		{
			FreeExitLockHandle();
		}
	}

	/// <summary>
	/// Monitor.Enter throws ArgumentNullException for a null object, so the lock must exist before
	/// this is called; TryEnterExitLock checks that first.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterExitLock()
	{
		Monitor.Enter(GetExitLockObject());
	}

	/// <summary>
	/// Must run on the thread that entered, because Monitor.Exit throws
	/// SynchronizationLockException otherwise.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitExitLock()
	{
		Monitor.Exit(GetExitLockObject());
	}

	/// <summary>
	/// Enters only when the lock exists and returns whether it did. It still blocks while another
	/// thread holds the lock: the try concerns existence, not a timeout. A true result means a
	/// later TryExitExitLock is owed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool TryEnterExitLock()
	{
		bool entered = false;
		if (IsExitLockInitialized())
		{
			EnterExitLock();
			entered = true;
		}
		return entered;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool TryExitExitLock()
	{
		bool exited = false;
		if (IsExitLockInitialized())
		{
			ExitExitLock();
			exited = true;
		}
		return exited;
	}

	/// <summary>
	/// Adds a reference, creating the lock on first use, and reports whether the lock object now
	/// exists. Each call must later be balanced by one ReleaseExitLock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool InitializeExitLock()
	{
		AddExitLockReference();
		return IsExitLockInitialized();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseExitLock()
	{
		RemoveExitLockReference();
	}

	/// <summary>
	/// Sets up the managed exit list once the exit lock exists. It allocates a 256-byte block,
	/// stores the pointer encoded, sets end equal to begin for an empty list and records a capacity
	/// of 32 entries of 8 bytes. It returns 1 on success and 0 when the lock could not be
	/// initialized; Marshal.AllocHGlobal throws OutOfMemoryException rather than returning zero.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (InitializeExitLock())
		{
			IntPtr block = Marshal.AllocHGlobal(256);
			__onexitbegin_m = EncodePointer(block.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32ul;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain list, except that it returns 1 even when InitializeExitLock
	/// fails, leaving the list fields as they were.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		if (InitializeExitLock())
		{
			IntPtr block = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32ul;
		}
		return 1;
	}

	/// <summary>
	/// Wraps both the failure that stopped loading and a later failure during cleanup;
	/// nestedException may be null when the later failure carried no Exception object.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// The ThrowModuleLoadException overloads always throw and never return normally, with
	/// innerException optional.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds handler to the shared ModuleUninitializer instance; InitializeUninitializer uses this
	/// to register DomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// True only when the native DLL-main reason is above 1; reasons 0 and 1 make it false.
	/// </summary>
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1u;
	}

	/// <summary>
	/// Does nothing beyond the KeepAlive call and always returns 0; cookie is ignored.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int NoOpCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||. Native initialization is needed when the per-process part
	/// exists and its exit is not yet owed. It is also needed when the native part exists, its exit
	/// is not owed and native startup is still uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	internal static bool NeedsNativeInitialization()
	{
		return HasPerProcess() && !perProcessExitOwed || HasNative() && !nativeExitOwed && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;
	}

	internal static bool IsNativeInitialized()
	{
		return nativeStarted;
	}

	/// <summary>
	/// The Reset methods return the shared flags and stage markers to their starting values; none
	/// of them touches domainCount or the exit lock.
	/// </summary>
	internal static void ResetInitialized()
	{
		initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		isDefaultDomain = false;
	}

	internal static void ResetVtablesProgress()
	{
		vtablesProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetPerAppDomainProgress()
	{
		perAppDomainProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	/// <summary>
	/// Stores this stage's failure message in the handle first, so a failure inside
	/// InitializePerProcess is reported through GetHandleTarget with this text.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* h)
	{
		SetHandleTarget((gcroot*)h, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializePerProcess();
	}

	/// <summary>
	/// Same pattern: set the failure text, then register DomainUnload to run when the module is
	/// uninitialized.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* h)
	{
		SetHandleTarget((gcroot*)h, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback, then calls the C runtime's _cexit only when crtExitOwed is set. It
	/// sets native startup back to uninitialized so NeedsNativeInitialization can become true
	/// again. The owed flags are cleared as each step completes, cookie is ignored and 0 is always
	/// returned.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int ExitCallback(void* cookie)
	{
		_exit_callback();
		perProcessExitOwed = false;
		if (crtExitOwed)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			crtExitOwed = false;
		}
		nativeExitOwed = false;
		return 0;
	}

	/// <summary>
	/// Acts at most once: it needs initialized set and must win the exchange of uninitialized from
	/// 0 to 1. It then drops this domain's count, always runs the app-exit callback, and tears down
	/// the default domain only when that drop reached 0. Example: with domainCount at 2, the first
	/// unload leaves 1 and skips the teardown.
	/// </summary>
	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object sender, EventArgs e)
	{
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
		{
			bool lastReference = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes Initialize's domain reference after a load failure, in the same order as
	/// DomainUnload. Any exception thrown during cleanup is rethrown as a nested module-load
	/// exception that still carries innerException, so the first failure is kept.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* h, Exception innerException)
	{
		try
		{
			bool lastReference = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			// The bare catch takes anything the typed clause above does not match; there is no
			// exception object to pass on, so null is given.
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates an empty GCHandle into the struct's first eight bytes. This must happen before any
	/// SetHandleTarget or GetHandleTarget on the struct, and DestructLanguageSupport frees the
	/// handle again.
	/// </summary>
	[SecurityCritical]
	internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* h)
	{
		AllocHandle((gcroot*)h);
		return h;
	}

	[SecurityCritical]
	internal static unsafe void DestructLanguageSupport(CrtImplementationDetails.LanguageSupport* h)
	{
		FreeHandle((gcroot*)h);
	}

	/// <summary>
	/// Loads the module with a failure message set in advance. The domainCount increment sits in a
	/// finally block inside a constrained region, so an asynchronous abort cannot separate it from
	/// setting referenceAdded. As a result, Cleanup runs only when the count was really raised. Any
	/// failure ends in a ModuleLoadException whose text is whatever string the handle holds at that
	/// moment.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* h)
	{
		bool referenceAdded = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleTarget((gcroot*)h, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				referenceAdded = true;
			}
			InitializeModule(h);
		}
		catch (Exception exception)
		{
			if (referenceAdded)
			{
				Cleanup(h, exception);
			}
			ThrowModuleLoadException(GetHandleTarget((gcroot*)h), exception);
		}
		catch
		{
			if (referenceAdded)
			{
				Cleanup(h, null);
			}
			ThrowModuleLoadException(GetHandleTarget((gcroot*)h), null);
		}
	}

	/// <summary>
	/// The struct's first eight bytes hold the raw GCHandle value. The target is cast to string, so
	/// it must be a string or null, or the cast throws InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetHandleTarget(gcroot* h)
	{
		IntPtr pointer = new IntPtr(*(long*)h);
		GCHandle handle = (GCHandle)pointer;
		return (string)handle.Target;
	}

	/// <summary>
	/// The target is set through a local copy of the GCHandle struct. The change is still seen
	/// through the stored value, because both refer to the same handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe gcroot* SetHandleTarget(gcroot* h, string target)
	{
		IntPtr pointer = new IntPtr(*(long*)h);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = target;
		return h;
	}

	/// <summary>
	/// Frees the handle and zeroes the stored value so the struct no longer names a freed handle.
	/// Converting that zero back to a GCHandle later throws InvalidOperationException.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(gcroot* h)
	{
		IntPtr pointer = new IntPtr(*(long*)h);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(long*)h = 0L;
	}

	/// <summary>
	/// GCHandle.Alloc(null) creates a normal handle with no target yet. Its raw value overwrites
	/// the struct's first eight bytes, and whatever value was stored there before is not freed.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gcroot* AllocHandle(gcroot* h)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(long*)h = (long)pointer;
		return h;
	}

	/// <summary>
	/// Module that contains the CrtImplementationDetails.ThisModule type; ResolveFunctionPointer
	/// resolves method tokens against it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The argument is not a callable address: its low 32 bits are taken as a method token and
	/// resolved against this module, and the method's native entry point is returned.
	/// ResolveMethodHandle throws if the token does not name a method in this module.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle module = GetThisModuleHandle();
		RuntimeMethodHandle method = module.ResolveMethodHandle((int)(long)(void*)methodToken);
		IntPtr functionPointer = method.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
