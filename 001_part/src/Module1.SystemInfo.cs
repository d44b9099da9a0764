using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>The system's physical memory, in bytes.</summary>
	internal static ulong systemMemory;

	/// <summary>The display adapter's dedicated video memory, in bytes.</summary>
	internal static ulong dedicatedVideoMemory;

	/// <summary>The system memory that the display adapter shares, in bytes.</summary>
	internal static ulong sharedVideoMemory;

	/// <summary>The display adapter works in the system's memory (unified memory).</summary>
	internal static bool unifiedMemory;

	/// <summary>The display adapter's vendor id (0x1002, 0x10DE, 0x8086, ...).</summary>
	internal static uint vendorId;

	/// <summary>The pixel shader version.</summary>
	internal static float pixelShaderVersion;

	/// <summary>The vertex shader version.</summary>
	internal static float vertexShaderVersion;

	/// <summary>The logical processors, as CountLogicalProcessors counts them.</summary>
	internal static uint logicalProcessorCount;

	/// <summary>The device flag.</summary>
	internal static bool deviceFlag;

	/// <summary>The sound device last enumerated: its id, description and module.</summary>
	internal static unsafe _GUID* soundDeviceId;

	internal static unsafe char* soundDeviceDescription;

	internal static unsafe char* soundDeviceModule;

	/// <summary>The input window's procedure from before the input took it over.</summary>
	internal static unsafe void* previousInputProc;

	/// <summary>Counts the logical processors into logicalProcessorCount: the bits set in the masks of the processor cores.</summary>
	internal static unsafe void CountLogicalProcessors()
	{
		uint length = 0u;
		GetLogicalProcessorInformation(null, &length);
		_SYSTEM_LOGICAL_PROCESSOR_INFORMATION* info = (_SYSTEM_LOGICAL_PROCESSOR_INFORMATION*)Marshal.AllocHGlobal((int)length);
		try
		{
			if (GetLogicalProcessorInformation(info, &length) != 0)
			{
				uint count = 0u;
				uint entries = length / (uint)sizeof(_SYSTEM_LOGICAL_PROCESSOR_INFORMATION);
				for (uint i = 0u; i < entries; i++)
				{
					if (info[i].Relationship == 0)
					{
						count += CountSetBits(info[i].ProcessorMask);
					}
				}
				logicalProcessorCount = count;
			}
		}
		finally
		{
			Marshal.FreeHGlobal(new IntPtr(info));
		}
	}

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe bool EnumKeyboardObject(lannedex.peripheral.input_keyboard_dx8* keyboard, DIDEVICEOBJECTINSTANCEW* deviceObject);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe bool EnumJoystickObject(lannedex.peripheral.input_joystick_dx8* joystick, DIDEVICEOBJECTINSTANCEW* deviceObject);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe bool EnumDevice(lannedex.peripheral.input_dx8* input, DIDEVICEINSTANCEW* device);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe lannedex.peripheral.input_physical_device* GetDx8Device(lannedex.peripheral.input_dx8* input, lannedex.peripheral.input_physical_device.device_type tp, int no);
}
