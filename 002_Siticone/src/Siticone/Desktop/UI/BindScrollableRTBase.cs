using System.Windows.Forms;

namespace Siticone.Desktop.UI
{
    /// <summary>
    /// The base of BindScrollableRT: a rich text box binding, bound box first.
    /// </summary>
    internal abstract class BindScrollableRTBase : RichTextBoxScrollBarAdapter
    {
        protected void Bind(RichTextBox container, Control scrollBar, ScrollOrientation orientation, bool setMainWindowSize)
        {
            Attach(scrollBar, container, orientation);
        }
    }
}
