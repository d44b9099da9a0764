using System;
using System.Drawing;
using System.Windows.Forms;
/// <summary>
/// Keeps a separate scroll bar control in step with a DataGridView. It resizes the bar's range when
/// rows or columns change, and it moves the grid when the bar's value changes.
/// </summary>
internal class DataGridViewScrollHelper : ScrollHelperBase, IDisposable
{
    /// <summary>
    /// Set only by Attach, and every other member reads it, so Attach must run before anything
    /// else.
    /// </summary>
    private DataGridView grid;
    private Control scrollBar;
    
    public override void Attach(Control scrollBarControl, Control target, ScrollOrientation scrollOrientation)
    {
        grid = ((DataGridView)(target));
        scrollBar = scrollBarControl;
        
        // Hides the grid's built-in bars so that only the attached control scrolls it.
        grid.ScrollBars = ScrollBars.None;
        base.Attach(scrollBarControl, target, scrollOrientation);
        
        // Only events that change the extent along the chosen axis are hooked; Dispose removes the
        // same set, chosen by the stored orientation.
        if (scrollOrientation == ScrollOrientation.HorizontalScroll)
        {
            grid.ColumnWidthChanged += (new DataGridViewColumnEventHandler(OnTargetChanged));
            grid.ColumnDividerWidthChanged += (new DataGridViewColumnEventHandler(OnTargetChanged));
            grid.ColumnAdded += (new DataGridViewColumnEventHandler(OnTargetChanged));
            grid.ColumnRemoved += (new DataGridViewColumnEventHandler(OnTargetChanged));
        }
        else
        {
            grid.RowHeightChanged += (new DataGridViewRowEventHandler(OnTargetChanged));
            grid.RowsAdded += (new DataGridViewRowsAddedEventHandler(OnTargetChanged));
            grid.RowsRemoved += (new DataGridViewRowsRemovedEventHandler(OnTargetChanged));
            grid.UserAddedRow += (new DataGridViewRowEventHandler(OnTargetChanged));
            grid.UserDeletedRow += (new DataGridViewRowEventHandler(OnTargetChanged));
        }
        return;
    }
    
    public override void Dispose()
    {
        base.Dispose();
        // A new delegate for the same method and instance compares equal to the one added, so each
        // -= removes its matching subscription.
        if (orientation == ScrollOrientation.HorizontalScroll)
        {
            grid.ColumnWidthChanged -= (new DataGridViewColumnEventHandler(OnTargetChanged));
            grid.ColumnDividerWidthChanged -= (new DataGridViewColumnEventHandler(OnTargetChanged));
            grid.ColumnAdded -= (new DataGridViewColumnEventHandler(OnTargetChanged));
            grid.ColumnRemoved -= (new DataGridViewColumnEventHandler(OnTargetChanged));
        }
        else
        {
            grid.RowHeightChanged -= (new DataGridViewRowEventHandler(OnTargetChanged));
            grid.RowsAdded -= (new DataGridViewRowsAddedEventHandler(OnTargetChanged));
            grid.RowsRemoved -= (new DataGridViewRowsRemovedEventHandler(OnTargetChanged));
            grid.UserAddedRow -= (new DataGridViewRowEventHandler(OnTargetChanged));
            grid.UserDeletedRow -= (new DataGridViewRowEventHandler(OnTargetChanged));
        }
    }
    
    private ScrollHelper.ScrollState CalculateMetrics()
    {
        ScrollHelper.ScrollState metrics = default(ScrollHelper.ScrollState);
        ScrollHelper.ScrollState defaults = default(ScrollHelper.ScrollState);
        
        defaults.Maximum = 100;
        defaults.Minimum = 0;
        defaults.LargeChange = 0;
        defaults.SmallChange = 1;
        defaults.Visible = true;
        defaults.Enabled = true;
        metrics = defaults;
        
        // Horizontal metrics are in pixels, with one page equal to the grid's width and one step
        // equal to one line of its font.
        if (orientation != ScrollOrientation.VerticalScroll)
        {
            metrics.LargeChange = grid.Width;
            metrics.SmallChange = grid.Font.Height;
            metrics.Minimum = 0;
            // With row headers 40 wide and columns of 100 and 150, Maximum becomes 41 + 250 = 291;
            // on a 300-pixel-wide grid that is below Width, so the bar is disabled.
            metrics.Maximum = grid.RowHeadersVisible ? grid.RowHeadersWidth + 1 : 1;
            
            foreach (DataGridViewColumn column in grid.Columns)
            {
                metrics.Maximum = (metrics.Maximum + column.Width);
            }
            
            if (metrics.Maximum < grid.Width)
            {
                metrics.Enabled = (false);
            }
        }
        else
        {
            // Vertical metrics count rows, not pixels. With 20 rows that all fit on screen,
            // DisplayedRowCount returns 20, which equals Maximum, so the bar is disabled.
            metrics.Maximum = grid.RowCount;
            metrics.LargeChange = grid.DisplayedRowCount(true);
            metrics.SmallChange = 1;
            metrics.Minimum = 0;
            
            if (metrics.LargeChange == metrics.Maximum)
            {
                metrics.Enabled = (false);
            }
        }

        // A zero page size, such as a zero-width grid or no displayed rows, leaves nothing to
        // scroll through.
        if (metrics.LargeChange == 0)
        {
            metrics.Enabled = (false);
        }
        
        return metrics;
    }

    protected override void OnValueChanged(EventArgs e)
    {
        base.OnValueChanged(e);
        
        try
        {
            // Reads Value by property name through the base helper, so the bar can be any control
            // that exposes an integer Value.
            int value = ScrollHelperBase.GetPropertyValue(scrollBar, "Value");
                        
            if (orientation == ScrollOrientation.HorizontalScroll)
            {
                // The horizontal value is a pixel offset, while the vertical value is the index of
                // the first displayed row, matching the units set in CalculateMetrics.
                grid.HorizontalScrollingOffset = value;
            }
            else
            {
                grid.FirstDisplayedScrollingRowIndex = value;
            }
        }
        catch
        {
        }
    }
    
    public override void UpdateScrollBar()
    {
        ScrollHelper.ScrollState metrics = default(ScrollHelper.ScrollState);
        // Runs the base update first, then applies the freshly computed range; Enabled is set
        // directly on the bar control.
        base.UpdateScrollBar();
        
        metrics = CalculateMetrics();
        
        SetMaximum(metrics.Maximum);
        SetMinimum(metrics.Minimum);
        SetSmallChange(metrics.SmallChange);
        SetLargeChange(metrics.LargeChange);
        scrollBar.Enabled = (metrics.Enabled);
    }
}
