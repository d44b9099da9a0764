namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The animation of a progress indicator.
    /// </summary>
    public enum ProgressIndicatorStyle
    {
        /// <summary>A ring of circles whose bright head turns round the ring.</summary>
        Default,
        /// <summary>A train of dots that runs round the circle, as Windows shows it.</summary>
        Windows
    }
}
