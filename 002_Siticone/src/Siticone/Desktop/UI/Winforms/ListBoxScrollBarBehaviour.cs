/*
 * Binds a standalone scroll bar control (system or Siticone, horizontal or vertical) to a ListBox,
 * so the bar mirrors the list box's own scroll range and position and also drives it. Attach
 * stores both controls, subscribes to the list box's layout and wheel events and the bar's Scroll
 * event, and runs UpdateScrollBar. UpdateScrollBar moves the bar under the list box's parent, lays
 * it along the list box edge, and copies the range, page size and position it reads through
 * ScrollHelper. A 300 ms timer polls the item count to catch changes the subscribed events do not
 * report. Dispose(true) unbinds the events and disposes the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.WinForms
{
    internal class ListBoxScrollBarBehaviour : IDisposable
    {
        /// <summary>
        /// Gets the orientation of the scrollbar . Read-only.
        /// </summary>
        public ScrollOrientation Orientation { get; private set; }

        /// <summary>
        /// When false, LayoutHorizontal and LayoutVertical return early, so the caller keeps full
        /// control of the bar's size, position and visibility.
        /// </summary>
        private bool _autoLayout;
        private Control _scrollBar;
        private ListBox _listBox;
        private Timer _timer;
        /// <summary>
        /// Starts at 0, so the first timer tick triggers a refresh only if the list box already
        /// holds items.
        /// </summary>
        private int _lastItemCount;
        private bool _disposed;

        /// <summary>
        /// These cached values are refreshed from the list box on every UpdateScrollBar and then
        /// copied onto the bar; _smallChange is always 1.
        /// </summary>
        private int _maximum;
        private int _minimum;
        private int _smallChange;
        private int _largeChange;
        /// <summary>
        /// Not a stored value: each read asks the list box for its current scroll position, and
        /// each write scrolls the list box itself.
        /// </summary>
        private int Value { get => ScrollHelper.GetScrollPosition(_listBox, Orientation); set => ScrollHelper.ScrollTo(_listBox, value, Orientation); }
        /// <summary>
        /// Attach overwrites this with the design-mode check; while true, layout never changes the
        /// bar's Visible property, so the bar stays shown in the designer.
        /// </summary>
        private bool _keepVisibility = true;

        /// <summary>
        /// Initializes a new instance of the ListBoxScrollBarBehaviour class.
        /// </summary>
        internal ListBoxScrollBarBehaviour()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ListBoxScrollBarBehaviour class.
        /// </summary>
        /// <param name="listbox">The listbox for the scrollbar to be bound to.</param>
        /// <param name="scrollBar">The scrollbar to bind.</param>
        /// <param name="autoLayout">Whether the scrollbar is sized and positioned along the listbox.</param>
        public ListBoxScrollBarBehaviour(ListBox listbox, HScrollBar scrollBar, bool autoLayout = true)
        {
            // The overload chosen by the bar's type fixes the orientation, so callers never pass
            // it themselves.
            Attach(listbox, scrollBar, ScrollOrientation.HorizontalScroll, autoLayout);
        }

        /// <summary>
        /// Initializes a new instance of the ListBoxScrollBarBehaviour class.
        /// </summary>
        /// <param name="listbox">The listbox for the scrollbar to be bound to.</param>
        /// <param name="scrollBar">The scrollbar to bind.</param>
        /// <param name="autoLayout">Whether the scrollbar is sized and positioned along the listbox.</param>
        public ListBoxScrollBarBehaviour(ListBox listbox, VScrollBar scrollBar, bool autoLayout = true)
        {
            Attach(listbox, scrollBar, ScrollOrientation.VerticalScroll, autoLayout);
        }

        /// <summary>
        /// Initializes a new instance of the ListBoxScrollBarBehaviour class.
        /// </summary>
        /// <param name="listbox">The listbox for the scrollbar to be bound to.</param>
        /// <param name="scrollBar">The scrollbar to bind.</param>
        /// <param name="autoLayout">Whether the scrollbar is sized and positioned along the listbox.</param>
        public ListBoxScrollBarBehaviour(ListBox listbox, SiticoneHScrollBar scrollBar, bool autoLayout = true)
        {
            Attach(listbox, scrollBar, ScrollOrientation.HorizontalScroll, autoLayout);
        }

        /// <summary>
        /// Initializes a new instance of the ListBoxScrollBarBehaviour class.
        /// </summary>
        /// <param name="listbox">The listbox for the ScrollBar to be bound to.</param>
        /// <param name="scrollBar">The ScrollBar to bind.</param>
        /// <param name="autoLayout">Whether the scrollbar is sized and positioned along the listbox.</param>
        public ListBoxScrollBarBehaviour(ListBox listbox, SiticoneVScrollBar scrollBar, bool autoLayout = true)
        {
            Attach(listbox, scrollBar, ScrollOrientation.VerticalScroll, autoLayout);
        }

        /// <summary>
        /// Sets the scrollbar and listbox properties.
        /// </summary>
        internal void Attach(ListBox target, Control value, ScrollOrientation orientation, bool autoLayout = true)
        {
            // With a null list box or null bar, nothing is stored and no timer starts, so the
            // object stays inert.
            if (target != null)
            {
                if (value == null)
                    return;

                Orientation = orientation;
                _listBox = target;

                // Store the Scrollbar to make it hide / show
                _scrollBar = value;
                _keepVisibility = _listBox.IsInDesignMode();
                _autoLayout = autoLayout;

                // For horizontal binding the list box's own horizontal scrollbar is switched on;
                // vertical binding leaves the list box untouched.
                if (orientation == ScrollOrientation.HorizontalScroll && !target.HorizontalScrollbar)
                    target.HorizontalScrollbar = true;

                // Events are bound before the first update, and the timer is started last, after
                // the initial sync.
                BindEvents(true);
                UpdateScrollBar();

                _timer = new Timer { Interval = 300 };
                _timer.Tick += OnTimerTick;
                _timer.Start();
            }
        }

        private bool IsOrientationVisible(ScrollBars scrollBars)
        {
            if (Orientation == ScrollOrientation.VerticalScroll)
            {
                // The non-short-circuit | evaluates both comparisons; the result is true for
                // Vertical or Both.
                if (scrollBars == ScrollBars.Vertical | scrollBars == ScrollBars.Both)
                    return true;
                else
                    return false;
            }
            else
            {
                if (scrollBars == ScrollBars.Horizontal | scrollBars == ScrollBars.Both)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// With bind false, the timer is disposed first, even when either control is null, and the
        /// handlers are then removed. A bar that matches none of the four type checks gets no
        /// Scroll handler.
        /// </summary>
        private void BindEvents(bool bind)
        {
            if (bind == false)
            {
                if (_timer != null)
                    _timer.Dispose();
            }

            if (_listBox == null || _scrollBar == null)
                return;

            if (bind == true)
            {
                _listBox.LocationChanged += OnListBoxLocationChanged;
                _listBox.Resize += OnListBoxResize;
                _listBox.MouseWheel += OnListBoxMouseWheel;

                if (_scrollBar is HScrollBar hBar)
                    hBar.Scroll += OnScrollBarScroll;

                if (_scrollBar is SiticoneHScrollBar siticoneHBar)
                    siticoneHBar.Scroll += OnScrollBarScroll;

                if (_scrollBar is VScrollBar vBar)
                    vBar.Scroll += OnScrollBarScroll;

                if (_scrollBar is SiticoneVScrollBar siticoneVBar)
                    siticoneVBar.Scroll += OnScrollBarScroll;
            }
            else
            {
                _listBox.LocationChanged -= OnListBoxLocationChanged;
                _listBox.Resize -= OnListBoxResize;
                _listBox.MouseWheel -= OnListBoxMouseWheel;

                if (_scrollBar is HScrollBar hBar)
                    hBar.Scroll -= OnScrollBarScroll;

                if (_scrollBar is SiticoneHScrollBar siticoneHBar)
                    siticoneHBar.Scroll -= OnScrollBarScroll;

                if (_scrollBar is VScrollBar vBar)
                    vBar.Scroll -= OnScrollBarScroll;

                if (_scrollBar is SiticoneVScrollBar siticoneVBar)
                    siticoneVBar.Scroll -= OnScrollBarScroll;
            }
        }

        private void LayoutHorizontal(bool visible)
        {
            int WidthOffset = 0;
            int LocationOffset = 0;

            if (_autoLayout == false)
                return;

            // Locations are relative to the parent, so positions computed from the list box only
            // make sense when both controls share a parent; otherwise layout is skipped.
            if (_listBox.Parent != _scrollBar.Parent)
                return;

            // A bordered list box shifts the bar 1 pixel inward on each side, so its length
            // shrinks by 2.
            if (_listBox.BorderStyle != BorderStyle.None)
            {
                WidthOffset = 2;
                LocationOffset = 1;
            }

            // When both native bars show, the horizontal bar leaves room for the vertical one. For
            // example, a 200-wide bordered list box with a 17-pixel system width gives 200 - 18 -
            // 2 = 180.
            if (ScrollHelper.GetScrollBars(_listBox) == System.Windows.Forms.ScrollBars.Both)
                _scrollBar.Width = _listBox.Width - System.Math.Max(18, SystemInformation.VerticalScrollBarWidth) - WidthOffset;
            else
                _scrollBar.Width = _listBox.Width - WidthOffset;

            // The bar thickness is never below 18 pixels.
            _scrollBar.Height = System.Math.Max(18, SystemInformation.HorizontalScrollBarHeight);

            // The bar sits along the bottom edge: a bordered list box at Y=10, 100 high, with an
            // 18-high bar gives Y = 10 + 100 - 18 - 1 = 91.
            _scrollBar.Location = new System.Drawing.Point(_listBox.Location.X + LocationOffset, _listBox.Location.Y + _listBox.Height - _scrollBar.Height - LocationOffset);
            // Raised in z-order so it draws over the list box it overlaps.
            _scrollBar.BringToFront();

            if (_keepVisibility)
                return;

            _scrollBar.Visible = visible;
        }

        private void LayoutVertical(bool visible)
        {
            int VerticalLocationOffset = 0;
            int VerticalHeightOffset = 0;

            if (!_autoLayout)
                return;

            if (_listBox.Parent != _scrollBar.Parent)
                return;

            if (_listBox.BorderStyle != BorderStyle.None)
            {
                VerticalHeightOffset = 2;
                VerticalLocationOffset = 1;
            }

            // The vertical bar spans the list box's full height, minus 2 when bordered.
            _scrollBar.Height = _listBox.Height - VerticalHeightOffset;
            _scrollBar.Width = System.Math.Max(18, SystemInformation.VerticalScrollBarWidth);

            // The bar sits along the right edge: X=5, width 150, bar 18, bordered gives 5 + 150 -
            // 18 - 1 = 136, and Y is the list box top plus 1.
            _scrollBar.Location = new System.Drawing.Point(_listBox.Location.X + _listBox.Width - _scrollBar.Width - VerticalLocationOffset, _listBox.Location.Y + VerticalLocationOffset);
            _scrollBar.BringToFront();

            if (_keepVisibility)
                return;

            _scrollBar.Visible = visible;
        }

        private void ApplyLayout(ScrollBars scrollBars, bool visible)
        {
            // The non-short-circuit | checks both fields; layout needs both controls present.
            if (_scrollBar == null | _listBox == null)
                return;

            if (Orientation == ScrollOrientation.VerticalScroll)
                LayoutVertical(visible);
            else
                LayoutHorizontal(visible);
        }

        /// <summary>
        /// Moves the bar into the list box's parent so the layout coordinates line up. Any
        /// exception is swallowed; with a parentless list box, Add throws after the bar has already
        /// been removed from its old parent.
        /// </summary>
        private void EnsureSameParent()
        {
            try
            {
                if (_scrollBar.Parent != _listBox.Parent)
                {
                    _scrollBar.Parent?.Controls.Remove(_scrollBar);
                    _listBox.Parent.Controls.Add(_scrollBar);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The order matters: parent first, then layout, which relies on a shared parent, then
        /// range and position.
        /// </summary>
        private void UpdateScrollBar()
        {
            EnsureSameParent();

            var visibleScrollBars = ScrollHelper.GetScrollBars(_listBox);
            ApplyLayout(visibleScrollBars, IsOrientationVisible(visibleScrollBars));

            // The large change, minimum and maximum come from the list box's scroll info; the
            // small change is fixed at 1.
            var info = ScrollHelper.GetScrollInfo(_listBox, Orientation);
            _smallChange = 1;
            _largeChange = info.LargeChange;
            _minimum = info.Minimum;
            _maximum = info.Maximum;

            // At most one of these casts can succeed for a given bar type, so only the matching
            // block below runs.
            var vscrollbar = _scrollBar as SiticoneVScrollBar;
            var vscrollbarsys = _scrollBar as VScrollBar;
            var hscrollbar = _scrollBar as SiticoneHScrollBar;
            var hscrollbarsys = _scrollBar as HScrollBar;

            // Each property is written only when it differs, avoiding redundant sets on the bar.
            if (vscrollbar != null)
            {
                if (vscrollbar.Maximum != _maximum)
                    vscrollbar.Maximum = _maximum;
                if (vscrollbar.Minimum != _minimum)
                    vscrollbar.Minimum = _minimum;
                if (vscrollbar.SmallChange != _smallChange)
                    vscrollbar.SmallChange = _smallChange;
                if (vscrollbar.LargeChange != _largeChange)
                    vscrollbar.LargeChange = _largeChange;

                // Value queries the list box on each read, so the comparison and the assignment
                // both use the live position.
                if (Value != vscrollbar.Value)
                    vscrollbar.Value = Value;
            }

            if (vscrollbarsys != null)
            {
                if (vscrollbarsys.Maximum != _maximum)
                    vscrollbarsys.Maximum = _maximum;
                if (vscrollbarsys.Minimum != _minimum)
                    vscrollbarsys.Minimum = _minimum;
                if (vscrollbarsys.SmallChange != _smallChange)
                    vscrollbarsys.SmallChange = _smallChange;
                if (vscrollbarsys.LargeChange != _largeChange)
                    vscrollbarsys.LargeChange = _largeChange;

                if (Value != vscrollbarsys.Value)
                    vscrollbarsys.Value = Value;
            }

            if (hscrollbar != null)
            {
                if (hscrollbar.Maximum != _maximum)
                    hscrollbar.Maximum = _maximum;
                if (hscrollbar.Minimum != _minimum)
                    hscrollbar.Minimum = _minimum;
                if (hscrollbar.SmallChange != _smallChange)
                    hscrollbar.SmallChange = _smallChange;
                if (hscrollbar.LargeChange != _largeChange)
                    hscrollbar.LargeChange = _largeChange;

                if (Value != hscrollbar.Value)
                    hscrollbar.Value = Value;
            }

            if (hscrollbarsys != null)
            {
                if (hscrollbarsys.Maximum != _maximum)
                    hscrollbarsys.Maximum = _maximum;
                if (hscrollbarsys.Minimum != _minimum)
                    hscrollbarsys.Minimum = _minimum;
                if (hscrollbarsys.SmallChange != _smallChange)
                    hscrollbarsys.SmallChange = _smallChange;
                if (hscrollbarsys.LargeChange != _largeChange)
                    hscrollbarsys.LargeChange = _largeChange;

                if (Value != hscrollbarsys.Value)
                    hscrollbarsys.Value = Value;
            }
        }

        private void OnListBoxResize(object sender, EventArgs e)
        {
            UpdateScrollBar();
        }

        private void OnListBoxLocationChanged(object sender, EventArgs e)
        {
            UpdateScrollBar();
        }

        /// <summary>
        /// A vertical binding always refreshes on a wheel event. A horizontal binding refreshes
        /// only when the list box shows no vertical bar, that is, neither Vertical nor Both.
        /// </summary>
        private void OnListBoxMouseWheel(object sender, MouseEventArgs e)
        {
            var visibleScrollBars = ScrollHelper.GetScrollBars(_listBox);

            if (Orientation == System.Windows.Forms.ScrollOrientation.VerticalScroll)
            {
                UpdateScrollBar();
            }
            else
            {
                if (visibleScrollBars != ScrollBars.Vertical && visibleScrollBars != ScrollBars.Both)
                    UpdateScrollBar();
            }
        }

        private void OnScrollBarScroll(object sender, ScrollEventArgs e)
        {
            // The bar's new value goes straight to the list box scroll position, with no clamping
            // here.
            Value = e.NewValue;
        }

        /// <summary>
        /// Updates the scrollbar from the listbox.
        /// </summary>
        public void Refresh()
        {
            // Callers can use this to force a resync after changes that neither the events nor the
            // item-count timer detect.
            UpdateScrollBar();
        }

        /// <summary>
        /// Allows an object to try to free resources and perform other cleanup operations before it is reclaimed by garbage collection.
        /// </summary>
        ~ListBoxScrollBarBehaviour()
        {
            // The finalizer path passes false, which only marks the object disposed and does not
            // touch the controls or the timer.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void System.IDisposable.Dispose()
        {
            // The explicit interface implementation forwards to the public Dispose, so both routes
            // behave alike.
            Dispose();
        }

        /// <summary>
        /// Disposes of the object.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Unbinding happens once and only for an explicit Dispose; a second call does nothing.
            if (!_disposed)
            {
                if (disposing == true)
                {
                    BindEvents(false);
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Updates the scrollbar when the number of items changes.
        /// </summary>
        private void OnTimerTick(object sender, System.EventArgs e)
        {
            if (_listBox != null)
            {
                int itemCount = _listBox.Items.Count;

                // Only a change in count triggers an update, so replacing an item without changing
                // the count goes unnoticed until another event fires.
                if (_lastItemCount != itemCount)
                {
                    UpdateScrollBar();
                    // The count is recorded after the update, so the next tick compares against
                    // the synced state.
                    _lastItemCount = itemCount;
                }
            }
        }
    }
}
