/*
 * Wraps a Desktop.DataGridViewScrollHelper and forwards construction, Dispose and UpdateScrollBar
 * to it. The three constructors differ only in the scroll bar type they accept: a VScrollBar, a
 * SiticoneHScrollBar or a SiticoneVScrollBar. The grid, the bar and the theme flag are passed
 * through unchanged.
 */
using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    public class DataGridViewScrollHelper : IDisposable
    {
        /// <summary>
        /// Set by every constructor, so the null checks in Dispose and UpdateScrollBar only guard
        /// against a failed construction.
        /// </summary>
        private Desktop.DataGridViewScrollHelper DGVHelperEx;

        public DataGridViewScrollHelper(DataGridView dgv, VScrollBar vsb, bool useDarkTheme = true)
        {
            DGVHelperEx = new Desktop.DataGridViewScrollHelper(dgv,vsb, useDarkTheme);
        }
        public DataGridViewScrollHelper(DataGridView dgv, SiticoneHScrollBar vsb, bool useDarkTheme = true)
        {
            DGVHelperEx = new Desktop.DataGridViewScrollHelper(dgv,vsb, useDarkTheme);
        }
        public DataGridViewScrollHelper(DataGridView dgv, SiticoneVScrollBar vsb, bool useDarkTheme = true)
        {
            DGVHelperEx = new Desktop.DataGridViewScrollHelper(dgv, vsb, useDarkTheme);
        }

        public void Dispose()
        {
            if (DGVHelperEx != null)
                DGVHelperEx.Dispose();
        }

        public void UpdateScrollBar()
        {
            if (DGVHelperEx != null)
                DGVHelperEx.UpdateScrollBar();
        }
    }
}
