using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a scrollable container (panel, flow layout panel, user control) through
    /// ScrollableControlBinding.
    /// </summary>
    internal class ScrollableControlScrollBinding : ScrollBindingBase
    {
        public ScrollableControlScrollBinding(ScrollableControl scrollableControl, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(scrollableControl, scrollBar))
        {
        }

        private static ScrollableControlBinding Bind(ScrollableControl scrollableControl, SiticoneHScrollBar scrollBar)
        {
            var binder = new ScrollableControlBinding();
            binder.Bind(scrollBar, scrollableControl, OrientationOf(scrollBar));
            return Updated(binder);
        }
    }
}
