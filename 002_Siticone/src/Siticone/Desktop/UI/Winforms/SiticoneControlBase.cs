using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The base of the icon button: the border that it draws, each property repainting it.
    /// </summary>
    [ToolboxItem(false)]
    internal class SiticoneControlBase : Control
    {
        private int borderRadius;
        private Color borderColor = Color.Black;
        private int borderThickness;
        private DashStyle borderStyle = DashStyle.Solid;

        [Browsable(true), DefaultValue(0), Description("The curve angle of the control on all angles.")]
        public int BorderRadius
        {
            get { return borderRadius; }
            set { borderRadius = value < 0 ? 0 : value; Invalidate(); }
        }

        [Browsable(true), DefaultValue(typeof(Color), "Black"), Description("The control's border color.")]
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue(0), Description("The border thickness. The higher the value, the thicker the border.")]
        public int BorderThickness
        {
            get { return borderThickness; }
            set { borderThickness = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue(DashStyle.Solid), Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public DashStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }
    }
}
