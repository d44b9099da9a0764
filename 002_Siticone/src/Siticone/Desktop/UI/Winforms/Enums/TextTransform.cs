namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The case in which a control draws its text.
    /// </summary>
    public enum TextTransform
    {
        None,
        UpperCase,
        LowerCase
    }
}
