using System.ComponentModel;
using System.Drawing;

namespace Siticone.Desktop.UI.WinForms.Suite
{
    /// <summary>
    /// The colours of a <see cref="SiticoneRadioButton"/> in one state: its circle's fill and
    /// border, and the inner circle, set in by InnerOffset pixels from the circle's edge.
    /// </summary>
    [Description("A class used to define the checked and unchecked states of Siticone RadioButton.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomRadioButtonState
    {
        private SiticoneRadioButton _parent;
        private Color _fillColor, _borderColor, _innerColor;
        private int _borderThickness, _innerOffset;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SiticoneRadioButton Parent
        {
            get => _parent;
            set => _parent = value;
        }

        void UpdateParent() => Parent?.Invalidate();

        public override string ToString() => string.Empty;

        [Description("The BackColor that will fill the control."), DefaultValue(typeof(Color), ""), NotifyParentProperty(true), Browsable(true)]
        public Color FillColor
        {
            get => _fillColor;
            set { _fillColor = value; UpdateParent(); }
        }

        [Description("The control's border color."), DefaultValue(typeof(Color), ""), NotifyParentProperty(true), Browsable(true)]
        public Color BorderColor
        {
            get => _borderColor;
            set { _borderColor = value; UpdateParent(); }
        }

        [Description("The border thickness. The higher the value, the thicker the border."), DefaultValue(0), NotifyParentProperty(true), Browsable(true)]
        public int BorderThickness
        {
            get => _borderThickness;
            set { _borderThickness = value; UpdateParent(); }
        }

        [Description("The inner BackColor of the control."), DefaultValue(typeof(Color), ""), NotifyParentProperty(true), Browsable(true)]
        public Color InnerColor
        {
            get => _innerColor;
            set { _innerColor = value; UpdateParent(); }
        }

        [Description("Offset values within the inner bounds of the control."), DefaultValue(0), NotifyParentProperty(true), Browsable(true)]
        public int InnerOffset
        {
            get => _innerOffset;
            set { _innerOffset = value; UpdateParent(); }
        }
    }
}
