namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// How an image is flipped before it is drawn. None and Normal both leave it as it is.
    /// </summary>
    public enum FlipOrientation
    {
        Normal,
        None = Normal,
        Horizontal,
        Vertical
    }
}
