/*
 * Derives a toolbox-visible progress bar from SiticoneProgressBar whose only change is adding bit
 * value 1 to the window style used when its handle is created.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(ProgressBar))]
    [Description("A vertical ProgressBar Control")]
    [ToolboxItem(true)]
    public class SiticoneVProgressBar : SiticoneProgressBar
    {
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            get
            {
                CreateParams createParams = base.CreateParams;
                // OR keeps every style bit the base class set and only adds this one.
                createParams.Style |= 1;
                return createParams;
            }
        }
    }
}
