/*
 * Thin forwarders: each method passes its arguments unchanged to a differently named
 * GraphicsHelper method, so the drawing itself is done there.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI
{
    /// <summary>
    /// The rounded-rectangle helpers under the names that DesktopContainerControl calls; each
    /// points to <see cref="GraphicsHelper"/>.
    /// </summary>
    internal static class RoundRect
    {
        /// <summary>
        /// Another name for <see cref="CustomizableEdges"/>.
        /// </summary>
        public class CornerSettings : CustomizableEdges
        {
        }

        public static RectangleF Rectangles(RectangleF rect) => GraphicsHelper.AdjustRectangle(rect);

        public static GraphicsPath Draw(RectangleF rect, float radius, CustomizableEdges edges) => GraphicsHelper.RoundRect(rect, radius, edges);

        /// <summary>
        /// Despite its name it draws a rounded border through DrawRoundBorder, passing on the
        /// radius, pen width, dash style and edges.
        /// </summary>
        public static void Draw_Shadow(Graphics graphics, Brush brush, Rectangle bounds, int radius, int width, DashStyle dashStyle, CustomizableEdges edges) =>
            GraphicsHelper.DrawRoundBorder(graphics, brush, bounds, radius, width, dashStyle, edges);

        /// <summary>
        /// The square-cornered counterpart, drawn through DrawBorder.
        /// </summary>
        public static void Draw_Shadow_Rectangle(Graphics graphics, Brush brush, Rectangle bounds, int width, DashStyle dashStyle) =>
            GraphicsHelper.DrawBorder(graphics, brush, bounds, width, dashStyle);
    }
}
