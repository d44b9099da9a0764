namespace Siticone.Desktop.UI.Material.Animation
{
    /// <summary>
    /// The easing applied to an animation's linear progress.
    /// </summary>
    public enum AnimationType
    {
        Linear,
        EaseOut,
        EaseInOut,
        CustomQuadratic
    }
}
