/*
 * Holds the fill, icon and border colors for one state of a SiticoneControlBox, shown in the
 * designer as an expandable sub-object. Each color setter stores its value and then calls
 * UpdateParent. Parent links the state back to its owning control but is neither shown nor
 * serialized.
 */
using System.Drawing;
using System.ComponentModel;

namespace Siticone.Desktop.UI.WinForms.Suite
{
    [System.ComponentModel.Description("ControlBoxState"),
TypeConverter(typeof(ExpandableObjectConverter))]
    public class ControlBoxState
    {
        private SiticoneControlBox _parent;

        /// <summary>
        /// Hidden from the property grid and skipped by designer serialization, so the link to the
        /// owner has to be assigned in code rather than restored from generated designer code.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SiticoneControlBox Parent
        {
            get => _parent;
            set
            {
                if (_parent != value)
                    _parent = value;
            }
        }

        void UpdateParent() { }

        /// <summary>
        /// ExpandableObjectConverter shows ToString as the row text, so the collapsed entry in the
        /// property grid appears blank and only its expanded sub-properties carry values.
        /// </summary>
        public override string ToString() => string.Empty;

        /// <summary>
        /// All three start as Color.Empty, the default for the Color struct, until a setter assigns
        /// them.
        /// </summary>
        private Color _fillColor, _iconColor, _borderColor;

        [Description("The fill color"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color FillColor
        {
            get => _fillColor;
            set
            {
                _fillColor = value;
                UpdateParent();
            }
        }

        [Description("The icon color"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color IconColor
        {
            get => _iconColor;
            set
            {
                _iconColor = value;
                UpdateParent();
            }
        }

        [Description("The color of the border"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                UpdateParent();
            }
        }
    }
}
