namespace Siticone.Desktop.UI.WinForms.Utilities
{
    /// <summary>
    /// How a text-box-like control draws its frame.
    /// </summary>
    public enum TextBoxStyle
    {
        /// <summary>A full border, rounded by BorderRadius, that takes the focused border color.</summary>
        Default,
        /// <summary>Only an underline along the bottom edge, thicker while focused.</summary>
        Underline
    }
}
