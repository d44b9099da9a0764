// Stand-in: plain declarations of the C++ standard library types (containers, allocators, iostreams) that
// Module1 names by pointer; they are native, opaque here, and hold only the nested types that Module1 touches.
namespace std
{
	internal struct _Container_base0
	{
	}

	internal struct _Not_a_node_tag
	{
	}

	internal struct bs
	{
	}

	internal struct bu
	{
	}

	internal struct tagSIZE_vector
	{
	}

	/// <summary>
	/// Empty here with no size, while the standard library's iostream holds stream state, so in
	/// this stub it can only be named through a pointer.
	/// </summary>
	internal struct iostream
	{
	}

	internal struct ostream
	{
	}

	internal struct istream
	{
	}

	internal struct streambuf
	{
	}

	internal struct ios
	{
	}

	internal struct cg
	{
	}

	internal struct ci
	{
	}

	internal struct cj
	{
		internal struct _Bxty
		{
		}
	}

	internal struct ck
	{
		internal struct _Bxty
		{
		}
	}

	internal struct tagSIZE_allocator
	{
	}

	internal struct wchar_allocator
	{
	}

	internal struct cn
	{
	}

	internal struct ge
	{
	}

	internal struct gg
	{
	}

	internal struct gw
	{
	}

	internal struct gz
	{
	}

	internal struct hb
	{
	}

	internal struct hd
	{
	}

	internal struct he
	{
	}

	internal struct hh
	{
	}

	internal struct hi
	{
		internal struct _Bxty
		{
		}
	}

	internal struct hj
	{
	}

	internal struct hk
	{
	}

	internal struct hl
	{
	}

	internal struct hn
	{
	}

	internal struct hp
	{
	}

	internal struct hq
	{
	}

	internal struct hs
	{
	}

	internal struct ht
	{
	}

	internal struct hu
	{
	}

	internal struct ushort_allocator
	{
	}

	internal struct hw
	{
	}

	internal struct hx
	{
	}

	internal struct hy
	{
	}

	internal struct hz
	{
	}

	internal struct ios_base
	{
	}

	internal struct iv
	{
	}

	internal struct input_device_vector_iterator
	{
	}

	internal struct jd
	{
	}

	internal struct input_device_vector
	{
	}

	internal struct jf
	{
	}

	internal struct jg
	{
	}

	internal struct jh
	{
	}

	internal struct ji
	{
	}

	internal struct input_device_allocator
	{
	}

	internal struct jk
	{
	}
}
