/*
 * Holds a fixed palette of eleven named hues as shared static colors, each in a light, base and
 * dark shade, for UI code to read directly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI
{
    /// <summary>
    /// Never instantiated for its values: every member is static and built once when the class
    /// first loads.
    /// </summary>
    internal class UiColors
    {
        /// <summary>
        /// Each Light shade sits roughly a fifth of the way from its base toward white, e.g. red 77
        /// becomes 77 + (255 − 77) × 0.2 ≈ 113.
        /// </summary>
        internal static Color RedLight = Color.FromArgb(241, 113, 113);
        /// <summary>
        /// Each Dark shade is roughly nine tenths of its base, e.g. 238 × 0.9 ≈ 214 and 77 × 0.9 ≈
        /// 69.
        /// </summary>
        internal static Color RedDark = Color.FromArgb(214,69,69);
        internal static Color Red = Color.FromArgb(238,77,77);
        internal static Color OrangeLight = Color.FromArgb(255,160,113);
        internal static Color OrangeDark = Color.FromArgb(229,122,69);
        internal static Color Orange = Color.FromArgb(255,136,77);
        internal static Color YellowLight = Color.FromArgb(255,208,113);
        internal static Color YellowDark = Color.FromArgb(229,176,69);
        internal static Color Yellow = Color.FromArgb(255,196,77);
        internal static Color GreenLight = Color.FromArgb(162,212,113);
        internal static Color Green = Color.FromArgb(139,201,77);
        internal static Color GreenDark = Color.FromArgb(125,181,69);
        internal static Color TealLight = Color.FromArgb(113,226,208);
        internal static Color Teal = Color.FromArgb(77,219,196);
        internal static Color TealDark = Color.FromArgb(69,197,176);
        internal static Color SkyLight = Color.FromArgb(113,208,255);
        internal static Color Sky = Color.FromArgb(77,196,255);
        internal static Color SkyDark = Color.FromArgb(69,176,229);
        internal static Color BlueLight = Color.FromArgb(126, 169, 255);
        internal static Color Blue = Color.FromArgb(94,148,255);
        internal static Color BlueDark = Color.FromArgb(84,133,229);
        internal static Color PurpleLight = Color.FromArgb(179,141,255);
        internal static Color Purple = Color.FromArgb(160,113,255);
        internal static Color PurpleDark = Color.FromArgb(144,101,229);
        internal static Color PinkLight = Color.FromArgb(255,113,183);
        internal static Color Pink = Color.FromArgb(255,77,165);
        internal static Color PinkDark = Color.FromArgb(229,69,148);
        /// <summary>
        /// Gray keeps unequal channels, so its shades lean slightly blue rather than being neutral.
        /// </summary>
        internal static Color GrayLight = Color.FromArgb(162,173,184);
        internal static Color Gray = Color.FromArgb(139,152,166);
        internal static Color GrayDark = Color.FromArgb(125, 137, 149);
        /// <summary>
        /// Silver is the palette's palest family, and every channel stays above 190.
        /// </summary>
        internal static Color SilverLight = Color.FromArgb(227, 230, 233);
        internal static Color Silver = Color.FromArgb(213,218,223);
        internal static Color SilverDark = Color.FromArgb(193,200,207);
    }
}
