using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a rich text box through RichTextBoxScrollBarAdapter.
    /// </summary>
    internal class RichTextBoxScrollBinding : ScrollBindingBase
    {
        public RichTextBoxScrollBinding(RichTextBox richTextBox, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(richTextBox, scrollBar))
        {
        }

        private static RichTextBoxScrollBarAdapter Bind(RichTextBox richTextBox, SiticoneHScrollBar scrollBar)
        {
            var binder = new RichTextBoxScrollBarAdapter();
            binder.Attach(scrollBar, richTextBox, OrientationOf(scrollBar));
            return Updated(binder);
        }
    }
}
