internal static partial class ScrollHelper
{
	/// <summary>
	/// These flags go in SCROLLINFO.fMask and tell a Windows scroll-info call which fields to read
	/// or fill.
	/// </summary>
	private enum ScrollInfoMask : uint
	{
		SIF_RANGE = 1u,
		SIF_PAGE = 2u,
		SIF_POS = 4u,
		SIF_DISABLENOSCROLL = 8u,
		SIF_TRACKPOS = 16u,
		/// <summary>
		/// 23 = 1 + 2 + 4 + 16, which covers range, page, position and track position but leaves
		/// out SIF_DISABLENOSCROLL (8).
		/// </summary>
		SIF_ALL = 23u
	}

	/// <summary>
	/// Passed as the bar argument of the Windows calls: a window's own horizontal or vertical bar,
	/// a scroll bar control itself, or both of a window's bars.
	/// </summary>
	public enum ScrollBarDirection : int
	{
		SB_HORZ = 0,
		SB_VERT = 1,
		SB_CTL = 2,
		SB_BOTH = 3
	}

	/// <summary>
	/// A plain value holder that GetScrollInfo fills; a default instance is all zeros and false.
	/// </summary>
	public struct ScrollState
	{
		private int _minimum;
		private int _maximum;
		private int _value;
		private int _largeChange;
		private int _smallChange;
		private bool _visible;
		private bool _enabled;

		public int Minimum
		{
			get
			{
				return _minimum;
			}
			set
			{
				_minimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				_maximum = value;
			}
		}

		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public int LargeChange
		{
			get
			{
				return _largeChange;
			}
			set
			{
				_largeChange = value;
			}
		}

		public int SmallChange
		{
			get
			{
				return _smallChange;
			}
			set
			{
				_smallChange = value;
			}
		}

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}
	}

	/// <summary>
	/// The field order and sizes follow the Windows SCROLLINFO structure (seven 4-byte fields),
	/// because the struct is passed by ref to GetScrollInfo and SetScrollInfo.
	/// </summary>
	public struct SCROLLINFO
	{
		/// <summary>
		/// Must hold the structure's unmanaged size, 28 bytes, before any call; QueryScrollInfo and
		/// UpdateScrollInfo set it with Marshal.SizeOf.
		/// </summary>
		public int cbSize;

		public uint fMask;

		public int nMin;

		public int nMax;

		/// <summary>
		/// The page size, which the fallback in GetScrollInfo reports as LargeChange.
		/// </summary>
		public int nPage;

		public int nPos;

		public int nTrackPos;
	}

	public const int GWL_STYLE = -16;

	/// <summary>
	/// These are single style bits, 2^21 here and 2^20 below, tested against the style that
	/// GetWindowLong returns.
	/// </summary>
	public const int WS_VSCROLL = 2097152;

	public const int WS_HSCROLL = 1048576;

	public const uint WM_HSCROLL = 276u;

	public const uint WM_VSCROLL = 277u;

	public const uint WM_MOUSEWHEEL = 522u;

	/// <summary>
	/// Each request code is shared by a vertical and a horizontal name, so 0 means a line up or a
	/// line left, depending on whether it goes with WM_VSCROLL or WM_HSCROLL.
	/// </summary>
	public const int
		SB_LINEUP = 0,
		SB_LINELEFT = 0,
		SB_LINEDOWN = 1,
		SB_LINERIGHT = 1,
		SB_PAGEUP = 2,
		SB_PAGELEFT = 2,
		SB_PAGEDOWN = 3,
		SB_PAGERIGHT = 3,
		SB_TOP = 6,
		SB_LEFT = 6,
		SB_BOTTOM = 7,
		SB_RIGHT = 7,
		SB_ENDSCROLL = 8;

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ShowScrollBar")]
	public static extern int ShowScrollBar(System.IntPtr hWnd, int wBar, int bShow);

	/// <summary>
	/// Posts rather than sends, so the message is queued and handled after the call returns.
	/// SetLastError lets Marshal.GetLastWin32Error explain a false result.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessageA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
	public static extern bool PostMessage(System.IntPtr hWnd, int msg, int wParam, int lParam);

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetScrollInfo", SetLastError = true)]
	public static extern bool GetScrollInfo(System.IntPtr hWnd, int fnBar, ref ScrollHelper.SCROLLINFO scrollInfo);

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetScrollInfo", SetLastError = true)]
	public static extern bool SetScrollInfo(System.IntPtr hWnd, int fnBar, ref ScrollHelper.SCROLLINFO scrollInfo, int fRedraw);

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	public static extern System.IntPtr SendMessage(System.IntPtr hWnd, uint msg, System.IntPtr wParam, System.IntPtr lParam);

	/// <summary>
	/// Uses the same entry point as PostMessage, but takes msg as a uint and does not record the
	/// last error.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("User32.Dll", EntryPoint = "PostMessageA")]
	public static extern bool PostScrollMessage(System.IntPtr hWnd, uint msg, int wParam, int lParam);

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetScrollPos")]
	public static extern int SetScrollPos(System.IntPtr hWnd, int nBar, int nPos, bool bRedraw);

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetScrollPos")]
	public static extern int GetScrollPos(System.IntPtr hWnd, int nBar);

	[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
	private static extern int GetWindowLong(System.IntPtr hWnd, int nIndex);

	public static ScrollHelper.SCROLLINFO QueryScrollInfo(System.Windows.Forms.Control host, System.Windows.Forms.ScrollOrientation orientation)
	{
		ScrollHelper.SCROLLINFO scrollInfo = default(ScrollHelper.SCROLLINFO);
		scrollInfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(scrollInfo);
		scrollInfo.fMask = (uint)ScrollInfoMask.SIF_ALL;

		if (orientation == System.Windows.Forms.ScrollOrientation.VerticalScroll)
		{
			ScrollHelper.GetScrollInfo(host.Handle, (int)ScrollBarDirection.SB_VERT, ref scrollInfo);
		}
		else
		{
			ScrollHelper.GetScrollInfo(host.Handle, (int)ScrollBarDirection.SB_HORZ, ref scrollInfo);
		}

		return scrollInfo;
	}

	/// <summary>
	/// Writes range, page and position in one call, and fRedraw 1 asks for the bar to be redrawn.
	/// direction picks the bar, so SB_CTL targets a scroll bar control's own handle.
	/// </summary>
	public static void UpdateScrollInfo(System.Windows.Forms.Control host, int minimum, int maximum, int page, int position, ScrollHelper.ScrollBarDirection direction)
	{
		ScrollHelper.SCROLLINFO scrollInfo = default(ScrollHelper.SCROLLINFO);
		scrollInfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(scrollInfo);
		scrollInfo.fMask = (uint)ScrollInfoMask.SIF_ALL;
		scrollInfo.nMin = minimum;
		scrollInfo.nMax = maximum;
		scrollInfo.nPage = page;
		scrollInfo.nPos = position;
		scrollInfo.nTrackPos = 0;
		ScrollHelper.SetScrollInfo(host.Handle, (int)direction, ref scrollInfo, 1);
	}

	/// <summary>
	/// Reads the window style bits, so it works for any control; reading Handle creates the window
	/// handle if it does not exist yet.
	/// </summary>
	public static System.Windows.Forms.ScrollBars GetScrollBars(System.Windows.Forms.Control host)
	{
		int style = ScrollHelper.GetWindowLong(host.Handle, GWL_STYLE);
		bool hasHorizontal = (style & WS_HSCROLL) != 0;
		bool hasVertical = (style & WS_VSCROLL) != 0;

		if (hasHorizontal)
		{
			return hasVertical ? System.Windows.Forms.ScrollBars.Both : System.Windows.Forms.ScrollBars.Horizontal;
		}

		return hasVertical ? System.Windows.Forms.ScrollBars.Vertical : System.Windows.Forms.ScrollBars.None;
	}

	/// <summary>
	/// Packs 4 into the low word of wParam and position into the high word: position 10 gives 4 +
	/// 655360 = 655364. Because of checked, a position of 32768 or more throws OverflowException,
	/// since 32768 × 65536 = 2^31 exceeds int.MaxValue.
	/// </summary>
	public static void PostScroll(System.Windows.Forms.Control host, int position, System.Windows.Forms.ScrollOrientation orientation)
	{
		if (orientation == System.Windows.Forms.ScrollOrientation.HorizontalScroll)
		{
			ScrollHelper.PostMessage(host.Handle, (int)WM_HSCROLL, checked(4 + position * 65536), 0);
		}
		else
		{
			ScrollHelper.PostMessage(host.Handle, (int)WM_VSCROLL, checked(4 + position * 65536), 0);
		}
	}

	/// <summary>
	/// Moves the bar's thumb first, then posts the same packed wParam as PostScroll so the window
	/// shifts its content when it handles the message. This product is not wrapped in checked.
	/// </summary>
	public static void ScrollTo(System.Windows.Forms.Control host, int position, System.Windows.Forms.ScrollOrientation orientation)
	{
		if (orientation == System.Windows.Forms.ScrollOrientation.HorizontalScroll)
		{
			ScrollHelper.SetScrollPos(host.Handle, (int)ScrollBarDirection.SB_HORZ, position, true);
			ScrollHelper.PostScrollMessage(host.Handle, WM_HSCROLL, 4 + 65536 * position, 0);
		}
		else
		{
			ScrollHelper.SetScrollPos(host.Handle, (int)ScrollBarDirection.SB_VERT, position, true);
			ScrollHelper.PostScrollMessage(host.Handle, WM_VSCROLL, 4 + 65536 * position, 0);
		}
	}

	/// <summary>
	/// Forwards to ScrollTo with nothing specific to rich text boxes, and ScrollTreeView below does
	/// the same for tree views.
	/// </summary>
	public static void ScrollRichTextBox(System.Windows.Forms.RichTextBox host, int position, System.Windows.Forms.ScrollOrientation orientation)
	{
		ScrollTo(host, position, orientation);
	}

	public static void ScrollTreeView(System.Windows.Forms.TreeView host, int position, System.Windows.Forms.ScrollOrientation orientation)
	{
		ScrollTo(host, position, orientation);
	}

	/// <summary>
	/// An extension method that returns 0 for a null control. Otherwise it returns the Windows
	/// thumb position of the chosen bar, without the per-control lookups that GetScrollInfo does.
	/// </summary>
	public static int GetScrollPosition(this System.Windows.Forms.Control host, System.Windows.Forms.ScrollOrientation orientation)
	{
		if (host == null)
		{
			return 0;
		}

		return ScrollHelper.GetScrollPos(host.Handle, orientation == System.Windows.Forms.ScrollOrientation.HorizontalScroll ? (int)ScrollBarDirection.SB_HORZ : (int)ScrollBarDirection.SB_VERT);
	}
}
