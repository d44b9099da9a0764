namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// Where the mouse is relative to a control.
    /// </summary>
    public enum MouseState
    {
        HOVER,
        DOWN,
        OUT
    }
}
