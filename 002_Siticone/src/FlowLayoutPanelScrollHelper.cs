/// <summary>
/// Pairs a FlowLayoutPanel with one of four scroll bar types through the base class's Attach. Each
/// constructor differs only in the bar type it accepts, and derives the scroll orientation from
/// that type so callers never pass it.
/// </summary>
internal class FlowLayoutPanelScrollHelper : ScrollHelperBase {
    /// <summary>
    /// The enabled argument defaults to true and is forwarded unchanged to Attach.
    /// </summary>
    public FlowLayoutPanelScrollHelper(System.Windows.Forms.FlowLayoutPanel panel, System.Windows.Forms.HScrollBar scrollBar, bool enabled = true) {
        Attach(panel, scrollBar, System.Windows.Forms.ScrollOrientation.HorizontalScroll, enabled);
    }
    public FlowLayoutPanelScrollHelper(System.Windows.Forms.FlowLayoutPanel panel, System.Windows.Forms.VScrollBar scrollBar, bool enabled = true) {
        Attach(panel, scrollBar, System.Windows.Forms.ScrollOrientation.VerticalScroll, enabled);
    }
    /// <summary>
    /// The Siticone bars get the same orientation mapping as the standard WinForms bars above.
    /// </summary>
    public FlowLayoutPanelScrollHelper(System.Windows.Forms.FlowLayoutPanel panel, Siticone.Desktop.UI.WinForms.SiticoneHScrollBar scrollBar, bool enabled = true) {
        Attach(panel, scrollBar, System.Windows.Forms.ScrollOrientation.HorizontalScroll, enabled);
    }
    public FlowLayoutPanelScrollHelper(System.Windows.Forms.FlowLayoutPanel panel, Siticone.Desktop.UI.WinForms.SiticoneVScrollBar scrollBar, bool enabled = true) {
        Attach(panel, scrollBar, System.Windows.Forms.ScrollOrientation.VerticalScroll, enabled);
    }
}
