namespace Siticone.Desktop.UI.WinForms.Enums
{
    /// <summary>
    /// The shape drawn by the shapes controls.
    /// </summary>
    public enum ShapeType
    {
        Polygon,
        Ellipse,
        Rectangle,
        Triangle,
        Line
    }
}
