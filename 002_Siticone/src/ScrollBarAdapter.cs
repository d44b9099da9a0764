using System;
using System.Windows.Forms;

/// <summary>
/// A ScrollBarBinder that keeps its bar, target and orientation at hand for the bindings built on it. When
/// UseNativeScrolling is true, a change of the bar's value scrolls the target to it; a binding that scrolls
/// its target itself returns false.
/// </summary>
internal abstract class ScrollBarAdapter : ScrollBarBinder
{
	protected ScrollOrientation orientation;

	private Control _scrollBar;

	private Control _target;

	public override void Bind(Control scrollBar, Control target, ScrollOrientation orientation)
	{
		this.orientation = orientation;
		_scrollBar = scrollBar;
		_target = target;
		base.Bind(scrollBar, target, orientation);
	}

	public virtual void Attach(Control scrollBar, Control target, ScrollOrientation orientation)
	{
		Bind(scrollBar, target, orientation);
	}

	protected virtual bool UseNativeScrolling => true;

	protected void OnTargetChanged(object sender, EventArgs e)
	{
		OnTargetLayoutChanged(sender, e);
	}

	protected override void OnValueChanged(EventArgs e)
	{
		base.OnValueChanged(e);
		OnScrollBarValueChanged(e);
	}

	protected virtual void OnScrollBarValueChanged(EventArgs e)
	{
		if (UseNativeScrolling)
			ScrollTarget(GetPropertyValue(_scrollBar, "Value"));
	}

	/// <summary>
	/// Scrolls the target to a position in its own unit (lines, rows, items or pixels).
	/// </summary>
	protected void ScrollTo(int position)
	{
		ScrollHelper.ScrollControl(_target, position, orientation);
	}

	/// <summary>
	/// The lines that fit in the visible height, e.g. 100 px for 20 lines of 300 px in all gives 6.
	/// </summary>
	protected static int CalculateLargeChange(int visibleHeight, int lineCount, int textHeight)
	{
		if (textHeight <= 0)
			return lineCount;
		return Math.Max(1, visibleHeight * lineCount / textHeight);
	}

	internal static int GetPropertyValue(Control control, string name)
	{
		return GetIntProperty(control, name);
	}
}
