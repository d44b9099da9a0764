/*
 * Derives a progress indicator from SiticoneProgressIndicator preset to the Windows style with a
 * circle scale of 1.5. Both overridden properties only forward to the base, so their DefaultValue
 * attributes match the constructor's values and the designer treats them as unchanged.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(ProgressBar))]
    [Description("A Windows ProgressIndicator Control.")]
    public class SiticoneWinProgressIndicator : SiticoneProgressIndicator
    {
        public SiticoneWinProgressIndicator()
        {
            Style = ProgressIndicatorStyle.Windows;
            CircleSize = 1.5f;
        }

        [Description("The progress style of the ProressIndicator control.")]
        [DefaultValue(ProgressIndicatorStyle.Windows)]
        [Browsable(false)]
        public override ProgressIndicatorStyle Style
        {
            get => base.Style;
            set => base.Style = value;
        }

        [DefaultValue(1.5f)]
        [Category("Appearance")]
        [Description("Gets or sets the scale for the circles.")]
        public override float CircleSize
        {
            get => base.CircleSize;
            set => base.CircleSize = value;
        }
    }
}
