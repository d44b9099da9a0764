using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    /// <summary>
    /// Drawing, colour and layout helpers shared by the controls. The geometry, borders, text and
    /// colour blending come from <see cref="AuxiliaryClass"/>; the controls call the same helper
    /// under several names, and each name points to one member here.
    /// </summary>
    internal static class GraphicsHelper
    {
        #region Double buffering

        /// <summary>
        /// Whether the controls paint through a double buffer.
        /// </summary>
        public static bool OptimizedDoubleBuffered => true;

        public static bool AcceptableRenderingAcceleration => OptimizedDoubleBuffered;
        public static bool AntiAlias => OptimizedDoubleBuffered;
        public static bool BufferState => OptimizedDoubleBuffered;
        public static bool DoubleBuffer => OptimizedDoubleBuffered;
        public static bool DoubleBuffered => OptimizedDoubleBuffered;
        public static bool DoubleBufferEnabled => OptimizedDoubleBuffered;
        public static bool DoubleBufferedEnabled => OptimizedDoubleBuffered;
        public static bool EnableFormDoubleBuffering => OptimizedDoubleBuffered;
        public static bool SupportsTransparency => OptimizedDoubleBuffered;
        public static bool Tune => OptimizedDoubleBuffered;
        public static bool UseDoubleBuffer => OptimizedDoubleBuffered;
        public static bool UseDoubleBuffering => OptimizedDoubleBuffered;

        #endregion

        #region Transparent backgrounds

        /// <summary>
        /// Draws onto <paramref name="g"/>, each in its place, the siblings that lie behind the control (after it
        /// in its parent's collection), are visible, have area and overlap it; the rearmost first, so nearer
        /// ones cover them. This is how the controls with a transparent background imitate transparency.
        /// </summary>
        internal static void DrawSiblingsBehind(Control control, Graphics g)
        {
            Control.ControlCollection siblings = control.Parent.Controls;
            int index = siblings.GetChildIndex(control);
            for (int i = siblings.Count - 1; i > index; i--)
            {
                Control sibling = siblings[i];
                if (!sibling.Visible || !sibling.Bounds.IntersectsWith(control.Bounds) || sibling.Width <= 0 || sibling.Height <= 0)
                    continue;
                using (var bitmap = new Bitmap(sibling.Width, sibling.Height, g))
                {
                    sibling.DrawToBitmap(bitmap, sibling.ClientRectangle);
                    g.TranslateTransform(sibling.Left - control.Left, sibling.Top - control.Top);
                    g.DrawImageUnscaled(bitmap, Point.Empty);
                    g.TranslateTransform(control.Left - sibling.Left, control.Top - sibling.Top);
                }
            }
        }

        #endregion

        #region Colours

        /// <summary>
        /// Moves <paramref name="baseColor"/> towards <paramref name="colorDesired"/> by
        /// <paramref name="amount"/> percent, all four channels.
        /// </summary>
        public static Color Blend(Color baseColor, Color colorDesired, int amount)
        {
            return AuxiliaryClass.Blend(amount, baseColor, colorDesired);
        }

        public static Color GetColor(Color baseColor, Color colorDesired, int amount) => Blend(baseColor, colorDesired, amount);
        /// <summary>
        /// Like <see cref="Blend"/>, but an empty or transparent <paramref name="colorDesired"/>
        /// (a state colour left unset) keeps <paramref name="baseColor"/>; the result is opaque.
        /// </summary>
        public static Color GetColorBetweenColors(Color baseColor, Color colorDesired, int amount) => AuxiliaryClass.BlendOpaque(amount, baseColor, colorDesired);
        public static Color InterpolateColor(Color baseColor, Color colorDesired, int amount) => Blend(baseColor, colorDesired, amount);

        /// <summary>
        /// Shades <paramref name="color"/> by <paramref name="amount"/> percent: a light colour
        /// towards <paramref name="colorLightDesired"/>, a dark one towards
        /// <paramref name="colorDarkDesired"/>, so the result stands out from the colour.
        /// </summary>
        public static Color AutoShade(Color color, Color colorLightDesired, Color colorDarkDesired, int amount)
        {
            return AuxiliaryClass.AutoShade(color, colorLightDesired, colorDarkDesired, amount);
        }

        public static Color BackColorTransition(Color color, Color light, Color dark, int amount) => AutoShade(color, light, dark, amount);
        public static Color ChangeColorBrightness(Color color, Color light, Color dark, int amount) => AutoShade(color, light, dark, amount);
        public static Color GetContrastColor(Color color, Color light, Color dark, int amount) => AutoShade(color, light, dark, amount);
        public static Color GetModeColor(Color color, Color light, Color dark, int amount) => AutoShade(color, light, dark, amount);
        public static Color IdentifyLight(Color color, Color light, Color dark, int amount) => AutoShade(color, light, dark, amount);

        #endregion

        #region Layout

        /// <summary>
        /// The offset that centres a length of <paramref name="size"/> in <paramref name="container"/>.
        /// </summary>
        public static int GetCenterOffset(int size, int container)
        {
            return (container - size) / 2;
        }

        public static int GetMiddleCoordinates(int size, int container) => GetCenterOffset(size, container);
        public static int GetOffset(int size, int container) => GetCenterOffset(size, container);
        public static int GetValue(int size, int container) => GetCenterOffset(size, container);
        public static int SetAccurateEdges(int size, int container) => GetCenterOffset(size, container);

        /// <summary>
        /// The alignment as drawn: Left and Right swap when the control reads right to left.
        /// </summary>
        public static HorizontalAlignment GetRtlAlignment(RightToLeft rightToLeft, HorizontalAlignment alignment)
        {
            return AuxiliaryClass.AdjustedHorizontalAlignment(rightToLeft, alignment);
        }

        public static HorizontalAlignment GetHorizontalAlignment(RightToLeft rightToLeft, HorizontalAlignment alignment) => GetRtlAlignment(rightToLeft, alignment);
        public static HorizontalAlignment GetStringFormatAlignment(RightToLeft rightToLeft, HorizontalAlignment alignment) => GetRtlAlignment(rightToLeft, alignment);

        public static StringAlignment HorizontalAlignmentToStringAlignment(HorizontalAlignment alignment)
        {
            return AuxiliaryClass.HorAlignmentToStringAlignment(alignment);
        }

        public static StringAlignment ConvertHorizontalAlignment(HorizontalAlignment alignment) => HorizontalAlignmentToStringAlignment(alignment);
        public static StringAlignment GetAlignment(HorizontalAlignment alignment) => HorizontalAlignmentToStringAlignment(alignment);
        public static StringAlignment GetStringAlignment(HorizontalAlignment alignment) => HorizontalAlignmentToStringAlignment(alignment);
        public static StringAlignment GetTextAlignment(HorizontalAlignment alignment) => HorizontalAlignmentToStringAlignment(alignment);
        public static StringAlignment GetTextFormatFlags(HorizontalAlignment alignment) => HorizontalAlignmentToStringAlignment(alignment);

        /// <summary>
        /// The rectangle that a shape path is built on: one pixel narrower and lower, so the
        /// path's right and bottom edges stay inside the control.
        /// </summary>
        public static RectangleF AdjustRectangle(RectangleF rect)
        {
            return AuxiliaryClass.CheckRectangle(rect);
        }

        public static RectangleF AdjustBounds(RectangleF rect) => AdjustRectangle(rect);
        public static RectangleF CorrectControlFillShapeIfNeeded(RectangleF rect) => AdjustRectangle(rect);
        public static RectangleF GetModifiedBoundingRect(RectangleF rect) => AdjustRectangle(rect);
        public static RectangleF GetRectangle(RectangleF rect) => AdjustRectangle(rect);
        public static RectangleF NormalizeRect(RectangleF rect) => AdjustRectangle(rect);
        public static RectangleF ReCalculateSizeByAngle(RectangleF rect) => AdjustRectangle(rect);
        public static RectangleF ToRectangleF(RectangleF rect) => AdjustRectangle(rect);

        /// <summary>
        /// Where a picture box draws its image in <paramref name="client"/> less
        /// <paramref name="padding"/>, for each size mode.
        /// </summary>
        public static Rectangle GetImageRectangle(Image image, Rectangle client, Padding padding, PictureBoxSizeMode sizeMode)
        {
            Rectangle area = new Rectangle(client.X + padding.Left, client.Y + padding.Top,
                client.Width - padding.Horizontal, client.Height - padding.Vertical);
            if (image == null)
            {
                return area;
            }

            switch (sizeMode)
            {
                case PictureBoxSizeMode.Normal:
                case PictureBoxSizeMode.AutoSize:
                    return new Rectangle(area.Location, image.Size);
                case PictureBoxSizeMode.CenterImage:
                    return new Rectangle(area.X + GetCenterOffset(image.Width, area.Width),
                        area.Y + GetCenterOffset(image.Height, area.Height), image.Width, image.Height);
                case PictureBoxSizeMode.Zoom:
                    float scale = Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height);
                    int width = (int)(image.Width * scale);
                    int height = (int)(image.Height * scale);
                    return new Rectangle(area.X + GetCenterOffset(width, area.Width),
                        area.Y + GetCenterOffset(height, area.Height), width, height);
                default:
                    return area;
            }
        }

        #endregion

        #region Shapes and borders

        /// <summary>
        /// A rectangle path whose rounded corners are the ones that <paramref name="edges"/> turns on.
        /// </summary>
        public static GraphicsPath RoundRect(RectangleF rect, float radius, CustomizableEdges edges)
        {
            return AuxiliaryClass.CreateRoundPath(rect, radius, edges);
        }

        public static void DrawRoundBorder(Graphics graphics, Brush brush, Rectangle bounds, int radius, int width, DashStyle dashStyle, CustomizableEdges edges)
        {
            AuxiliaryClass.DrawBorders(graphics, brush, bounds, radius, width, dashStyle, edges);
        }

        public static void DrawBorder(Graphics graphics, Brush brush, Rectangle bounds, float width, DashStyle dashStyle)
        {
            AuxiliaryClass.DrawBorders(graphics, brush, bounds, (int)width, dashStyle);
        }

        public static void DrawBorder(Graphics graphics, Color color, Rectangle bounds, Padding thickness, int radius, CustomizableEdges edges)
        {
            DrawCustomBorder(graphics, color, bounds, thickness, radius, edges);
        }

        public static void CustomBorder(Graphics graphics, Color color, Rectangle bounds, Padding thickness, int radius, CustomizableEdges edges)
        {
            DrawCustomBorder(graphics, color, bounds, thickness, radius, edges);
        }

        /// <summary>
        /// Paints each side of <paramref name="bounds"/> as a band as thick as that side of
        /// <paramref name="thickness"/>, clipped to the control's rounded outline.
        /// </summary>
        public static void DrawCustomBorder(Graphics graphics, Color color, Rectangle bounds, Padding thickness, int radius, CustomizableEdges edges)
        {
            if (thickness == Padding.Empty)
            {
                return;
            }

            using (var path = radius > 0 ? RoundRect(AdjustRectangle(bounds), radius * 2, edges) : null)
            {
                FillSides(graphics, color, bounds, thickness, path);
            }
        }

        /// <summary>
        /// The custom border of a round control: the side bands clipped to its ellipse.
        /// </summary>
        public static void DrawRoundedBorders(Graphics graphics, Color color, Rectangle bounds, Padding thickness)
        {
            if (thickness == Padding.Empty)
            {
                return;
            }

            using (var path = new GraphicsPath())
            {
                path.AddEllipse(AdjustRectangle(bounds));
                FillSides(graphics, color, bounds, thickness, path);
            }
        }

        private static void FillSides(Graphics graphics, Color color, Rectangle bounds, Padding thickness, GraphicsPath clip)
        {
            GraphicsState state = graphics.Save();
            if (clip != null)
            {
                graphics.SetClip(clip, CombineMode.Intersect);
            }

            using (var brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, thickness.Top);
                graphics.FillRectangle(brush, bounds.X, bounds.Bottom - thickness.Bottom, bounds.Width, thickness.Bottom);
                graphics.FillRectangle(brush, bounds.X, bounds.Y, thickness.Left, bounds.Height);
                graphics.FillRectangle(brush, bounds.Right - thickness.Right, bounds.Y, thickness.Right, bounds.Height);
            }

            graphics.Restore(state);
        }

        /// <summary>
        /// An ellipse outline of <paramref name="width"/> that stays inside <paramref name="bounds"/>.
        /// </summary>
        public static void DrawEllipseBorder(Graphics graphics, Brush brush, Rectangle bounds, int width, DashStyle dashStyle)
        {
            if (width < 1)
            {
                return;
            }

            using (var pen = new Pen(brush, width) { DashStyle = dashStyle })
            {
                float inset = width / 2f;
                graphics.DrawEllipse(pen, bounds.X + inset, bounds.Y + inset, bounds.Width - width - 1, bounds.Height - width - 1);
            }
        }

        public static void DrawCircleBorder(Graphics graphics, Brush brush, Rectangle bounds, int width, DashStyle dashStyle) => DrawEllipseBorder(graphics, brush, bounds, width, dashStyle);

        #endregion

        #region Text and images

        /// <summary>
        /// Draws <paramref name="text"/> in <paramref name="bounds"/>, vertically centred;
        /// <paramref name="useMnemonic"/> draws through GDI with '&amp;' as the mnemonic prefix.
        /// </summary>
        public static void DrawText(Control control, Graphics graphics, string text, Font font, Color foreColor, Rectangle bounds,
            StringAlignment alignment, bool useMnemonic, Padding padding, bool wideMargins)
        {
            AuxiliaryClass.DrawText(control, graphics, text, font, foreColor, bounds, alignment, useMnemonic, padding, wideMargins);
        }

        /// <summary>
        /// Draws an image and a line of text in <paramref name="bounds"/>: the image 10 px in from
        /// its side (or centred) and vertically centred, the text beside it, each moved by its
        /// offset.
        /// </summary>
        public static void DrawImageAndText(Graphics graphics, string text, Color foreColor, Font font, HorizontalAlignment textAlign,
            TextRenderingHint renderingHint, Point textOffset, Image image, Size imageSize, HorizontalAlignment imageAlign,
            Point imageOffset, bool useMnemonic, Padding padding, Rectangle bounds)
        {
            var textRect = new Rectangle(bounds.X + textOffset.X + padding.Left, bounds.Y + textOffset.Y + padding.Top,
                bounds.Width - padding.Horizontal, bounds.Height - padding.Vertical);

            if (image != null)
            {
                var imageRect = new Rectangle(bounds.X + imageOffset.X, bounds.Y + imageOffset.Y + GetCenterOffset(imageSize.Height, bounds.Height),
                    imageSize.Width, imageSize.Height);
                switch (imageAlign)
                {
                    case HorizontalAlignment.Left:
                        imageRect.X += 10;
                        if (textAlign == HorizontalAlignment.Left)
                        {
                            textRect.X += imageSize.Width + 15;
                            textRect.Width -= imageSize.Width + 15;
                        }
                        break;
                    case HorizontalAlignment.Right:
                        imageRect.X = bounds.Right - imageSize.Width - 10 - imageOffset.X;
                        if (textAlign == HorizontalAlignment.Right)
                        {
                            textRect.Width -= imageSize.Width + 15;
                        }
                        break;
                    default:
                        imageRect.X += GetCenterOffset(imageSize.Width, bounds.Width);
                        break;
                }
                graphics.DrawImage(image, imageRect);
            }

            graphics.TextRenderingHint = renderingHint;
            using (var brush = new SolidBrush(foreColor))
            using (var format = new StringFormat { Alignment = HorizontalAlignmentToStringAlignment(textAlign), LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                format.HotkeyPrefix = useMnemonic ? HotkeyPrefix.Show : HotkeyPrefix.None;
                graphics.DrawString(text, font, brush, textRect, format);
            }
        }

        /// <summary>
        /// A copy of <paramref name="image"/> flipped by <paramref name="flip"/> and turned by
        /// <paramref name="angle"/> degrees about its centre, on a canvas of the same size. The
        /// image itself is returned when there is nothing to do.
        /// </summary>
        public static Image FlipRotateImage(Image image, FlipOrientation flip, float angle)
        {
            if (image == null || (flip == FlipOrientation.Normal && angle % 360 == 0))
            {
                return image;
            }

            var result = new Bitmap(image.Width, image.Height);
            using (var g = Graphics.FromImage(result))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(image.Width / 2f, image.Height / 2f);
                g.RotateTransform(angle);
                g.ScaleTransform(flip == FlipOrientation.Horizontal ? -1 : 1, flip == FlipOrientation.Vertical ? -1 : 1);
                g.DrawImage(image, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
            }
            return result;
        }

        /// <summary>
        /// A new bitmap of <paramref name="width"/> x <paramref name="height"/> holding the scaled image.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            var result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }

        public static Bitmap GetBitmap(Image image, int width, int height) => ResizeImage(image, width, height);

        #endregion
    }
}
