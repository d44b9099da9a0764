/*
 * Derives a toolbox-visible separator from SiticoneSeparator that sets its orientation to vertical
 * once, in the constructor.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxItem(true)]
    [Description("A vertical Separator Control")]
    public class SiticoneVSeparator : SiticoneSeparator
    {
        public SiticoneVSeparator()
        {
            SetOrientation(Orientation.Vertical);
        }
    }
}
