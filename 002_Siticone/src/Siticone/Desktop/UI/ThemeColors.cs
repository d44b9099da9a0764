using System.Drawing;

namespace Siticone.Desktop.UI
{
    /// <summary>
    /// The controls' default colours, taken from the <see cref="UiColors"/> palette.
    /// </summary>
    internal static class ThemeColors
    {
        internal static Color Primary => UiColors.Blue;
        internal static Color Secondary => UiColors.Pink;
        internal static Color DefaultSeparatorColor => UiColors.SilverDark;
    }
}
