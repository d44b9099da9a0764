namespace Siticone.Desktop.UI.WinForms.Interfaces
{
    /// <summary>
    /// An image control that its image states repaint.
    /// </summary>
    public interface IImageControl
    {
        void Invalidate();
    }
}
