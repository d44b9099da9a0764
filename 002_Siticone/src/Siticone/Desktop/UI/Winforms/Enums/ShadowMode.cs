namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The outline of a shadow decoration: a rounded rectangle or a circle.
    /// </summary>
    public enum ShadowMode
    {
        Custom,
        Circle
    }
}
