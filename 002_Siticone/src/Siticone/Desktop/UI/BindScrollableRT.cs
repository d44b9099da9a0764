using System.Windows.Forms;

namespace Siticone.Desktop.UI
{
    internal class BindScrollableRT : BindScrollableRTBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollableRT"/> class.
        /// </summary>
        /// <param name="container">The rich text box to add scrolling to.</param>
        /// <param name="scrollBar">The HScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollableRT(RichTextBox container, HScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.HorizontalScroll, setMainWindowSize);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollableRT"/> class.
        /// </summary>
        /// <param name="container">The rich text box to add scrolling to.</param>
        /// <param name="scrollBar">The VScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollableRT(RichTextBox container, VScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.VerticalScroll, setMainWindowSize);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollableRT"/> class.
        /// </summary>
        /// <param name="container">The rich text box to add scrolling to.</param>
        /// <param name="scrollBar">The HScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollableRT(RichTextBox container, Siticone.Desktop.UI.WinForms.SiticoneHScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.HorizontalScroll, setMainWindowSize);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindScrollableRT"/> class.
        /// </summary>
        /// <param name="container">The rich text box to add scrolling to.</param>
        /// <param name="scrollBar">The VScrollBar to use for scrolling.</param>
        /// <param name="setMainWindowSize">if set to <c>true</c> [set main window size].</param>
        public BindScrollableRT(RichTextBox container, Siticone.Desktop.UI.WinForms.SiticoneVScrollBar scrollBar, bool setMainWindowSize = true) => Bind(container, scrollBar, ScrollOrientation.VerticalScroll, setMainWindowSize);
    }
}
