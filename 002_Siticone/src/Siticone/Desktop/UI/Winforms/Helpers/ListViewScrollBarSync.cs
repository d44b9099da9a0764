using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    /// <summary>
    /// The list view binding behind ListViewScrollHelper, made with its list view and vertical bar.
    /// </summary>
    internal class ListViewScrollBarSync : ListViewScrollProperties
    {
        public ListViewScrollBarSync(ListView listView, Control scrollBar, bool autoUpdate = true)
        {
            Attach(scrollBar, listView, ScrollOrientation.VerticalScroll);
            SetUpdateTimer(autoUpdate, 300);
            UpdateScrollBar();
        }
    }
}
