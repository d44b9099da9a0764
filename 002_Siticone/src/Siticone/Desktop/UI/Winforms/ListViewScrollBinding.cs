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
            return Updated(binder);
        }
    }
}
