using System;
using System.Windows.Forms;

/// <summary>
/// The Windows scroll calls of the stand-alone scroll bar bindings, made through ScrollHelper.
/// </summary>
internal static class NativeScroll
{
	/// <summary>
	/// A target's scroll range and page, as Windows reports them.
	/// </summary>
	internal struct ScrollRange
	{
		public int Minimum;

		public int Maximum;

		public int Page;
	}

	internal static void PostMessage(IntPtr handle, int message, int wParam, int lParam)
	{
		ScrollHelper.PostMessage(handle, message, wParam, lParam);
	}

	internal static int GetScrollPosition(Control control, ScrollOrientation orientation)
	{
		return control.GetScrollPosition(orientation);
	}

	internal static void ScrollTo(Control control, int position, ScrollOrientation orientation)
	{
		ScrollHelper.ScrollTo(control, position, orientation);
	}

	internal static ScrollRange GetScrollRange(Control control, ScrollOrientation orientation)
	{
		ScrollHelper.SCROLLINFO info = ScrollHelper.QueryScrollInfo(control, orientation);
		ScrollRange result = default(ScrollRange);
		result.Minimum = info.nMin;
		result.Maximum = info.nMax;
		result.Page = info.nPage;
		return result;
	}

	internal static ScrollBars GetScrollBars(Control control)
	{
		return ScrollHelper.GetScrollBars(control);
	}
}
