using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.Controls
{
    internal class TreeViewScrollHelper : ScrollHelperBase, IDisposable
    {
        private TreeView treeView;
        private Control scrollBar;
        private NativeMethods.ScrollInfo lastScrollInfo;
        public override void Initialize(Control scrollBarControl, Control target, ScrollOrientation orientation)
        {
            treeView = (TreeView)target;
            scrollBar = scrollBarControl; 
            treeView.ControlAdded += new ControlEventHandler(OnTargetChanged);
            treeView.ControlRemoved += new ControlEventHandler(OnTargetChanged);
            treeView.AfterExpand += new TreeViewEventHandler(OnTargetChanged);
            treeView.AfterCollapse += new TreeViewEventHandler(OnTargetChanged);
            base.Initialize(scrollBarControl, target, orientation);
            EnableUpdateTimer(true, 300);
        }
        public override void Dispose()
        {
            base.Dispose();
            treeView.ControlAdded -= new ControlEventHandler(OnTargetChanged);
            treeView.ControlRemoved -= new ControlEventHandler(OnTargetChanged);
            treeView.AfterCollapse -= new TreeViewEventHandler(OnTargetChanged);
            treeView.AfterExpand -= new TreeViewEventHandler(OnTargetChanged);
        }
        protected override bool UseScrollMessages => false;
        protected override void OnScrollBarValueChanged(EventArgs e)
        {
            base.OnScrollBarValueChanged(e);
            try
            {
                int position = ScrollHelperBase.GetPropertyValue(scrollBar, "Value");
                if (Orientation != ScrollOrientation.HorizontalScroll) treeView.TopNode = treeView.Nodes[position];
                else NativeMethods.SetScrollPosition(treeView, position, Orientation);
            }
            catch { }
        }
        public override void UpdateScrollBar()
        {
            base.UpdateScrollBar();
            var info = GetScrollInfo();
            if (info.Position != lastScrollInfo.Position || info.Maximum != lastScrollInfo.Maximum || info.Page != lastScrollInfo.Page)
            {
                SetMaximum(info.Maximum);
                SetValue(info.Position);
                SetSmallChange(Orientation == ScrollOrientation.HorizontalScroll ? treeView.Font.Height : 1);
                SetLargeChange(info.Page);
                SetMinimum(info.Minimum);
                lastScrollInfo = info;
            }
            if (info.Page == 0 || info.Page > info.Maximum || treeView.Nodes.Count == 0)
            {
                scrollBar.Enabled = false;
                return;
            }
            scrollBar.Enabled = true;
        }
    }
}
