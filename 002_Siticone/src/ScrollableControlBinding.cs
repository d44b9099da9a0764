using System;
using System.Drawing;
using System.Windows.Forms;

internal class ScrollableControlBinding : ScrollBinding, IDisposable
{
    private ScrollableControl _container;
    private Control _scrollBar;
    private ScrollHelper.ScrollState _lastState;

    /// <summary>
    /// Sets the scroll bar and the scroll container.
    /// </summary>
    /// <param name="scrollBar">The scroll bar.</param>
    /// <param name="target">The scroll container.</param>
    /// <param name="orientation">The scroll orientation.</param>
    /// <exception cref="InvalidCastException">If the container does not inherit from System.Windows.Forms.ScrollableControl</exception>
    public override void Bind(Control scrollBar, Control target, ScrollOrientation orientation)
    {
        _container = (ScrollableControl)target;
        _container.ControlAdded += OnTargetControlsChanged;
        _container.ControlRemoved += OnTargetControlsChanged;
        _container.AutoScroll = true;

        _scrollBar = scrollBar;

        base.Bind(scrollBar, target, orientation);
        SetUpdateTimer(true, 300);
    }

    /// <summary>
    /// Releases all resources used by this <see cref="ScrollableControlBinding"/>.
    /// </summary>
    /// <filterpriority>2</filterpriority>
    public override void Dispose()
    {
        base.Dispose();
        _container.ControlAdded -= OnTargetControlsChanged;
        _container.ControlRemoved -= OnTargetControlsChanged;
    }

    protected override bool HandlesValueChanges => false;

    /// <summary>
    /// Scrolls the container to the value of the scroll bar.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnValueChanged(EventArgs e)
    {
        base.OnValueChanged(e);
        var value = ScrollBinding.GetProperty(_scrollBar, "Value");
        if (Orientation == ScrollOrientation.VerticalScroll)
        {
            var current = _container.AutoScrollPosition;
            _container.AutoScrollPosition = new Point(-current.X, value);
        }
        else
        {
            var current = _container.AutoScrollPosition;
            _container.AutoScrollPosition = new Point(value, -current.Y);
        }
    }
    /// <summary>
    /// Updates the scroll bar from the scroll state of the container.
    /// </summary>
    public override void UpdateScrollBar()
    {
        var info = default(ScrollHelper.ScrollState);
        base.UpdateScrollBar();
        info = GetScrollInfo();
        if (info.Value != _lastState.Value || info.Minimum != _lastState.Minimum || info.Maximum != _lastState.Maximum || info.LargeChange != _lastState.LargeChange)
        {
            SetMaximum(info.Maximum);
            SetMinimum(info.Minimum);
            SetSmallChange(Orientation == ScrollOrientation.HorizontalScroll ? _container.Font.Height : 1);
            SetLargeChange(info.LargeChange);
            SetValue(info.Value);
            _lastState = info;
        }
        if (info.LargeChange == 0 || info.LargeChange > info.Maximum || _container.Controls.Count == 0)
        {
            _scrollBar.Enabled = false;
            return;
        }
        _scrollBar.Enabled = true;
    }
}
