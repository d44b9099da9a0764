/*
 * A caption button that draws a 10×10 minimize, maximize/restore or close glyph centred in the
 * control, and changes its parent form's window state when clicked or when Space or Enter is
 * pressed. OnPaint picks fill and icon colours from the enabled, hover and pressed state.
 * CreateIcon turns them into a bitmap whose shape depends on ControlBoxType and, for maximize, on
 * the form's current WindowState. OnClick changes the form's state and then invalidates, so the
 * next paint shows the glyph for the new state.
 */
using Siticone.Desktop.UI.Low_Level;
using Siticone.Desktop.UI.WinForms.Enums;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxItem(true)]
    public class SiticoneControlBox : SiticoneButtonBase
    {
        private Color iconColor;
        private Color hoverIconColor;
        private Color disabledIconColor;
        /// <summary>
        /// Starts as CloseBox, which matches the DefaultValue attribute on the ControlBoxType
        /// property.
        /// </summary>
        private ControlBoxType controlBoxType = ControlBoxType.CloseBox;

        public SiticoneControlBox()
        {
            Animated = false;
        }

        [Browsable(true)]
        [DefaultValue(ControlBoxType.CloseBox)]
        public virtual ControlBoxType ControlBoxType
        {
            get
            {
                return controlBoxType;
            }
            set
            {
                controlBoxType = value;
                // Repaints so the glyph for the new type appears.
                Invalidate();
            }
        }

        public Color IconColor
        {
            get { return iconColor; }
            set { iconColor = value; }
        }

        public Color HoverIconColor
        {
            get { return hoverIconColor; }
            set { hoverIconColor = value; }
        }

        public Color DisabledIconColor
        {
            get { return disabledIconColor; }
            set { disabledIconColor = value; }
        }

        /// <summary>
        /// Returns a new bitmap that the caller owns and must dispose. The graphics, pen and brush
        /// are disposed when the method returns, but the bitmap is not.
        /// </summary>
        private Image CreateIcon(Color foreColor, Color fillColor)
        {
            Bitmap bitmap = new Bitmap(10, 10);
            using Graphics graphics = Graphics.FromImage(bitmap);
            using Pen pen = new Pen(foreColor, 1f);
            using SolidBrush brush = new SolidBrush(fillColor);

            switch (controlBoxType)
            {
                case ControlBoxType.MinimizeBox:
                    graphics.DrawLine(pen, new Point(0, 5), new Point(10, 5));
                    break;

                case ControlBoxType.MaximizeBox:
                    // When maximized, draws a restore glyph. The back square is outlined 2px to
                    // the right. The front square is then filled with fillColor, hiding the
                    // overlapped part of the back square, and outlined on top.
                    if (FindForm().WindowState == FormWindowState.Maximized)
                    {
                        graphics.DrawRectangle(pen, new Rectangle(2, 0, 7, 7));
                        graphics.FillRectangle(brush, new Rectangle(0, 2, 7, 7));
                        graphics.DrawRectangle(pen, new Rectangle(0, 2, 7, 7));
                    }
                    else
                    {
                        // A width of 9 with a 1px pen covers pixels 0 to 9, the full 10px bitmap.
                        graphics.DrawRectangle(pen, new Rectangle(0, 0, 9, 9));
                    }
                    break;

                case ControlBoxType.CloseBox:
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.DrawLine(pen, new Point(0, 0), new Point(10, 10));
                    graphics.DrawLine(pen, new Point(0, 9), new Point(9, 0));
                    graphics.DrawLine(pen, new Point(0, 0), new Point(10, 10));
                    graphics.DrawLine(pen, new Point(0, 9), new Point(9, 0));
                    break;
            }

            return bitmap;
        }

        /// <summary>
        /// A set colour wins. If the colour is Color.Empty and shade is true, the fallback is
        /// passed through ColorHelper.AutoShade with black, white and 15. With shade false, the
        /// fallback is returned unchanged.
        /// </summary>
        private Color ResolveColor(Color color, Color fallback, bool shade = true)
        {
            if (color != Color.Empty)
                return color;

            if (shade)
                return ColorHelper.AutoShade(fallback, Color.Black, Color.White, 15);

            return fallback;
        }

        protected override void OnClick(EventArgs e)
        {
            Focus();
            Form form = FindForm();

            switch (controlBoxType)
            {
                case ControlBoxType.MinimizeBox:
                    form.WindowState = FormWindowState.Minimized;
                    break;

                case ControlBoxType.MaximizeBox:
                    // A form that is Normal or Minimized becomes Maximized; only a Maximized form
                    // goes back to Normal.
                    if (form.WindowState != FormWindowState.Maximized)
                        form.WindowState = FormWindowState.Maximized;
                    else
                        form.WindowState = FormWindowState.Normal;
                    break;

                case ControlBoxType.CloseBox:
                    if (form != null)
                        form.Close();
                    break;
            }

            // Repaints after the state change, so the maximize button switches between its square
            // and restore glyphs.
            Invalidate();
            base.OnClick(e);
        }

        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyData includes modifier bits, so only plain Space or Enter match; for example,
            // Shift+Space goes to the base handler.
            if (e.KeyData == Keys.Space | e.KeyData == Keys.Return)
            {
                PerformClick();
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Color fillColor = FillColor;
            Color foreColor = IconColor;

            if (Enabled)
            {
                // Hover and pressed use the same hover colours; pressed also blends the fill 20
                // toward black.
                if (State == MouseState.HOVER | State == MouseState.DOWN)
                {
                    fillColor = ResolveColor(HoverFillColor, FillColor, true);
                    foreColor = ResolveColor(HoverIconColor, IconColor, true);

                    if (State == MouseState.DOWN)
                        fillColor = ColorHelper.Blend(20, fillColor, Color.Black);
                }
            }
            else
            {
                // Disabled colours are used as they are, without ResolveColor fallback.
                fillColor = DisabledFillColor;
                foreColor = DisabledIconColor;
            }

            // Centres the 10×10 icon; for example, a 45×29 control gives the rectangle (17, 9, 10,
            // 10).
            Rectangle iconRect = new Rectangle(Width / 2 - 5, Height / 2 - 5, 10, 10);

            using (Image icon = CreateIcon(foreColor, fillColor))
            {
                e.Graphics.DrawImage(icon, iconRect);
            }
        }
    }
}
