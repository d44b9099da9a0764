namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The style of a scroll bar's thumb in relation to the bar.
    /// </summary>
    public enum ThumbStyle
    {
        /// <summary>The thumb fills the bar's width inside its FillOffset.</summary>
        Default
    }
}
