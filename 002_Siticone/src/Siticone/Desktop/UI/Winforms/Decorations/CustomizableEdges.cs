namespace Siticone.Desktop.UI.WinForms.Decorations
{
    /// <summary>
    /// The name under which designer-generated code creates <see cref="Suite.CustomizableEdges"/>.
    /// </summary>
    public class CustomizableEdges : Suite.CustomizableEdges
    {
    }
}
