using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A check box with its text: the box of <see cref="SiticoneCustomCheckBox"/> at the left,
    /// vertically centred, its border in <see cref="BorderStyle"/>, and the text beside it.
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(CheckBox)), Designer(typeof(CheckBoxDesigner)), DefaultEvent("CheckedChanged")]
    [Description("Provides enhanced visual support for checked and unchecked states.")]
    public class SiticoneCheckBox : SiticoneCustomCheckBox
    {
        private DashStyle _borderStyle = DashStyle.Solid;

        public SiticoneCheckBox()
        {
            Size = new Size(125, 21);
        }

        [Browsable(true), DefaultValue(DashStyle.Solid)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public DashStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int side = System.Math.Min(Height, 17);
            DrawBox(e.Graphics, new Rectangle(0, (Height - side) / 2, side, side), _borderStyle);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(side + 4, 0, Width - side - 4, Height), Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
