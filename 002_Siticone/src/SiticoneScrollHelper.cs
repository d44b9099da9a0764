/*
 * Creates a scroll helper for a UserControl from one of four scrollbar kinds: the standard
 * WinForms horizontal or vertical bar, or the Siticone ones. Each constructor passes the control,
 * the bar, the matching orientation and the mouse-wheel flag to InitializeScrollHelper.
 */
using Siticone.Desktop.UI.WinForms;
using System.Windows.Forms;
using static Siticone.Desktop.UI.Utilities.Helpers.ReflectionHelper;

internal class SiticoneScrollHelper : ScrollHelperBase
{
    /// <summary>
    /// autoHandleMouseWheels defaults to true in all four constructors.
    /// </summary>
    public SiticoneScrollHelper(UserControl form, System.Windows.Forms.HScrollBar hscrollBar, bool autoHandleMouseWheels = true) =>
        InitializeScrollHelper(form, hscrollBar, ScrollOrientation.HorizontalScroll, autoHandleMouseWheels);

    public SiticoneScrollHelper(UserControl form, VScrollBar vscrollBar, bool autoHandleMouseWheels = true) =>
        InitializeScrollHelper(form, vscrollBar, ScrollOrientation.VerticalScroll, autoHandleMouseWheels);

    public SiticoneScrollHelper(UserControl form, SiticoneHScrollBar hscrollBar, bool autoHandleMouseWheels = true) =>
        InitializeScrollHelper(form, hscrollBar, ScrollOrientation.HorizontalScroll, autoHandleMouseWheels);

    public SiticoneScrollHelper(UserControl form, SiticoneVScrollBar vscrollBar, bool autoHandleMouseWheels = true) =>
        InitializeScrollHelper(form, vscrollBar, ScrollOrientation.VerticalScroll, autoHandleMouseWheels);
}
