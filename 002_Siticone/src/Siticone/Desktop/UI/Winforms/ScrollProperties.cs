using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The base of the list scroll bindings; WrapAround false leaves the scrolling of the list to the binding.
    /// </summary>
    internal abstract class ScrollProperties : ScrollBarAdapter
    {
        protected virtual bool WrapAround => true;

        protected override bool UseNativeScrolling => WrapAround;

        protected void OnColumnWidthChanged(object sender, EventArgs e)
        {
            OnTargetChanged(sender, e);
        }

        protected void SetTimer(bool enabled, int interval)
        {
            SetUpdateTimer(enabled, interval);
        }

        protected override void OnScrollBarValueChanged(EventArgs e)
        {
            base.OnScrollBarValueChanged(e);
            OnInfoLoaded(e);
        }

        protected virtual void OnInfoLoaded(EventArgs e)
        {
        }

        public override void UpdateScrollBar()
        {
            base.UpdateScrollBar();
            UpdateScroll();
        }

        public virtual void UpdateScroll()
        {
        }

        protected void SetIndex(int index)
        {
            ScrollTo(index);
        }

        internal static int GetPropValue(Control control, string name)
        {
            return GetIntProperty(control, name);
        }
    }
}
