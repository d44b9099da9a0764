using System;
using System.Windows.Forms;

/// <summary>
/// The base of the scroll bindings; HandlesValueChanges false leaves the scrolling of the target to the binding.
/// </summary>
internal abstract class ScrollBinding : ScrollBarAdapter
{
	protected virtual bool HandlesValueChanges => true;

	protected override bool UseNativeScrolling => HandlesValueChanges;

	protected void OnTargetControlsChanged(object sender, EventArgs e)
	{
		OnTargetChanged(sender, e);
	}

	internal static int GetProperty(Control control, string name)
	{
		return GetIntProperty(control, name);
	}

	internal static void SetProperty(Control control, string name, int value)
	{
		SetIntProperty(control, name, value);
	}
}
