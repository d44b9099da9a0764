using System.Windows.Forms;

namespace Siticone.Desktop.UI
{
    internal class BindScrollable : BindScrollableBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollable"/> class.
        /// </summary>
        /// <param name="container">The container to add scrolling to.</param>
        /// <param name="scrollBar">The HScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollable(Panel container, HScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.HorizontalScroll, setMainWindowSize);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollable"/> class.
        /// </summary>
        /// <param name="container">The container to add scrolling to.</param>
        /// <param name="scrollBar">The VScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollable(Panel container, VScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.VerticalScroll, setMainWindowSize);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollable"/> class.
        /// </summary>
        /// <param name="container">The container to add scrolling to.</param>
        /// <param name="scrollBar">The HScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollable(Panel container, Siticone.Desktop.UI.WinForms.SiticoneHScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.HorizontalScroll, setMainWindowSize);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollable"/> class.
        /// </summary>
        /// <param name="container">The container to add scrolling to.</param>
        /// <param name="scrollBar">The VScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollable(Panel container, Siticone.Desktop.UI.WinForms.SiticoneVScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.VerticalScroll, setMainWindowSize);
    }
}
