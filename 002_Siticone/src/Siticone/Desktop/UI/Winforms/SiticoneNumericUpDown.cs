using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Internal;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A numeric up-down: a <see cref="SiticoneNumericUpDownHelper"/> takes the value and its keys, inside a
    /// rounded border, beside up and down buttons drawn in their hover and pressed states.
    /// </summary>
    [Description("A numeric UpDown control.")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(NumericUpDown))]
    [DefaultEvent("ValueChanged")]
    [DefaultProperty("Value")]
    public class SiticoneNumericUpDown : BorderedControl
    {
        private readonly SiticoneNumericUpDownHelper _Helper;
        private readonly NumericUpDownState _HoverState, _FocusedState, _DisabledState;
        private Color _UpDownButtonFillColor = Color.FromArgb(94, 148, 255);
        private Color _UpDownButtonForeColor = Color.White;
        private bool _UpDownButtonBorderVisible;
        private MouseState _UpState = MouseState.OUT, _DownState = MouseState.OUT;

        public event EventHandler ValueChanged;

        public SiticoneNumericUpDown()
        {
            _HoverState = new NumericUpDownState { Parent = this, BorderColor = Color.FromArgb(94, 148, 255) };
            _FocusedState = new NumericUpDownState { Parent = this, BorderColor = Color.FromArgb(94, 148, 255) };
            _DisabledState = new NumericUpDownState
            {
                Parent = this,
                FillColor = Color.FromArgb(226, 226, 226),
                BorderColor = Color.FromArgb(208, 208, 208),
                ForeColor = Color.FromArgb(138, 138, 138),
                UpDownButtonFillColor = Color.FromArgb(177, 177, 177),
                UpDownButtonForeColor = Color.FromArgb(203, 203, 203)
            };
            _Helper = new SiticoneNumericUpDownHelper { BorderStyle = System.Windows.Forms.BorderStyle.None };
            // The helper's own spinner gives way to the buttons drawn here.
            foreach (Control child in _Helper.Controls)
                child.Visible = child is TextBox;
            _Helper.ValueChanged += (s, e) => OnValueChanged(e);
            _Helper.MouseEnter += (s, e) => Invalidate();
            _Helper.MouseLeave += (s, e) => Invalidate();
            _Helper.HelperRaiseInteractionEvent += state => Invalidate();
            AddInner(_Helper);
            Size = new Size(100, 36);
        }

        #region Properties

        [Description("The control's current value.")]
        [DefaultValue(typeof(decimal), "0")]
        public decimal Value
        {
            get => _Helper.Value;
            set => _Helper.Value = value;
        }

        [Description("Gets or sets the minimum value of the range of the control.")]
        [DefaultValue(typeof(decimal), "0")]
        public decimal Minimum
        {
            get => _Helper.Minimum;
            set => _Helper.Minimum = value;
        }

        [Description("Gets or sets the maximum value of the range of the control.")]
        [DefaultValue(typeof(decimal), "100")]
        public decimal Maximum
        {
            get => _Helper.Maximum;
            set => _Helper.Maximum = value;
        }

        [DefaultValue(typeof(decimal), "1")]
        public decimal Increment
        {
            get => _Helper.Increment;
            set => _Helper.Increment = value;
        }

        [DefaultValue(0)]
        public int DecimalPlaces
        {
            get => _Helper.DecimalPlaces;
            set => _Helper.DecimalPlaces = value;
        }

        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get => _Helper.TextAlign;
            set => _Helper.TextAlign = value;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get => _Helper.Text;
            set => _Helper.Text = value;
        }

        [Description("The UpDown button fill color.")]
        [DefaultValue(typeof(Color), "94, 148, 255")]
        public Color UpDownButtonFillColor
        {
            get => _UpDownButtonFillColor;
            set { _UpDownButtonFillColor = value; Invalidate(); }
        }

        [Description("The UpDown button ForeColor.")]
        [DefaultValue(typeof(Color), "White")]
        public Color UpDownButtonForeColor
        {
            get => _UpDownButtonForeColor;
            set { _UpDownButtonForeColor = value; Invalidate(); }
        }

        [Description("If true, a border line separates the UpDown buttons.")]
        [DefaultValue(false)]
        public bool UpDownButtonBorderVisible
        {
            get => _UpDownButtonBorderVisible;
            set { _UpDownButtonBorderVisible = value; Invalidate(); }
        }

        [Description("The properties that will be applied when the cursor is hover the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NumericUpDownState HoverState => _HoverState;

        [Description("The properties that will be applied when the control is focused.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NumericUpDownState FocusedState => _FocusedState;

        [Description("The properties that will be applied when the cursor is in a disabled state.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NumericUpDownState DisabledState => _DisabledState;

        #endregion

        #region Buttons

        /// <summary>The buttons' column on the right, inside the border: the up button above the down button.</summary>
        internal Rectangle UpButtonBounds => new Rectangle(Width - ButtonWidth - BorderThickness, BorderThickness, ButtonWidth, (Height - 2 * BorderThickness) / 2);

        internal Rectangle DownButtonBounds
        {
            get
            {
                Rectangle up = UpButtonBounds;
                return new Rectangle(up.X, up.Bottom, up.Width, Height - BorderThickness - up.Bottom);
            }
        }

        private int ButtonWidth => Math.Max(16, Math.Min(30, Height - 2 * BorderThickness)) + BorderRadius / 2;

        internal MouseState UpButtonState => _UpState;

        internal MouseState DownButtonState => _DownState;

        /// <summary>Hovered while the cursor is over the control or over its helper.</summary>
        private bool IsHovered => Hovered || _Helper.mouseState != MouseState.OUT;

        private bool IsFocused => _Helper.ContainsFocus;

        private void SetButtonStates(Point location, bool pressed)
        {
            MouseState up = UpButtonBounds.Contains(location) ? (pressed ? MouseState.DOWN : MouseState.HOVER) : MouseState.OUT;
            MouseState down = DownButtonBounds.Contains(location) ? (pressed ? MouseState.DOWN : MouseState.HOVER) : MouseState.OUT;
            if (up != _UpState || down != _DownState)
            {
                _UpState = up;
                _DownState = down;
                Invalidate();
            }
        }

        #endregion

        #region Layout and paint

        private protected override void LayoutInner()
        {
            if (_Helper == null)
                return;
            int inset = Inset(4);
            _Helper.Width = Math.Max(1, Width - ButtonWidth - BorderThickness - inset - 2);
            _Helper.Location = new Point(inset, (Height - _Helper.Height) / 2);
        }

        /// <summary>
        /// A color of the current state, falling back to <paramref name="normal"/> where the state's
        /// color is empty: disabled, else focused, else hovered.
        /// </summary>
        private Color StateColor(Func<NumericUpDownState, Color> part, Color normal)
        {
            NumericUpDownState state = !Enabled ? _DisabledState : IsFocused ? _FocusedState : IsHovered ? _HoverState : null;
            return state == null ? normal : Pick(part(state), normal);
        }

        /// <summary>A hovered button is shaded 15%, a pressed one 30%.</summary>
        private static Color ButtonColor(Color color, MouseState state) =>
            state == MouseState.OUT ? color : GraphicsHelper.ChangeColorBrightness(color, Color.Black, Color.White, state == MouseState.DOWN ? 30 : 15);

        protected override void OnPaint(PaintEventArgs e)
        {
            Color fill = StateColor(state => state.FillColor, FillColor);
            ColorInner(fill, StateColor(state => state.ForeColor, ForeColor));
            Color border = StateColor(state => state.BorderColor, BorderColor);
            Graphics g = e.Graphics;
            PaintBox(g, fill, border, DashStyle.Solid, path =>
            {
                Color buttonFill = StateColor(state => state.UpDownButtonFillColor, _UpDownButtonFillColor);
                Color buttonFore = StateColor(state => state.UpDownButtonForeColor, _UpDownButtonForeColor);
                Region clip = g.Clip;
                g.SetClip(path, CombineMode.Intersect);
                DrawButton(g, UpButtonBounds, ButtonColor(buttonFill, _UpState), buttonFore, true);
                DrawButton(g, DownButtonBounds, ButtonColor(buttonFill, _DownState), buttonFore, false);
                g.Clip = clip;
                if (_UpDownButtonBorderVisible)
                {
                    using (var pen = new Pen(border))
                        g.DrawLine(pen, UpButtonBounds.X, UpButtonBounds.Bottom, UpButtonBounds.Right, UpButtonBounds.Bottom);
                }
            });
            base.OnPaint(e);
        }

        /// <summary>Fills a button and draws its arrow, pointing up or down, in its middle.</summary>
        private static void DrawButton(Graphics g, Rectangle bounds, Color fill, Color fore, bool up)
        {
            using (var brush = new SolidBrush(fill))
                g.FillRectangle(brush, bounds);
            float cx = bounds.X + bounds.Width / 2f, cy = bounds.Y + bounds.Height / 2f;
            float half = Math.Max(2f, Math.Min(bounds.Width, bounds.Height) / 5f);
            float dy = up ? -half / 2 : half / 2;
            var arrow = new[] { new PointF(cx - half, cy - dy), new PointF(cx + half, cy - dy), new PointF(cx, cy + dy) };
            using (var brush = new SolidBrush(fore))
                g.FillPolygon(brush, arrow);
        }

        #endregion

        #region Events

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetButtonStates(new Point(-1, -1), false);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetButtonStates(e.Location, e.Button == MouseButtons.Left);
        }

        /// <summary>A press on a button steps the value by Increment, kept within Minimum and Maximum.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetButtonStates(e.Location, true);
            if (e.Button != MouseButtons.Left)
                return;
            if (_UpState == MouseState.DOWN)
                _Helper.UpButton();
            else if (_DownState == MouseState.DOWN)
                _Helper.DownButton();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SetButtonStates(e.Location, false);
        }

        #endregion
    }
}
