/*
 * Stores thumb, fill and border colors for a horizontal scroll bar, shown in the designer property
 * grid as an expandable object. The colors are plain stored values, and nothing here redraws the
 * parent when one changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Suite
{
    [Description("ScrollBarState")]
    [TypeConverter(typeof(ExpandableObjectConverter))]

    public class ScrollBarState : ExpandableObjectConverter
    {

        private SiticoneHScrollBar _parent;
        private Color _thumbColor;
        private Color _fillColor;
        private Color _borderColor;

        /// <summary>
        /// The setter ignores null, so once a parent is set it can be replaced but never cleared.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SiticoneHScrollBar Parent { get => _parent; set { if (value != null) { _parent = value; } } }

        /// <summary>
        /// An empty string leaves the collapsed property-grid row blank beside its expander.
        /// </summary>
        public override string ToString() => string.Empty;

        [Description("The scroll bar thumb color"), Browsable(true), DefaultValue(typeof(Color), "")]
        public Color ThumbColor { get => _thumbColor; set => _thumbColor = value; }

        [Description("The scroll bar fill color"), Browsable(true), DefaultValue(typeof(Color), "")]
        public Color FillColor { get => _fillColor; set => _fillColor = value; }

        [Description("The scroll bar border color"), Browsable(true), DefaultValue(typeof(Color), "")]
        public Color BorderColor { get => _borderColor; set => _borderColor = value; }
    }
}
