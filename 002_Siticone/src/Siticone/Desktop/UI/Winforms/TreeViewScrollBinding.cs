using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a tree view through Controls.TreeViewScrollHelper.
    /// </summary>
    internal class TreeViewScrollBinding : ScrollBindingBase
    {
        public TreeViewScrollBinding(TreeView treeView, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(treeView, scrollBar))
        {
        }

        private static Controls.TreeViewScrollHelper Bind(TreeView treeView, SiticoneHScrollBar scrollBar)
        {
            var binder = new Controls.TreeViewScrollHelper();
            binder.Initialize(scrollBar, treeView, OrientationOf(scrollBar));
            return Updated(binder);
        }
    }
}
