using Siticone.Desktop.UI.WinForms.Interfaces;

namespace Siticone.Desktop.UI.Helpers
{
    /// <summary>
    /// The name under which Controls/Separator.cs implements <see cref="IControl"/>: a control
    /// that tells whether it runs in a designer.
    /// </summary>
    public interface IDesignTimeAware : IControl
    {
    }
}
