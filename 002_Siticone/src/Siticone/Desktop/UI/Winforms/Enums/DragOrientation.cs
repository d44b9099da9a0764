namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The directions in which FormDragHelper lets its target be dragged.
    /// </summary>
    public enum DragOrientation
    {
        Horizontal = 0,
        Vertical = 1,
        Both = 2
    }
}
