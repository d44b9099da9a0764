using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Binds a scroll bar to a text box through TextBoxScrollBar.
    /// </summary>
    internal class TextBoxScrollBinding : ScrollBindingBase
    {
        public TextBoxScrollBinding(TextBox textBox, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(textBox, scrollBar))
        {
        }

        public TextBoxScrollBinding(SiticoneTextBox textBox, SiticoneHScrollBar scrollBar, bool autoLayout)
            : base(Bind(textBox.InnerTextBox, scrollBar))
        {
        }

        private static TextBoxScrollBar Bind(TextBox textBox, SiticoneHScrollBar scrollBar)
        {
            var binder = new TextBoxScrollBar();
            binder.Initialize(scrollBar, textBox, OrientationOf(scrollBar));
            return Updated(binder);
        }
    }
}
