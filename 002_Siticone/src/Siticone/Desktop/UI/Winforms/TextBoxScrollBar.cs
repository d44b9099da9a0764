/*
 * Drives a custom scroll bar for a TextBox: it turns off the box's own scroll bars, sizes the
 * scroll range from measured text, and feeds the container's value back as the scroll position.
 * Initialize must run first, since it stores the text box and container that every other method
 * reads. UpdateScrollRange takes the figures from MeasureScrollInfo and applies them to the bar
 * and the container, while OnScrollChanged sends movement back the other way. Dispose removes the
 * TextChanged subscription that Initialize adds.
 */
using System.Windows.Forms;
using System.Drawing;
using System;


namespace Siticone.Desktop.UI.WinForms
{
    internal class TextBoxScrollBar : SiticoneScrollBar, IDisposable
    {
        TextBox textBox;
        Control scrollBarContainer;

        protected override bool AutoSize => false;
        public static readonly Size MaximumSize = new Size(int.MaxValue, int.MaxValue);
        public override void Initialize(Control scrollBarContainer, Control targetControl, ScrollOrientation orientation)
        {
            this.textBox = (TextBox)targetControl;
            this.scrollBarContainer = scrollBarContainer;

            // The box's native scroll bars are hidden so that only this bar is shown.
            textBox.ScrollBars = ScrollBars.None;
            textBox.TextChanged += TextBox_TextChanged;
            // A horizontal bar needs unwrapped lines that can run past the box's width;
            // MeasureScrollInfo disables horizontal scrolling whenever WordWrap is on.
            if (orientation == ScrollOrientation.HorizontalScroll)
                textBox.WordWrap = false;

            base.Initialize(scrollBarContainer, targetControl, orientation);
        }

        public override void Dispose()
        {
            base.Dispose();
            // This check covers Dispose being called before Initialize has set the field.
            if (textBox != null)
                textBox.TextChanged -= TextBox_TextChanged;
        }

        ScrollHelper.ScrollState MeasureScrollInfo()
        {
            // The defaults are an enabled range from 0 to 100, and each branch below overrides
            // only what it needs.
            ScrollHelper.ScrollState defaultInfo = new ScrollHelper.ScrollState();
            defaultInfo.Maximum = 100;
            defaultInfo.Minimum = 0;
            defaultInfo.LargeChange = 0;
            defaultInfo.SmallChange = 1;
            defaultInfo.Enabled = true;
            defaultInfo.Visible = true;

            ScrollHelper.ScrollState info = defaultInfo;

            if (orientation == ScrollOrientation.VerticalScroll)
            {
                // A single-line box has nothing to scroll vertically.
                if (!textBox.Multiline)
                {
                    info.Enabled = false;
                }
                else if (!textBox.WordWrap)
                {
                    // One extra line is counted as margin. For example, 3 lines at a font height
                    // of 15 give a line count of 4, and 4*15+15=75 is more than a height of 60, so
                    // scrolling is enabled with a maximum of 4.
                    int lineCount = textBox.Lines.Length + 1;
                    int lineHeight = textBox.Font.Height;

                    if (lineHeight * lineCount + lineHeight > textBox.Height)
                    {
                        info.Minimum = 0;
                        info.Maximum = lineCount;
                        info.LargeChange = CalculateLargeChange(textBox.Height, lineCount, lineHeight * lineCount);
                        info.SmallChange = 1;
                    }
                    else
                    {
                        info.Enabled = false;
                    }
                }
                else
                {
                    Size size = TextRenderer.MeasureText(textBox.Text, textBox.Font, new Size(textBox.Width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    int lineCount = 0;
                    int lineHeight = textBox.Font.Height;
                    int remainingHeight = size.Height;

                    // This counts lines by rounding up, then adds one. For example, a measured
                    // height of 40 at a line height of 15 goes 40, 25, 10, -5, which gives 3 lines
                    // and then 4.
                    while (remainingHeight > 0)
                    {
                        remainingHeight -= lineHeight;
                        lineCount++;
                    }
                    lineCount++;

                    if (lineHeight * lineCount + lineHeight > textBox.Height)
                    {
                        info.Minimum = 0;
                        info.Maximum = lineCount;
                        info.LargeChange = CalculateLargeChange(textBox.Height, lineCount, lineHeight * lineCount);
                        info.SmallChange = 1;
                    }
                    else
                    {
                        info.Enabled = false;
                    }
                }
            }
            else
            {
                // The text is measured without a width limit, so the result is the unwrapped text
                // width in pixels.
                Size size = TextRenderer.MeasureText(textBox.Text, textBox.Font);
                int textWidth = size.Width;

                if (textBox.WordWrap)
                {
                    info.Enabled = false;
                }
                else if (textWidth > textBox.Width)
                {
                    // The range is in pixels. For example, text 500 wide in a box 200 wide gives a
                    // maximum of 500, a large change of 200 and a small change of one font height.
                    info.Minimum = 0;
                    info.Maximum = textWidth;
                    info.LargeChange = Math.Min(textWidth, textBox.Width);
                    info.SmallChange = textBox.Font.Height;
                }
                else
                {
                    info.Enabled = false;
                }
            }

            return info;
        }

        protected override void OnScrollChanged(EventArgs e)
        {
            base.OnScrollChanged(e);
            // The position is read by property name from the container.
            int value = SiticoneScrollBar.GetPropertyValue(scrollBarContainer, "Value");
            SetScrollValue(value);
        }

        public override void UpdateScrollRange()
        {
            base.UpdateScrollRange();
            ScrollHelper.ScrollState info = MeasureScrollInfo();
            SetMaximum(info.Maximum);
            SetMinimum(info.Minimum);
            SetSmallChange(info.SmallChange);
            SetLargeChange(info.LargeChange);
            // This disables the container when the content fits.
            scrollBarContainer.Enabled = info.Enabled;
        }
    }
}
