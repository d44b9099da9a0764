/*
 * Pairs a ListView with a separate scroll bar control (standard or Siticone, vertical or
 * horizontal) and keeps the two in step. Create stores both controls, hooks the scroll bar's
 * Scroll event and several ListView events, and then runs SetNecessaryValues. That method moves
 * the bar into the ListView's parent, places it along the ListView's edge, and copies range, step
 * sizes and position from ScrollHelper onto the bar. Any ListView event reruns that sync. Moving
 * the bar sets the ListView's TopItem. Dispose removes the event handlers.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms;
using ScrollBars = System.Windows.Forms.ScrollBars;
using ScrollEventArgs = System.Windows.Forms.ScrollEventArgs;
using ScrollEventHandler = System.Windows.Forms.ScrollEventHandler;
using ScrollOrientation = System.Windows.Forms.ScrollOrientation;
using VScrollBar = System.Windows.Forms.VScrollBar;

internal class SiticoneScrollBoxHelper : IDisposable
{
    private ScrollOrientation _scrollOrientation;
    private bool _allowHide;
    /// <summary>
    /// Either a VScrollBar, HScrollBar, SiticoneVScrollBar or SiticoneHScrollBar.
    /// BindToMajorElement, UnbindToMajorElement and SetNecessaryValues pattern-match on these
    /// types. Any other control gets no Scroll handler and no range sync.
    /// </summary>
    private Control _scrollBar;
    private ListView _majorElement;
    private bool _disposed;
    /// <summary>
    /// Starts true but is overwritten in Create with the ListView's design-mode result. While it is
    /// true, the resize methods position the bar but leave its Visible flag alone.
    /// </summary>
    private bool _showScrollingWhenDataIsInsufficient = true;
    public ScrollOrientation ScrollOrientation
    {
        get => _scrollOrientation;
        private set => _scrollOrientation = value;
    }
    /// <summary>
    /// Cached range values read from ScrollHelper in SetNecessaryValues and then pushed onto
    /// whichever scroll bar type is held.
    /// </summary>
    private int ViewLargeChange { get; set; }
    private int ViewMinimum { get; set; }
    private int ViewMaximum { get; set; }
    private int ViewSmallChange { get; set; }
    /// <summary>
    /// Reads the ListView's current scroll position through ScrollHelper. Writing it scrolls by
    /// making the item at that index the TopItem, only in Details view. An out-of-range index or
    /// any other failure is swallowed, so a bad value leaves the view where it was.
    /// </summary>
    private int Value
    {
        get => ScrollHelper.GetScrollPosition(_majorElement, ScrollOrientation);
        set
        {
            if (_majorElement.View != View.Details) return;
            try
            {
                _majorElement.TopItem = _majorElement.Items[value];
            }
            catch
            {
                // ignored
            }
        }
    }
    public SiticoneScrollBoxHelper(ListView majorElment, VScrollBar scrollBar, bool allowHide = true)
    {
        Create(majorElment, scrollBar, ScrollOrientation.VerticalScroll, allowHide);
    }

    public SiticoneScrollBoxHelper(ListView majorElment, SiticoneVScrollBar scrollBar, bool allowHide = true)
    {
        Create(majorElment, scrollBar, ScrollOrientation.VerticalScroll, allowHide);
    }

    /// <summary>
    /// If either control is null, nothing is stored or hooked and the helper stays inert. Binding
    /// happens before the first sync, so later ListView events resync from the start.
    /// </summary>
    private void Create(ListView? majorElment,
        Control? scrollbar,
        ScrollOrientation scrollOrientation,
        bool allowHide = true)
    {
        if (majorElment == null) return;
        if (scrollbar == null) return;
        ScrollOrientation = scrollOrientation;
        _majorElement = majorElment;
        _scrollBar = scrollbar;
        _showScrollingWhenDataIsInsufficient = _majorElement.IsInDesignMode();
        _allowHide = allowHide;
        BindToMajorElement();
        SetNecessaryValues();
    }

    /// <summary>
    /// Tells whether the ListView's own scroll bars include this helper's orientation. For example,
    /// VerticalScroll with Both or Vertical gives true, and with Horizontal or None gives false.
    /// </summary>
    private bool ValidateRange(ScrollBars scrollbars)
    {
        if (ScrollOrientation == ScrollOrientation.VerticalScroll)
        {
            return scrollbars == ScrollBars.Vertical || scrollbars == ScrollBars.Both;
        }

        return scrollbars == ScrollBars.Horizontal || scrollbars == ScrollBars.Both;
    }

    private void BindToMajorElement()
    {
        if (_majorElement == null) return;
        switch (_scrollBar)
        {
            case VScrollBar vsb:
                vsb.Scroll += OnScroll;
                break;
            case SiticoneVScrollBar svsb:
                svsb.Scroll += OnScroll;
                break;
            case HScrollBar hsb:
                hsb.Scroll += OnScroll;
                break;
            case SiticoneHScrollBar shsb:
                shsb.Scroll += OnScroll;
                break;
        }

        _majorElement.MouseWheel += OnMouseWheel;
        _majorElement.Resize += OnResize;
        _majorElement.LocationChanged += OnLocationChanged;
        _majorElement.ControlAdded += OnControlAdded;
        _majorElement.ControlRemoved += OnControlRemoved;
    }

    private void UnbindToMajorElement()
    {
        if (_majorElement == null) return;
        switch (_scrollBar)
        {
            case VScrollBar vsb:
                vsb.Scroll -= OnScroll;
                break;
            case SiticoneVScrollBar svsb:
                svsb.Scroll -= OnScroll;
                break;
            case HScrollBar hsb:
                hsb.Scroll -= OnScroll;
                break;
            case SiticoneHScrollBar shsb:
                shsb.Scroll -= OnScroll;
                break;
        }

        _majorElement.MouseWheel -= OnMouseWheel;
        _majorElement.Resize -= OnResize;
        _majorElement.LocationChanged -= OnLocationChanged;
        _majorElement.ControlAdded -= OnControlAdded;
        _majorElement.ControlRemoved -= OnControlRemoved;
    }

    /// <summary>
    /// Overlays the bar on the ListView's right edge. It is skipped when hiding is not allowed,
    /// when the two controls have different parents, or when the bar sits inside the ListView. With
    /// a border, the bar is shrunk by 2 and inset by 1. Example: a bordered list at (10,20) sized
    /// 200x100 with an 18-wide bar gives Height 98, X = 10+(200-18)-1 = 191 and Y = 21.
    /// </summary>
    private void ResizeVerticalScrollBar(bool firstAttempt)
    {
        var offset = 0;
        var sizeReduction = 0;
        if (!_allowHide) return;
        if (_majorElement.Parent != _scrollBar.Parent) return;
        if (_majorElement == _scrollBar.Parent) return;
        if (_majorElement.BorderStyle != BorderStyle.None)
        {
            sizeReduction = 2;
            offset = 1;
        }

        _scrollBar.Height = _majorElement.Height - sizeReduction;
        _scrollBar.Width = Math.Max(18, SystemInformation.VerticalScrollBarWidth);
        var right = _majorElement.Location.X + (_majorElement.Width - _scrollBar.Width) - offset;
        _scrollBar.Location = new System.Drawing.Point(right, _majorElement.Location.Y + offset);
        _scrollBar.BringToFront();
        // Outside design mode, the bar is shown only when the ListView itself reports a scroll bar
        // in this orientation.
        if (!_showScrollingWhenDataIsInsufficient) _scrollBar.Visible = firstAttempt;
    }

    private void ResizeHorizontalScrollBar(bool firstAttempt)
    {
        var offset = 0;
        var sizeReduction = 0;
        if (!_allowHide) return;
        if (_majorElement.Parent != _scrollBar.Parent) return;
        if (_majorElement == _scrollBar.Parent) return;
        if (_majorElement.BorderStyle != BorderStyle.None)
        {
            sizeReduction = 2;
            offset = 1;
        }

        // When the ListView shows both native bars, the width is reduced by a vertical bar's width
        // so the corner is left free. Example: a bordered width of 300 with an 18-wide bar gives
        // 300-18-2 = 280.
        _scrollBar.Width = ScrollHelper.GetScrollBars(_majorElement) != ScrollBars.Both
            ? _majorElement.Width - sizeReduction
            : _majorElement.Width - Math.Max(18, SystemInformation.VerticalScrollBarWidth) - sizeReduction;
        _scrollBar.Height = Math.Max(18, SystemInformation.HorizontalScrollBarHeight);
        var left = _majorElement.Location.X + offset;
        // Aligns the bar's bottom edge with the ListView's bottom, inset by the border offset.
        var bottom = _majorElement.Location.Y + _majorElement.Height - _scrollBar.Height - offset;
        _scrollBar.Location = new System.Drawing.Point(left, bottom);
        _scrollBar.BringToFront();
        if (!_showScrollingWhenDataIsInsufficient) _scrollBar.Visible = firstAttempt;
    }

    /// <summary>
    /// Any orientation other than VerticalScroll takes the horizontal layout.
    /// </summary>
    private void BringToFront(ScrollBars elementType, bool show)
    {
        if (_scrollBar == null || _majorElement == null) return;
        switch (ScrollOrientation)
        {
            case ScrollOrientation.VerticalScroll:
                ResizeVerticalScrollBar(show);
                break;
            default:
                ResizeHorizontalScrollBar(show);
                break;
        }
    }

    /// <summary>
    /// Reparents the bar next to the ListView. The resize methods return early when the parents
    /// differ, so this has to run first. Failures are ignored and leave the bar where it was.
    /// </summary>
    private void tryAddScrollbarToControl()
    {
        try
        {
            if (_scrollBar.Parent != _majorElement.Parent)
            {
                _scrollBar.Parent?.Controls.Remove(_scrollBar);
                _majorElement.Parent.Controls.Add(_scrollBar);
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Runs on every hooked event and from Invalidate. For any view other than Details, only the
    /// reparenting happens and the bar keeps its old range.
    /// </summary>
    private void SetNecessaryValues()
    {

        tryAddScrollbarToControl();
        if (_majorElement.View != View.Details) return;
        var scrollInfo = ScrollHelper.GetScrollInfo(_majorElement, ScrollOrientation);
        ViewMinimum = scrollInfo.Minimum;
        ViewMaximum = scrollInfo.Maximum;
        var visibleScrollbars = ScrollHelper.GetScrollBars(_majorElement);
        var show = ValidateRange(visibleScrollbars);
        BringToFront(visibleScrollbars, show);
        // A small step is always one item. The large step comes from the page size reported by
        // ScrollHelper.
        ViewSmallChange = 1;
        ViewLargeChange = scrollInfo.LargeChange;

        var ssvb = _scrollBar as SiticoneVScrollBar;
        if (ssvb != null)
        {
            // Each property is written only when it differs, and Minimum and Maximum are set
            // before Value. A standard ScrollBar throws when Value falls outside Minimum..Maximum,
            // so this order matters.
            if (ssvb.Minimum != ViewMinimum) ssvb.Minimum = ViewMinimum;
            if (ssvb.Maximum != ViewMaximum) ssvb.Maximum = ViewMaximum;
            if (ssvb.LargeChange != ViewLargeChange) ssvb.LargeChange = ViewLargeChange;
            if (ssvb.SmallChange != ViewSmallChange) ssvb.SmallChange = ViewSmallChange;
            // Value is read through the property above, so each comparison and assignment queries
            // ScrollHelper again.
            if (ssvb.Value != Value) ssvb.Value = Value;
            return;
        }

        var vsb = _scrollBar as VScrollBar;
        if (vsb != null)
        {
            if (vsb.Minimum != ViewMinimum) vsb.Minimum = ViewMinimum;
            if (vsb.Maximum != ViewMaximum) vsb.Maximum = ViewMaximum;
            if (vsb.LargeChange != ViewLargeChange) vsb.LargeChange = ViewLargeChange;
            if (vsb.SmallChange != ViewSmallChange) vsb.SmallChange = ViewSmallChange;
            if (vsb.Value != Value) vsb.Value = Value;
            return;
        }

        var sshb = _scrollBar as SiticoneHScrollBar;
        if (sshb != null)
        {
            if (sshb.Minimum != ViewMinimum) sshb.Minimum = ViewMinimum;
            if (sshb.Maximum != ViewMaximum) sshb.Maximum = ViewMaximum;
            if (sshb.LargeChange != ViewLargeChange) sshb.LargeChange = ViewLargeChange;
            if (sshb.SmallChange != ViewSmallChange) sshb.SmallChange = ViewSmallChange;
            if (sshb.Value != Value) sshb.Value = Value;
            return;
        }

        var hsb = _scrollBar as HScrollBar;
        if (hsb == null) return;
        if (hsb.Minimum != ViewMinimum) hsb.Minimum = ViewMinimum;
        if (hsb.Maximum != ViewMaximum) hsb.Maximum = ViewMaximum;
        if (hsb.LargeChange != ViewLargeChange) hsb.LargeChange = ViewLargeChange;
        if (hsb.SmallChange != ViewSmallChange) hsb.SmallChange = ViewSmallChange;
        if (hsb.Value != Value) hsb.Value = Value;
    }

    #region EVENTS

    /// <summary>
    /// Resizing, moving, adding or removing child controls, and wheel scrolling can all change
    /// layout or position. Each handler simply resyncs the bar.
    /// </summary>
    private void OnResize(object? sender, EventArgs e)
    {
        SetNecessaryValues();
    }

    private void OnControlAdded(object? sender, ControlEventArgs e)
    {
        SetNecessaryValues();
    }

    private void OnLocationChanged(object? sender, EventArgs e)
    {
        SetNecessaryValues();
    }

    private void OnControlRemoved(object? sender, ControlEventArgs e)
    {
        SetNecessaryValues();
    }

    private void OnMouseWheel(object? sender, MouseEventArgs e)
    {
        SetNecessaryValues();
    }

    /// <summary>
    /// The bar's new position is treated as an item index. For example, NewValue 5 makes Items[5]
    /// the top visible row in Details view.
    /// </summary>
    private void OnScroll(object? sender, ScrollEventArgs e)
    {
        Value = e.NewValue;
    }

    /// <summary>
    /// Lets callers force a resync, for example after changing items, since none of the hooked
    /// events fire for item changes.
    /// </summary>
    public void Invalidate()
    {
        SetNecessaryValues();
    }

    /// <summary>
    /// This destructor will run only if the Dispose method does not get called.
    /// It gives your base class the opportunity to finalize.
    /// Do not provide destructors in types derived from this class.
    /// </summary>
    ~SiticoneScrollBoxHelper()
    {
        // Runs with disposing false, so the event handlers stay attached and only the disposed
        // flag is set.
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose(bool disposing) executes in two distinct scenarios.
    /// If disposing equals true, the method has been called directly
    /// or indirectly by a user's code. Managed and unmanaged resources
    /// can be disposed.
    /// If disposing equals false, the method has been called by the 
    /// runtime from inside the finalizer and you should not reference 
    /// other objects. Only unmanaged resources can be disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // A second Dispose call returns here, so handlers are never removed twice.
        if (_disposed) return;
        if (disposing)
        {
            // Detaching lets the ListView and scroll bar stop calling into this helper after
            // disposal.
            UnbindToMajorElement();
        }
        _disposed = true;
    }
    #endregion
}
