namespace Siticone.Desktop.UI.WinForms.Interfaces
{
    /// <summary>
    /// A checkable button whose states and images repaint it, and which radio siblings uncheck.
    /// </summary>
    public interface ICustomButtonControl
    {
        bool Checked { get; set; }

        void Invalidate();
    }
}
