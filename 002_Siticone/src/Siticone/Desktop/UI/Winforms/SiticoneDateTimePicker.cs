using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Internal;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A date-time picker drawn in a rounded border: it shows <see cref="Value"/> as <see cref="Format"/>
    /// says, steps it with the arrow and page keys, and picks a day from a drop-down calendar, always
    /// within <see cref="MinDate"/> and <see cref="MaxDate"/>.
    /// </summary>
    [Description("An advanced DateTimePicker Control.")]
    [ToolboxItem(true)]
    [Designer(typeof(DateTimePickerDesigner))]
    [ToolboxBitmap(typeof(DateTimePicker))]
    [DefaultEvent("ValueChanged")]
    [DefaultProperty("Value")]
    public class SiticoneDateTimePicker : AnimatedBorderedControl
    {
        private DateTime _Value = DateTime.Now;
        private DateTime _MinDate = DateTimePicker.MinimumDateTime, _MaxDate = DateTimePicker.MaximumDateTime;
        private DateTimePickerFormat _Format = DateTimePickerFormat.Long;
        private string _CustomFormat;
        private Color _FocusedColor = Color.FromArgb(94, 148, 255);
        private bool _UseTransparentBackground, _IndicateFocus;
        private ToolStripDropDown _DropDown;

        public event EventHandler ValueChanged;

        public SiticoneDateTimePicker()
        {
            SetStyle(ControlStyles.Selectable, true);
            Size = new Size(200, 36);
        }

        #region Value

        [Description("The date and time shown.")]
        public DateTime Value
        {
            get => _Value;
            set
            {
                if (value < _MinDate || value > _MaxDate)
                    throw new ArgumentOutOfRangeException(nameof(Value), value, "Value must lie between MinDate and MaxDate.");
                if (_Value == value)
                    return;
                _Value = value;
                Invalidate();
                OnValueChanged(EventArgs.Empty);
            }
        }

        [Description("The earliest date that can be selected.")]
        public DateTime MinDate
        {
            get => _MinDate;
            set
            {
                if (value > _MaxDate)
                    throw new ArgumentOutOfRangeException(nameof(MinDate), value, "MinDate must not be after MaxDate.");
                _MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value;
                if (_Value < _MinDate)
                    Value = _MinDate;
            }
        }

        [Description("The latest date that can be selected.")]
        public DateTime MaxDate
        {
            get => _MaxDate;
            set
            {
                if (value < _MinDate)
                    throw new ArgumentOutOfRangeException(nameof(MaxDate), value, "MaxDate must not be before MinDate.");
                _MaxDate = value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value;
                if (_Value > _MaxDate)
                    Value = _MaxDate;
            }
        }

        [Description("How the date and time are shown: the culture's long or short date, its time, or CustomFormat.")]
        [DefaultValue(DateTimePickerFormat.Long)]
        public DateTimePickerFormat Format
        {
            get => _Format;
            set { _Format = value; Invalidate(); }
        }

        [Description("The format string used when Format is Custom.")]
        [DefaultValue(null)]
        public string CustomFormat
        {
            get => _CustomFormat;
            set { _CustomFormat = value; Invalidate(); }
        }

        /// <summary>The value as <see cref="Format"/> says.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
                switch (_Format)
                {
                    case DateTimePickerFormat.Short:
                        return _Value.ToString(info.ShortDatePattern);
                    case DateTimePickerFormat.Time:
                        return _Value.ToString(info.LongTimePattern);
                    case DateTimePickerFormat.Custom when !string.IsNullOrEmpty(_CustomFormat):
                        return _Value.ToString(_CustomFormat);
                    default:
                        return _Value.ToString(info.LongDatePattern);
                }
            }
            set { }
        }

        /// <summary>
        /// Moves the value by <paramref name="count"/> intervals, held within MinDate and MaxDate.
        /// </summary>
        private void Step(DateTimeArithmetic.DateInterval interval, int count)
        {
            DateTime value;
            try
            {
                value = DateTimeArithmetic.DateAdd(interval, count, _Value);
            }
            catch (ArgumentOutOfRangeException)
            {
                value = count < 0 ? _MinDate : _MaxDate;
            }
            Value = value < _MinDate ? _MinDate : value > _MaxDate ? _MaxDate : value;
        }

        #endregion

        #region Appearance

        [Description("The focused color.")]
        [DefaultValue(typeof(Color), "94, 148, 255")]
        public Color FocusedColor
        {
            get => _FocusedColor;
            set { _FocusedColor = value; Invalidate(); }
        }

        [Description("If true, the background will allow a transparent color.")]
        [DefaultValue(false)]
        public bool UseTransparentBackground
        {
            get => _UseTransparentBackground;
            set { _UseTransparentBackground = value; Invalidate(); }
        }

        [Description("The focus indicator.")]
        [DefaultValue(false)]
        public bool IndicateFocus
        {
            get => _IndicateFocus;
            set { _IndicateFocus = value; Invalidate(); }
        }

        [Description("Enables automatic resizing based.")]
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public override bool AutoSize
        {
            get => base.AutoSize;
            set
            {
                base.AutoSize = value;
                if (value)
                    Height = GetPreferredSize(Size.Empty).Height;
            }
        }

        /// <summary>The text's height with room for the border and a margin above and below.</summary>
        public override Size GetPreferredSize(Size proposedSize) =>
            new Size(Width, TextRenderer.MeasureText("0", Font).Height + 2 * (BorderThickness + 6));

        #endregion

        #region Paint

        /// <summary>The border color: focused, else blended towards a 10% shade while hovered.</summary>
        internal Color CurrentBorderColor => Focused ? _FocusedColor
            : GraphicsHelper.GetColorBetweenColors(BorderColor, GraphicsHelper.ChangeColorBrightness(BorderColor, Color.Black, Color.White, 10), HoverProgress);

        /// <summary>
        /// A transparent background shows the parent through the rounded corners; otherwise they
        /// take the parent's color.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_UseTransparentBackground || Parent == null)
                base.OnPaintBackground(e);
            else
                using (var brush = new SolidBrush(Parent.BackColor))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            PaintBox(g, FillColor, CurrentBorderColor, BorderStyle);

            int inset = Inset(6);
            Rectangle text = new Rectangle(inset, 0, Math.Max(0, Width - 2 * inset - 16), Height);
            TextRenderer.DrawText(g, Text, Font, text, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

            // The drop-down arrow at the right.
            float cx = Width - inset - 6, cy = Height / 2f;
            using (var brush = new SolidBrush(ForeColor))
                g.FillPolygon(brush, new[] { new PointF(cx - 5, cy - 2), new PointF(cx + 5, cy - 2), new PointF(cx, cy + 3) });

            if (_IndicateFocus && Focused)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -inset / 2, -inset / 2));
        }

        #endregion

        #region Events

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (AutoSize)
                Height = GetPreferredSize(Size.Empty).Height;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                ShowCalendar();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Up and Down step by a day, or by a minute when only the time is shown; PageUp and
        /// PageDown by a month; F4 or Alt+Down opens the calendar.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var unit = _Format == DateTimePickerFormat.Time ? DateTimeArithmetic.DateInterval.Minute : DateTimeArithmetic.DateInterval.Day;
            switch (e.KeyCode)
            {
                case Keys.Down when e.Alt:
                case Keys.F4:
                    ShowCalendar();
                    break;
                case Keys.Up:
                    Step(unit, 1);
                    break;
                case Keys.Down:
                    Step(unit, -1);
                    break;
                case Keys.PageUp:
                    Step(DateTimeArithmetic.DateInterval.Month, 1);
                    break;
                case Keys.PageDown:
                    Step(DateTimeArithmetic.DateInterval.Month, -1);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Drops a calendar below the control, bounded by MinDate and MaxDate; the day picked there
        /// becomes the value's date, its time of day kept.
        /// </summary>
        internal MonthCalendar ShowCalendar()
        {
            _DropDown?.Close();
            var calendar = new MonthCalendar { MaxSelectionCount = 1, MinDate = _MinDate.Date, MaxDate = _MaxDate.Date };
            calendar.SetDate(_Value.Date);
            var host = new ToolStripControlHost(calendar) { Margin = Padding.Empty, Padding = Padding.Empty };
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            calendar.DateSelected += (s, e) =>
            {
                DateTime value = e.Start.Date + _Value.TimeOfDay;
                Value = value < _MinDate ? _MinDate : value > _MaxDate ? _MaxDate : value;
                dropDown.Close();
            };
            dropDown.Closed += (s, e) =>
            {
                if (_DropDown == dropDown)
                    _DropDown = null;
                dropDown.Dispose();
            };
            _DropDown = dropDown;
            dropDown.Show(this, new Point(0, Height));
            return calendar;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _DropDown?.Close();
            base.Dispose(disposing);
        }

        #endregion
    }
}
