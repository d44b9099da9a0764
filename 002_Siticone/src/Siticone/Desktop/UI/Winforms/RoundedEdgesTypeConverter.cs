namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Another name for <see cref="CustomizableEdgesConverter"/>.
    /// </summary>
    public class RoundedEdgesTypeConverter : CustomizableEdgesConverter
    {
    }
}
