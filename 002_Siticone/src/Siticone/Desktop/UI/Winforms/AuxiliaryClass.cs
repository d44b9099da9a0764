/*
 * Static helpers for custom WinForms painting. They turn ContentAlignment and HorizontalAlignment
 * values into TextFormatFlags or StringAlignment, draw padded text through TextRenderer (GDI) or
 * Graphics.DrawString (GDI+), build rounded-rectangle paths, stroke borders and blend colours.
 * Text drawing on the GDI path runs DrawText, then TextTableAlignToFormatFlags, then the
 * horizontal and vertical flag mappers. Rounded borders run DrawBorders, then the Rectangle
 * overload of CreateRoundPath, then the RectangleF overload. The only shared state is four
 * read-only alignment masks set once by the static constructor; the nested BorderRadius holds
 * per-corner switches and repaints its owner control when they change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    public class AuxiliaryClass
    {
        /// <summary>
        /// Each ContentAlignment member is a separate bit, so each mask is the OR of one column or
        /// row of the 3×3 grid. One bitwise AND then tells whether an alignment falls in that
        /// column or row.
        /// </summary>
        private static readonly ContentAlignment AnyRight, AnyBottom, AnyCenter, AnyMiddle;

        /// <summary>
        /// Builds the masks before any static method runs, so every alignment test below can rely
        /// on them.
        /// </summary>
        static AuxiliaryClass()
        {
            AnyRight = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
            AnyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
            AnyCenter = ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;
            AnyMiddle = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Builds the full flag set for TextRenderer: alignment bits first, then TextBoxControl and
        /// WordBreak on every call, then options. For example, MiddleRight with no ellipsis, a
        /// left-to-right control and useMnemonic true gives VerticalCenter | Right | TextBoxControl
        /// | WordBreak.
        /// </summary>
        internal static TextFormatFlags TextTableAlignToFormatFlags(Control ctrl,
                                                                    ContentAlignment textAlign,
                                                                    bool showEllipsis,
                                                                    bool useMnemonic)
        {
            TextFormatFlags returnFlags = TextContentAlignToTextFormatFlags(textAlign);

            returnFlags |= TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak;

            if (showEllipsis)
            {
                returnFlags |= TextFormatFlags.EndEllipsis;
            }

            // Right-to-left reading order comes from the control itself, not from a parameter.
            if (ctrl.RightToLeft == RightToLeft.Yes)
                returnFlags |= TextFormatFlags.RightToLeft;

            // Without NoPrefix, TextRenderer treats '&' as a mnemonic marker: it underlines the
            // next character and hides the ampersand.
            if (!useMnemonic)
            {
                returnFlags |= TextFormatFlags.NoPrefix;
            }

            return returnFlags;
        }

        /// <summary>
        /// TextFormatFlags.Default is zero and means left and top. Any axis whose mapper returns
        /// Default therefore stays left or top.
        /// </summary>
        internal static TextFormatFlags TextContentAlignToTextFormatFlags(ContentAlignment textAlign)
        {
            return TextFormatFlags.Default |
                    TextContentAlignToHorTextFormatFlags(textAlign) |
                    TextContentAlignToVertTextFormatFlags(textAlign);
        }

        /// <summary>
        /// Maps the horizontal part of a ContentAlignment for GDI+ text. Right column gives Far,
        /// centre column gives Center, and the left column gives Near. A value of 0 also gives
        /// Near, because it matches no mask.
        /// </summary>
        internal static StringAlignment TextContentAlignToStringAlignment(ContentAlignment textAlign)
        {
            StringAlignment alignment;

            if ((textAlign & AnyRight) != 0)
            {
                alignment = StringAlignment.Far;
            }
            else if ((textAlign & AnyCenter) != 0)
            {
                alignment = StringAlignment.Center;
            }
            else
            {
                alignment = StringAlignment.Near;
            }

            return alignment;
        }

        /// <summary>
        /// Horizontal half of the TextRenderer mapping. For example, BottomCenter misses AnyRight
        /// but hits AnyCenter, so it becomes HorizontalCenter.
        /// </summary>
        internal static TextFormatFlags TextContentAlignToHorTextFormatFlags(ContentAlignment textAlign)
        {
            TextFormatFlags f;

            if ((textAlign & AnyRight) != 0)
            {
                f = TextFormatFlags.Right;
            }
            else if ((textAlign & AnyCenter) != 0)
            {
                f = TextFormatFlags.HorizontalCenter;
            }
            else
            {
                f = TextFormatFlags.Default;
            }

            return f;
        }

        /// <summary>
        /// Vertical half of the TextRenderer mapping. For example, BottomCenter hits AnyBottom and
        /// becomes Bottom; any top-row value falls through to Default, which is top.
        /// </summary>
        internal static TextFormatFlags TextContentAlignToVertTextFormatFlags(ContentAlignment textAlign)
        {
            TextFormatFlags f;

            if ((textAlign & AnyBottom) != 0)
            {
                f = TextFormatFlags.Bottom;
            }
            else if ((textAlign & AnyMiddle) != 0)
            {
                f = TextFormatFlags.VerticalCenter;
            }
            else
            {
                f = TextFormatFlags.Default;
            }

            return f;
        }

        /// <summary>
        /// Despite its name, this maps the vertical part of the alignment to StringAlignment, using
        /// the bottom and middle masks. It suits StringFormat.LineAlignment rather than Alignment.
        /// </summary>
        internal static StringAlignment TextContentAlignToStringAlignmentAlt(ContentAlignment textAlign)
        {
            StringAlignment f;

            if ((textAlign & AnyBottom) != 0)
            {
                f = StringAlignment.Far;
            }
            else if ((textAlign & AnyMiddle) != 0)
            {
                f = StringAlignment.Center;
            }
            else
            {
                f = StringAlignment.Near;
            }

            return f;
        }

        /// <summary>
        /// Shrinks the bounds by the padding plus a fixed margin, then draws the text vertically
        /// centred through one of two engines chosen by useGDI.
        /// </summary>
        internal static void DrawText(Control ctrl,
                                      Graphics graphics,
                                      string text,
                                      Font font,
                                      Color foreColor,
                                      Rectangle bounds,
                                      StringAlignment horAlignment,
                                      bool useGDI,
                                      Padding padding,
                                      bool wideMargins = false)
        {
            ContentAlignment textAlign = default;
            Rectangle buttonRect = bounds;

            // Wide margins add 10px on each side and 2px top and bottom; normal margins add 3px
            // all round. For example, 100×40 bounds with zero padding become (3,3,94,34) normally,
            // or (10,2,80,36) when wide.
            if (wideMargins)
            {
                buttonRect.X += padding.Left + 10;
                buttonRect.Y += padding.Top + 2;
                buttonRect.Width -= padding.Left + padding.Right + 20;
                buttonRect.Height -= padding.Bottom + padding.Top + 4;
            }
            else
            {
                buttonRect.X += padding.Left + 3;
                buttonRect.Y += padding.Top + 3;
                buttonRect.Width -= padding.Left + padding.Right + 6;
                buttonRect.Height -= padding.Bottom + padding.Top + 6;
            }

            // TextRenderer takes a ContentAlignment, so the StringAlignment is turned into the
            // matching Middle* value. Unknown values fall back to centre.
            if (useGDI)
            {
                switch (horAlignment)
                {
                    case StringAlignment.Near:
                        textAlign = ContentAlignment.MiddleLeft;
                        break;
                    case StringAlignment.Center:
                        textAlign = ContentAlignment.MiddleCenter;
                        break;
                    case StringAlignment.Far:
                        textAlign = ContentAlignment.MiddleRight;
                        break;
                    default:
                        textAlign = ContentAlignment.MiddleCenter;
                        break;
                }

                // Passing showEllipsis false and useMnemonic true means text is word-wrapped, not
                // ellipsised, and '&' prefixes are honoured.
                TextRenderer.DrawText(graphics, text,
                                      font,
                                      buttonRect, foreColor,
                                      AuxiliaryClass.TextTableAlignToFormatFlags(ctrl, textAlign, false, true));

                // Returns early so the GDI+ branch below runs only when useGDI is false.
                return;
            }

            using var brush = new SolidBrush(foreColor);
            // LineLimit makes DrawString show only whole lines that fit, so a partly visible last
            // line is left out rather than clipped.
            using var format = new StringFormat
                                {
                                    FormatFlags = StringFormatFlags.LineLimit,
                                    Alignment = horAlignment,
                                    LineAlignment = StringAlignment.Center
                                };

            graphics.DrawString(text,
                                font,
                                brush,
                                buttonRect,
                                format);
        }

        /// <summary>
        /// Keeps the origin and trims one unit off the width and height. For example, 100×50
        /// becomes 99×49, so a stroke along the right and bottom edges lands inside a bounds-sized
        /// area.
        /// </summary>
        internal static RectangleF CheckRectangle(RectangleF rect)
        {
            return new RectangleF(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        /// <summary>
        /// Here radius is used as the width and height of each corner arc's bounding box, so it
        /// acts as a diameter. The arcs are added clockwise from the top-left (180°, 270°, 0°,
        /// 90°), and CloseAllFigures joins them with straight edges.
        /// </summary>
        internal static GraphicsPath CreateRoundPath(RectangleF rect,
                                                     float radius,
                                                     BorderRadius borderRadius)
        {
            var graphPath = new GraphicsPath();

            // Nudges the whole path 0.1 units left; the width is left unchanged.
            rect.X -= 0.1f;

            // Null means every corner is rounded. This is the same shape as a BorderRadius with
            // all four flags true.
            if (borderRadius == null)
            {
                graphPath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                graphPath.AddArc(rect.X + rect.Width - radius, rect.Y, radius, radius, 270, 90);
                graphPath.AddArc(rect.X + rect.Width - radius, rect.Y + rect.Height - radius, radius, radius, 0, 90);
                graphPath.AddArc(rect.X, rect.Y + rect.Height - radius, radius, radius, 90, 90);

                graphPath.CloseAllFigures();

                return graphPath;
            }

            if (borderRadius.TopLeft)
            {
                graphPath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
            }
            else
            {
                // A switched-off corner still gets an arc, but a 1×1 one placed flush in the
                // corner, so the figure stays closed with a practically square corner.
                graphPath.AddArc(rect.X, rect.Y, 1, 1, 180, 90);
            }

            if (borderRadius.TopRight)
            {
                graphPath.AddArc(rect.X + rect.Width - radius, rect.Y, radius, radius, 270, 90);
            }
            else
            {
                graphPath.AddArc(rect.X + rect.Width - 1, rect.Y, 1, 1, 270, 90);
            }

            if (borderRadius.BottomRight)
            {
                graphPath.AddArc(rect.X + rect.Width - radius, rect.Y + rect.Height - radius, radius, radius, 0, 90);
            }
            else
            {
                graphPath.AddArc(rect.X + rect.Width - 1, rect.Y + rect.Height - 1, 1, 1, 0, 90);
            }

            if (borderRadius.BottomLeft)
            {
                graphPath.AddArc(rect.X, rect.Y + rect.Height - radius, radius, radius, 90, 90);
            }
            else
            {
                graphPath.AddArc(rect.X, rect.Y + rect.Height - 1, 1, 1, 90, 90);
            }

            graphPath.CloseAllFigures();

            return graphPath;
        }

        /// <summary>
        /// Strokes a square border inside the bounds. Since a pen is centred on its path, the
        /// rectangle is inset by half the width and shrunk by the full width. For example, width 4
        /// on (0,0,100,50) strokes (2,2,96,46), covering 0 to 100 horizontally.
        /// </summary>
        internal static void DrawBorders(Graphics graphics,
                                         Brush color,
                                         Rectangle bounds,
                                         int width,
                                         DashStyle dashStyle = DashStyle.Solid)
        {
            // Widths of zero or less draw nothing.
            if (width < 1)
                return;

            using var borderPen = new Pen(color, width);

            borderPen.DashStyle = dashStyle;

            using var graphPath = new GraphicsPath();
            var rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);

            float offset = width / 2f;
            // A 1px pen is left unshifted; only its width and height shrink by 1, keeping the
            // stroke on whole pixels.
            if (width > 1)
            {
                rect.X += offset;
                rect.Y += offset;
            }

            rect.Width -= width;
            rect.Height -= width;

            graphPath.AddRectangle(rect);
            graphics.DrawPath(borderPen, graphPath);
        }

        /// <summary>
        /// Rounded-border version. The shape comes from CreateRoundPath, and borderRadius picks the
        /// corners (null rounds all of them). This method owns the returned path and disposes it
        /// after drawing.
        /// </summary>
        internal static void DrawBorders(Graphics graphics,
                                         Brush color,
                                         Rectangle bounds,
                                         int radius,
                                         int width,
                                         DashStyle dashStyle = DashStyle.Solid,
                                         BorderRadius borderRadius = null)
        {
            GraphicsPath path;

            if (width < 1)
                return;

            path = CreateRoundPath(bounds, radius, width, borderRadius);

            using var borderPen = new Pen(color, width);

            borderPen.DashStyle = dashStyle;

            graphics.DrawPath(borderPen, path);
            path.Dispose();
        }

        /// <summary>
        /// Converts to float, trims 1 unit, then turns the radius into an arc diameter. At width 1
        /// no inset is applied. Wider pens inset by half the width and use diameter radius*2-1. For
        /// example, (0,0,100,40) with width 4 and radius 10 gives bounds (2,2,95,35) and diameter
        /// 19.
        /// </summary>
        internal static GraphicsPath CreateRoundPath(Rectangle rect,
                                                     float radius,
                                                     float width,
                                                     BorderRadius borderRadius)
        {
            var floatBounds = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

            floatBounds.Width -= 1;
            floatBounds.Height -= 1;

            if (width == 1)
                return CreateRoundPath(floatBounds, radius * 2, borderRadius);

            // width is a float here, so odd widths give a fractional inset; width 3 gives 1.5.
            float halfWidth = width / 2;
            floatBounds.X += halfWidth;
            floatBounds.Y += halfWidth;
            floatBounds.Width -= width;
            floatBounds.Height -= width;

            return CreateRoundPath(floatBounds, radius * 2 - 1, borderRadius);
        }

        /// <summary>
        /// Mirrors Left and Right when the control reads right to left; Center and any other value
        /// pass through unchanged.
        /// </summary>
        internal static HorizontalAlignment AdjustedHorizontalAlignment(RightToLeft rightToLeft, HorizontalAlignment alignment)
        {
            var adjustedAlignment = alignment;

            if (rightToLeft == RightToLeft.Yes)
            {
                if (alignment == HorizontalAlignment.Right)
                    adjustedAlignment = HorizontalAlignment.Left;
                else if (alignment == HorizontalAlignment.Left)
                    adjustedAlignment = HorizontalAlignment.Right;
            }

            return adjustedAlignment;
        }

        /// <summary>
        /// Maps Left, Center and Right to Near, Center and Far. Any other value is cast straight
        /// across.
        /// </summary>
        internal static StringAlignment HorAlignmentToStringAlignment(HorizontalAlignment hAlignment)
        {
            switch (hAlignment)
            {
                case HorizontalAlignment.Left:
                    return StringAlignment.Near;
                case HorizontalAlignment.Center:
                    return StringAlignment.Center;
                case HorizontalAlignment.Right:
                    return StringAlignment.Far;
                default:
                    return (StringAlignment)hAlignment;
            }
        }

        /// <summary>
        /// Splits on brightness: a channel sum under 382, about half of 765, blends toward the dark
        /// target, otherwise toward the light one. For example, (100,100,100) sums to 300 and uses
        /// colorDarkDesired.
        /// </summary>
        internal static Color AutoShade(Color color,
                                        Color colorLightDesired,
                                        Color colorDarkDesired,
                                        int amount)
        {
            Color baseColor;
            if (color.R + color.G + color.B < 382)
            {
                baseColor = Blend(amount, color, colorDarkDesired);
            }
            else
            {
                baseColor = Blend(amount, color, colorLightDesired);
            }
            return baseColor;
        }

        /// <summary>
        /// Linear per-channel mix, alpha included, where amount is a percentage: 0 keeps baseColor
        /// and 100 reaches colorDesired. For example, R 200 toward 100 at 50 gives 200 +
        /// (-100×50)×0.01 = 150. An amount outside 0–100 can push a channel outside 0–255, which
        /// Color.FromArgb rejects with an exception.
        /// </summary>
        internal static Color Blend(int amount,
                                        Color baseColor,
                                        Color colorDesired)
        {
            if (baseColor == colorDesired)
                return baseColor;

            // Below 100%, Transparent (white RGB at zero alpha) is swapped for Empty (all zero).
            // Fading to or from Transparent then moves RGB toward black while alpha changes.
            if (amount < 100)
            {
                if (baseColor == Color.Transparent)
                    baseColor = Color.Empty;

                if (colorDesired == Color.Transparent)
                    colorDesired = Color.Empty;
            }

            int a = baseColor.A, r = baseColor.R, g = baseColor.G, b = baseColor.B;
            int targetA = colorDesired.A, targetR = colorDesired.R, targetG = colorDesired.G, targetB = colorDesired.B;

            // Math.Round with zero digits rounds halves to the nearest even number, so 150.5
            // becomes 150. The checked multiply throws OverflowException instead of wrapping.
            double amountA = Math.Round(a + checked((targetA - a) * amount) * 0.01, 0);
            double amountR = Math.Round(r + checked((targetR - r) * amount) * 0.01, 0);
            double amountG = Math.Round(g + checked((targetG - g) * amount) * 0.01, 0);
            double amountB = Math.Round(b + checked((targetB - b) * amount) * 0.01, 0);

            return Color.FromArgb((int)amountA, (int)amountR, (int)amountG, (int)amountB);
        }

        /// <summary>
        /// Same percentage mix as Blend but for RGB only, with the result forced fully opaque. An
        /// empty or transparent base becomes black. An empty or transparent target becomes the
        /// base, which makes the call return the base unchanged.
        /// </summary>
        internal static Color BlendOpaque(int amount,
                                           Color baseColor,
                                           Color colorDesired)
        {
            if (baseColor == Color.Transparent || baseColor == Color.Empty)
                baseColor = Color.Black;

            if (colorDesired == Color.Transparent || colorDesired == Color.Empty)
                colorDesired = baseColor;

            if (baseColor == colorDesired)
                return baseColor;

            int r = baseColor.R;
            int g = baseColor.G;
            int b = baseColor.B;
            int colorDesiredR = colorDesired.R;
            int colorDesiredG = colorDesired.G;
            int colorDesiredB = colorDesired.B;

            double amountR = Math.Round(r + checked((colorDesiredR - r) * amount) * 0.01, 0);
            double amountG = Math.Round(g + checked((colorDesiredG - g) * amount) * 0.01, 0);
            double amountB = Math.Round(b + checked((colorDesiredB - b) * amount) * 0.01, 0);

            return Color.FromArgb(255, (int)amountR, (int)amountG, (int)amountB);
        }

        /// <summary>
        /// Per-corner switches used by CreateRoundPath. The ExpandableObjectConverter lets the
        /// designer property grid expand this object into its four flags.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("You can choose which edges will be included when styling the border radius")]
        public class BorderRadius
        {
            /// <summary>
            /// The control to repaint when a flag changes. While it is null, changes are stored but
            /// trigger no repaint.
            /// </summary>
            internal Control owner;

            [DefaultValue(true)]
            public bool TopLeft
            {
                get { return topLeft; }
                set
                {
                    // Setting the same value returns early, so no needless Invalidate call
                    // happens.
                    if (topLeft == value)
                        return;

                    topLeft = value;
                    InvalidateOwner();
                }
            }

            [DefaultValue(true)]
            public bool TopRight
            {
                get { return topRight; }
                set
                {
                    if (topRight == value)
                        return;

                    topRight = value;
                    InvalidateOwner();
                }
            }

            [DefaultValue(true)]
            public bool BottomLeft
            {
                get { return bottomLeft; }
                set
                {
                    if (bottomLeft == value)
                        return;

                    bottomLeft = value;
                    InvalidateOwner();
                }
            }

            [DefaultValue(true)]
            public bool BottomRight
            {
                get { return bottomRight; }
                set
                {
                    if (bottomRight == value)
                        return;

                    bottomRight = value;
                    InvalidateOwner();
                }
            }

            private void InvalidateOwner()
            {
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Returns an empty string so the collapsed property-grid row shows no summary text
            /// beside the expander.
            /// </summary>
            public override string ToString()
            {
                return string.Empty;
            }

            /// <summary>
            /// All four flags start true, matching their DefaultValue(true) attributes. The
            /// designer therefore writes a corner to code only when it has been turned off.
            /// </summary>
            private bool topLeft = true;
            private bool topRight = true;
            private bool bottomLeft = true;
            private bool bottomRight = true;
        }
    }
}
