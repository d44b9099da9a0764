using System.Windows.Forms;

namespace Siticone.Desktop.UI
{
    /// <summary>
    /// The base of BindScrollable: a scrollable control binding, bound container first.
    /// </summary>
    internal abstract class BindScrollableBase : ScrollableControlBinding
    {
        protected void Bind(Control container, Control scrollBar, ScrollOrientation orientation, bool setMainWindowSize)
        {
            Bind(scrollBar, container, orientation);
        }
    }
}
