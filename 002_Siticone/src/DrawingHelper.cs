/*
 * Gives ElementalButton's drawing calls fixed names and forwards each one to GraphicsHelper, so
 * every result is whatever GraphicsHelper returns. Only the argument order changes, and only in
 * one place.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Helpers;

/// <summary>
/// The drawing helpers under the names that ElementalButton calls; each points to
/// <see cref="GraphicsHelper"/>.
/// </summary>
internal static class DrawingHelper
{
    /// <summary>
    /// Another name for <see cref="Siticone.Desktop.UI.WinForms.Suite.CustomizableEdges"/>.
    /// </summary>
    public class CustomizableEdges : Siticone.Desktop.UI.WinForms.Suite.CustomizableEdges
    {
    }

    /// <summary>
    /// The arguments pass through in the same order: color first and amount last.
    /// </summary>
    public static Color ShiftToContrast(Color color, Color light, Color dark, int amount) => GraphicsHelper.AutoShade(color, light, dark, amount);

    /// <summary>
    /// amount moves from the first parameter here to the third in the call, e.g. BlendColor(40, a,
    /// b) becomes Blend(a, b, 40).
    /// </summary>
    public static Color BlendColor(int amount, Color baseColor, Color colorDesired) => GraphicsHelper.Blend(baseColor, colorDesired, amount);

    public static RectangleF AdjustBounds(RectangleF rect) => GraphicsHelper.AdjustRectangle(rect);

    /// <summary>
    /// Takes the suite's CustomizableEdges, so an instance of the nested subclass above is accepted
    /// here as well.
    /// </summary>
    public static GraphicsPath CreateRoundedRectanglePath(RectangleF rect, float radius, Siticone.Desktop.UI.WinForms.Suite.CustomizableEdges edges) => GraphicsHelper.RoundRect(rect, radius, edges);

    public static void DrawRoundedBorder(Graphics graphics, Brush brush, Rectangle bounds, int radius, int width, DashStyle dashStyle, Siticone.Desktop.UI.WinForms.Suite.CustomizableEdges edges) =>
        GraphicsHelper.DrawRoundBorder(graphics, brush, bounds, radius, width, dashStyle, edges);

    public static void DrawBorder(Graphics graphics, Brush brush, Rectangle bounds, int width, DashStyle dashStyle) => GraphicsHelper.DrawBorder(graphics, brush, bounds, width, dashStyle);

    public static HorizontalAlignment GetTextAlignment(RightToLeft rightToLeft, HorizontalAlignment alignment) => GraphicsHelper.GetRtlAlignment(rightToLeft, alignment);

    /// <summary>
    /// Despite its name it returns a StringAlignment, not a StringFormat; its result fits the
    /// alignment parameter of DrawText.
    /// </summary>
    public static StringAlignment CreateStringFormat(HorizontalAlignment alignment) => GraphicsHelper.HorizontalAlignmentToStringAlignment(alignment);

    /// <summary>
    /// padding and wideMargins go through untouched, and GraphicsHelper.DrawText decides how they
    /// affect the text bounds.
    /// </summary>
    public static void DrawText(Control control, Graphics graphics, string text, Font font, Color foreColor, Rectangle bounds,
        StringAlignment alignment, bool useMnemonic, Padding padding, bool wideMargins) =>
        GraphicsHelper.DrawText(control, graphics, text, font, foreColor, bounds, alignment, useMnemonic, padding, wideMargins);
}
