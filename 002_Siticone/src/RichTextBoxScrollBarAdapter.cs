/*
 * Drives a separate scroll bar control for a RichTextBox whose built-in scroll bars are turned
 * off, sizing the bar from measured text instead of native scroll info. Attach hides the box's own
 * bars, hooks its TextChanged and hands off to the base adapter. UpdateScrollBar computes a range
 * with GetScrollInfo and pushes it to the bar, and moving the bar scrolls the box to the bar's
 * Value. Dispose unhooks the TextChanged handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class RichTextBoxScrollBarAdapter : ScrollBarAdapter, IDisposable
{
	private RichTextBox richTextBox;

	private Control scrollBar;

	protected override bool UseNativeScrolling => false;

	public override void Attach(Control scrollBar, Control target, ScrollOrientation orientation)
	{
		richTextBox = (RichTextBox)target;
		this.scrollBar = scrollBar;
		richTextBox.ScrollBars = RichTextBoxScrollBars.None;
		richTextBox.TextChanged += OnTargetChanged;
		if (orientation == ScrollOrientation.HorizontalScroll)
		{
			// Horizontal scrolling needs unwrapped lines, because GetScrollInfo disables the
			// horizontal bar whenever WordWrap is on.
			richTextBox.WordWrap = false;
		}
		base.Attach(scrollBar, target, orientation);
	}

	public override void Dispose()
	{
		base.Dispose();
		if (richTextBox != null)
		{
			richTextBox.TextChanged -= OnTargetChanged;
		}
	}

	private ScrollHelper.ScrollState GetScrollInfo()
	{
		ScrollHelper.ScrollState defaults = default(ScrollHelper.ScrollState);
		defaults.Maximum = 100;
		defaults.Minimum = 0;
		defaults.LargeChange = 0;
		defaults.SmallChange = 1;
		defaults.Enabled = true;
		defaults.Visible = true;
		ScrollHelper.ScrollState info = defaults;
		// The horizontal range is in pixels. For example, text 500 px wide in a 200 px box gives
		// Maximum 500 and LargeChange 200.
		if (orientation != ScrollOrientation.VerticalScroll)
		{
			Size textSize = TextRenderer.MeasureText(richTextBox.Text, richTextBox.Font);
			int textWidth = textSize.Width;
			if (richTextBox.WordWrap || textWidth <= richTextBox.Width)
			{
				info.Enabled = false;
				return info;
			}
			info.Minimum = 0;
			info.Maximum = textWidth;
			info.LargeChange = Math.Min(textWidth, richTextBox.Width);
			info.SmallChange = richTextBox.Font.Height;
			return info;
		}
		if (!richTextBox.Multiline)
		{
			info.Enabled = false;
			return info;
		}
		if (richTextBox.WordWrap)
		{
			Size wrappedSize = TextRenderer.MeasureText(richTextBox.Text, richTextBox.Font, new Size(richTextBox.Width, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
			int lineCount = 0;
			int lineHeight = richTextBox.Font.Height;
			int remainingHeight = wrappedSize.Height;
			// Rounds up the wrapped height to whole lines. A height of 45 with 15 px lines gives
			// 3, and the extra increment below makes it 4. Empty text measures 0, which leaves 1.
			while (remainingHeight > 0)
			{
				remainingHeight -= lineHeight;
				lineCount++;
			}
			lineCount++;
			// The bar is enabled only when the lines plus one spare line exceed the box. With 15
			// px lines, 4 lines give 75, which exceeds a 60 px box.
			if (lineHeight * lineCount + lineHeight > richTextBox.Height)
			{
				info.Minimum = 0;
				info.Maximum = lineCount;
				info.LargeChange = CalculateLargeChange(richTextBox.Height, lineCount, lineHeight * lineCount);
				info.SmallChange = 1;
			}
			else
			{
				info.Enabled = false;
			}
			return info;
		}
		// Without wrapping, each Lines entry counts as one line, plus one spare line.
		int lines = richTextBox.Lines.Length + 1;
		int fontHeight = richTextBox.Font.Height;
		if (fontHeight * lines + fontHeight <= richTextBox.Height)
		{
			info.Enabled = false;
		}
		else
		{
			info.Minimum = 0;
			info.Maximum = lines;
			info.LargeChange = CalculateLargeChange(richTextBox.Height, lines, fontHeight * lines);
			info.SmallChange = 1;
		}
		return info;
	}

	protected override void OnScrollBarValueChanged(EventArgs e)
	{
		ScrollTo(ScrollBarAdapter.GetPropertyValue(scrollBar, "Value"));
		base.OnScrollBarValueChanged(e);
	}

	public override void UpdateScrollBar()
	{
		ScrollHelper.ScrollState info = default(ScrollHelper.ScrollState);
		base.UpdateScrollBar();
		info = GetScrollInfo();
		SetMaximum(info.Maximum);
		SetMinimum(info.Minimum);
		SetLargeChange(info.LargeChange);
		SetSmallChange(info.SmallChange);
		// A disabled bar still receives the range values set above.
		scrollBar.Enabled = info.Enabled;
	}
}
