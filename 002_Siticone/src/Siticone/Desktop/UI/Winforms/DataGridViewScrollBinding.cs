using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a grid through Desktop.DataGridViewScrollHelper; with autoLayout a vertical bar
    /// is laid along the grid's right edge, a horizontal one along its bottom edge.
    /// </summary>
    internal class DataGridViewScrollBinding : ScrollBindingBase
    {
        public DataGridViewScrollBinding(DataGridView dataGridView, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(new Desktop.DataGridViewScrollHelper(dataGridView, scrollBar, autoLayout))
        {
        }
    }
}
