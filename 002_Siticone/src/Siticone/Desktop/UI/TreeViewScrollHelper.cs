/*
 * Keeps a separate scroll bar control in step with one axis of a TreeView's own scrolling, and
 * scrolls the tree when that bar is moved. A constructor records the tree, the bar, the axis and
 * the attach flag, hooks tree and bar events, and syncs once. Tree events that can change the
 * scroll range or placement all call UpdateScrollBar. UpdateScrollBar makes the bar a sibling of
 * the tree, optionally lays it along the tree's edge, and copies the tree's range, page and
 * position onto the bar. The bar's Scroll event flows the other way through the Value setter, and
 * Dispose(true) unhooks everything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI
{
    internal class TreeViewScrollHelper : IDisposable
    {
        /// <summary>
        /// When false, both Layout methods return before sizing or placing the bar, so the caller
        /// owns its bounds and visibility.
        /// </summary>
        private bool _attachToHost;
        /// <summary>
        /// Held as Control because four unrelated bar types are accepted; type tests elsewhere pick
        /// the matching Scroll event and range properties.
        /// </summary>
        private Control _scrollBar;
        private TreeView _treeView;
        private bool _disposed;
        /// <summary>
        /// Recomputed in SetBars from design mode; while true, layout never touches the bar's
        /// Visible property.
        /// </summary>
        private bool _ignoreVisibility = true;

        public ScrollOrientation Orientation { get; private set; }

        /// <summary>
        /// Maximum, Minimum and LargeChange are cached from the last SCROLLINFO query in
        /// UpdateScrollBar, and SmallChange is always 1.
        /// </summary>
        private int Maximum { get; set; }

        private int Minimum { get; set; }

        private int SmallChange { get; set; }

        private int LargeChange { get; set; }

        /// <summary>
        /// Reads and writes the tree's real scroll position on this helper's axis, so it is never
        /// stale.
        /// </summary>
        private int Value
        {
            get
            {
                return _treeView.GetScrollPosition(Orientation);
            }
            set
            {
                // The vertical path swallows any exception from ScrollControl, while the
                // horizontal path lets ScrollTo exceptions propagate.
                if (Orientation == ScrollOrientation.VerticalScroll)
                {
                    try
                    {
                        ScrollHelper.ScrollControl(_treeView, value, Orientation);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ScrollHelper.ScrollTo(_treeView, value, Orientation);
                }
            }
        }

        /// <summary>
        /// The four overloads differ only in bar type, and the overload chosen fixes Orientation
        /// for the helper's lifetime.
        /// </summary>
        public TreeViewScrollHelper(TreeView treeView, HScrollBar horzScrollBar, bool attachToHost = true)
        {
            SetBars(treeView, horzScrollBar, ScrollOrientation.HorizontalScroll, attachToHost);
        }

        public TreeViewScrollHelper(TreeView treeView, VScrollBar vertScrollBar, bool attachToHost = true)
        {
            SetBars(treeView, vertScrollBar, ScrollOrientation.VerticalScroll, attachToHost);
        }

        public TreeViewScrollHelper(TreeView treeView, SiticoneHScrollBar horzScrollBar, bool attachToHost = true)
        {
            SetBars(treeView, horzScrollBar, ScrollOrientation.HorizontalScroll, attachToHost);
        }

        public TreeViewScrollHelper(TreeView treeView, SiticoneVScrollBar vertScrollBar, bool attachToHost = true)
        {
            SetBars(treeView, vertScrollBar, ScrollOrientation.VerticalScroll, attachToHost);
        }

        /// <summary>
        /// If either argument is null it returns before storing anything, so no events are hooked
        /// and the fields keep their defaults.
        /// </summary>
        private void SetBars(TreeView treeView, Control scrollBar, ScrollOrientation orientation, bool attachToHost = true)
        {
            if (treeView is null || scrollBar is null)
            {
                return;
            }
            Orientation = orientation;
            _attachToHost = attachToHost;
            _treeView = treeView;
            _scrollBar = scrollBar;
            _ignoreVisibility = _treeView.IsInDesignMode();
            // Events are hooked first, then one sync runs so the bar matches the tree at once
            // instead of waiting for the first tree event.
            SetScrollBarEvents(true);
            UpdateScrollBar();
        }

        /// <summary>
        /// Maps the tree's visible native bars onto this helper's axis. For example, a horizontal
        /// helper gets true for Horizontal or Both, and false for Vertical or None.
        /// </summary>
        private bool IsScrollBarVisible(ScrollBars sbar)
        {
            if (Orientation == ScrollOrientation.VerticalScroll)
            {
                if (sbar == ScrollBars.Vertical || sbar == ScrollBars.Both)
                {
                    return true;
                }
            }
            else
            {
                if (sbar == ScrollBars.Horizontal || sbar == ScrollBars.Both)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds or removes the same handler set, so calling it with false after true leaves neither
        /// object referencing this helper. It does nothing if no tree was stored.
        /// </summary>
        private void SetScrollBarEvents(bool Register)
        {
            if (_treeView is not null)
            {
                if (Register)
                {
                    _treeView.Resize += TreeViewResized;
                    _treeView.MouseWheel += TreeView_MouseWheel;
                    _treeView.ControlAdded += TreeView_ControlAdded;
                    _treeView.ControlRemoved += TreeView_ControlRemoved;
                    _treeView.LocationChanged += TreeView_LocationChanged;
                    _treeView.AfterCollapse += TreeView_AfterCollapse;
                    _treeView.AfterExpand += TreeView_AfterExpand;
                }
                else
                {
                    _treeView.Resize -= TreeViewResized;
                    _treeView.LocationChanged -= TreeView_LocationChanged;
                    _treeView.MouseWheel -= TreeView_MouseWheel;
                    _treeView.ControlAdded -= TreeView_ControlAdded;
                    _treeView.ControlRemoved -= TreeView_ControlRemoved;
                    _treeView.AfterCollapse -= TreeView_AfterCollapse;
                    _treeView.AfterExpand -= TreeView_AfterExpand;
                }
                // Control has no common Scroll event, so each bar type is tested and cast. A bar
                // of any other type would get only the tree handlers.
                if (_scrollBar is VScrollBar)
                {
                    VScrollBar scrbar = (VScrollBar)_scrollBar;
                    if (Register)
                    {
                        scrbar.Scroll += OnScrollBarScroll;
                    }
                    else
                    {
                        scrbar.Scroll -= OnScrollBarScroll;
                    }
                }
                else if (_scrollBar is HScrollBar)
                {
                    HScrollBar scrbar = (HScrollBar)_scrollBar;
                    if (Register)
                    {
                        scrbar.Scroll += OnScrollBarScroll;
                    }
                    else
                    {
                        scrbar.Scroll -= OnScrollBarScroll;
                    }
                }
                else if (_scrollBar is SiticoneHScrollBar)
                {
                    SiticoneHScrollBar scrbar = (SiticoneHScrollBar)_scrollBar;
                    if (Register)
                    {
                        scrbar.Scroll += OnScrollBarScroll;
                    }
                    else
                    {
                        scrbar.Scroll -= OnScrollBarScroll;
                    }
                }
                else if (_scrollBar is SiticoneVScrollBar)
                {
                    SiticoneVScrollBar scrbar = (SiticoneVScrollBar)_scrollBar;
                    if (Register)
                    {
                        scrbar.Scroll += OnScrollBarScroll;
                    }
                    else
                    {
                        scrbar.Scroll -= OnScrollBarScroll;
                    }
                }
            }
        }

        /// <summary>
        /// Sizes and places the bar along the tree's bottom edge in the shared parent's
        /// coordinates. Example: a bordered tree at (10,20) that is 200x150, shows both native bars
        /// and has a 17-pixel vertical bar width gets a bar that is 180 wide (200-18-2), 18 high,
        /// and placed at (11,151).
        /// </summary>
        private void LayoutHScrollBar(bool visible)
        {
            int inset = 0;
            int offset = 0;
            if (!_attachToHost)
            {
                return;
            }
            // Placement uses the tree's Location, which is only meaningful when the bar is a
            // sibling of the tree, not a child of it.
            if (_treeView.Parent != _scrollBar.Parent || _treeView == _scrollBar.Parent)
            {
                return;
            }
            if (_treeView.BorderStyle != BorderStyle.None)
            {
                inset = 2;
                offset = 1;
            }
            // With both native bars shown, the width is shortened by the vertical bar's width so
            // the two bars do not overlap in the corner.
            if (ScrollHelper.GetScrollBars(_treeView) == ScrollBars.Both)
            {
                _scrollBar.Width = _treeView.Width - Math.Max(18, SystemInformation.VerticalScrollBarWidth) - inset;
            }
            else
            {
                _scrollBar.Width = _treeView.Width - inset;
            }
            _scrollBar.Height = Math.Max(18, SystemInformation.HorizontalScrollBarHeight);
            Control ctl = _scrollBar;
            Point pt = _treeView.Location;
            ctl.Location = new Point(pt.X + offset, pt.Y + _treeView.Height - _scrollBar.Height - offset);
            // Puts the bar above the tree in the parent's z-order so it covers the tree wherever
            // they overlap.
            _scrollBar.BringToFront();
            if (!_ignoreVisibility)
            {
                _scrollBar.Visible = visible;
            }
        }

        /// <summary>
        /// Places the bar down the tree's right edge at full height, even when a horizontal bar is
        /// also shown. Example: a bordered tree at (10,20) that is 200x150 gives a bar 148 high and
        /// 18 wide at (191,21).
        /// </summary>
        private void LayoutVScrollBar(bool visible)
        {
            int offset = 0;
            int inset = 0;
            if (!_attachToHost)
            {
                return;
            }
            if (_treeView.Parent != _scrollBar.Parent || _treeView == _scrollBar.Parent)
            {
                return;
            }
            if (_treeView.BorderStyle != BorderStyle.None)
            {
                inset = 2;
                offset = 1;
            }
            _scrollBar.Height = _treeView.Height - inset;
            _scrollBar.Width = Math.Max(18, SystemInformation.VerticalScrollBarWidth);
            Control ctl = _scrollBar;
            Point pt = _treeView.Location;
            ctl.Location = new Point(pt.X + (_treeView.Width - _scrollBar.Width) - offset, pt.Y + offset);
            _scrollBar.BringToFront();
            if (!_ignoreVisibility)
            {
                _scrollBar.Visible = visible;
            }
        }

        /// <summary>
        /// Skips layout when construction stored nothing, and otherwise dispatches on the helper's
        /// axis.
        /// </summary>
        private void LayoutScrollBar(ScrollBars bars, bool visible)
        {
            if (_scrollBar is null || _treeView is null)
            {
                return;
            }
            if (Orientation == ScrollOrientation.VerticalScroll)
            {
                LayoutVScrollBar(visible);
            }
            else
            {
                LayoutHScrollBar(visible);
            }
        }

        /// <summary>
        /// Moves the bar into the tree's parent so the Layout sibling check can pass. Any exception
        /// is swallowed, and the Layout checks then skip placement.
        /// </summary>
        private void MoveScrollBarToTreeParent()
        {
            try
            {
                if (_scrollBar.Parent != _treeView.Parent)
                {
                    _scrollBar.Parent?.Controls.Remove(_scrollBar);
                    _treeView.Parent.Controls.Add(_scrollBar);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Order matters here: reparent, query, lay out, then copy values. The range is set before
        /// Value so that the new position falls inside the new range, because WinForms scroll bars
        /// reject values outside Minimum..Maximum. LargeChange takes nPage, so a tree reporting
        /// nMax 99 and nPage 10 lets the bar's thumb reach 90 at most.
        /// </summary>
        private void UpdateScrollBar()
        {
            MoveScrollBarToTreeParent();
            ScrollHelper.SCROLLINFO info = ScrollHelper.QueryScrollInfo(_treeView, Orientation);
            ScrollBars bars = ScrollHelper.GetScrollBars(_treeView);
            bool visible = IsScrollBarVisible(bars);
            LayoutScrollBar(bars, visible);
            Maximum = info.nMax;
            Minimum = info.nMin;
            SmallChange = 1;
            LargeChange = info.nPage;
            if (_scrollBar is VScrollBar)
            {
                VScrollBar bar = (VScrollBar)_scrollBar;
                // Each property is written only when it differs, which avoids needless
                // property-change work on every tree event.
                if (bar.SmallChange != SmallChange)
                {
                    bar.SmallChange = SmallChange;
                }
                if (bar.LargeChange != LargeChange)
                {
                    bar.LargeChange = LargeChange;
                }
                if (bar.Minimum != Minimum)
                {
                    bar.Minimum = Minimum;
                }
                if (bar.Maximum != Maximum)
                {
                    bar.Maximum = Maximum;
                }
                // Value is read from the tree here, so the bar follows scrolling the tree did
                // itself, for example from the keyboard.
                if (Value != bar.Value)
                {
                    bar.Value = Value;
                }
            }
            else if (_scrollBar is SiticoneVScrollBar)
            {
                // The Siticone bars get the same five-step copy as the WinForms bars.
                SiticoneVScrollBar bar = (SiticoneVScrollBar)_scrollBar;
                if (bar.SmallChange != SmallChange)
                {
                    bar.SmallChange = SmallChange;
                }
                if (bar.LargeChange != LargeChange)
                {
                    bar.LargeChange = LargeChange;
                }
                if (bar.Minimum != Minimum)
                {
                    bar.Minimum = Minimum;
                }
                if (bar.Maximum != Maximum)
                {
                    bar.Maximum = Maximum;
                }
                if (Value != bar.Value)
                {
                    bar.Value = Value;
                }
            }
            else if (_scrollBar is SiticoneHScrollBar)
            {
                SiticoneHScrollBar bar = (SiticoneHScrollBar)_scrollBar;
                if (bar.SmallChange != SmallChange)
                {
                    bar.SmallChange = SmallChange;
                }
                if (bar.LargeChange != LargeChange)
                {
                    bar.LargeChange = LargeChange;
                }
                if (bar.Minimum != Minimum)
                {
                    bar.Minimum = Minimum;
                }
                if (bar.Maximum != Maximum)
                {
                    bar.Maximum = Maximum;
                }
                if (Value != bar.Value)
                {
                    bar.Value = Value;
                }
            }
            else if (_scrollBar is HScrollBar)
            {
                HScrollBar bar = (HScrollBar)_scrollBar;
                if (bar.SmallChange != SmallChange)
                {
                    bar.SmallChange = SmallChange;
                }
                if (bar.LargeChange != LargeChange)
                {
                    bar.LargeChange = LargeChange;
                }
                if (bar.Minimum != Minimum)
                {
                    bar.Minimum = Minimum;
                }
                if (bar.Maximum != Maximum)
                {
                    bar.Maximum = Maximum;
                }
                if (Value != bar.Value)
                {
                    bar.Value = Value;
                }
            }
        }

        /// <summary>
        /// Each of these tree handlers reruns the full sync, because size, position, expansion and
        /// child controls can all change the range or layout.
        /// </summary>
        private void TreeViewResized(object sender, EventArgs e)
        {
            UpdateScrollBar();
        }

        private void TreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            UpdateScrollBar();
        }

        private void TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            UpdateScrollBar();
        }

        private void TreeView_LocationChanged(object sender, EventArgs e)
        {
            UpdateScrollBar();
        }

        private void TreeView_ControlAdded(object sender, ControlEventArgs e)
        {
            UpdateScrollBar();
        }

        private void TreeView_ControlRemoved(object sender, ControlEventArgs e)
        {
            UpdateScrollBar();
        }

        /// <summary>
        /// A vertical helper always re-syncs after the wheel. A horizontal helper re-syncs only
        /// when the tree shows neither Vertical nor Both native bars.
        /// </summary>
        private void TreeView_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ScrollBars sb = ScrollHelper.GetScrollBars(_treeView);
            if (Orientation == ScrollOrientation.VerticalScroll)
            {
                UpdateScrollBar();
                return;
            }
            if (sb == ScrollBars.Vertical || sb == ScrollBars.Both)
            {
                return;
            }
            UpdateScrollBar();
        }

        /// <summary>
        /// Pushes the bar's new value into the tree; the bar already shows that value, so no sync
        /// follows.
        /// </summary>
        private void OnScrollBarScroll(object sender, ScrollEventArgs e)
        {
            Value = e.NewValue;
        }

        /// <summary>
        /// Lets callers re-sync after changes none of the hooked events report, such as adding
        /// nodes without expanding anything.
        /// </summary>
        public void ForceRedraw()
        {
            UpdateScrollBar();
        }

        // Beginning Of IDisposable

        ~TreeViewScrollHelper()
        {
            // Passes false so the finalizer never touches the tree or the bar.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The explicit interface member forwards to the public Dispose, so both routes run the
        /// same teardown.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        /// <summary>
        /// Repeat calls return at once. Only the disposing path unhooks events, but both paths mark
        /// the helper as disposed.
        /// </summary>
        protected virtual void Dispose(bool IsDisposing)
        {
            if (_disposed)
            {
                return;
            }
            if (IsDisposing)
            {
                SetScrollBarEvents(false);
            }
            _disposed = true;
        }
        // End Of IDisposable
    }
}
