using System.Windows.Forms;

/// <summary>
/// Tells the scroll bar bindings whether a control is being designed; there they leave the bar's visibility alone.
/// </summary>
internal static class DesignTime
{
	internal static bool IsDesignMode(Control control)
	{
		return control.IsInDesignMode();
	}
}
