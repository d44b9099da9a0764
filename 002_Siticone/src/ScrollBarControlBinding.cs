using System;
using System.Windows.Forms;
using Siticone.Desktop.UI.Utilities.Helpers;

internal class ScrollBarControlBinding : ScrollBinding, IDisposable
{
    private Control _source;
    private Control _target;
    private bool _updating;

    /// <summary>
    /// Copies range and position of the source scroll bar to the target.
    /// </summary>
    public override void UpdateScrollBar()
    {
        base.UpdateScrollBar();

        var max = ScrollBinding.GetProperty(_source, "Maximum");
        var min = ScrollBinding.GetProperty(_source, "Minimum");
        var large = ScrollBinding.GetProperty(_source, "LargeChange");
        var small = ScrollBinding.GetProperty(_source, "SmallChange");
        var val = ScrollBinding.GetProperty(_source, "Value");

        ScrollBinding.SetProperty(_target, "Maximum", max);
        ScrollBinding.SetProperty(_target, "Minimum", min);
        ScrollBinding.SetProperty(_target, "LargeChange", large);
        ScrollBinding.SetProperty(_target, "SmallChange", small);

        _updating = true;
        ScrollBinding.SetProperty(_target, "Value", val);
        _updating = false;
    }

    /// <summary>
    /// Passes the value of the target scroll bar back to the source.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnValueChanged(EventArgs e)
    {
        if (_updating == false)
        {
            ScrollBinding.SetProperty(_source, "Value", ScrollBinding.GetProperty(_target, "Value"));
        }
        _updating = false;
        base.OnValueChanged(e);
    }
    /// <summary>
    /// Binds the scroll bar to the source scroll bar.
    /// </summary>
    /// <param name="scrollBar">The scroll bar.</param>
    /// <param name="target">The source scroll bar.</param>
    /// <param name="orientation">The scroll orientation.</param>
    public override void Bind(Control scrollBar, Control target, ScrollOrientation orientation)
    {
        _source = target;
        _target = scrollBar;
        ReflectionHelper.AssociateMethodWithEvent(this, _source, new Action<object, ScrollEventArgs>(OnSourceScroll).Method, "Scroll", true);

        base.Bind(scrollBar, target, orientation);
        UpdateScrollBar();
    }
    /// <summary>
    /// Releases all resources used by this <see cref="ScrollBarControlBinding"/>.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        ReflectionHelper.AssociateMethodWithEvent(this, _source, new Action<object, ScrollEventArgs>(OnSourceScroll).Method, "Scroll", false);
    }
    private void OnSourceScroll(object sender, ScrollEventArgs e)
    {
        _updating = true;
        ScrollBinding.SetProperty(_target, "Value", e.NewValue);
        _updating = false;
    }

}
