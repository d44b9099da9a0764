namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The text a progress bar shows when ShowText is true.
    /// </summary>
    public enum ProgressBarTextMode
    {
        /// <summary>The progress as a percentage, e.g. "40%".</summary>
        Percentage,
        /// <summary>The current value.</summary>
        Value,
        /// <summary>The control's Text.</summary>
        Custom
    }
}
