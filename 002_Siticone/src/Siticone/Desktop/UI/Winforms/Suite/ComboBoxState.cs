/*
 * Holds appearance settings for a SiticoneComboBox: one class for a box state's colors and font,
 * one for dropdown items in normal and selected form, each shown as an expandable property group
 * in a property grid. Every property setter stores the value and then calls UpdateParent, which
 * invalidates the owning combo box so it repaints. Parent accepts only the first non-null value,
 * so each settings object stays tied to one control. ComboBoxState can also paint a three-stripe
 * color preview of its border, fill and fore colors.
 */
using System.ComponentModel;
using System.Drawing;

namespace Siticone.Desktop.UI.WinForms.Suite
{
    [System.ComponentModel.Description("ComboBoxState"),
    TypeConverter(typeof(ExpandableObjectConverter))]
    public class ComboBoxState
    {
        /// <summary>
        /// Owning combo box; while it is null, UpdateParent does nothing, so properties can be set
        /// before the owner is attached.
        /// </summary>
        private SiticoneComboBox _parent;

        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SiticoneComboBox Parent
        {
            get => _parent;
            set
            {
                // A null assignment leaves the field null so a later owner can still attach; once
                // an owner is stored, every later assignment is ignored.
                if (_parent == null)
                    _parent = value;
            }
        }

        /// <summary>
        /// The null-conditional call lets setters run safely before Parent is assigned; afterwards
        /// each change triggers a repaint of the owner.
        /// </summary>
        void UpdateParent() => Parent?.Invalidate();

        /// <summary>
        /// An empty string makes the collapsed row in the property grid show no summary text next
        /// to the expandable group.
        /// </summary>
        public override string ToString() => string.Empty;

        /// <summary>
        /// Each color starts as default(Color), which is Color.Empty, until a setter assigns it.
        /// </summary>
        private Color _fillColor, _foreColor, _borderColor;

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

        [Description("The forecolor"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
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

        private Font _font;

        [Description("The font style"),
        DefaultValue(typeof(Font), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                UpdateParent();
            }
        }

        /// <summary>
        /// Draws a swatch as three equal vertical stripes, left to right: border, fill and fore
        /// color.
        /// </summary>
        internal void Normal_Paint(System.Drawing.Design.PaintValueEventArgs e)
        {
            // Integer division: for a 20-pixel-wide bounds each stripe is 6 wide, at offsets 0, 6
            // and 12, so the right 2 pixels are left unpainted.
            int width = e.Bounds.Width / 3;
            e.Graphics.FillRectangle(new SolidBrush(BorderColor), new Rectangle(e.Bounds.X, e.Bounds.Y, width, e.Bounds.Height));
            e.Graphics.FillRectangle(new SolidBrush(FillColor), new Rectangle(e.Bounds.X + width, e.Bounds.Y, width, e.Bounds.Height));
            // The third stripe starts two stripe widths from the left edge of the bounds.
            e.Graphics.FillRectangle(new SolidBrush(ForeColor), new Rectangle(e.Bounds.X + width + width, e.Bounds.Y, width, e.Bounds.Height));
        }
    }

    /// <summary>
    /// Appearance of dropdown list items, with separate font and colors for a selected item;
    /// setters repaint the owner the same way as ComboBoxState.
    /// </summary>
    [System.ComponentModel.Description("ComboBoxItemsAppearance"),
TypeConverter(typeof(ExpandableObjectConverter))]
    public class ComboBoxItemsAppearance
    {
        private SiticoneComboBox _parent;

        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SiticoneComboBox Parent
        {
            get => _parent;
            set
            {
                // Same rule as ComboBoxState.Parent: only the first non-null owner is kept.
                if (_parent == null)
                    _parent = value;
            }
        }

        /// <summary>
        /// Does nothing until Parent is set, so values assigned earlier only show on the owner's
        /// next repaint.
        /// </summary>
        void UpdateParent() => Parent?.Invalidate();

        public override string ToString() => string.Empty;

        private Font _font;

        [Description("The font style"),
        DefaultValue(typeof(Font), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                UpdateParent();
            }
        }

        private Color _foreColor;

        [Description("The ForeColor"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
                UpdateParent();
            }
        }

        private Color _backColor;

        [Description("The BackColor"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                UpdateParent();
            }
        }

        /// <summary>
        /// Font for the selected item, kept apart from Font so a selected row can be drawn in a
        /// different style.
        /// </summary>
        private Font _selectedFont;

        [Description("The font style of a selected item"),
        DefaultValue(typeof(Font), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Font SelectedFont
        {
            get => _selectedFont;
            set
            {
                _selectedFont = value;
                UpdateParent();
            }
        }

        private Color _selectedForeColor;

        [Description("The ForeColor of a selected item"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color SelectedForeColor
        {
            get => _selectedForeColor;
            set
            {
                _selectedForeColor = value;
                UpdateParent();
            }
        }

        private Color _selectedBackColor;

        [Description("The BackColor of a selected item"),
        DefaultValue(typeof(Color), ""),
        EditorBrowsable(EditorBrowsableState.Always),
        NotifyParentProperty(true),
        Browsable(true)]
        public Color SelectedBackColor
        {
            get => _selectedBackColor;
            set
            {
                _selectedBackColor = value;
                UpdateParent();
            }
        }
    }
}
