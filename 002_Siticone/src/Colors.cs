/*
 * Holds a shared palette of named RGB colors as static fields, grouped by hue with numbered
 * shades, so other code can read a color by name without building it each time.
 */
using System.Drawing;

internal class Colors
{
    #region Fields

    /// <summary>
    /// Within most hue groups, shade 3 is about 90% of the shade before it on each channel: Red2 is
    /// 238,77,77, and times 0.9 that gives 214,69,69, which is Red3.
    /// </summary>
    public static Color Red = Color.FromArgb(241, 113, 113);
    public static Color Red2 = Color.FromArgb(238, 77, 77);
    public static Color Red3 = Color.FromArgb(214, 69, 69);

    public static Color Orange = Color.FromArgb(255, 160, 113);
    public static Color Orange2 = Color.FromArgb(255, 136, 77);
    public static Color Orange3 = Color.FromArgb(229, 122, 69);

    public static Color Yellow = Color.FromArgb(255, 208, 113);
    public static Color Yellow2 = Color.FromArgb(255, 196, 77);
    public static Color Yellow3 = Color.FromArgb(229, 176, 69);

    public static Color Green = Color.FromArgb(162, 212, 113);
    public static Color Green2 = Color.FromArgb(139, 201, 77);
    public static Color Green3 = Color.FromArgb(125, 181, 69);

    public static Color Aqua = Color.FromArgb(113, 226, 208);
    public static Color Aqua2 = Color.FromArgb(77, 219, 196);
    public static Color Aqua3 = Color.FromArgb(69, 197, 176);

    public static Color Blue = Color.FromArgb(113, 208, 255);
    public static Color Blue2 = Color.FromArgb(77, 196, 255);
    public static Color Blue3 = Color.FromArgb(69, 176, 229);

    public static Color Blue4 = Color.FromArgb(126, 169, 255);
    public static Color Blue5 = Color.FromArgb(94, 148, 255);
    public static Color Blue6 = Color.FromArgb(84, 133, 229);

    /// <summary>
    /// Purple breaks that order: Purple2 is lighter than Purple, and Purple3 is about 90% of Purple
    /// (160,113,255 gives 144,101,229) rather than of Purple2.
    /// </summary>
    public static Color Purple = Color.FromArgb(160, 113, 255);
    public static Color Purple2 = Color.FromArgb(179, 141, 255);
    public static Color Purple3 = Color.FromArgb(144, 101, 229);

    public static Color Pink = Color.FromArgb(255, 113, 183);
    public static Color Pink2 = Color.FromArgb(255, 77, 165);
    public static Color Pink3 = Color.FromArgb(229, 69, 148);

    /// <summary>
    /// Grays are not ordered by number: Gray6 falls between Gray2 and Gray3 in lightness, and Gray5
    /// is about 90% of Gray4.
    /// </summary>
    public static Color Gray = Color.FromArgb(227, 230, 233);
    public static Color Gray2 = Color.FromArgb(213, 218, 223);
    public static Color Gray3 = Color.FromArgb(162, 173, 184);
    public static Color Gray4 = Color.FromArgb(139, 152, 166);
    public static Color Gray5 = Color.FromArgb(125, 137, 149);
    public static Color Gray6 = Color.FromArgb(193, 200, 207);

    #endregion
}
