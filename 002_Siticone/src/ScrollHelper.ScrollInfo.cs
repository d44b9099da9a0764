/*
 * Converts between a bound control and a ScrollState, in the unit that each kind of control
 * scrolls by. Scrollable containers and a grid's horizontal axis use pixels; list boxes, list
 * views and grid rows use indexes; tree views count visible nodes. GetScrollInfo reads the range,
 * page and position, and ScrollControl writes a position back in the same unit, so a value read by
 * one can be passed to the other. Text boxes are handled only in ScrollControl; their values are
 * read through the Windows query.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The scroll state of a bound control, read and set through each control's own managed members where it has
/// them (scrollable containers, list boxes, grids, tree views, list views and text boxes); any other control
/// goes through the Windows calls above.
/// </summary>
internal static partial class ScrollHelper
{
	public static ScrollHelper.ScrollState GetScrollInfo(Control host, ScrollOrientation orientation)
	{
		// These are the defaults for the branches that set only Maximum, LargeChange and Value:
		// Minimum stays 0, SmallChange stays 1, and the bar counts as visible and enabled.
		ScrollHelper.ScrollState state = new ScrollHelper.ScrollState { SmallChange = 1, Visible = true, Enabled = true };
		bool vertical = orientation == ScrollOrientation.VerticalScroll;
		if (host is ScrollableControl scrollable)
		{
			System.Windows.Forms.ScrollProperties properties = vertical ? (System.Windows.Forms.ScrollProperties)scrollable.VerticalScroll : scrollable.HorizontalScroll;
			state.Minimum = properties.Minimum;
			state.Maximum = properties.Maximum;
			state.LargeChange = properties.LargeChange;
			state.SmallChange = properties.SmallChange;
			state.Value = properties.Value;
			state.Visible = properties.Visible;
			state.Enabled = properties.Enabled;
			return state;
		}
		if (vertical && host is ListBox listBox)
		{
			state.Maximum = listBox.Items.Count - 1;
			// A 200 px list of 20 px items gives a LargeChange of 10. Max(1, …) prevents division
			// by zero when the item height is zero, and an empty list leaves Maximum at -1.
			state.LargeChange = listBox.ClientSize.Height / System.Math.Max(1, listBox.ItemHeight);
			state.Value = listBox.TopIndex;
			return state;
		}
		if (host is DataGridView grid)
		{
			if (vertical)
			{
				state.Maximum = grid.RowCount - 1;
				state.LargeChange = grid.DisplayedRowCount(false);
				// FirstDisplayedScrollingRowIndex is -1 when no row is shown, so Value is clamped
				// to 0.
				state.Value = System.Math.Max(0, grid.FirstDisplayedScrollingRowIndex);
				return state;
			}
			// The horizontal range is in pixels: a 41 px row header plus visible columns of 100
			// and 150 px gives a Maximum of 291.
			state.Maximum = grid.RowHeadersVisible ? grid.RowHeadersWidth : 0;
			foreach (DataGridViewColumn column in grid.Columns)
				state.Maximum += column.Visible ? column.Width : 0;
			state.LargeChange = grid.ClientSize.Width;
			state.Value = grid.HorizontalScrollingOffset;
			return state;
		}
		if (vertical && host is TreeView treeView)
		{
			// Counted in visible rows, as the tree view helpers scroll to the value-th visible node.
			TreeNode top = treeView.TopNode;
			// Starting at -1 makes Maximum end on the last visible node's index; for example, 5
			// visible nodes give 4. Value stays 0 if TopNode is never reached.
			state.Maximum = -1;
			for (TreeNode node = treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null; node != null; node = node.NextVisibleNode)
			{
				state.Maximum++;
				if (node == top)
					state.Value = state.Maximum;
			}
			state.LargeChange = treeView.VisibleCount;
			return state;
		}
		if (vertical && host is ListView listView)
		{
			ListViewItem top = listView.Items.Count > 0 ? listView.TopItem : null;
			int itemHeight = top == null ? System.Math.Max(1, listView.Font.Height) : System.Math.Max(1, top.Bounds.Height);
			// The top item's Top offset is the space above the first row, and it is taken off the
			// client height: (220 - 20) / 20 px rows gives a LargeChange of 10.
			int header = top == null ? 0 : System.Math.Max(0, top.Bounds.Top);
			state.Maximum = listView.Items.Count - 1;
			state.LargeChange = (listView.ClientSize.Height - header) / itemHeight;
			state.Value = top == null ? 0 : top.Index;
			return state;
		}
		ScrollHelper.SCROLLINFO info = ScrollHelper.QueryScrollInfo(host, orientation);
		state.Minimum = info.nMin;
		state.Maximum = info.nMax;
		state.LargeChange = info.nPage;
		state.Value = info.nPos;
		return state;
	}

	public static void ScrollControl(Control host, int position, ScrollOrientation orientation)
	{
		bool vertical = orientation == ScrollOrientation.VerticalScroll;
		if (host is ScrollableControl scrollable)
		{
			Point current = scrollable.AutoScrollPosition;
			// AutoScrollPosition reads back negative offsets but is set with positive ones, so the
			// other axis is negated to keep it in place. A view scrolled 30 px right reads X =
			// -30, and a vertical move to 100 sets (30, 100).
			scrollable.AutoScrollPosition = vertical ? new Point(-current.X, position) : new Point(position, -current.Y);
			return;
		}
		if (vertical && host is ListBox listBox)
		{
			listBox.TopIndex = position;
			return;
		}
		if (host is DataGridView grid)
		{
			// Only the row path checks the range: a row index outside 0..RowCount-1 is ignored,
			// while any horizontal offset is written as given.
			if (!vertical)
				grid.HorizontalScrollingOffset = position;
			else if (position >= 0 && position < grid.RowCount)
				grid.FirstDisplayedScrollingRowIndex = position;
			return;
		}
		if (vertical && host is TreeView treeView)
		{
			TreeNode node = treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null;
			for (int i = 0; i < position && node != null; i++)
				node = node.NextVisibleNode;
			// Past the last visible node the walk ends at null and nothing changes; a negative
			// position is ignored as well.
			if (position >= 0 && node != null)
				treeView.TopNode = node;
			return;
		}
		if (vertical && host is ListView listView)
		{
			if (position >= 0 && position < listView.Items.Count)
				listView.TopItem = listView.Items[position];
			return;
		}
		if (vertical && host is TextBoxBase textBox)
		{
			// The caret is put at the end, then at the line's start, where it stays: scrolling back up shows
			// that line on top.
			int line = System.Math.Max(0, System.Math.Min(position, textBox.Lines.Length - 1));
			// Both Select calls leave an empty selection, which replaces any selection the user
			// had.
			textBox.Select(textBox.TextLength, 0);
			textBox.ScrollToCaret();
			textBox.Select(System.Math.Max(0, textBox.GetFirstCharIndexFromLine(line)), 0);
			textBox.ScrollToCaret();
			return;
		}
		ScrollHelper.ScrollTo(host, position, orientation);
	}
}
