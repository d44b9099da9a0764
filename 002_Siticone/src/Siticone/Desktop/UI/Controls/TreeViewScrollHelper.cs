/*
 * Keeps a separate scroll bar control in step with a TreeView. Initialize hooks tree events and
 * turns on the base class's update timer, UpdateScrollBar copies the tree's scroll state onto the
 * bar, and moving the bar scrolls the tree.
 */
using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.Controls
{
    internal class TreeViewScrollHelper : ScrollHelperBase, IDisposable
    {
        private TreeView treeView;
        private Control scrollBar;
        /// <summary>
        /// Last state written to the bar, so the bar is rewritten only when value, maximum or large
        /// change differ.
        /// </summary>
        private ScrollHelper.ScrollState lastScrollInfo;
        public override void Initialize(Control scrollBarControl, Control target, ScrollOrientation orientation)
        {
            // Throws InvalidCastException if target is not a TreeView.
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
            // Fresh delegates still unsubscribe, because delegate equality compares target and
            // method.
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
                // Any failure reading the value or scrolling is swallowed by the empty catch.
                int position = ScrollHelperBase.GetPropertyValue(scrollBar, "Value");
                if (Orientation != ScrollOrientation.HorizontalScroll) ScrollHelper.ScrollControl(treeView, position, Orientation);
                else Siticone.Desktop.UI.WinForms.Helpers.NativeMethods.Scroll(treeView, position, Orientation);
            }
            catch { }
        }
        public override void UpdateScrollBar()
        {
            base.UpdateScrollBar();
            var info = GetScrollInfo();
            if (info.Value != lastScrollInfo.Value || info.Maximum != lastScrollInfo.Maximum || info.LargeChange != lastScrollInfo.LargeChange)
            {
                SetMaximum(info.Maximum);
                SetValue(info.Value);
                // Horizontal steps are one font line height; vertical steps are 1.
                SetSmallChange(Orientation == ScrollOrientation.HorizontalScroll ? treeView.Font.Height : 1);
                SetLargeChange(info.LargeChange);
                SetMinimum(info.Minimum);
                lastScrollInfo = info;
            }
            // Runs on every update, even when nothing changed; for example, LargeChange 20 with
            // Maximum 15 means everything fits, so the bar is disabled.
            if (info.LargeChange == 0 || info.LargeChange > info.Maximum || treeView.Nodes.Count == 0)
            {
                scrollBar.Enabled = false;
                return;
            }
            scrollBar.Enabled = true;
        }
    }
}
