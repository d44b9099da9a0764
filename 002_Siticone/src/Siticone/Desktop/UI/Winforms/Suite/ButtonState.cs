/*
 * Holds a button's appearance for one state: fill, text, border and custom border colors, an image
 * and a font, shown in the designer as an expandable node. Each setter stores the new value and
 * repaints the owning control through InvalidateParent only when it differs from the stored one.
 * Repeated assignments of the same value therefore cost no redraw. Every property is virtual, so a
 * derived state type can override how a value is stored or read.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Interfaces;
namespace Siticone.Desktop.UI.WinForms.Suite
{
    [TypeConverter(typeof(ExpandableObjectConverter)), Description("Button State")]
    public class ButtonState
    {
        /// <summary>
        /// The control repainted on changes; while it is null, setters still store values but
        /// nothing is redrawn.
        /// </summary>
        private ICustomButtonControl _parent;
        private Color _fillColor;
        private Color _foreColor;
        private Color _borderColor;
        private Color _customBorderColor;
        private Image _image;
        private Font _font;
        /// <summary>
        /// Not serialized by the designer, so the owner assigns it at runtime; the assignment
        /// itself causes no repaint.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ICustomButtonControl Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                }
            }
        }
        /// <summary>
        /// Internal, so other code in the assembly can request the same repaint; it does nothing
        /// when Parent is null.
        /// </summary>
        internal void InvalidateParent()
        {
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }
        /// <summary>
        /// Returning an empty string keeps the property grid from showing a type name beside the
        /// collapsed node.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), DefaultValue(typeof(Color), ""), Description("The controls' fill color")]
        public virtual Color FillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                // Color equality also compares name and known-color state. A named color and an
                // unnamed one with the same ARGB value therefore count as different, and the
                // assignment triggers a repaint.
                if (_fillColor != value)
                {
                    _fillColor = value;
                    InvalidateParent();
                }
            }
        }
        [DefaultValue(typeof(Color), ""), Browsable(true), Description("The controls' ForeColor"), NotifyParentProperty(true), EditorBrowsable(EditorBrowsableState.Always)]
        public virtual Color ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                if (_foreColor != value)
                {
                    _foreColor = value;
                    InvalidateParent();
                }
            }
        }
        [Browsable(true), NotifyParentProperty(true), DefaultValue(typeof(Color), ""), EditorBrowsable(EditorBrowsableState.Always), Description("The controls' border color")]
        public virtual Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    InvalidateParent();
                }
            }
        }
        [NotifyParentProperty(true), DefaultValue(typeof(Color), ""), EditorBrowsable(EditorBrowsableState.Always), Description("The controls' custom border color"), Browsable(true)]
        public virtual Color CustomBorderColor
        {
            get
            {
                return _customBorderColor;
            }
            set
            {
                if (_customBorderColor != value)
                {
                    _customBorderColor = value;
                    InvalidateParent();
                }
            }
        }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), Description("The controls' image"), DefaultValue(typeof(Image), "")]
        public virtual Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                // Image has no equality operator of its own, so this is a reference check: a
                // different instance holding the same picture still counts as a change and
                // repaints.
                if (_image != value)
                {
                    _image = value;
                    InvalidateParent();
                }
            }
        }
        [DefaultValue(typeof(Font), ""), NotifyParentProperty(true), Browsable(true), Description("The controls' font style"), EditorBrowsable(EditorBrowsableState.Always)]
        public virtual Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                // The object cast forces a reference comparison, so a new Font equal in value to
                // the current one still counts as a change and repaints.
                if ((object)_font != value)
                {
                    _font = value;
                    InvalidateParent();
                }
            }
        }
    }
}
