namespace Siticone.Desktop.UI.Material.Animation
{
    /// <summary>
    /// In runs the progress towards 1, Out towards 0.
    /// </summary>
    public enum AnimationDirection
    {
        In,
        Out
    }
}
