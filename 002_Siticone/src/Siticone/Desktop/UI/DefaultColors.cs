using System.Drawing;

namespace Siticone.Desktop.UI
{
    /// <summary>
    /// The gradient button's default fill colours under the names that it reads; they point to
    /// <see cref="ThemeColors"/>.
    /// </summary>
    internal static class DefaultColors
    {
        internal static Color FillColor => ThemeColors.Primary;
        internal static Color FillColor2 => ThemeColors.Secondary;
    }
}
