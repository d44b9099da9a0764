/*
 * Tests the combo box, tab control and context menu strip by calling their handlers by name
 * through Call and reading back what they paint. The combo box tests cover state fills, the
 * drop-down list, selection by mouse and keys, the underline style and the designer smart tag. The
 * tab tests build a 600 by 300 control with three pages and fixed red, blue and green state fills.
 * They then check the buttons, hover, selection and accent bar on every side of the strip. Where
 * the drawing is a separate window, such as the open drop-down list, the colour is read from the
 * screen.
 */
using System.Reflection;
using Siticone.Desktop.UI.WinForms.Utilities;

namespace Siticone.Tests
{
    public class ComboTabMenuTests
    {
        /// <summary>
        /// Copies one screen pixel into a 1 by 1 bitmap and returns its ARGB value; it is used
        /// where the drawing lies in a window other than the control's.
        /// </summary>
        private static int Screen(Point point)
        {
            using (var bitmap = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(point, Point.Empty, bitmap.Size);
                return bitmap.GetPixel(0, 0).ToArgb();
            }
        }

        /// <summary>
        /// Three string items, so indices 0 to 2 exist for the selection steps.
        /// </summary>
        private static SiticoneComboBox Combo()
        {
            var combo = new SiticoneComboBox();
            combo.Items.AddRange(new object[] { "one", "two", "three" });
            return combo;
        }

        [Fact]
        public void ComboBoxDrawsItsStatesAndItemsDropsDownAndSelectsByMouseAndKeys()
        {
            using (var form = new Form())
            {
                var other = new Button();
                var combo = Combo();
                combo.HoverState.FillColor = Color.Red;
                combo.FocusedState.FillColor = Color.Green;
                combo.DisabledState.FillColor = Color.Gray;
                combo.ItemsAppearance.BackColor = Color.Yellow;
                combo.ItemsAppearance.SelectedBackColor = Color.Blue;
                form.Controls.AddRange(new Control[] { other, combo });
                form.Show();
                // Focusing the other button first makes the combo start unfocused, so its first
                // fill is the normal white.
                other.Focus();
                int changes = 0;
                combo.SelectedIndexChanged += (s, e) => changes++;

                Assert.Equal(Color.White.ToArgb(), Pixel(combo));
                Call(combo, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.Red.ToArgb(), Pixel(combo));
                combo.Focus();
                // Focus wins over hover: with both active, the fill is the focused green.
                Assert.Equal(Color.Green.ToArgb(), Pixel(combo));

                combo.SelectedIndex = 0;
                combo.DroppedDown = true;
                Application.DoEvents();
                // Row index lies ItemHeight times index below the combo's bottom edge, sampled 15
                // px in from the right and 15 px down into the row.
                Point row(int index) => combo.PointToScreen(new Point(combo.Width - 15, combo.Height + combo.ItemHeight * index + 15));
                // Index 0 is selected, so its row shows SelectedBackColor and the next row shows
                // the plain item colour.
                Assert.Equal(Color.Blue.ToArgb(), Screen(row(0)));
                Assert.Equal(Color.Yellow.ToArgb(), Screen(row(1)));

                // The open list is the base ComboBox's; a click on its third row picks "three" and closes it.
                var list = typeof(ComboBox).GetField("listbox_ctrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(combo);
                // A y of ItemHeight times 2 plus 5 falls in the third row, index 2.
                Call(list, "OnMouseUp", Mouse(20, combo.ItemHeight * 2 + 5));
                Assert.Equal(2, combo.SelectedIndex);
                Assert.False(combo.DroppedDown);
                Call(combo, "OnKeyDown", new KeyEventArgs(Keys.Up));
                Assert.Equal(1, combo.SelectedIndex);
                // Three changes: setting index 0, the click to index 2 and the Up key to index 1.
                Assert.Equal(3, changes);

                combo.Enabled = false;
                Assert.Equal(Color.Gray.ToArgb(), Pixel(combo));
            }
        }

        [Fact]
        public void ComboBoxDesignerSmartTagChangesTheComboBox()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                var combo = (SiticoneComboBox)host.CreateComponent(typeof(SiticoneComboBox));
                var list = SmartTag(host, combo);
                foreach (DesignerActionPropertyItem item in list.GetSortedActionItems())
                    Assert.NotNull(list.GetType().GetProperty(item.MemberName));

                var items = (ComboBox.ObjectCollection)list.GetType().GetProperty("Items").GetValue(list);
                items.AddRange(new object[] { "one", "two" });
                list.GetType().GetProperty("StartIndex").SetValue(list, 1);
                list.GetType().GetProperty("BorderRadius").SetValue(list, 5);
                list.GetType().GetProperty("FillColor").SetValue(list, Color.Orange);
                // StartIndex 1 on the list selects the second of the two added items.
                Assert.Equal("two", combo.SelectedItem);
                Assert.Equal(5, combo.BorderRadius);
                Assert.Equal(Color.Orange, combo.FillColor);
            }
        }

        /// <summary>
        /// State colours left unset keep the normal look: the fill stays white and the selected text is drawn.
        /// A state or item colour that changes repaints the control.
        /// The underline style fills the whole control and draws only a bottom line, in the focused border colour.
        /// </summary>
        [Fact]
        public void ComboBoxUnsetStatesKeepTheNormalLookSetOnesRepaintAndUnderlineDrawsOnlyTheBottomLine()
        {
            using (var form = new Form())
            {
                var combo = Combo();
                form.Controls.Add(combo);
                form.Show();
                combo.Focus();
                combo.SelectedIndex = 0;
                Call(combo, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.White.ToArgb(), Pixel(combo));
                // Some pixel from x = 6 to 35 must differ from white, which shows the selected
                // item's text is drawn.
                Assert.Contains(Enumerable.Range(6, 30), x => Pixel(combo, x) != Color.White.ToArgb());
                // The combo is focused, so the left edge pixel has the focused border colour.
                Assert.Equal(combo.FocusedState.BorderColor.ToArgb(), Pixel(combo, 0));

                int repaints = 0;
                combo.Invalidated += (s, e) => repaints++;
                combo.HoverState.BorderColor = Color.Red;
                combo.ItemsAppearance.ForeColor = Color.Red;
                // One repaint for each of the two changes: a hover border colour and an item fore
                // colour.
                Assert.Equal(2, repaints);

                combo.Style = TextBoxStyle.Underline;
                // In underline style, the left edge and the top middle stay white; only the bottom
                // row carries the border colour.
                Assert.Equal(Color.White.ToArgb(), Pixel(combo, 0));
                Assert.Equal(Color.White.ToArgb(), Pixel(combo, combo.Width / 2, 0));
                Assert.Equal(combo.FocusedState.BorderColor.ToArgb(), Pixel(combo, combo.Width / 2, combo.Height - 1));
            }
        }

        /// <summary>
        /// The point in the middle of the drawn button of tab <paramref name="index"/>: buttons lie
        /// along the strip at the base control's tab positions, on the strip's side.
        /// </summary>
        private static Point Button(SiticoneTabControl tab, int index)
        {
            // GetTabRect gives the position along the strip; the fixed offsets from the strip's
            // edge put the point inside the drawn button across it.
            var r = tab.GetTabRect(index);
            int x = r.X + r.Width / 2, y = r.Y + r.Height / 2;
            switch (tab.TabMenuOrientation)
            {
                case TabMenuOrientation.HorizontalTop: return new Point(x, 20);
                case TabMenuOrientation.HorizontalBottom: return new Point(x, tab.Height - 20);
                case TabMenuOrientation.VerticalLeft: return new Point(90, y);
                default: return new Point(tab.Width - 90, y);
            }
        }

        private static SiticoneTabControl Tabs()
        {
            var tab = new SiticoneTabControl { Size = new Size(600, 300) };
            for (int i = 0; i < 3; i++)
                tab.TabPages.Add(new TabPage());
            tab.TabButtonSelectedState.FillColor = Color.Red;
            tab.TabButtonIdleState.FillColor = Color.Blue;
            tab.TabButtonHoverState.FillColor = Color.Green;
            return tab;
        }

        [Fact]
        public void TabControlDrawsItsButtonsOnEverySideAndSwitchesPagesOnClick()
        {
            using (var form = new Form { ClientSize = new Size(600, 300) })
            {
                var tab = Tabs();
                form.Controls.Add(tab);
                form.Show();
                // Every orientation runs on the same control, so each pass first resets the
                // selection to the first page.
                foreach (TabMenuOrientation side in Enum.GetValues(typeof(TabMenuOrientation)))
                {
                    tab.TabMenuOrientation = side;
                    tab.SelectedIndex = 0;
                    // Lets the layout and repaint for the new side happen before GetTabRect and
                    // Pixel are used.
                    Application.DoEvents();
                    Point first = Button(tab, 0), second = Button(tab, 1), third = Button(tab, 2);
                    Assert.Equal(Color.Red.ToArgb(), Pixel(tab, first.X, first.Y));
                    Assert.Equal(Color.Blue.ToArgb(), Pixel(tab, second.X, second.Y));

                    // Enter, then a move over the second button with no mouse button held, gives
                    // hover green there.
                    Call(tab, "OnMouseEnter", EventArgs.Empty);
                    Call(tab, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, second.X, second.Y, 0));
                    Assert.Equal(Color.Green.ToArgb(), Pixel(tab, second.X, second.Y));

                    // A press and release on the third button selects the third page, which then
                    // paints in selected red.
                    Call(tab, "OnMouseDown", Mouse(third.X, third.Y));
                    Call(tab, "OnMouseUp", Mouse(third.X, third.Y));
                    Assert.Same(tab.TabPages[2], tab.SelectedTab);
                    Assert.Equal(Color.Red.ToArgb(), Pixel(tab, third.X, third.Y));
                    // Leaving clears the hover before the next side is tested.
                    Call(tab, "OnMouseLeave", EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The selected button's 4 px accent bar lies on the edge facing the page (top strip, left
        /// strip) or away from it (bottom, right), and a hidden strip leaves the page colour everywhere.
        /// </summary>
        [Fact]
        public void TabControlAccentBarSideAndHiddenStrip()
        {
            var tab = Tabs();
            tab.TabButtonSelectedState.InnerColor = Color.Yellow;
            // The handle is created without a form, so painting can be sampled directly.
            tab.CreateControl();
            var edges = new[]
            {
                (TabMenuOrientation.HorizontalTop, new Point(60, 38)),
                (TabMenuOrientation.HorizontalBottom, new Point(60, 300 - 39)),
                (TabMenuOrientation.VerticalLeft, new Point(1, 20)),
                (TabMenuOrientation.VerticalRight, new Point(598, 20)),
            };
            foreach (var (side, edge) in edges)
            {
                tab.TabMenuOrientation = side;
                Assert.Equal(Color.Yellow.ToArgb(), Pixel(tab, edge.X, edge.Y));
            }

            // The loop ends on the right strip, so 598, 20 was last inside a button; hiding the
            // strip must leave the first page's pink there.
            tab.TabPages[0].BackColor = Color.Pink;
            tab.TabMenuVisible = false;
            Assert.Equal(Color.Pink.ToArgb(), Pixel(tab, 598, 20));
        }

        [Fact]
        public void ContextMenuStripDrawsHoverAndSeparatorAndRunsTheClickedItem()
        {
            using (var form = new Form())
            using (var menu = new SiticoneContextMenuStrip())
            {
                form.Show();
                int runs = 0;
                menu.Items.Add("Open");
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add("Close", null, (s, e) => runs++);
                // The menu is shown at 10, 10 in the form's client area; DoEvents lets it appear
                // before the item bounds are read.
                menu.Show(form, new Point(10, 10));
                Application.DoEvents();
                Assert.True(menu.Visible);

                Rectangle open = menu.Items[0].Bounds, separator = menu.Items[1].Bounds, close = menu.Items[2].Bounds;
                // Hovering Open paints its row in the selection colour, and the separator's middle
                // row at x = 20 in the separator colour.
                Call(menu, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, open.X + 20, open.Y + 5, 0));
                Assert.Equal(menu.RenderStyle.SelectionBackColor.ToArgb(), Pixel(menu, open.X + 20, open.Y + 5));
                Assert.Equal(menu.RenderStyle.SeparatorColor.ToArgb(), Pixel(menu, 20, separator.Y + separator.Height / 2));

                // A move, press and release on Close run its click handler once and hide the menu.
                Call(menu, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, close.X + 20, close.Y + 5, 0));
                Call(menu, "OnMouseDown", Mouse(close.X + 20, close.Y + 5));
                Call(menu, "OnMouseUp", Mouse(close.X + 20, close.Y + 5));
                Application.DoEvents();
                Assert.Equal(1, runs);
                Assert.False(menu.Visible);
            }
        }
    }
}
