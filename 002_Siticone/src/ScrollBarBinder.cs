/*
 * Ties a separate scroll bar control to a target control so each can follow the other, and lets
 * subclasses supply the actual syncing logic. Bind subclasses the target's window, subscribes to
 * layout, wheel and dispose events, and attaches to the scroll bar's Scroll and ValueChanged
 * events by name through ReflectionHelper. Layout changes, timer ticks and some ListView messages
 * all go through RequestUpdate, which calls UpdateScrollBar only while both controls are alive and
 * parented. Scroll bar events reach OnScroll and OnValueChanged unless a wheel scroll started
 * them. The Set* and ScrollTarget helpers then move values between the two controls.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using Siticone.Desktop.UI.Utilities.Helpers;

[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
internal class ScrollBarBinder : NativeWindow
{
    private Control _target;
    private Control _scrollBar;
    private System.Windows.Forms.Timer _updateTimer;
    /// <summary>
    /// Set by a wheel event on the target and cleared by the next Scroll or ValueChanged from the
    /// scroll bar, so that one event is not sent back to the target.
    /// </summary>
    private bool _isWheelScrolling;
    /// <summary>
    /// Set first in Dispose so WndProc stops acting on messages that arrive during or after
    /// teardown.
    /// </summary>
    private bool _isDisposed;
    private ScrollOrientation _orientation;
    private const uint WM_VSCROLL = 277;
    private const uint WM_HSCROLL = 276;
    private const uint LVM_FIRST = 4096;
    private const uint LVM_INSERTITEMA = 4103;
    private const uint LVM_INSERTITEMW = 4173;
    private const uint LVM_DELETEITEM = 4104;
    private const uint LVM_DELETEALLITEMS = 4105;

    /// <summary>
    /// Has no effect before Bind, because Bind creates the timer, and Bind does not start it. Each
    /// Start call also replaces the interval, which defaults to 300 ms.
    /// </summary>
    internal void SetUpdateTimer(bool enabled, int interval = 300)
    {
        if (_updateTimer == null)
            return;

        if (enabled)
        {
            _updateTimer.Interval = interval;
            _updateTimer.Start();
        }
        else
        {
            _updateTimer.Stop();
        }
    }

    /// <summary>
    /// Subclasses the target's window handle, so the target must already have a handle or be able
    /// to create one. The target's MouseWheel is hooked only for vertical binding.
    /// </summary>
    public virtual void Bind(Control scrollBar, Control target, ScrollOrientation orientation)
    {
        Orientation = orientation;
        _target = target;
        _scrollBar = scrollBar;
        AssignHandle(_target.Handle);

        _updateTimer = new System.Windows.Forms.Timer();
        _updateTimer.Interval = 300;
        _updateTimer.Tick += new EventHandler(OnUpdateTimerTick);

        _target.SizeChanged += new EventHandler(OnTargetLayoutChanged);
        _target.VisibleChanged += new EventHandler(OnTargetLayoutChanged);
        _target.FontChanged += new EventHandler(OnTargetLayoutChanged);
        _target.SizeChanged += new EventHandler(OnTargetLayoutChanged);
        _target.Disposed += new EventHandler(OnControlDisposed);
        _scrollBar.Disposed += new EventHandler(OnControlDisposed);

        if (Orientation == ScrollOrientation.VerticalScroll)
            _target.MouseWheel += new MouseEventHandler(OnTargetMouseWheel);

        // The final true flag attaches the handlers here, and Dispose calls the same helper with
        // false.
        ReflectionHelper.AssociateMethodWithEvent(this, _scrollBar, new Action<object, ScrollEventArgs>(OnScrollBarScroll).Method, "Scroll", true);
        ReflectionHelper.AssociateMethodWithEvent(this, _scrollBar, new Action<object, EventArgs>(OnScrollBarValueChanged).Method, "ValueChanged", true);
        // Runs last, after every event is wired, so a subclass override can start syncing right
        // away.
        OnBound(EventArgs.Empty);
    }

    protected virtual void OnBound(EventArgs e)
    {
    }

    /// <summary>
    /// Also runs when either bound control is disposed. Any exception during teardown is swallowed,
    /// so this can be called more than once.
    /// </summary>
    public virtual void Dispose()
    {
        _isDisposed = true;
        try
        {
            System.Windows.Forms.Timer timer = _updateTimer;
            if (timer != null)
                timer.Dispose();

            if (_target != null)
            {
                _target.SizeChanged -= new EventHandler(OnTargetLayoutChanged);
                _target.VisibleChanged -= new EventHandler(OnTargetLayoutChanged);
                _target.FontChanged -= new EventHandler(OnTargetLayoutChanged);
                _target.SizeChanged -= new EventHandler(OnTargetLayoutChanged);
                _target.MouseWheel -= new MouseEventHandler(OnTargetMouseWheel);
                _target.Disposed -= new EventHandler(OnControlDisposed);
            }

            if (_scrollBar != null)
            {
                ReflectionHelper.AssociateMethodWithEvent(this, _scrollBar, new Action<object, ScrollEventArgs>(OnScrollBarScroll).Method, "Scroll", false);
                ReflectionHelper.AssociateMethodWithEvent(this, _scrollBar, new Action<object, EventArgs>(OnScrollBarValueChanged).Method, "ValueChanged", false);
            }
        }
        catch
        {
        }
    }

    private void OnControlDisposed(object sender, EventArgs e)
    {
        Dispose();
    }

    /// <summary>
    /// Sends the wheel event to the scroll bar's own OnMouseWheel handler so the bar moves with the
    /// target.
    /// </summary>
    private void OnTargetMouseWheel(object sender, MouseEventArgs e)
    {
        if (!IsScrollBarAlive)
            return;

        _isWheelScrolling = true;
        if (Orientation == ScrollOrientation.VerticalScroll)
            ReflectionHelper.Read_MethodReturnValue(_scrollBar, "OnMouseWheel", new object[] { e });
    }

    internal void OnTargetLayoutChanged(object sender, EventArgs e)
    {
        RequestUpdate();
    }

    protected bool IsScrollBarAlive
    {
        get
        {
            // A bar that has no Parent counts as not alive, so a bar removed from its form stops
            // receiving updates.
            return _scrollBar != null && !_scrollBar.IsDisposed && _scrollBar.Parent != null;
        }
    }

    protected bool IsTargetAlive
    {
        get
        {
            return _target != null && !_target.IsDisposed && _target.Parent != null;
        }
    }

    protected bool IsBound
    {
        get
        {
            return IsTargetAlive && IsScrollBarAlive;
        }
    }

    protected ScrollHelper.ScrollState GetScrollInfo()
    {
        return ScrollHelper.GetScrollInfo(_target, Orientation);
    }

    protected virtual ScrollOrientation Orientation
    {
        get
        {
            return _orientation;
        }

        private set
        {
            _orientation = value;
        }
    }

    protected virtual bool ShowNativeScrollBars
    {
        get
        {
            return true;
        }
    }

    private void OnScrollBarScroll(object sender, ScrollEventArgs e)
    {
        // Skips the subclass hook when the event came from a wheel scroll. The flag is cleared
        // either way, so only one event is skipped.
        if (IsBound && !_isWheelScrolling)
            OnScroll(e);

        _isWheelScrolling = false;
    }

    protected virtual void OnScroll(ScrollEventArgs e)
    {
    }

    private void OnScrollBarValueChanged(object sender, EventArgs e)
    {
        if (IsBound && !_isWheelScrolling)
            OnValueChanged(e);

        _isWheelScrolling = false;
    }

    protected virtual void OnValueChanged(EventArgs e)
    {
    }

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    protected override void WndProc(ref Message m)
    {
        // The base handler runs first, so the target has already handled the message before any
        // checks below.
        base.WndProc(ref m);

        if (_isDisposed)
            return;

        // Hides both native scroll bars again after every message, because the control can show
        // them again at any time.
        if (!ShowNativeScrollBars)
            ScrollHelper.ShowScrollBar(Handle, (int)ScrollHelper.ScrollBarDirection.SB_BOTH, 0);

        if (!(_target is ListView))
            return;

        uint msg = (uint)m.Msg;
        // Scrolling and item inserts or deletes change a ListView's scroll range without a resize,
        // so these messages also trigger an update.
        if (msg == WM_VSCROLL || msg == WM_HSCROLL
            || msg == LVM_INSERTITEMA || msg == LVM_INSERTITEMW
            || msg == LVM_DELETEITEM || msg == LVM_DELETEALLITEMS)
        {
            RequestUpdate();
        }
    }

    private void RequestUpdate()
    {
        if (IsBound)
            UpdateScrollBar();
    }

    public virtual void UpdateScrollBar()
    {
    }

    internal void SetMaximum(int value)
    {
        SetIntProperty(_scrollBar, "Maximum", value);
    }

    internal void SetMinimum(int value)
    {
        SetIntProperty(_scrollBar, "Minimum", value);
    }

    internal void SetSmallChange(int value)
    {
        SetIntProperty(_scrollBar, "SmallChange", value);
    }

    internal void SetLargeChange(int value)
    {
        SetIntProperty(_scrollBar, "LargeChange", value);
    }

    internal void SetValue(int value)
    {
        SetIntProperty(_scrollBar, "Value", value);
    }

    /// <summary>
    /// For a RichTextBox, a vertical position counts in lines and is turned into pixels. For
    /// example, a position of 3 with a 16-pixel font height becomes 48. Horizontal positions pass
    /// through unchanged.
    /// </summary>
    internal void ScrollTarget(int position)
    {
        RichTextBox richTextBox = _target as RichTextBox;
        if (richTextBox == null)
        {
            ScrollHelper.ScrollControl(_target, position, Orientation);
            return;
        }

        if (Orientation != ScrollOrientation.HorizontalScroll)
            position *= richTextBox.Font.Height;

        ScrollHelper.ScrollRichTextBox(richTextBox, position, Orientation);
    }

    /// <summary>
    /// Rescales a value by the ratio numerator/denominator and rounds it. For example, value 50,
    /// numerator 200 and denominator 100 give 100. A value of zero or less always gives 0.
    /// </summary>
    internal int ScaleValue(float value, float numerator, float denominator)
    {
        if (value <= 0)
            return 0;

        return (int)Math.Round(value * numerator / denominator);
    }

    /// <summary>
    /// Reads through plain reflection and casts to int, so a property of another type throws when
    /// cast.
    /// </summary>
    internal static int GetIntProperty(object target, string name)
    {
        PropertyInfo property = target.GetType().GetProperty(name);
        if (property == null)
            throw new ArgumentException("Matching " + name + " property not found!", name);

        return (int)property.GetValue(target, null);
    }

    /// <summary>
    /// Writes through the component model's property descriptors, so any conversion or change
    /// notification those descriptors provide is applied.
    /// </summary>
    internal static void SetIntProperty(object target, string name, int value)
    {
        PropertyDescriptor property = TypeDescriptor.GetProperties(target)[name];
        if (property == null)
            throw new ArgumentException("Matching " + name + " property not found!", name);

        property.SetValue(target, value);
    }

    private void OnUpdateTimerTick(object sender, EventArgs e)
    {
        RequestUpdate();
    }
}
