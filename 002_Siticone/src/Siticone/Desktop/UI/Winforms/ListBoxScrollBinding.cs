using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a list box through ListBoxScrollProperties.
    /// </summary>
    internal class ListBoxScrollBinding : ScrollBindingBase
    {
        public ListBoxScrollBinding(ListBox listBox, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(listBox, scrollBar))
        {
        }

        private static ListBoxScrollProperties Bind(ListBox listBox, SiticoneHScrollBar scrollBar)
        {
            var binder = new ListBoxScrollProperties();
            binder.Attach(scrollBar, listBox, OrientationOf(scrollBar));
            return Updated(binder);
        }
    }
}
