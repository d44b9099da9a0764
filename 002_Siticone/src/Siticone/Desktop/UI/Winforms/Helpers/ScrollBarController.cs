using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    /// <summary>
    /// The scrollable control binding behind PanelScrollHelper, made with its owner and bar.
    /// </summary>
    internal class ScrollBarController : ScrollableControlBinding
    {
        public ScrollBarController(ScrollableControl owner, Control scrollBar, bool useBarRange = true)
        {
            Bind(scrollBar, owner, scrollBar is VScrollBar || scrollBar is SiticoneVScrollBar ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll);
            UpdateScrollBar();
        }
    }
}
