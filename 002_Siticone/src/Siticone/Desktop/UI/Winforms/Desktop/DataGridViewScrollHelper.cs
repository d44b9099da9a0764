/*
 * Keeps an external scroll bar, stock WinForms or Siticone and vertical or horizontal, in step
 * with a DataGridView. Construction works out the orientation and finds the grid's own built-in
 * scroll bars. It then subscribes to grid and bar events and does a first refresh. Grid changes
 * all route to RefreshScrollBar, which reparents and lays out the bar and copies range and
 * position into it. User scrolling on the bar flows back through OnScrollBarScroll into the grid,
 * except while a refresh holds the update counter above zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms;
using System.Drawing;

namespace Siticone.Desktop.UI.WinForms.Desktop
{
	/// <summary>
	/// Binds a custom scroll bar to a DataGridView.
	/// </summary>
	internal class DataGridViewScrollHelper : IDisposable
	{
		/// <summary>
		/// Snapshot of the bar's range and position, filled by ReadScrollBarValues just before
		/// OnScrollBarScroll reads it.
		/// </summary>
		private DataGridViewScrollHelper.ScrollBarValues _scrollValues;
		/// <summary>
		/// True only inside OnGridMouseWheel, so a vertical Scroll event raised while the
		/// wheel-driven refresh sets the bar is not written back to the grid.
		/// </summary>
		private bool _wheelScrolling;
		/// <summary>
		/// Nesting count kept by BeginUpdate and EndUpdate; while it is above zero,
		/// OnScrollBarScroll leaves the grid untouched.
		/// </summary>
		private int _updateCount;
		private DataGridView _grid;
		private Control _scrollBar;
		/// <summary>
		/// When false, LayoutVertical and LayoutHorizontal return at once and leave the bar's size
		/// and position as the caller set them.
		/// </summary>
		private bool _autoLayout;
		private ScrollOrientation _orientation;
		private bool _disposed;

		/// <summary>
		/// Returns the current scroll bar orientation.
		/// </summary>
		public ScrollOrientation Orientation
		{
			get {
				return _orientation;
			}
			private set {
				_orientation = value;
			}
		}

		/// <summary>
		/// FindGridScrollBars replaces these with the grid's own bars; their Enabled, Visible,
		/// Minimum and SmallChange values feed layout and refresh.
		/// </summary>
		private HScrollBar _gridHScrollBar = new HScrollBar();
		private VScrollBar _gridVScrollBar = new VScrollBar();
		/// <summary>
		/// Initialize sets this from the grid's design-mode check; while it is true, layout never
		/// copies the built-in bar's Visible state onto the custom bar.
		/// </summary>
		private bool _keepVisibility = true;

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public DataGridViewScrollHelper(DataGridView grid, HScrollBar scrollBar, bool autoLayout = true)
		{
			Initialize(grid, scrollBar, autoLayout);
		}

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public DataGridViewScrollHelper(DataGridView grid, VScrollBar scrollBar, bool autoLayout = true)
		{
			Initialize(grid, scrollBar, autoLayout);
		}

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public DataGridViewScrollHelper(DataGridView grid, SiticoneHScrollBar scrollBar, bool autoLayout = true)
		{
			Initialize(grid, scrollBar, autoLayout);
		}

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public DataGridViewScrollHelper(DataGridView grid, SiticoneVScrollBar scrollBar, bool autoLayout = true)
		{
			Initialize(grid, scrollBar, autoLayout);
		}

		/// <summary>
		/// A null grid or bar returns before anything is stored or hooked. Either vertical bar type
		/// gives VerticalScroll and any other bar gives horizontal. Fields are set first because
		/// FindGridScrollBars, HookEvents and RefreshScrollBar all read them.
		/// </summary>
		private void Initialize(DataGridView grid, Control scrollBar, bool autoLayout = true)
		{
			if ((grid == null) || (scrollBar == null)) {
				return;
			}

			Orientation = scrollBar is SiticoneVScrollBar || scrollBar is VScrollBar ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll;

			_autoLayout = autoLayout;
			_grid = grid;
			_scrollBar = scrollBar;
			_keepVisibility = _grid.IsInDesignMode();
			FindGridScrollBars(grid);
			HookEvents(true);
			RefreshScrollBar();
		}

		/// <summary>
		/// Attaches (true) or detaches (false) the same handler set. Only the first type test that
		/// matches the bar wires its Scroll event and the matching built-in bar's VisibleChanged,
		/// then returns. Siticone types are tested before stock ones.
		/// </summary>
		private void HookEvents(bool hook)
		{
			if (hook) {
				// hook-in datagridview events
				_grid.BorderStyleChanged += OnGridBorderStyleChanged;
				_grid.Resize += OnGridResize;
				_grid.LocationChanged += OnGridLocationChanged;
				_grid.UserDeletedRow += OnGridUserDeletedRow;
				_grid.RowsAdded += OnGridRowsAdded;
				_grid.MouseWheel += OnGridMouseWheel;

				// hook-in new control events
				if (_scrollBar is SiticoneVScrollBar siticoneVBar) {
					siticoneVBar.Scroll += OnScrollBarScroll;
					_gridVScrollBar.VisibleChanged += OnGridScrollBarVisibleChanged;

					return;
				}

				if (_scrollBar is VScrollBar vBar) {
					vBar.Scroll += OnScrollBarScroll;
					_gridVScrollBar.VisibleChanged += OnGridScrollBarVisibleChanged;

					return;
				}

				if (_scrollBar is SiticoneHScrollBar siticoneHBar) {
					siticoneHBar.Scroll += OnScrollBarScroll;
					_gridHScrollBar.VisibleChanged += OnGridScrollBarVisibleChanged;

					return;
				}

				if (_scrollBar is HScrollBar hBar) {
					hBar.Scroll += OnScrollBarScroll;
					_gridHScrollBar.VisibleChanged += OnGridScrollBarVisibleChanged;

					return;
				}

			} else {
				// unhook datagridview events
				_grid.BorderStyleChanged -= OnGridBorderStyleChanged;
				_grid.LocationChanged -= OnGridLocationChanged;
				_grid.Resize -= OnGridResize;
				_grid.UserDeletedRow -= OnGridUserDeletedRow;
				_grid.RowsAdded -= OnGridRowsAdded;
				_grid.MouseWheel -= OnGridMouseWheel;

				// unhook old control events
				if (_scrollBar is SiticoneVScrollBar siticoneVBar) {
					siticoneVBar.Scroll -= OnScrollBarScroll;
					_gridVScrollBar.VisibleChanged -= OnGridScrollBarVisibleChanged;

					return;
				}

				if (_scrollBar is VScrollBar vBar) {
					vBar.Scroll -= OnScrollBarScroll;
					_gridVScrollBar.VisibleChanged -= OnGridScrollBarVisibleChanged;

					return;
				}

				if (_scrollBar is SiticoneHScrollBar siticoneHBar) {
					siticoneHBar.Scroll -= OnScrollBarScroll;
					_gridHScrollBar.VisibleChanged -= OnGridScrollBarVisibleChanged;

					return;
				}

				if (_scrollBar is HScrollBar hBar) {
					hBar.Scroll -= OnScrollBarScroll;
					_gridHScrollBar.VisibleChanged -= OnGridScrollBarVisibleChanged;

					return;
				}
			}
		}

		/// <summary>
		/// Reads the grid's non-public "horizScrollBar" and "vertScrollBar" fields by reflection
		/// and swallows any exception. If either result is null, it scans the grid's child controls
		/// and keeps the last VScrollBar and last HScrollBar found.
		/// </summary>
		private void FindGridScrollBars(DataGridView grid)
		{
			try {
				_gridHScrollBar = (HScrollBar)GetFieldValue(grid, "horizScrollBar");
				_gridVScrollBar = (VScrollBar)GetFieldValue(grid, "vertScrollBar");
			} catch {
			}

			if (_gridHScrollBar == null || _gridVScrollBar == null) {
				try {
					foreach (object control in grid.Controls) {
						VScrollBar verticalBar;

						if (((verticalBar = control as VScrollBar) != null)) {
							_gridVScrollBar = verticalBar;
						}

						HScrollBar horizontalBar;

						if (((horizontalBar = control as HScrollBar) != null)) {
							_gridHScrollBar = horizontalBar;
						}
					}

				} catch {
				}
			}
		}

		private void OnGridBorderStyleChanged(object sender, EventArgs e)
		{
			RefreshScrollBar();
		}

		private void OnGridResize(object sender, EventArgs e)
		{
			RefreshScrollBar();
		}

		private void OnGridLocationChanged(object sender, EventArgs e)
		{
			RefreshScrollBar();
		}

		private void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
		{
			RefreshScrollBar();
		}

		/// <summary>
		/// The wheel flag brackets the refresh; a horizontal helper skips the refresh but still
		/// sets and clears the flag.
		/// </summary>
		private void OnGridMouseWheel(object sender, EventArgs e)
		{
			_wheelScrolling = true;

			if (Orientation != ScrollOrientation.HorizontalScroll) {
				RefreshScrollBar();
			}

			_wheelScrolling = false;
		}

		private void OnGridScrollBarVisibleChanged(object sender, EventArgs e)
		{
			RefreshScrollBar();
		}

		private void OnGridUserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			RefreshScrollBar();
		}

		private void OnGridRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			RefreshScrollBar();
		}

		private void OnScrollBarScroll(object sender, ScrollEventArgs e)
		{
			try {
				if (Orientation == ScrollOrientation.VerticalScroll) {
					if (!_wheelScrolling && _updateCount <= 0) {
						try {
							ReadScrollBarValues(_scrollBar);

							if (_grid.Rows.Count == 0) {
								return;
							}
							// The bar's Value is one-based, because RefreshScrollBar sets it to
							// FirstDisplayedScrollingRowIndex + 1, so Value - 1 is the row index.
							// For example, Value 5 selects row 4. Value 0 gives index -1, whose
							// lookup throws, so the catch scrolls to row 0.
							int value = _scrollValues.Value;
							int rowIndex;

							if (value >= 0 && value < _grid.Rows.Count) {
								rowIndex = value - 1;

								if (rowIndex >= _grid.Rows.Count) {
									rowIndex = _grid.Rows.Count - 1;
								}
							} else {
								rowIndex = value - 1;
							}

							// Steps upward past hidden rows, returning without scrolling if a
							// hidden row is found at index 0.
							while (!_grid.Rows[rowIndex].Visible) {
								if (rowIndex < 1) {
									return;
								}
								rowIndex--;
							}

							if (rowIndex > _grid.Rows.Count) {
								return;
							}
							_grid.FirstDisplayedScrollingRowIndex = rowIndex;
						} catch {
							// Any failure in the block above ends with the grid scrolled to its
							// first row, provided it has rows.
							if (_grid.Rows.Count == 0) {
								return;
							} else {
								_grid.FirstDisplayedScrollingRowIndex = 0;
							}
						}
					}
				} else if (_updateCount <= 0) {
					// The bar's Value becomes the grid's HorizontalScrollingOffset directly, so
					// the bar's range must match what ScrollHelper.GetScrollInfo reported during
					// refresh.
					ReadScrollBarValues(_scrollBar);
					_grid.HorizontalScrollingOffset = _scrollValues.Value;
				}
			} catch {
			}
		}

		/// <summary>
		/// Looks up an instance or static field of any visibility on the target's runtime type. An
		/// unknown name makes GetField return null, and the GetValue call on it then throws.
		/// </summary>
		private object GetFieldValue(object target, string fieldName)
		{
			return target.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetField).GetValue(target);
		}

		private void BeginUpdate()
		{
			_updateCount++;
		}

		/// <summary>
		/// The guard stops an unmatched EndUpdate from driving the counter negative.
		/// </summary>
		private void EndUpdate()
		{
			if (_updateCount > 0) {
				_updateCount--;
			}
		}

		/// <summary>
		/// Passing true counts partially shown rows as well.
		/// </summary>
		private int GetDisplayedRowCount()
		{
			return _grid.DisplayedRowCount(true);
		}

		private int GetDisplayedColumnCount()
		{
			return _grid.DisplayedColumnCount(true);
		}

		/// <summary>
		/// Copies the bar's five range values into _scrollValues. A bar of any other type leaves
		/// the previous snapshot unchanged.
		/// </summary>
		private void ReadScrollBarValues(Control bar)
		{
			SiticoneVScrollBar siticoneVBar = bar as SiticoneVScrollBar;

			if (siticoneVBar != null) {
				_scrollValues.Maximum = siticoneVBar.Maximum;
				_scrollValues.Minimum = siticoneVBar.Minimum;
				_scrollValues.LargeChange = siticoneVBar.LargeChange;
				_scrollValues.SmallChange = siticoneVBar.SmallChange;
				_scrollValues.Value = siticoneVBar.Value;

				return;
			}
			SiticoneHScrollBar siticoneHBar;

			if (((siticoneHBar = bar as SiticoneHScrollBar) != null)) {
				_scrollValues.Maximum = siticoneHBar.Maximum;
				_scrollValues.Minimum = siticoneHBar.Minimum;
				_scrollValues.LargeChange = siticoneHBar.LargeChange;
				_scrollValues.SmallChange = siticoneHBar.SmallChange;
				_scrollValues.Value = siticoneHBar.Value;

				return;
			}
			System.Windows.Forms.HScrollBar hBar;

			if (((hBar = bar as System.Windows.Forms.HScrollBar) != null)) {
				_scrollValues.Maximum = hBar.Maximum;
				_scrollValues.Minimum = hBar.Minimum;
				_scrollValues.LargeChange = hBar.LargeChange;
				_scrollValues.SmallChange = hBar.SmallChange;
				_scrollValues.Value = hBar.Value;

				return;
			}
			VScrollBar vBar;

			if (((vBar = bar as VScrollBar) != null)) {
				_scrollValues.Maximum = vBar.Maximum;
				_scrollValues.Minimum = vBar.Minimum;
				_scrollValues.LargeChange = vBar.LargeChange;
				_scrollValues.SmallChange = vBar.SmallChange;
				_scrollValues.Value = vBar.Value;

				return;
			}
		}

		/// <summary>
		/// Writes only the properties that differ from the current ones. Value is set only inside
		/// [minimum, maximum]; otherwise the bar keeps its old position.
		/// </summary>
		private void ApplyScrollBarValues(Control bar, int minimum, int maximum, int smallChange, int largeChange, int value, ScrollOrientation orientation)
		{
			if (orientation == ScrollOrientation.VerticalScroll) {
				SiticoneVScrollBar siticoneVBar = bar as SiticoneVScrollBar;

				if (siticoneVBar != null) {
					if (siticoneVBar.Minimum != minimum) siticoneVBar.Minimum = minimum;
					if (siticoneVBar.Maximum != maximum) siticoneVBar.Maximum = maximum;
					if (siticoneVBar.SmallChange != smallChange) siticoneVBar.SmallChange = smallChange;
					if (siticoneVBar.LargeChange != largeChange) siticoneVBar.LargeChange = largeChange;
					if (value >= minimum && value <= maximum) siticoneVBar.Value = value;
				}

				VScrollBar vBar = bar as VScrollBar;

				if (vBar != null) {
					if (vBar.Minimum != minimum) vBar.Minimum = minimum;
					if (vBar.Maximum != maximum) vBar.Maximum = maximum;
					if (vBar.SmallChange != smallChange) vBar.SmallChange = smallChange;
					if (vBar.LargeChange != largeChange) vBar.LargeChange = largeChange;
					if (value >= minimum && value <= maximum) vBar.Value = value;
				}

				return;
			}

			SiticoneHScrollBar siticoneHBar = bar as SiticoneHScrollBar;

			if (siticoneHBar != null) {
				if (siticoneHBar.Minimum != minimum) siticoneHBar.Minimum = minimum;
				if (siticoneHBar.Maximum != maximum) siticoneHBar.Maximum = maximum;
				if (siticoneHBar.SmallChange != smallChange) siticoneHBar.SmallChange = smallChange;
				if (siticoneHBar.LargeChange != largeChange) siticoneHBar.LargeChange = largeChange;
				if (value >= minimum && value <= maximum) siticoneHBar.Value = value;
			}

			HScrollBar hBar = bar as System.Windows.Forms.HScrollBar;

			if (hBar != null) {
				if (hBar.Minimum != minimum) hBar.Minimum = minimum;
				if (hBar.Maximum != maximum) hBar.Maximum = maximum;
				if (hBar.SmallChange != smallChange) hBar.SmallChange = smallChange;
				if (hBar.LargeChange != largeChange) hBar.LargeChange = largeChange;
				if (value >= minimum && value <= maximum) hBar.Value = value;
			}
		}

		/// <summary>
		/// Acts only when auto layout is on and the bar is either a child of the grid or a sibling
		/// under the same parent. A bordered grid trims 2 from the width and offsets by 1 to stay
		/// inside the border. An enabled built-in vertical bar also takes its width, at least 18.
		/// For example, a 300-wide bordered grid with a system width of 17 gives 300 - 18 - 2 =
		/// 280.
		/// </summary>
		private void LayoutHorizontal()
		{
			int sizeOffset = 0;
			int locationOffset = 0;

			if (!_autoLayout) {
				return;
			}

			if (_grid.Parent != _scrollBar.Parent && _grid != _scrollBar.Parent) {
				return;
			}

			if (_grid.BorderStyle != BorderStyle.None) {
				sizeOffset = 2;
				locationOffset = 1;
			}

			if (!_gridVScrollBar.Enabled) {
				_scrollBar.Width = _grid.Width - sizeOffset;
			} else {
				_scrollBar.Width = _grid.Width - Math.Max(18, SystemInformation.VerticalScrollBarWidth) - sizeOffset;
			}

			_scrollBar.Height = Math.Max(18, SystemInformation.HorizontalScrollBarHeight);

			if (_grid == _scrollBar.Parent) {
				// Coordinates are relative to the grid when it is the parent, otherwise to the
				// shared parent, hence the added grid location.
				_scrollBar.Location = new Point(locationOffset, _grid.Height - _scrollBar.Height - locationOffset);
			} else {
				_scrollBar.Location = new Point(_grid.Location.X + locationOffset, _grid.Location.Y + _grid.Height - _scrollBar.Height - locationOffset);
			}

			_scrollBar.BringToFront();

			if (!_keepVisibility) {
				_scrollBar.Visible = _gridHScrollBar.Visible;
			}
		}

		/// <summary>
		/// Uses the same conditions and border offsets as LayoutHorizontal, pinned to the right
		/// edge. For example, a bordered 200x100 grid at (10,20) with bar width 18 gives height 98
		/// at (191,21).
		/// </summary>
		private void LayoutVertical()
		{
			int sizeOffset = 0;
			int locationOffset = 0;

			if (!_autoLayout) {
				return;
			}

			if (_grid.Parent != _scrollBar.Parent && _grid != _scrollBar.Parent) {
				return;
			}

			if (_grid.BorderStyle != BorderStyle.None) {
				sizeOffset = 2;
				locationOffset = 1;
			}

			_scrollBar.Height = _grid.Height - sizeOffset;
			_scrollBar.Width = Math.Max(18, SystemInformation.VerticalScrollBarWidth);

			if (_grid != _scrollBar.Parent) {
				_scrollBar.Location = new Point((_grid.Location.X + ((_grid.Width - _scrollBar.Width))) - locationOffset, _grid.Location.Y + locationOffset);
			} else {
				_scrollBar.Location = new Point(_grid.Width - _scrollBar.Width - locationOffset, locationOffset);
			}

			_scrollBar.BringToFront();

			if (!_keepVisibility) {
				_scrollBar.Visible = _gridVScrollBar.Visible;
			}
		}

		/// <summary>
		/// A bar that is neither in the grid nor beside it moves into the grid's parent. Exceptions
		/// are swallowed, such as when the grid has no parent.
		/// </summary>
		private void EnsureParent()
		{
			try {
				if (_scrollBar.Parent != _grid) {
					if (_scrollBar.Parent != _grid.Parent) {
						_scrollBar.Parent?.Controls.Remove(_scrollBar);
						_grid.Parent.Controls.Add(_scrollBar);
					}
				}
			} catch {
			}
		}

		/// <summary>
		/// Reparenting and layout run before the range is applied, and BeginUpdate keeps
		/// OnScrollBarScroll from acting on the changes made here.
		/// </summary>
		private void RefreshScrollBar()
		{
			EnsureParent();
			try {
				BeginUpdate();

				if (Orientation == ScrollOrientation.VerticalScroll) {
					LayoutVertical();
					int displayedRows = Math.Max(1, GetDisplayedRowCount());
					// For example, 50 rows with row 9 first and 12 rows shown gives range 1..50,
					// large change 12 and value 10. An empty grid reports first row -1, so value 0
					// falls below the minimum of 1 and is not applied.
					ApplyScrollBarValues(_scrollBar, Math.Max(1, _gridVScrollBar.Minimum), _grid.RowCount, _gridVScrollBar.SmallChange, displayedRows, _grid.FirstDisplayedScrollingRowIndex + 1, ScrollOrientation.VerticalScroll);
					return;
				}

				LayoutHorizontal();
				GetDisplayedColumnCount();
				// Maximum, LargeChange and Value come from ScrollHelper.GetScrollInfo; Minimum and
				// SmallChange come from the grid's built-in horizontal bar.
				ScrollHelper.ScrollState columns = ScrollHelper.GetScrollInfo(_grid, ScrollOrientation.HorizontalScroll);
				ApplyScrollBarValues(_scrollBar, _gridHScrollBar.Minimum, columns.Maximum, _gridHScrollBar.SmallChange, columns.LargeChange, columns.Value, ScrollOrientation.HorizontalScroll);
			} finally {
				// The finally block also runs after the vertical branch's early return, so the
				// counter stays balanced.
				EndUpdate();
			}
		}

		/// <summary>
		/// Public entry point for callers to force a refresh after changes that none of the hooked
		/// events report.
		/// </summary>
		public void UpdateScrollBar()
		{
			RefreshScrollBar();
		}

		/// <summary>
		/// Releases all resources used by the current instance.
		/// </summary>
		~DataGridViewScrollHelper()
		{
			Dispose(false);
		}

		/// <summary>
		/// Releases all resources used by the current instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		void IDisposable.Dispose()
		{
			Dispose();
		}

		/// <summary>
		/// Releases all resources used by the current instance.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed) {
				return;
			}

			// Unhooking touches other objects, so it runs only on an explicit Dispose, not from
			// the finalizer. Repeat calls stop at the _disposed check.
			if (disposing) {
				HookEvents(false);
			}

			_disposed = true;
		}

		/// <summary>
		/// A mutable struct held by value in _scrollValues; ReadScrollBarValues writes its fields
		/// in place.
		/// </summary>
		private struct ScrollBarValues
		{
			public int Maximum;

			public int Minimum;

			public int LargeChange;

			public int SmallChange;

			public int Value;
		}
	}
}
