/*
 * A context menu strip that builds its own renderer, bound to itself, when constructed and
 * installs it as the active renderer, exposing that renderer as a designer-editable property.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [Description("A ContextMenuStrip component.")]
    [ToolboxBitmap(typeof(ContextMenuStrip))]
    public class SiticoneContextMenuStrip : ContextMenuStrip
    {
        [Browsable(false)]
        [Description("Gets a value that indicates whether the Component is currently in design mode.")]
        public bool IsDesignMode
        {
            get
            {
                // Checks the process-wide license usage mode rather than this component's own
                // site.
                return (LicenseManager.UsageMode == LicenseUsageMode.Designtime);
            }
        }

        [Category("Siticone Properties")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The style to be applied when rendering the context menu strip.")]
        public virtual SiticoneToolStripProfessionalRenderer RenderStyle { get; set; }

        public SiticoneContextMenuStrip() : base()
        {
            RenderStyle = new SiticoneToolStripProfessionalRenderer(this);
            // Renderer is assigned only here, so setting RenderStyle later does not change the
            // active renderer.
            this.Renderer = RenderStyle;
        }
    }
}
