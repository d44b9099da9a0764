using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The edge resizer of SiticoneResizeForm: FormDragExtension under the names that component calls.
    /// </summary>
    internal class FormResizer : FormDragExtension
    {
        public bool AllowResize
        {
            get { return CanResize; }
            set { CanResize = value; }
        }

        /// <summary>
        /// Lets form be resized from its own edges by presses on controller; a null form stops it.
        /// </summary>
        public void ResizeForm(Control controller, Control form)
        {
            Add(controller, form);
        }
    }
}
