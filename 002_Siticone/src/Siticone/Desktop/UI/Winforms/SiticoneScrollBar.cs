using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The base of the text box scroll binding; AutoSize false leaves the scrolling of the box to the binding.
    /// </summary>
    internal abstract class SiticoneScrollBar : ScrollBarAdapter
    {
        protected virtual bool AutoSize => true;

        protected override bool UseNativeScrolling => AutoSize;

        public virtual void Initialize(Control scrollBarContainer, Control targetControl, ScrollOrientation orientation)
        {
            Bind(scrollBarContainer, targetControl, orientation);
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            OnTargetChanged(sender, e);
        }

        protected override void OnScrollBarValueChanged(EventArgs e)
        {
            base.OnScrollBarValueChanged(e);
            OnScrollChanged(e);
        }

        protected virtual void OnScrollChanged(EventArgs e)
        {
        }

        public override void UpdateScrollBar()
        {
            base.UpdateScrollBar();
            UpdateScrollRange();
        }

        public virtual void UpdateScrollRange()
        {
        }

        protected void SetScrollValue(int value)
        {
            ScrollTo(value);
        }
    }
}
