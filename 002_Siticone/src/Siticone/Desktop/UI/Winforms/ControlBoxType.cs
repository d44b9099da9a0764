namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// What a control box does to its form when clicked.
    /// </summary>
    public enum ControlBoxType
    {
        MinimizeBox,
        MaximizeBox,
        CloseBox
    }
}
