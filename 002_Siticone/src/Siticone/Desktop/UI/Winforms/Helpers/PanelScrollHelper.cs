/*
 * Ties a scrollable container to a separate horizontal or vertical scroll bar, standard or
 * Siticone, by building one ScrollBarController per helper. Disposal and refresh calls are
 * forwarded to that controller.
 */
using System;
using System.Windows.Forms;
using static Siticone.Desktop.UI.WinForms.Helpers.NativeMethods;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    public class PanelScrollHelper : IDisposable
    {
        /// <summary>
        /// Set by whichever constructor runs; every public member delegates to it.
        /// </summary>
        private ScrollBarController BaseController;
        /// <summary>
        /// useBarRange is passed to the controller unchanged and defaults to true in each overload.
        /// </summary>
        public PanelScrollHelper(ScrollableControl owner, HScrollBar scrollBar, bool useBarRange = true)
        {
            BaseController = new ScrollBarController(owner, scrollBar, useBarRange);
        }
        public PanelScrollHelper(ScrollableControl owner, VScrollBar scrollBar, bool useBarRange = true)
        {
            BaseController = new ScrollBarController(owner, scrollBar, useBarRange);
        }
        public PanelScrollHelper(ScrollableControl owner, SiticoneHScrollBar scrollBar, bool useBarRange = true)
        {
            BaseController = new ScrollBarController(owner, scrollBar, useBarRange);
        }
        public PanelScrollHelper(ScrollableControl owner, SiticoneVScrollBar scrollBar, bool useBarRange = true)
        {
            BaseController = new ScrollBarController(owner, scrollBar, useBarRange);
        }

        /// <summary>
        /// Forwards disposal to the controller, which is the helper's only state.
        /// </summary>
        public void Dispose()
        {
            BaseController?.Dispose();
        }
        public void UpdateScrollBar()
        {
            BaseController?.UpdateScrollBar();
        }
    }
}
