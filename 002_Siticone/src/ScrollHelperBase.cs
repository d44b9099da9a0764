using System;
using System.Windows.Forms;

/// <summary>
/// The base of the scroll helpers. A helper that adds no logic of its own (UseScrollMessages left true) gets
/// the bar's range and position from its target and scrolls the target to the bar's value.
/// </summary>
internal abstract class ScrollHelperBase : ScrollBarAdapter
{
	protected virtual bool UseScrollMessages => true;

	protected override bool UseNativeScrolling => UseScrollMessages;

	public virtual void Initialize(Control scrollBar, Control target, ScrollOrientation orientation)
	{
		Bind(scrollBar, target, orientation);
	}

	protected void Attach(Control target, Control scrollBar, ScrollOrientation orientation, bool enabled)
	{
		Attach(scrollBar, target, orientation);
		SetUpdateTimer(enabled, 300);
	}

	protected void InitializeScrollHelper(Control target, Control scrollBar, ScrollOrientation orientation, bool autoHandleMouseWheels)
	{
		Initialize(scrollBar, target, orientation);
		SetUpdateTimer(true, 300);
	}

	protected void EnableUpdateTimer(bool enabled, int interval)
	{
		SetUpdateTimer(enabled, interval);
	}

	public override void UpdateScrollBar()
	{
		base.UpdateScrollBar();
		if (!UseScrollMessages)
			return;
		ScrollHelper.ScrollState state = GetScrollInfo();
		SetMinimum(state.Minimum);
		SetMaximum(state.Maximum);
		SetLargeChange(state.LargeChange);
		SetSmallChange(state.SmallChange);
		SetValue(state.Value);
	}
}
