using System;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A binding that a scroll bar's BindingContainer makes: it holds the helper that keeps the bar and the
    /// bound control in step, and ends it on Dispose.
    /// </summary>
    internal abstract class ScrollBindingBase : IDisposable
    {
        private readonly IDisposable _helper;

        protected ScrollBindingBase(IDisposable helper)
        {
            _helper = helper;
        }

        /// <summary>
        /// The orientation a bar scrolls in: vertical for a SiticoneVScrollBar.
        /// </summary>
        protected static ScrollOrientation OrientationOf(SiticoneHScrollBar scrollBar)
        {
            return scrollBar is SiticoneVScrollBar ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll;
        }

        /// <summary>
        /// Brings the bar's range and position up to date once the helper is bound.
        /// </summary>
        protected static T Updated<T>(T binder) where T : ScrollBarBinder
        {
            binder.UpdateScrollBar();
            return binder;
        }

        public void Dispose()
        {
            _helper.Dispose();
        }
    }
}
