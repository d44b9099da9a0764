namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The bordered container that holds the licence message of UIMessageBox.
    /// </summary>
    internal class LicenContainer : SiticoneContainerControl
    {
    }
}
