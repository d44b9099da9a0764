using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The renderer of a <see cref="SiticoneContextMenuStrip"/>: a flat menu with a plain
    /// background and border, a filled row under the hovered item, and thin separators. Changing a
    /// color repaints the owning strip.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SiticoneToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        private readonly ToolStrip _owner;
        private Color _backColor = Color.White;
        private Color _borderColor = UiColors.Silver;
        private Color _foreColor = Color.FromArgb(68, 88, 112);
        private Color _selectionBackColor = UiColors.SilverLight;
        private Color _selectionForeColor = Color.Black;
        private Color _separatorColor = UiColors.Silver;

        public SiticoneToolStripProfessionalRenderer(ToolStrip owner)
        {
            _owner = owner;
        }

        public override string ToString() => string.Empty;

        [Description("The menu's background color.")]
        [DefaultValue(typeof(Color), "White")]
        public Color BackColor { get => _backColor; set { _backColor = value; Repaint(); } }

        [Description("The color of the menu's border.")]
        [DefaultValue(typeof(Color), "213, 218, 223")]
        public Color BorderColor { get => _borderColor; set { _borderColor = value; Repaint(); } }

        [Description("The color of the items' text.")]
        [DefaultValue(typeof(Color), "68, 88, 112")]
        public Color ForeColor { get => _foreColor; set { _foreColor = value; Repaint(); } }

        [Description("The fill of the item under the mouse.")]
        [DefaultValue(typeof(Color), "227, 230, 233")]
        public Color SelectionBackColor { get => _selectionBackColor; set { _selectionBackColor = value; Repaint(); } }

        [Description("The text color of the item under the mouse.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color SelectionForeColor { get => _selectionForeColor; set { _selectionForeColor = value; Repaint(); } }

        [Description("The color of the separator lines.")]
        [DefaultValue(typeof(Color), "213, 218, 223")]
        public Color SeparatorColor { get => _separatorColor; set { _separatorColor = value; Repaint(); } }

        private void Repaint() => _owner?.Invalidate();

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var brush = new SolidBrush(_backColor))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            using (var brush = new SolidBrush(_backColor))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            using (var pen = new Pen(_borderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
        }

        /// <summary>
        /// Only an enabled item under the mouse gets a fill; the others show the strip's background.
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (!e.Item.Selected || !e.Item.Enabled)
                return;

            using (var brush = new SolidBrush(_selectionBackColor))
                e.Graphics.FillRectangle(brush, new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height));
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.Item.Enabled)
                e.TextColor = e.Item.Selected ? _selectionForeColor : _foreColor;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = e.Item.Selected ? _selectionForeColor : _foreColor;
            base.OnRenderArrow(e);
        }

        /// <summary>
        /// A 1 px line across the middle of the separator, inset 4 px at each end.
        /// </summary>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            int y = e.Item.Height / 2;
            using (var pen = new Pen(_separatorColor))
                e.Graphics.DrawLine(pen, 4, y, e.Item.Width - 4, y);
        }
    }
}
