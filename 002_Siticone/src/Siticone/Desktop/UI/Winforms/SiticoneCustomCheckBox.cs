using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A check box drawn as its box alone: the box fills the control in the colours of
    /// <see cref="CheckedState"/> or <see cref="UncheckedState"/>, with a tick in
    /// <see cref="CheckMarkColor"/> when checked. Clicking toggles it, as a CheckBox does.
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(CheckBox)), DefaultEvent("CheckedChanged")]
    [Description("Advanced CheckBox Control.")]
    public class SiticoneCustomCheckBox : CheckBox
    {
        private CustomCheckBoxState _checkedState;
        private CustomCheckBoxState _uncheckedState;
        private Color _checkMarkColor = Color.White;

        public SiticoneCustomCheckBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            _checkedState = new CustomCheckBoxState { Parent = this, FillColor = ThemeColors.Primary, BorderColor = ThemeColors.Primary, BorderRadius = 2 };
            _uncheckedState = new CustomCheckBoxState { Parent = this, BorderColor = UiColors.GrayDark, BorderRadius = 2, BorderThickness = 2 };
            Size = new Size(20, 20);
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the control is in a checked state.")]
        public CustomCheckBoxState CheckedState
        {
            get { return _checkedState; }
            set { _checkedState = value; _checkedState.Parent = this; Invalidate(); }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the control is in an unchecked state.")]
        public CustomCheckBoxState UncheckedState
        {
            get { return _uncheckedState; }
            set { _uncheckedState = value; _uncheckedState.Parent = this; Invalidate(); }
        }

        [Browsable(true), DefaultValue(typeof(Color), "White")]
        [Description("Allows you to define the color of the tick icon of the checkbox.")]
        public Color CheckMarkColor
        {
            get { return _checkMarkColor; }
            set { _checkMarkColor = value; Invalidate(); }
        }

        /// <summary>
        /// Draws the box alone; CheckBox's own drawing is left out.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawBox(e.Graphics, ClientRectangle, DashStyle.Solid);
        }

        /// <summary>
        /// Draws the box of the current state in <paramref name="bounds"/>: fill, border and,
        /// when checked, the tick.
        /// </summary>
        protected void DrawBox(Graphics graphics, Rectangle bounds, DashStyle borderStyle)
        {
            var state = Checked ? _checkedState : _uncheckedState;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var brush = new SolidBrush(state.FillColor))
            {
                if (state.BorderRadius > 0)
                {
                    using (var path = GraphicsHelper.RoundRect(GraphicsHelper.AdjustRectangle(bounds), state.BorderRadius * 2, null))
                        graphics.FillPath(brush, path);
                }
                else graphics.FillRectangle(brush, bounds);
            }

            using (var brush = new SolidBrush(state.BorderColor))
            {
                if (state.BorderRadius > 0)
                    GraphicsHelper.DrawRoundBorder(graphics, brush, bounds, state.BorderRadius, state.BorderThickness, borderStyle, null);
                else GraphicsHelper.DrawBorder(graphics, brush, bounds, state.BorderThickness, borderStyle);
            }

            if (Checked)
            {
                using (var pen = new Pen(_checkMarkColor, Math.Max(2f, bounds.Width / 8f)))
                {
                    graphics.DrawLines(pen, new[]
                    {
                        new PointF(bounds.X + bounds.Width * 0.22f, bounds.Y + bounds.Height * 0.5f),
                        new PointF(bounds.X + bounds.Width * 0.42f, bounds.Y + bounds.Height * 0.7f),
                        new PointF(bounds.X + bounds.Width * 0.78f, bounds.Y + bounds.Height * 0.3f)
                    });
                }
            }
        }
    }
}
