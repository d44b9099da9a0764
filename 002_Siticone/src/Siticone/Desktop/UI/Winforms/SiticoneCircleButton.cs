using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The gradient circle button filled with one colour: every state fills with its FillColor alone.
    /// </summary>
    [ToolboxBitmap(typeof(Button)), ToolboxItem(true), Designer(typeof(CircleButtonDesigner))]
    [Description("An advanced circle button control.")]
    public class SiticoneCircleButton : SiticoneGradientCircleButton
    {
        [Browsable(false)]
        public override LinearGradientMode GradientMode { get { return base.GradientMode; } set { base.GradientMode = value; } }

        [Browsable(false)]
        public override Color FillColor2 { get { return base.FillColor2; } set { base.FillColor2 = value; } }

        protected override Brush CreateFillBrush(Color fillColor, Color fillColor2)
        {
            return new SolidBrush(fillColor);
        }
    }
}
