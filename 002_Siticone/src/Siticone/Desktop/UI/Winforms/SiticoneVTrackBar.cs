/*
 * Derives a toolbox-visible track bar from SiticoneTrackBar whose only change is adding bit value
 * 1 to the window style the base class supplies when the handle is created.
 */
using System.Security.Permissions;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(System.Windows.Forms.TrackBar))]
    [Description("A vertical TrackBar Control")]
    [ToolboxItem(true)]
    public class SiticoneVTrackBar : SiticoneTrackBar
    {
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            get
            {
                CreateParams createParams = base.CreateParams;
                // Using OR rather than assignment leaves every style bit the base class set in
                // place.
                createParams.Style |= 1;
                return createParams;
            }
        }
    }
}
