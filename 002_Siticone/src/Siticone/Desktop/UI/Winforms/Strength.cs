namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The password strength that SiticonePasswordValidationTool requires.
    /// </summary>
    public enum Strength
    {
        Medium,
        Strong,
        Strongest
    }
}
