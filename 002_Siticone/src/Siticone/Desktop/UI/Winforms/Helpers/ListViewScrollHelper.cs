/*
 * Pairs a ListView with either a standard VScrollBar or a SiticoneVScrollBar by building one
 * ListViewScrollBarSync, then forwards Dispose and UpdateScrollBar calls to that object.
 */
using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    public class ListViewScrollHelper : IDisposable
    {
        private ListViewScrollBarSync scrollBarSync;

        /// <summary>
        /// Both constructors pass autoUpdate through unchanged to the sync object, defaulting to
        /// true when the caller omits it.
        /// </summary>
        public ListViewScrollHelper(ListView listView, VScrollBar scrollBar, bool autoUpdate = true) : base() => 
            scrollBarSync = new ListViewScrollBarSync(listView, scrollBar, autoUpdate);

        public ListViewScrollHelper(ListView listView, SiticoneVScrollBar scrollBar, bool autoUpdate = true) : base() => 
            scrollBarSync = new ListViewScrollBarSync(listView, scrollBar, autoUpdate);

        public void Dispose()
        {
            if (scrollBarSync != null)
                scrollBarSync.Dispose();
        }

        public void UpdateScrollBar()
        {
            if (scrollBarSync != null)
                scrollBarSync
                    .UpdateScrollBar();
        }
    }
}
