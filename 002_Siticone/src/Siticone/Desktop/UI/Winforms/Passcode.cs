namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The status of a password checked by SiticonePasswordValidationTool.
    /// </summary>
    public enum Passcode
    {
        Invalid,
        Valid
    }
}
