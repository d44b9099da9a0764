namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// How a button reacts to a click: a plain button, a radio button that unchecks its siblings,
    /// or a toggle button.
    /// </summary>
    public enum ButtonMode
    {
        DefaultButton,
        RadioButton,
        ToogleButton
    }
}
