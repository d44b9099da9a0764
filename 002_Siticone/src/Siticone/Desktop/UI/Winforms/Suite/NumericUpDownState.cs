/*
 * Holds a set of colors for one visual state of a numeric up-down control, edited as an expandable
 * sub-object in the designer's property grid. Each color setter stores its value and then asks the
 * attached parent control to repaint, so the change shows on the next paint. Until Parent is
 * assigned, colors are only stored and no repaint is requested.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Siticone.Desktop.UI.WinForms.Suite
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("NumericUpDownState")]
    public class NumericUpDownState
    {
        /// <summary>
        /// Null until assigned; while null, InvalidateParent does nothing.
        /// </summary>
        private SiticoneNumericUpDown parent;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SiticoneNumericUpDown Parent
        {
            get { return parent; }
            set
            {
                if (parent != value)
                {
                    parent = value;
                }
            }
        }

        /// <summary>
        /// An empty string leaves the collapsed entry blank in the property grid instead of showing
        /// the type name.
        /// </summary>
        public override string ToString() => string.Empty;

        private void InvalidateParent()
        {
            // Guards the case where colors are set before the state is attached to a control.
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }

        /// <summary>
        /// The default value "" converts to Color.Empty, which matches the unset field, so colors
        /// left unset are not serialized by the designer.
        /// </summary>
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "")]
        [Description("The foreground color of this control, which is used to display text.")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Color ForeColor
        {
            get => _foreColor;
            // Invalidates on every assignment, even when the new color equals the old one.
            set { _foreColor = value; InvalidateParent(); }
        }

        [Description("The control's UpDown button ForeColor")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "")]
        [NotifyParentProperty(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Color UpDownButtonForeColor
        {
            get => _upDownButtonForeColor;
            set { _upDownButtonForeColor = value; InvalidateParent(); }
        }

        [Description("The control's UpDown button fill color")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public Color UpDownButtonFillColor
        {
            get => _upDownButtonFillColor;
            set { _upDownButtonFillColor = value; InvalidateParent(); }
        }

        [Description("The control's UpDown button fill color")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public Color FillColor
        {
            get => _fillColor;
            set { _fillColor = value; InvalidateParent(); }
        }

        [Description("The control's UpDown button border color")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public Color BorderColor
        {
            get => _borderColor;
            set { _borderColor = value; InvalidateParent(); }
        }

        /// <summary>
        /// Each color field starts as Color.Empty until it is set.
        /// </summary>
        private Color _foreColor;
        private Color _upDownButtonForeColor;
        private Color _upDownButtonFillColor;
        private Color _fillColor;
        private Color _borderColor;
    }
}
