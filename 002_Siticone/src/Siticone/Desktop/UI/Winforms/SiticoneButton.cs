using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The gradient button filled with one colour: every state fills with its FillColor alone.
    /// </summary>
    [ToolboxItem(true), Designer(typeof(ButtonDesigner))]
    [ToolboxBitmap(typeof(Button)), Description("An advanced button control.")]
    public class SiticoneButton : SiticoneGradientButton
    {
        [Browsable(false)]
        public override LinearGradientMode GradientMode { get { return base.GradientMode; } set { base.GradientMode = value; } }

        [Browsable(false)]
        public override Color FillColor2 { get { return base.FillColor2; } set { base.FillColor2 = value; } }

        protected override Brush CreateFillBrush(Color fillColor, Color fillColor2)
        {
            return new SolidBrush(fillColor);
        }

        /// <summary>
        /// The state colours under the flat names that form code sets; each reads and writes the
        /// matching HoverState or DisabledState member.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color HoverFillColor { get { return HoverState.FillColor; } set { HoverState.FillColor = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color HoverForeColor { get { return HoverState.ForeColor; } set { HoverState.ForeColor = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DisabledFillColor { get { return DisabledState.FillColor; } set { DisabledState.FillColor = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DisabledForeColor { get { return DisabledState.ForeColor; } set { DisabledState.ForeColor = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DisabledBorderColor { get { return DisabledState.BorderColor; } set { DisabledState.BorderColor = value; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DisabledCustomBorderColor { get { return DisabledState.CustomBorderColor; } set { DisabledState.CustomBorderColor = value; } }

        /// <summary>
        /// TextAlign under the name that form code sets.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HorizontalAlignment HorizontalAlignment { get { return TextAlign; } set { TextAlign = value; } }
    }
}
