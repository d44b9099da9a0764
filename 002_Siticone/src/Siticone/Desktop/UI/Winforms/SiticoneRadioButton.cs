using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A radio button drawn as a circle at the left in the colours of <see cref="CheckedState"/>
    /// or <see cref="UncheckedState"/>, with an inner circle of InnerColor set in by InnerOffset,
    /// and its text beside it. Checking it unchecks the radio buttons beside it, as a RadioButton does.
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(RadioButton)), Designer(typeof(RadioButtonDesigner)), DefaultEvent("CheckedChanged")]
    [Description("A RadioButton Control.")]
    public class SiticoneRadioButton : RadioButton
    {
        private CustomRadioButtonState _checkedState;
        private CustomRadioButtonState _uncheckedState;
        private DashStyle _borderStyle = DashStyle.Solid;

        public SiticoneRadioButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            _checkedState = new CustomRadioButtonState { Parent = this, FillColor = ThemeColors.Primary, BorderColor = ThemeColors.Primary, InnerColor = Color.White, InnerOffset = 4 };
            _uncheckedState = new CustomRadioButtonState { Parent = this, BorderColor = UiColors.GrayDark, BorderThickness = 2 };
            Size = new Size(125, 21);
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the control is in a checked state.")]
        public CustomRadioButtonState CheckedState
        {
            get { return _checkedState; }
            set { _checkedState = value; _checkedState.Parent = this; Invalidate(); }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the control is in an unchecked state.")]
        public CustomRadioButtonState UncheckedState
        {
            get { return _uncheckedState; }
            set { _uncheckedState = value; _uncheckedState.Parent = this; Invalidate(); }
        }

        [Browsable(true), DefaultValue(DashStyle.Solid)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public DashStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        /// <summary>
        /// Draws the circle and the text; RadioButton's own drawing is left out.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var state = Checked ? _checkedState : _uncheckedState;
            var graphics = e.Graphics;
            int side = System.Math.Min(Height - 1, 16);
            var circle = new Rectangle(0, (Height - side) / 2, side, side);
            var inner = Rectangle.Inflate(circle, -state.InnerOffset, -state.InnerOffset);

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var brush = new SolidBrush(state.FillColor))
                graphics.FillEllipse(brush, circle);
            using (var brush = new SolidBrush(state.BorderColor))
                GraphicsHelper.DrawEllipseBorder(graphics, brush, circle, state.BorderThickness, _borderStyle);
            if (inner.Width > 0 && inner.Height > 0)
            {
                using (var brush = new SolidBrush(state.InnerColor))
                    graphics.FillEllipse(brush, inner);
            }

            TextRenderer.DrawText(graphics, Text, Font, new Rectangle(side + 4, 0, Width - side - 4, Height), Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
