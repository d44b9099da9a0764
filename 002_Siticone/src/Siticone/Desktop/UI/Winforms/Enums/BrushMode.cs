namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// How a progress bar paints its progress with ProgressColor and ProgressColor2.
    /// </summary>
    public enum BrushMode
    {
        /// <summary>A plain ProgressColor (ProgressColor2 when ProgressColor is empty).</summary>
        Solid,
        /// <summary>A linear gradient from ProgressColor to ProgressColor2.</summary>
        Gradient,
        /// <summary>One color that moves from ProgressColor to ProgressColor2 as the progress grows.</summary>
        SolidTransition
    }
}
