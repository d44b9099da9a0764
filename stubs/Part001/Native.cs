// Stand-in: plain declarations of the native Windows, C runtime, COM, DirectX, DirectInput and sound library types
// that Module1 names by pointer; only the fields that the module reads are laid out.
using System.Runtime.InteropServices;

internal struct tagSIZE
{
}

internal struct HWND__
{
}

internal struct HINSTANCE__
{
}

internal struct HDC__
{
}

internal struct _GUID
{
}

internal struct IUnknown
{
}

internal struct tagVARIANT
{
}

internal struct _iobuf
{
}

internal struct _LARGE_INTEGER
{
}

internal struct _MEMORYSTATUS
{
}

internal struct _SYSTEM_INFO
{
}

/// <summary>One entry of GetLogicalProcessorInformation (64-bit layout, 32 bytes).</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct _SYSTEM_LOGICAL_PROCESSOR_INFORMATION
{
	[FieldOffset(0)]
	internal ulong ProcessorMask;

	/// <summary>0 for a processor core, whose mask names its logical processors.</summary>
	[FieldOffset(8)]
	internal int Relationship;
}

internal struct _OSVERSIONINFOW
{
}

internal struct _devicemodeW
{
}

internal struct _SECURITY_ATTRIBUTES
{
}

internal struct _RTL_CRITICAL_SECTION
{
}

internal struct _EXCEPTION_POINTERS
{
}

internal struct _s__ThrowInfo
{
}

internal struct __std_exception_data
{
}

internal struct __crt_locale_pointers
{
}

internal struct IDirect3D9
{
}

internal struct DIDEVICEINSTANCEW
{
}

internal struct DIDEVICEOBJECTINSTANCEW
{
}

internal struct _ks_init_info
{
}

internal struct _ks_play_info
{
}

internal struct CriAtomDspSpectraObj
{
}

internal struct CriAtomDspSpectraConfigTag
{
}
