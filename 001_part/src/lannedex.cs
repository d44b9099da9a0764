// The part's own native types that Module1 names by pointer: declared plainly, with the kinds that it names.
namespace lannedex
{
	internal struct atomic_t
	{
	}

	internal struct refrence_counter
	{
	}

	namespace storage
	{
		internal struct memory_streambuf
		{
		}
	}

	namespace peripheral
	{
		internal struct input
		{
		}

		internal struct input_dx8
		{
		}

		internal struct input_device_dx8
		{
		}

		internal struct input_keyboard_dx8
		{
		}

		internal struct input_joystick_dx8
		{
			internal struct obj_info
			{
			}
		}

		internal struct input_physical_device
		{
			internal enum device_type
			{
				unknown,
				keyboard,
				joystick
			}

			internal enum object_type
			{
			}
		}
	}
}
