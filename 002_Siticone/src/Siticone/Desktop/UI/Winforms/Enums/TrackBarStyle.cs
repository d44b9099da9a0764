namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The look of a track bar.
    /// </summary>
    public enum TrackBarStyle
    {
        /// <summary>A thin track with a round thumb.</summary>
        Default,
        /// <summary>A flat track with a square thumb.</summary>
        Metro
    }
}
