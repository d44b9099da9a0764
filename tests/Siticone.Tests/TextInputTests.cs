/*
 * Exercises SiticoneTextBox, SiticoneNumericUpDown and SiticoneDateTimePicker by sending raw
 * keyboard messages, calling protected handlers and reading painted pixels. Type and Key call
 * Control's non-public WndProc through reflection with WM_CHAR and WM_KEYDOWN messages, so the
 * input takes the same path as real typing. The tests check border colours for each state,
 * placeholder drawing, value stepping and clamping, and date range rules. They also check that
 * designer smart-tag lists set real properties.
 */
using System.ComponentModel;
using System.Reflection;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Internal;

namespace Siticone.Tests
{
    public class TextInputTests
    {
        /// <summary>Types the text as WM_CHAR messages, as the keyboard does.</summary>
        internal static void Type(Control c, string text)
        {
            // WndProc is protected on Control, so it is reached by reflection. 0x0102 is WM_CHAR,
            // carrying the character in wParam, and reading c.Handle creates the handle if it does
            // not exist yet.
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char ch in text)
                wndProc.Invoke(c, new object[] { Message.Create(c.Handle, 0x0102, (IntPtr)ch, IntPtr.Zero) });
        }

        /// <summary>
        /// Samples the middle of the top edge at y 1, which lies inside a border of thickness 3.
        /// </summary>
        static int BorderPixel(Control c) => Drawn(c, c.Width / 2, 1);

        /// <summary>
        /// 0x0100 is WM_KEYDOWN, carrying the key code in wParam.
        /// </summary>
        static void Key(Control c, Keys key) =>
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { Message.Create(c.Handle, 0x0100, (IntPtr)key, IntPtr.Zero) });

        [Fact]
        public void TextBoxTakesTypedTextShowsPlaceholderAndPaintsBorderPerState()
        {
            using (var form = new Form())
            {
                var box = new SiticoneTextBox { PlaceholderText = "Name", BorderColor = Color.Red, BorderThickness = 3, TabIndex = 1 };
                box.HoverState.BorderColor = Color.Lime;
                box.FocusedState.BorderColor = Color.Blue;
                box.DisabledState.BorderColor = Color.Black;
                // The button is added first and keeps tab index 0, so the box starts unfocused and
                // shows its plain red border.
                form.Controls.Add(new Button());
                form.Controls.Add(box);
                form.Show();
                // Focus checks and typing go to the inner PlaceholderTextBox, the box's first
                // child.
                var inner = (PlaceholderTextBox)box.Controls[0];
                Assert.True(inner.CanShowPlaceholder);
                Assert.Equal(Color.Red.ToArgb(), BorderPixel(box));

                // Hover, focus and disabled each switch in their own border colour. Focus ends up
                // on the inner box, so the test waits on inner.Focused.
                Call(box, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.Lime.ToArgb(), BorderPixel(box));
                box.Focus();
                Poll(() => inner.Focused);
                Assert.Equal(Color.Blue.ToArgb(), BorderPixel(box));

                string changed = null;
                box.TextChanged += (s, e) => changed = box.Text;
                // Typing into the inner box must raise TextChanged on the wrapper with its updated
                // Text, and the placeholder can no longer be shown.
                Type(inner, "ab");
                Assert.Equal("ab", changed);
                Assert.False(inner.CanShowPlaceholder);

                box.Enabled = false;
                Assert.Equal(Color.Black.ToArgb(), BorderPixel(box));

                // PasswordChar and Multiline are passed on to the inner box, and with Multiline on
                // it grows with the wrapper's height.
                box.PasswordChar = '*';
                box.Multiline = true;
                box.Height = 120;
                Assert.Equal('*', inner.PasswordChar);
                Assert.True(inner.Multiline && inner.Height > 100);
            }
        }
    
        [Fact]
        public void AnimatedTextBoxRepaintsItsBorderAsTheFocusFades()
        {
            using (var form = new Form())
            {
                var box = new SiticoneTextBox { Animated = true, BorderThickness = 3 };
                box.FocusedState.BorderColor = Color.Blue;
                form.Controls.Add(box);
                form.Show();
                int repaints = 0;
                // With Animated on, the border moves to the focus colour over several repaints.
                // The test waits for more than five repaints and for the final blue.
                box.Invalidated += (s, e) => repaints++;
                box.Focus();
                Poll(() => repaints > 5 && BorderPixel(box) == Color.Blue.ToArgb());
            }
        }

        [Fact]
        public void NumericUpDownStepsWithinItsBoundsByButtonsAndKeysAndPaintsButtonStates()
        {
            using (var form = new Form())
            {
                // Maximum 3 and Value 2 leave room for one step up.
                var box = new SiticoneNumericUpDown { Maximum = 3, Value = 2, UpDownButtonFillColor = Color.Blue };
                form.Controls.Add(box);
                form.Show();
                Rectangle up = box.UpButtonBounds;
                var press = new MouseEventArgs(MouseButtons.Left, 1, up.X + 2, up.Y + 2, 0);
                Assert.Equal(Color.Blue.ToArgb(), Drawn(box, up.X + 2, up.Y + 2));

                // The first press sets the up button to DOWN and changes its painted colour away
                // from the fill. After the second press Value is 3, held at Maximum rather than 4,
                // and release leaves HOVER.
                Call(box, "OnMouseDown", press);
                Assert.Equal(MouseState.DOWN, box.UpButtonState);
                Assert.NotEqual(Color.Blue.ToArgb(), Drawn(box, up.X + 2, up.Y + 2));
                Call(box, "OnMouseDown", press);
                Assert.Equal(3m, box.Value);
                Call(box, "OnMouseUp", press);
                Assert.Equal(MouseState.HOVER, box.UpButtonState);

                decimal changed = -1;
                box.ValueChanged += (s, e) => changed = box.Value;
                // The keys go to the TextBox inside the box's first child. Five Downs from 3 must
                // stop at 0, and ValueChanged must report that last value.
                var edit = box.Controls[0].Controls.OfType<TextBox>().Single();
                for (int i = 0; i < 5; i++)
                    Key(edit, Keys.Down);
                Assert.Equal(0m, box.Value);
                Assert.Equal(0m, changed);
            }
        }
    
        [Fact]
        public void NumericUpDownRepaintsWhenAStateColourChanges()
        {
            using (var form = new Form())
            {
                var box = new SiticoneNumericUpDown();
                form.Controls.Add(box);
                form.Show();
                int repaints = 0;
                box.Invalidated += (s, e) => repaints++;
                // Changing only a state colour must still invalidate the box.
                box.FocusedState.BorderColor = Color.Red;
                Assert.True(repaints > 0);
            }
        }

        [Fact]
        public void DateTimePickerShowsAndChangesItsDateWithinMinAndMaxDate()
        {
            using (var form = new Form())
            {
                var picker = new SiticoneDateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm" };
                picker.MaxDate = new DateTime(2024, 1, 31);
                picker.MinDate = new DateTime(2024, 1, 1);
                picker.Value = new DateTime(2024, 1, 30, 10, 0, 0);
                form.Controls.Add(picker);
                form.Show();
                Assert.Equal("2024-01-30 10:00", picker.Text);

                // Two Ups from Jan 30 10:00 must stop at MaxDate, Jan 31 00:00. One Down then
                // gives Jan 30 00:00, so the time part stays at midnight.
                Key(picker, Keys.Up);
                Key(picker, Keys.Up);
                Assert.Equal(new DateTime(2024, 1, 31), picker.Value);
                Key(picker, Keys.Down);
                Assert.Equal("2024-01-30 00:00", picker.Text);

                // The drop-down calendar takes its bounds from the picker, and a date selected in
                // it becomes the picker's Value.
                var calendar = picker.ShowCalendar();
                Assert.Equal(picker.MinDate, calendar.MinDate);
                Call(calendar, "OnDateSelected", new DateRangeEventArgs(new DateTime(2024, 1, 15), new DateTime(2024, 1, 15)));
                Assert.Equal(new DateTime(2024, 1, 15), picker.Value);
                // Switching to Long format reformats Text from the same Value.
                picker.Format = DateTimePickerFormat.Long;
                Assert.Equal(picker.Value.ToLongDateString(), picker.Text);
            }
        }

        [Fact]
        public void PlaceholderIsDrawnOnlyWhileTheBoxIsEmpty()
        {
            using (var form = new Form())
            {
                var box = new SiticoneTextBox { PlaceholderText = "WWWWWWWW", PlaceholderForeColor = Color.Red, Font = new Font(FontFamily.GenericSansSerif, 20f), Size = new Size(300, 50) };
                form.Controls.Add(box);
                form.Show();
                var inner = box.Controls[0];
                // Copies the inner box's screen area and looks for a strongly red pixel, as the
                // red placeholder gives. The 20-point W's make the placeholder cover many pixels.
                Func<bool> red = () =>
                {
                    using (var bmp = new Bitmap(inner.Width, inner.Height))
                    {
                        using (var g = Graphics.FromImage(bmp))
                            g.CopyFromScreen(inner.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
                        for (int x = 0; x < bmp.Width; x++)
                            for (int y = 0; y < bmp.Height; y++)
                                if (bmp.GetPixel(x, y).R > 200 && bmp.GetPixel(x, y).G < 80)
                                    return true;
                        return false;
                    }
                };
                Poll(red);
                // Once the box holds text, no red pixel may remain after a refresh.
                box.Text = "x";
                inner.Refresh();
                Poll(() => !red());
            }
        }
    
        [Fact]
        public void TextBoxAndDateTimePickerDesignersSmartTagsChangeTheControls()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                var box = (SiticoneTextBox)host.CreateComponent(typeof(SiticoneTextBox));
                var picker = (SiticoneDateTimePicker)host.CreateComponent(typeof(SiticoneDateTimePicker));
                var boxList = (TextBoxDesigner.TextBoxActionList)SmartTag(host, box);
                var pickerList = (DateTimePickerDesigner.DateTimePickerActionList)SmartTag(host, picker);
                // Each property item in both action lists must name a property that exists on that
                // list's own type.
                foreach (DesignerActionList list in new DesignerActionList[] { boxList, pickerList })
                    foreach (DesignerActionPropertyItem item in list.GetSortedActionItems())
                        Assert.NotNull(list.GetType().GetProperty(item.MemberName));

                boxList.PlaceholderText = "Name";
                boxList.BorderRadius = 6;
                boxList.Text = "abc";
                Assert.Equal("Name", box.PlaceholderText);
                Assert.Equal(6, box.BorderRadius);
                Assert.Equal("abc", box.Text);

                pickerList.BorderThickness = 3;
                // AutoRoundedCorners sets the radius to half the height minus 1, and AutoSize sets
                // the height to the preferred height.
                pickerList.AutoRoundedCorners = true;
                pickerList.AutoSize = true;
                Assert.Equal(3, picker.BorderThickness);
                Assert.Equal(picker.Height / 2 - 1, picker.BorderRadius);
                Assert.Equal(picker.GetPreferredSize(Size.Empty).Height, picker.Height);
            }
        }
    
        [Fact]
        public void DateTimePickerBoundsRefuseOrPullTheValue()
        {
            var picker = new SiticoneDateTimePicker { Value = new DateTime(2024, 1, 10) };
            // Raising MinDate above the current Value pulls Value up to it. Setting Value below
            // MinDate, or MaxDate below MinDate, throws instead.
            picker.MinDate = new DateTime(2024, 1, 20);
            Assert.Equal(picker.MinDate, picker.Value);
            Assert.Throws<ArgumentOutOfRangeException>(() => picker.Value = new DateTime(2024, 1, 19));
            Assert.Throws<ArgumentOutOfRangeException>(() => picker.MaxDate = new DateTime(2024, 1, 1));
            picker.MaxDate = new DateTime(2024, 1, 25);
            picker.Value = picker.MaxDate;
            // In Time format an arrow moves by one minute: Up at MaxDate stays at MaxDate, and
            // Down goes one minute earlier.
            picker.Format = DateTimePickerFormat.Time;
            Key(picker, Keys.Up);
            Assert.Equal(picker.MaxDate, picker.Value);
            Key(picker, Keys.Down);
            Assert.Equal(picker.MaxDate.AddMinutes(-1), picker.Value);
        }
    }
}
