using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a list view through ListViewScrollProperties.
    /// </summary>
    internal class ListViewScrollBinding : ScrollBindingBase
    {
        public ListViewScrollBinding(ListView listView, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(listView, scrollBar))
        {
        }

        private static ListViewScrollProperties Bind(ListView listView, SiticoneHScrollBar scrollBar)
        {
            var binder = new ListViewScrollProperties();
            binder.Attach(scrollBar, listView, OrientationOf(scrollBar));
            // Items added or removed reach the binder as list view messages on Windows only; the timer
            // re-reads the range elsewhere.
            binder.SetUpdateTimer(true, 300);
            return Updated(binder);
        }
    }
}
