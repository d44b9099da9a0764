using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a vertical scroll bar to a grid through Desktop.DataGridViewScrollHelper; with autoLayout the bar
    /// is laid along the grid's right edge.
    /// </summary>
    internal class DataGridViewScrollBinding : ScrollBindingBase
    {
        public DataGridViewScrollBinding(DataGridView dataGridView, SiticoneVScrollBar scrollBar, bool autoLayout)
            : base(new Desktop.DataGridViewScrollHelper(dataGridView, scrollBar, autoLayout))
        {
        }
    }
}
