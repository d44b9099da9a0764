/*
 * Keeps a separate horizontal or vertical scroll bar in step with a TextBox, a RichTextBox or the
 * inner text box of a SiticoneTextBox. A constructor or Attach stores the pair, subscribes to the
 * text box's text, font, size, key and mouse events and to the bar's Scroll event, then runs
 * UpdateScrollBar. UpdateScrollBar lays the bar over the text box's edge and copies a range into
 * it. The range comes either from the native scroll info or, in manual mode, from text measured by
 * the nested metrics classes. Moving the bar sets Value, which scrolls the text box with posted
 * window messages, and Dispose unhooks every handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms;

internal class TextBoxScrollBarLinker : IDisposable
{
	/// <summary>
	/// Works out a horizontal range in pixels from the measured text width; used only in manual
	/// mode, when the text box reports no native scroll info.
	/// </summary>
	private class HorizontalMetrics
	{
		private int _maximum;

		private int _minimum;

		private int _smallChange;

		private int _largeChange;

		public int Maximum
		{
			get
			{
				return _maximum;
			}
			private set
			{
				_maximum = value;
			}
		}

		public int Minimum
		{
			get
			{
				return _minimum;
			}
			private set
			{
				_minimum = value;
			}
		}

		public int SmallChange
		{
			get
			{
				return _smallChange;
			}
			private set
			{
				_smallChange = value;
			}
		}

		public int LargeChange
		{
			get
			{
				return _largeChange;
			}
			private set
			{
				_largeChange = value;
			}
		}

		/// <summary>
		/// Returns the height of one "A" in the control's font, truncated to an int, and serves as
		/// the line height for SmallChange.
		/// </summary>
		private int GetLineHeight(Control control)
		{
			using Graphics graphics = control.CreateGraphics();
			return (int)graphics.MeasureString("A", control.Font).Height;
		}

		public void ScrollTo(Control control, int position)
		{
			// The wParam puts 4 in the low word and the position in the high word, so 4 is the
			// Win32 SB_THUMBPOSITION code; position 10 gives 4 + 655360 = 655364. The checked
			// block throws OverflowException once position * 65536 passes int.MaxValue, about
			// position 32768. PostMessage queues the message, so the text box scrolls after this
			// returns.
			ScrollHelper.PostMessage(control.Handle, (int)ScrollHelper.WM_HSCROLL, checked(4 + position * 65536), 0);
		}

		public void Measure(Control control)
		{
			int charactersFitted = 0;
			int linesFilled = 0;
			// Controls that are neither TextBox nor RichTextBox keep false and are measured with
			// NoWrap.
			bool wordWrap = false;
			TextBox textBox = control as TextBox;
			if (textBox != null)
			{
				wordWrap = textBox.WordWrap;
			}
			else
			{
				RichTextBox richTextBox = control as RichTextBox;
				if (richTextBox != null)
				{
					wordWrap = richTextBox.WordWrap;
				}
			}
			using StringFormat stringFormat = new StringFormat(wordWrap ? StringFormatFlags.LineLimit : StringFormatFlags.NoWrap);
			using Graphics graphics = control.CreateGraphics();
			// The layout area has zero width, and the measured width of the whole text becomes
			// Maximum below.
			SizeF sizeF = graphics.MeasureString(control.Text, control.Font, new SizeF(0f, (float)control.Height), stringFormat, out charactersFitted, out linesFilled);
			SmallChange = GetLineHeight(control);
			// A page is the visible width plus one line height; for a 200-pixel-wide box with
			// 15-pixel lines that gives 215.
			LargeChange = control.Width + SmallChange;
			Minimum = 0;
			Maximum = (int)sizeF.Width;
		}
	}

	/// <summary>
	/// Vertical counterpart of HorizontalMetrics: the range is the wrapped text height in pixels.
	/// </summary>
	private class VerticalMetrics
	{
		private int _maximum;

		private int _minimum;

		private int _smallChange;

		private int _largeChange;

		public int Maximum
		{
			get
			{
				return _maximum;
			}
			private set
			{
				_maximum = value;
			}
		}

		public int Minimum
		{
			get
			{
				return _minimum;
			}
			private set
			{
				_minimum = value;
			}
		}

		public int SmallChange
		{
			get
			{
				return _smallChange;
			}
			private set
			{
				_smallChange = value;
			}
		}

		public int LargeChange
		{
			get
			{
				return _largeChange;
			}
			private set
			{
				_largeChange = value;
			}
		}

		public void ScrollTo(Control control, int position)
		{
			// A TextBox scrolls by line, so the pixel position is divided by the line height
			// before being packed; a RichTextBox gets the pixel value as is.
			if (control is TextBox)
			{
				ScrollHelper.PostMessage(control.Handle, (int)ScrollHelper.WM_VSCROLL, checked(4 + position / GetLineHeight(control) * 65536), 0);
			}
			else
			{
				ScrollHelper.PostMessage(control.Handle, (int)ScrollHelper.WM_VSCROLL, checked(4 + position * 65536), 0);
			}
		}

		public void Measure(Control control)
		{
			int charactersFitted = 0;
			int linesFilled = 0;
			bool wordWrap = false;
			TextBox textBox = control as TextBox;
			if (textBox != null)
			{
				wordWrap = textBox.WordWrap;
			}
			else
			{
				RichTextBox richTextBox = control as RichTextBox;
				if (richTextBox != null)
				{
					wordWrap = richTextBox.WordWrap;
				}
			}
			using StringFormat stringFormat = new StringFormat(wordWrap ? StringFormatFlags.LineLimit : StringFormatFlags.NoWrap);
			SmallChange = GetLineHeight(control);
			using Graphics graphics = control.CreateGraphics();
			// Width is limited to the control's width, so wrapping text grows the measured height
			// that becomes Maximum.
			SizeF sizeF = graphics.MeasureString(control.Text, control.Font, new SizeF((float)control.Width, 0f), stringFormat, out charactersFitted, out linesFilled);
			// A page is the visible height less one line; a 100-pixel box with 15-pixel lines
			// gives 85.
			LargeChange = control.Height - SmallChange;
			Minimum = 0;
			Maximum = (int)sizeF.Height;
		}

		private int GetLineHeight(Control control)
		{
			using Graphics graphics = control.CreateGraphics();
			return (int)graphics.MeasureString("A", control.Font).Height;
		}
	}

	private ScrollOrientation _orientation;

	private int _maximum;

	private int _minimum;

	private int _smallChange;

	private int _largeChange;

	/// <summary>
	/// When true, the bar is sized and placed over the text box on each update; it also turns off
	/// manual mode.
	/// </summary>
	private bool _attachToHost;

	/// <summary>
	/// Last position set in manual mode; the text box cannot report its own position there, so the
	/// Value getter returns this instead.
	/// </summary>
	private int _value;

	private Control _scrollBar;

	/// <summary>
	/// For a SiticoneTextBox this holds its InnerTextBox, so every event, measurement and message
	/// goes to the real edit control.
	/// </summary>
	private Control _textBox;

	/// <summary>
	/// Starts true, so visibility is left alone until Attach reads the real design-mode state.
	/// </summary>
	private bool _disposed;

	public ScrollOrientation Orientation
	{
		get
		{
			return _orientation;
		}
		private set
		{
			_orientation = value;
		}
	}

	private int Maximum
	{
		get
		{
			return _maximum;
		}
		set
		{
			_maximum = value;
		}
	}

	private int Minimum
	{
		get
		{
			return _minimum;
		}
		set
		{
			_minimum = value;
		}
	}

	private int SmallChange
	{
		get
		{
			return _smallChange;
		}
		set
		{
			_smallChange = value;
		}
	}

	private int LargeChange
	{
		get
		{
			return _largeChange;
		}
		set
		{
			_largeChange = value;
		}
	}

	private int Value
	{
		get
		{
			// Manual mode returns the cached position; otherwise the position is read back from
			// the text box for the current orientation.
			if (IsManualScroll())
			{
				return _value;
			}
			return _textBox.GetScrollPosition(Orientation);
		}
		set
		{
			// Values outside Minimum..Maximum are dropped silently, without scrolling or caching.
			if (value >= Minimum && value <= Maximum)
			{
				if (!IsManualScroll())
				{
					ScrollHelper.ScrollTo(_textBox, value, Orientation);
				}
				else
				{
					// In manual mode the metrics class for the orientation packs and posts the
					// scroll message, and the value is cached for the getter.
					if (Orientation != ScrollOrientation.HorizontalScroll)
					{
						_vertical.ScrollTo(_textBox, value);
					}
					else
					{
						_horizontal.ScrollTo(_textBox, value);
					}
					_value = value;
				}
			}
		}
	}

	private VerticalMetrics _vertical = new VerticalMetrics();

	private HorizontalMetrics _horizontal = new HorizontalMetrics();

	private bool _designMode = true;

	/// <summary>
	/// Leaves the linker unattached; nothing is tracked until Attach is called.
	/// </summary>
	internal TextBoxScrollBarLinker()
	{
	}

	/// <summary>
	/// Each public overload takes the orientation from the scroll bar's type, so a horizontal bar
	/// type always means horizontal scrolling.
	/// </summary>
	public TextBoxScrollBarLinker(TextBox textBox, HScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.HorizontalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(TextBox textBox, VScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.VerticalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(TextBox textBox, SiticoneHScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.HorizontalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(TextBox textBox, SiticoneVScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.VerticalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(SiticoneTextBox textBox, HScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.HorizontalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(SiticoneTextBox textBox, VScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.VerticalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(SiticoneTextBox textBox, SiticoneHScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.HorizontalScroll, attachToHost);
	}

	public TextBoxScrollBarLinker(SiticoneTextBox textBox, SiticoneVScrollBar scrollBar, bool attachToHost = true)
	{
		Attach(textBox, scrollBar, ScrollOrientation.VerticalScroll, attachToHost);
	}

	/// <summary>
	/// A null text box does nothing. A null bar stores the text box but hooks no events and runs no
	/// update.
	/// </summary>
	internal void Attach(Control textBox, Control scrollBar, ScrollOrientation orientation, bool attachToHost = true)
	{
		if (textBox != null)
		{
			SiticoneTextBox siticoneTextBox = textBox as SiticoneTextBox;
			if (siticoneTextBox == null)
			{
				_textBox = textBox;
			}
			else
			{
				// A SiticoneTextBox is swapped for its inner text box here, which makes the layout
				// code later find it as the parent.
				_textBox = siticoneTextBox.InnerTextBox;
			}
			if (scrollBar != null)
			{
				Orientation = orientation;
				_scrollBar = scrollBar;
				_designMode = _textBox.IsInDesignMode();
				_attachToHost = attachToHost;
				// Events are hooked before the first update, so later text and size changes keep
				// the bar in step.
				AttachEvents(true);
				UpdateScrollBar();
			}
		}
	}

	private void AttachEvents(bool attach)
	{
		if (_textBox == null)
		{
			return;
		}
		if (attach)
		{
			_textBox.FontChanged += new EventHandler(OnTextBoxFontChanged);
			_textBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
			_textBox.LocationChanged += new EventHandler(OnTextBoxLocationChanged);
			_textBox.MouseWheel += new MouseEventHandler(OnTextBoxMouseWheel);
			_textBox.MouseMove += new MouseEventHandler(OnTextBoxMouseMove);
			_textBox.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);
			_textBox.MouseDown += new MouseEventHandler(OnTextBoxMouseDown);
			_textBox.Resize += new EventHandler(OnTextBoxResize);
			_textBox.KeyUp += new KeyEventHandler(OnTextBoxKeyUp);
			_textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
			// Each bar type is cast before its Scroll event is hooked; a bar of any other type
			// gets no Scroll handler, so moving it does not scroll the text.
			if (_scrollBar != null)
			{
				if (_scrollBar is HScrollBar)
				{
					((HScrollBar)_scrollBar).Scroll += new ScrollEventHandler(OnScrollBarScroll);
				}
				else if (_scrollBar is VScrollBar)
				{
					((VScrollBar)_scrollBar).Scroll += new ScrollEventHandler(OnScrollBarScroll);
				}
				else if (_scrollBar is SiticoneHScrollBar)
				{
					((SiticoneHScrollBar)_scrollBar).Scroll += new ScrollEventHandler(OnScrollBarScroll);
				}
				else if (_scrollBar is SiticoneVScrollBar)
				{
					((SiticoneVScrollBar)_scrollBar).Scroll += new ScrollEventHandler(OnScrollBarScroll);
				}
			}
			return;
		}
		// Removing a new delegate works because delegates compare equal by target and method, so
		// each -= undoes the matching += above.
		_textBox.FontChanged -= new EventHandler(OnTextBoxFontChanged);
		_textBox.KeyDown -= new KeyEventHandler(OnTextBoxKeyDown);
		_textBox.TextChanged -= new EventHandler(OnTextBoxTextChanged);
		_textBox.LocationChanged -= new EventHandler(OnTextBoxLocationChanged);
		_textBox.MouseWheel -= new MouseEventHandler(OnTextBoxMouseWheel);
		_textBox.MouseMove -= new MouseEventHandler(OnTextBoxMouseMove);
		_textBox.MouseUp -= new MouseEventHandler(OnTextBoxMouseUp);
		_textBox.MouseDown -= new MouseEventHandler(OnTextBoxMouseDown);
		_textBox.Resize -= new EventHandler(OnTextBoxResize);
		_textBox.KeyUp -= new KeyEventHandler(OnTextBoxKeyUp);
		if (_scrollBar != null)
		{
			if (_scrollBar is HScrollBar)
			{
				((HScrollBar)_scrollBar).Scroll -= new ScrollEventHandler(OnScrollBarScroll);
			}
			else if (_scrollBar is VScrollBar)
			{
				((VScrollBar)_scrollBar).Scroll -= new ScrollEventHandler(OnScrollBarScroll);
			}
			else if (_scrollBar is SiticoneHScrollBar)
			{
				((SiticoneHScrollBar)_scrollBar).Scroll -= new ScrollEventHandler(OnScrollBarScroll);
			}
			else if (_scrollBar is SiticoneVScrollBar)
			{
				((SiticoneVScrollBar)_scrollBar).Scroll -= new ScrollEventHandler(OnScrollBarScroll);
			}
		}
	}

	/// <summary>
	/// Does nothing when not attaching to the host, including leaving visibility unchanged.
	/// </summary>
	private void LayoutHorizontalScrollBar(bool visible)
	{
		SiticoneTextBox siticoneTextBox;
		TextBox textBox;
		RichTextBox richTextBox;
		int inset = 0;
		int offset = 0;
		if (!_attachToHost)
		{
			return;
		}
		// When the text box sits inside a SiticoneTextBox its location is relative to that host,
		// so the host's location is added to it; inset and offset stay 0 in that case.
		siticoneTextBox = _textBox.Parent as SiticoneTextBox;
		if (siticoneTextBox != null)
		{
			// With both native bars the width is cut by the vertical bar width, at least 18,
			// leaving the corner free.
			if (ScrollHelper.GetScrollBars(_textBox) == ScrollBars.Both)
			{
				_scrollBar.Width = _textBox.Width - Math.Max(18, SystemInformation.VerticalScrollBarWidth) - inset;
			}
			else
			{
				_scrollBar.Width = _textBox.Width - inset;
			}
			_scrollBar.Height = Math.Max(18, SystemInformation.HorizontalScrollBarHeight);
			Control control = _scrollBar;
			Point location = siticoneTextBox.Location;
			int x = location.X + _textBox.Location.X + offset;
			location = _textBox.Location;
			control.Location = new Point(x, location.Y + siticoneTextBox.Location.Y + _textBox.Height - _scrollBar.Height - offset);
			_scrollBar.BringToFront();
		}
		else
		{
			textBox = _textBox as TextBox;
			if (textBox != null)
			{
				// A bordered box moves the bar 1 pixel inside the border and shrinks it by 2.
				if (textBox.BorderStyle != BorderStyle.None)
				{
					inset = 2;
					offset = 1;
				}
			}
			else
			{
				richTextBox = _textBox as RichTextBox;
				if (richTextBox != null && richTextBox.BorderStyle != BorderStyle.None)
				{
					inset = 2;
					offset = 1;
				}
			}
			if (ScrollHelper.GetScrollBars(_textBox) == ScrollBars.Both)
			{
				// Example: a bordered box 200 wide with a 17-pixel system vertical bar gives 200 -
				// 18 - 2 = 180.
				_scrollBar.Width = _textBox.Width - Math.Max(18, SystemInformation.VerticalScrollBarWidth) - inset;
			}
			else
			{
				_scrollBar.Width = _textBox.Width - inset;
			}
			_scrollBar.Height = Math.Max(18, SystemInformation.HorizontalScrollBarHeight);
			Control control = _scrollBar;
			Point location = _textBox.Location;
			// A box at (10, 20), 100 high, with an 18-pixel bar and offset 1 puts the bar at (11,
			// 101), on the bottom edge inside the border.
			control.Location = new Point(location.X + offset, location.Y + _textBox.Height - _scrollBar.Height - offset);
			_scrollBar.BringToFront();
		}
		// Visibility is changed only at run time, so the designer keeps showing the bar.
		if (!_designMode)
		{
			_scrollBar.Visible = visible;
		}
	}

	private void LayoutVerticalScrollBar(bool visible)
	{
		int inset = 0;
		int offset = 0;
		SiticoneTextBox siticoneTextBox;
		TextBox textBox;
		RichTextBox richTextBox;
		if (!_attachToHost)
		{
			return;
		}
		siticoneTextBox = _textBox.Parent as SiticoneTextBox;
		if (siticoneTextBox == null)
		{
			textBox = _textBox as TextBox;
			if (textBox != null)
			{
				if (textBox.BorderStyle != BorderStyle.None)
				{
					inset = 2;
					offset = 1;
				}
			}
			else
			{
				richTextBox = _textBox as RichTextBox;
				if (richTextBox != null && richTextBox.BorderStyle != BorderStyle.None)
				{
					inset = 2;
					offset = 1;
				}
			}
			_scrollBar.Height = _textBox.Height - inset;
			_scrollBar.Width = Math.Max(18, SystemInformation.VerticalScrollBarWidth);
			Control control = _scrollBar;
			Point location = _textBox.Location;
			// The bar sits on the right edge: a bordered box 200 wide with an 18-pixel bar puts it
			// at X + 182 - 1.
			control.Location = new Point(location.X + (_textBox.Width - _scrollBar.Width) - offset, location.Y + offset);
			_scrollBar.BringToFront();
		}
		else
		{
			// In this branch inset and offset stay 0, so the bar spans the full inner box height.
			_scrollBar.Height = _textBox.Height - inset;
			_scrollBar.Width = Math.Max(18, SystemInformation.VerticalScrollBarWidth);
			Control control = _scrollBar;
			Point location = siticoneTextBox.Location;
			int x = location.X + _textBox.Location.X + (_textBox.Width - _scrollBar.Width) - offset;
			location = siticoneTextBox.Location;
			control.Location = new Point(x, location.Y + _textBox.Location.Y + offset);
			_scrollBar.BringToFront();
		}
		if (!_designMode)
		{
			_scrollBar.Visible = visible;
		}
	}

	private void UpdateScrollBarLayout(ScrollBars scrollBars, bool visible)
	{
		if (!((_scrollBar == null) | (_textBox == null)))
		{
			if (Orientation == ScrollOrientation.VerticalScroll)
			{
				LayoutVerticalScrollBar(visible);
			}
			else
			{
				LayoutHorizontalScrollBar(visible);
			}
		}
	}

	/// <summary>
	/// True when the native bars include this orientation; the linked bar is shown exactly then,
	/// laid over the native one.
	/// </summary>
	private bool HasNativeScrollBar(ScrollBars scrollBars)
	{
		if (Orientation == ScrollOrientation.VerticalScroll)
		{
			if (scrollBars == ScrollBars.Vertical || scrollBars == ScrollBars.Both)
			{
				return true;
			}
		}
		else if (scrollBars == ScrollBars.Horizontal || scrollBars == ScrollBars.Both)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Manual mode only when a TextBox or RichTextBox has no native bars and the bar is not
	/// attached to the host; any other control type is never manual.
	/// </summary>
	private bool IsManualScroll()
	{
		TextBox textBox = _textBox as TextBox;
		if (textBox != null)
		{
			if (textBox.ScrollBars == ScrollBars.None)
			{
				return !_attachToHost;
			}
			return false;
		}
		RichTextBox richTextBox = _textBox as RichTextBox;
		if (richTextBox != null)
		{
			if (richTextBox.ScrollBars == RichTextBoxScrollBars.None)
			{
				return !_attachToHost;
			}
			return false;
		}
		return false;
	}

	private void UpdateScrollBar()
	{
		// Scroll info is read before the layout change, and it is used only outside manual mode.
		ScrollHelper.SCROLLINFO scrollInfo = ScrollHelper.QueryScrollInfo(_textBox, Orientation);
		ScrollBars scrollBars = ScrollHelper.GetScrollBars(_textBox);
		bool visible = HasNativeScrollBar(scrollBars);
		bool manual = IsManualScroll();
		UpdateScrollBarLayout(scrollBars, visible);
		if (manual)
		{
			if (Orientation == ScrollOrientation.HorizontalScroll)
			{
				_horizontal.Measure(_textBox);
				SmallChange = _horizontal.SmallChange;
				LargeChange = _horizontal.LargeChange;
				Minimum = _horizontal.Minimum;
				Maximum = _horizontal.Maximum;
			}
			else
			{
				_vertical.Measure(_textBox);
				SmallChange = _vertical.SmallChange;
				LargeChange = _vertical.LargeChange;
				Minimum = _vertical.Minimum;
				Maximum = _vertical.Maximum;
			}
		}
		else
		{
			// Native mode uses the scroll info's own units: step 1, page from nPage, range from
			// nMin to nMax.
			SmallChange = 1;
			LargeChange = scrollInfo.nPage;
			Minimum = scrollInfo.nMin;
			Maximum = scrollInfo.nMax;
		}
		// An empty text makes Maximum equal to one page, so the range is a single page.
		if (_textBox.Text == "")
		{
			Maximum = LargeChange;
		}
		// Only the first matching bar type is updated. Each property is written only when it
		// differs, so unchanged values are not set again.
		SiticoneVScrollBar siticoneVScrollBar = _scrollBar as SiticoneVScrollBar;
		if (siticoneVScrollBar != null)
		{
			if (siticoneVScrollBar.SmallChange != SmallChange)
			{
				siticoneVScrollBar.SmallChange = SmallChange;
			}
			if (siticoneVScrollBar.LargeChange != LargeChange)
			{
				siticoneVScrollBar.LargeChange = LargeChange;
			}
			if (siticoneVScrollBar.Minimum != Minimum)
			{
				siticoneVScrollBar.Minimum = Minimum;
			}
			if (siticoneVScrollBar.Maximum != Maximum)
			{
				siticoneVScrollBar.Maximum = Maximum;
			}
			// Value is pushed only outside manual mode; in manual mode the bar itself is the
			// source of the position and _value follows it.
			if (!manual && Value != siticoneVScrollBar.Value)
			{
				siticoneVScrollBar.Value = Value;
			}
			return;
		}
		VScrollBar vScrollBar = _scrollBar as VScrollBar;
		if (vScrollBar != null)
		{
			if (vScrollBar.SmallChange != SmallChange)
			{
				vScrollBar.SmallChange = SmallChange;
			}
			if (vScrollBar.LargeChange != LargeChange)
			{
				vScrollBar.LargeChange = LargeChange;
			}
			if (vScrollBar.Minimum != Minimum)
			{
				vScrollBar.Minimum = Minimum;
			}
			if (vScrollBar.Maximum != Maximum)
			{
				vScrollBar.Maximum = Maximum;
			}
			if (!manual && Value != vScrollBar.Value)
			{
				vScrollBar.Value = Value;
			}
			return;
		}
		SiticoneHScrollBar siticoneHScrollBar = _scrollBar as SiticoneHScrollBar;
		if (siticoneHScrollBar != null)
		{
			if (siticoneHScrollBar.SmallChange != SmallChange)
			{
				siticoneHScrollBar.SmallChange = SmallChange;
			}
			if (siticoneHScrollBar.LargeChange != LargeChange)
			{
				siticoneHScrollBar.LargeChange = LargeChange;
			}
			if (siticoneHScrollBar.Minimum != Minimum)
			{
				siticoneHScrollBar.Minimum = Minimum;
			}
			if (siticoneHScrollBar.Maximum != Maximum)
			{
				siticoneHScrollBar.Maximum = Maximum;
			}
			if (!manual && Value != siticoneHScrollBar.Value)
			{
				siticoneHScrollBar.Value = Value;
			}
			return;
		}
		HScrollBar hScrollBar = _scrollBar as HScrollBar;
		if (hScrollBar != null)
		{
			if (hScrollBar.SmallChange != SmallChange)
			{
				hScrollBar.SmallChange = SmallChange;
			}
			if (hScrollBar.LargeChange != LargeChange)
			{
				hScrollBar.LargeChange = LargeChange;
			}
			if (hScrollBar.Minimum != Minimum)
			{
				hScrollBar.Minimum = Minimum;
			}
			if (hScrollBar.Maximum != Maximum)
			{
				hScrollBar.Maximum = Maximum;
			}
			if (!manual && Value != hScrollBar.Value)
			{
				hScrollBar.Value = Value;
			}
		}
	}

	/// <summary>
	/// The new bar position goes through the Value setter, which ignores values outside the stored
	/// range.
	/// </summary>
	private void OnScrollBarScroll(object sender, ScrollEventArgs e)
	{
		Value = e.NewValue;
	}

	private void OnTextBoxLocationChanged(object sender, EventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxResize(object sender, EventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxMouseDown(object sender, MouseEventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxMouseUp(object sender, MouseEventArgs e)
	{
		UpdateScrollBar();
	}

	/// <summary>
	/// Updates only while a button is held, as when a drag selection scrolls the text, not on every
	/// plain mouse move.
	/// </summary>
	private void OnTextBoxMouseMove(object sender, MouseEventArgs e)
	{
		if (e.Button != MouseButtons.None)
		{
			UpdateScrollBar();
		}
	}

	private void OnTextBoxTextChanged(object sender, EventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxFontChanged(object sender, EventArgs e)
	{
		UpdateScrollBar();
	}

	private void OnTextBoxMouseWheel(object sender, MouseEventArgs e)
	{
		UpdateScrollBar();
	}

	/// <summary>
	/// Lets callers force a resync after changes that no subscribed event reports, such as a change
	/// to the native ScrollBars setting.
	/// </summary>
	public void Refresh()
	{
		UpdateScrollBar();
	}

	/// <summary>
	/// The text box's event delegates keep this object reachable while the text box lives, and this
	/// path only marks it disposed without unhooking anything.
	/// </summary>
	~TextBoxScrollBarLinker()
	{
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	void IDisposable.Dispose()
	{
		Dispose();
	}

	/// <summary>
	/// _disposed makes repeated calls do nothing. Handlers are removed only on the explicit Dispose
	/// path (disposing true), never from the finalizer.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (!_disposed)
		{
			if (disposing)
			{
				AttachEvents(false);
			}
			_disposed = true;
		}
	}
}
