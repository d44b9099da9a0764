namespace Siticone.Desktop.UI.WinForms.Suite
{
    /// <summary>
    /// Where the mouse is relative to the controls that a circle control box button handles.
    /// </summary>
    internal enum CircleControlBoxButtonState
    {
        OUT,
        HOVER,
        DOWN
    }
}
