namespace Siticone.Desktop.UI.WinForms.Interfaces
{
    /// <summary>
    /// A control of this library; decorations ask it whether it runs in a designer.
    /// </summary>
    public interface IControl
    {
        bool IsDesignMode { get; }
    }
}
