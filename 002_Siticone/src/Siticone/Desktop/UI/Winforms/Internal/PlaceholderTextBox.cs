/*
 * Extends the standard text box to paint a placeholder string in a chosen color over the control,
 * but only while it has a parent, its Text is empty and the placeholder is not empty. Painting
 * happens each time the base window procedure handles message 0x000F. Changing the placeholder
 * text or color calls Invalidate so that message comes again, and so does a Text change that
 * leaves the box empty. The drawing step maps TextAlign and the parent's right-to-left setting to
 * text format flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Internal
{
    [ToolboxItem(false)]
    public class PlaceholderTextBox : TextBox
    {
        private string _placeholderText = string.Empty;
        private Color _placeholderColor = SystemColors.GrayText;

        public PlaceholderTextBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string PlaceholderText
        {
            get { return _placeholderText; }
            set
            {
                if (_placeholderText != value)
                {
                    _placeholderText = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Parent is checked first because UpdatePlaceholder reads Parent.RightToLeft. A null
        /// placeholder counts as empty.
        /// </summary>
        public bool CanShowPlaceholder
            => (Parent != null) && (!string.IsNullOrEmpty(PlaceholderText)) && (string.IsNullOrEmpty(Text));

        [DefaultValue(typeof(Color), "GrayText")]
        public Color PlaceholderTextColor
        {
            get { return _placeholderColor; }
            set
            {
                if (_placeholderColor != value)
                {
                    _placeholderColor = value;
                    Invalidate();
                }
            }
        }

        #region Methods

        protected override void OnTextChanged(EventArgs e)
        {
            if (CanShowPlaceholder)
            {
                Invalidate();
            }
            base.OnTextChanged(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base handler paints first, so the placeholder drawn afterwards stays on top
            // instead of being painted over.
            if (m.Msg == 0x000F)
            {
                UpdatePlaceholder();
            }
        }

        public void UpdatePlaceholder()
        {
            if (CanShowPlaceholder)
            {
                TextFormatFlags flags = default;
                HorizontalAlignment horizontalAlignment = TextAlign;

                if (horizontalAlignment == HorizontalAlignment.Left)
                    flags = TextFormatFlags.Default;
                else if (horizontalAlignment == HorizontalAlignment.Center)
                    flags = TextFormatFlags.HorizontalCenter;
                else if (horizontalAlignment == HorizontalAlignment.Right)
                    flags = TextFormatFlags.Right;

                // Under a right-to-left parent, Left and Right swap and Center stays as it is; for
                // example, Left becomes TextFormatFlags.Right.
                if (Parent.RightToLeft == RightToLeft.Yes)
                {
                    if (horizontalAlignment == HorizontalAlignment.Left)
                        flags = TextFormatFlags.Right;
                    else if (horizontalAlignment == HorizontalAlignment.Right)
                        flags = TextFormatFlags.Default;
                }

                // CreateGraphics returns a new object that this method owns, so it is disposed in
                // finally even if drawing throws.
                var g = CreateGraphics();
                try
                {
                    TextRenderer.DrawText(g, PlaceholderText, Font, ClientRectangle,
                        PlaceholderTextColor, BackColor, TextFormatFlags.Default | flags);
                }
                finally
                {
                    g?.Dispose();
                }
            }
        }

        #endregion Methods
    }
}
