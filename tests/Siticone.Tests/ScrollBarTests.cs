/*
 * Drives Siticone scroll bars through their protected mouse and key handlers and through bound
 * controls, then checks Value, the range and the Scroll and ValueChanged events. Most tests put a
 * vertical bar on a shown form with ShowBar. They bind it through BindingContainer to a panel,
 * text box, grid, list or tree, and compare the bar with the control's own scroll position in both
 * directions. Horizontal bars are checked against a panel and grid columns. Further tests cover
 * the standalone helpers and bindings, the controls that are refused, and the designer smart tag.
 */
using System.Collections.Generic;
using Siticone.Desktop.UI.Designer;

namespace Siticone.Tests
{
    public class ScrollBarTests
    {
        /// <summary>
        /// Subclass that exposes the bar's protected handlers. Each mouse event is one left press
        /// at x 9, the middle of the 18-pixel bar from ShowBar, so only y decides whether the
        /// arrow, the track or the thumb is hit.
        /// </summary>
        private class Bar : SiticoneVScrollBar
        {
            public void Down(int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 9, y, 0));
            public void Move(int y) => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, 9, y, 0));
            public void Up(int y) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 9, y, 0));
            public void Key(Keys key) => OnKeyDown(new KeyEventArgs(key));
        }

        /// <summary>
        /// Puts an 18×200 bar at the right edge of a 400-wide client area with LargeChange 10. It
        /// shows the form and pumps messages so the handle and layout exist before any input is
        /// sent.
        /// </summary>
        private static Bar ShowBar(Form form)
        {
            var bar = new Bar { Size = new Size(18, 200), Location = new Point(380, 0), LargeChange = 10 };
            form.ClientSize = new Size(400, 300);
            form.Controls.Add(bar);
            form.Show();
            Application.DoEvents();
            return bar;
        }

        [Fact]
        public void ArrowsTrackThumbAndKeysMoveTheValueAndRaiseEvents()
        {
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                var scrolls = new List<ScrollEventType>();
                int changes = 0;
                bar.Scroll += (s, e) => scrolls.Add(e.Type);
                bar.ValueChanged += (s, e) => changes++;

                // A press near the bottom end at y 195 adds one step (0 to 1), and y 150 on the
                // track below the thumb adds LargeChange (1 to 11). Each mouse action ends with
                // EndScroll on release, while the key presses add no EndScroll in the expected
                // list below.
                bar.Down(195); bar.Up(195);
                Assert.Equal(1, bar.Value);
                bar.Down(150); bar.Up(150);
                Assert.Equal(11, bar.Value);
                bar.Key(Keys.Up);
                Assert.Equal(10, bar.Value);
                bar.Key(Keys.End);
                // End lands on 91, which is Maximum 100 minus LargeChange 10 plus 1, not on 100
                // itself.
                Assert.Equal(91, bar.Value);
                // After End the thumb lies near the bottom, so a press at y 170 grabs it and
                // dragging to y 20 pulls the value to 0. This raises ThumbTrack during the move,
                // then ThumbPosition and EndScroll on release.
                bar.Down(170); bar.Move(20); bar.Up(20);
                Assert.Equal(0, bar.Value);
                // Five changes: 1, 11, 10, 91 and 0.
                Assert.Equal(5, changes);
                Assert.Equal(new[] { ScrollEventType.SmallIncrement, ScrollEventType.EndScroll, ScrollEventType.LargeIncrement, ScrollEventType.EndScroll,
                    ScrollEventType.SmallDecrement, ScrollEventType.Last, ScrollEventType.ThumbTrack, ScrollEventType.ThumbPosition, ScrollEventType.EndScroll }, scrolls.ToArray());

                bar.PressedState.ThumbColor = Color.Red;
                // At value 0 the thumb sits just below the top arrow, so a press at y 25 holds it
                // and the pixel at (9, 27) must show the pressed-state colour.
                bar.Down(25);
                Assert.Equal(Color.Red.ToArgb(), Drawn(bar, 9, 27));
            }
        }

        [Fact]
        public void ValueStaysWithinMinimumAndMaximum()
        {
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                // Value 500 is clamped to Maximum 100, and lowering Maximum to 40 pulls Value down
                // with it.
                bar.Value = 500;
                Assert.Equal(100, bar.Value);
                bar.Maximum = 40;
                Assert.Equal(40, bar.Value);
                // A Minimum above Maximum raises both Maximum and Value to 60, so the three stay
                // in order.
                bar.Minimum = 60;
                Assert.Equal(new[] { 60, 60, 60 }, new[] { bar.Minimum, bar.Maximum, bar.Value });
                bar.Maximum = 100;
                // From 60, PageDown adds LargeChange 10 and Down adds 1, giving 71. Home then
                // returns to Minimum 60, not to 0.
                bar.Key(Keys.PageDown);
                bar.Key(Keys.Down);
                Assert.Equal(71, bar.Value);
                bar.Key(Keys.Home);
                Assert.Equal(60, bar.Value);
            }
        }

        [Fact]
        public void BindingContainerKeepsEachControlAndTheBarInStep()
        {
            // Sixty lines, rows or items give each control far more content than its 120-pixel
            // height can show, so every control can scroll.
            var lines = string.Join("\n", Enumerable.Range(0, 60).Select(i => "line " + i));
            var grid = new DataGridView();
            grid.Columns.Add("a", "a");
            grid.Rows.Add(60);
            var panel = new FlowLayoutPanel { AutoScroll = true };
            panel.Controls.Add(new Button { Height = 900 });
            var listBox = new CheckedListBox();
            var treeView = new TreeView();
            var listView = new ListView { View = View.Details };
            listView.Columns.Add("a");
            for (int i = 0; i < 60; i++)
            {
                listBox.Items.Add(i);
                treeView.Nodes.Add(i.ToString());
                listView.Items.Add(i.ToString());
            }
            var richTextBox = new RichTextBox { Text = lines };
            // Each function reads the control's first visible position in the bar's units. That is
            // pixels for the panel, the line under the top-left point for the rich text box, and
            // the top item or node index for the lists and tree. The grid uses a 1-based row,
            // matching a grid bar that starts at 1.
            var cases = new Dictionary<Control, Func<int>>
            {
                [panel] = () => -panel.AutoScrollPosition.Y,
                [richTextBox] = () => richTextBox.GetLineFromCharIndex(richTextBox.GetCharIndexFromPosition(new Point(1, 1))),
                [grid] = () => grid.FirstDisplayedScrollingRowIndex + 1,
                [listBox] = () => listBox.TopIndex,
                [treeView] = () => treeView.TopNode.Index,
                [listView] = () => listView.TopItem.Index,
            };
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                // Each control is added, laid out and bound with the bar reset to 0. After Down
                // and PageDown the bar must be past 1 and agree with the control, and the control
                // is then removed before the next one is tried.
                foreach (var bound in cases)
                {
                    bound.Key.Size = new Size(200, 120);
                    form.Controls.Add(bound.Key);
                    bound.Key.PerformLayout();
                    bar.Value = 0;
                    bar.BindingContainer = bound.Key;
                    Application.DoEvents();
                    bar.Key(Keys.Down);
                    bar.Key(Keys.PageDown);
                    Application.DoEvents();
                    Assert.True(bar.Value > 1, bound.Key.GetType().Name);
                    Assert.Equal(bar.Value, bound.Value());
                    form.Controls.Remove(bound.Key);
                }

                // This is the reverse direction: with the bar bound, scrolling the tree or adding
                // a list item must update the bar with no bar input. Poll is used because the bar
                // is not required to follow at once.
                treeView.TopNode = treeView.Nodes[0];
                form.Controls.Add(treeView);
                bar.BindingContainer = treeView;
                treeView.TopNode = treeView.Nodes[30];
                Poll(() => bar.Value == 30);
                form.Controls.Add(listView);
                bar.BindingContainer = listView;
                listView.Items.Add("60");
                // After the add there are 61 items, so Maximum 60 is the last item index.
                Poll(() => bar.Maximum == 60);
            }
        }

        [Fact]
        public void TextBoxBindingTakesItsRangeFromTheLinesAndScrollsByLine()
        {
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                var siticoneTextBox = new SiticoneTextBox { Multiline = true, Size = new Size(200, 100), Location = new Point(0, 110) };
                foreach (var host in new Control[] { new TextBox { Multiline = true, WordWrap = false }, siticoneTextBox })
                {
                    // Thirty CRLF-separated lines give an expected Maximum of 31, and LargeChange
                    // is the number of whole lines that fit in 100 pixels.
                    host.Text = string.Join("\r\n", Enumerable.Range(0, 30).Select(i => "line " + i));
                    form.Controls.Add(host);
                    // For the Siticone box the bar is bound to the wrapper, but the checks use its
                    // inner TextBox.
                    var textBox = host as TextBox ?? siticoneTextBox.InnerTextBox;
                    textBox.WordWrap = false;
                    textBox.Height = 100;
                    bar.BindingContainer = host;
                    Assert.Equal(new[] { 0, 31, 100 / textBox.Font.Height }, new[] { bar.Minimum, bar.Maximum, bar.LargeChange });
                    // Binding turns off the text box's own scroll bars.
                    Assert.Equal(ScrollBars.None, textBox.ScrollBars);
                    bar.Value = 0;
                    // PageDown moves by LargeChange lines, and the caret lands on the first
                    // character of that line.
                    bar.Key(Keys.PageDown);
                    Assert.Equal(textBox.GetFirstCharIndexFromLine(bar.LargeChange), textBox.SelectionStart);
                }
            }
        }

        [Fact]
        public void GridRowsFollowTheBarAndTheBarFollowsTheGrid()
        {
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                var grid = new DataGridView { Size = new Size(200, 150) };
                grid.Columns.Add("a", "a");
                grid.Rows.Add(50);
                form.Controls.Add(grid);
                bar.BindingContainer = grid;
                // A grid bar runs from 1 to RowCount, so the first displayed row index is Value
                // minus 1.
                Assert.Equal(new[] { 1, grid.RowCount }, new[] { bar.Minimum, bar.Maximum });
                bar.Key(Keys.PageDown);
                Assert.Equal(bar.Value - 1, grid.FirstDisplayedScrollingRowIndex);

                // Scrolling the grid to row index 5 must show as Value 6 after the height change.
                // The bar must also sit inside the grid's right edge, one pixel in.
                grid.FirstDisplayedScrollingRowIndex = 5;
                grid.Height = 140;
                Assert.Equal(6, bar.Value);
                Assert.Equal(grid.Right - bar.Width - 1, bar.Left);
            }
        }

        [Fact]
        public void AHorizontalBarScrollsItsPanelSideways()
        {
            using (var form = new Form())
            {
                var bar = new SiticoneHScrollBar { Size = new Size(300, 20), Location = new Point(0, 250) };
                var panel = new Panel { AutoScroll = true, Size = new Size(200, 120) };
                panel.Controls.Add(new Button { Width = 700 });
                form.Controls.AddRange(new Control[] { bar, panel });
                form.Show();
                // Layout has to run so the panel's horizontal scroll range exists before binding
                // copies it.
                panel.PerformLayout();
                bar.BindingContainer = panel;
                // Binding copies Maximum and LargeChange from the panel's horizontal scroll
                // settings.
                Assert.Equal(new[] { panel.HorizontalScroll.Maximum, panel.HorizontalScroll.LargeChange }, new[] { bar.Maximum, bar.LargeChange });
                bar.Value = 20;
                // AutoScrollPosition reports the offset as negative, so Value 20 reads as x −20.
                Assert.Equal(new Point(-20, 0), panel.AutoScrollPosition);
            }
        }

        [Fact]
        public void AHorizontalBarScrollsItsGridColumnsAndLiesAlongItsBottom()
        {
            using (var form = new Form())
            {
                var bar = new SiticoneHScrollBar();
                var grid = new DataGridView { Size = new Size(200, 150) };
                for (int i = 0; i < 5; i++)
                    grid.Columns.Add("c" + i, "c" + i);
                form.Controls.AddRange(new Control[] { bar, grid });
                form.Show();
                bar.BindingContainer = grid;
                // Five columns at the default width of 100 plus the row headers give Maximum, and
                // one page is the grid's client width.
                Assert.Equal(new[] { grid.RowHeadersWidth + 500, grid.ClientSize.Width }, new[] { bar.Maximum, bar.LargeChange });
                // PageDown goes to the protected OnKeyDown through Call. The grid's pixel offset
                // must then equal Value, with the bar lying along the grid's bottom edge, one
                // pixel up.
                Call(bar, "OnKeyDown", new KeyEventArgs(Keys.PageDown));
                Assert.Equal(bar.Value, grid.HorizontalScrollingOffset);
                Assert.Equal(grid.Bottom - bar.Height - 1, bar.Top);
            }
        }

        // The helpers and bindings that tie a bar to a container, a list view or another bar.

        [Fact]
        public void ContainerBindingsFollowTheContainerAndScrollOnTheBarsAxis()
        {
            using (var form = new Form())
            {
                var panel = new Panel { AutoScroll = true, Size = new Size(200, 120) };
                var control = new UserControl { AutoScroll = true, Size = new Size(200, 120), Top = 130 };
                panel.Controls.Add(new Button { Width = 700 });
                control.Controls.Add(new Button { Width = 700 });
                var bar = new SiticoneHScrollBar { Top = 260 };
                var hBar = new HScrollBar { Top = 290 };
                form.Controls.AddRange(new Control[] { panel, control, bar, hBar });
                form.Show();
                // Panel to bar: moving the panel to x 50 must reach the bar's Value, which Poll
                // waits for.
                bar.BindingContainer = panel;
                panel.AutoScrollPosition = new Point(50, 0);
                Poll(() => bar.Value == 50);
                // Bar to control: the helper ties a standard HScrollBar to the user control, and
                // the instance is not kept. Setting hBar.Value to 20 must scroll the control to x
                // −20.
                new SiticoneScrollHelper(control, hBar);
                hBar.Value = 20;
                Assert.Equal(new Point(-20, 0), control.AutoScrollPosition);
            }
        }

        [Fact]
        public void ListViewHelperTakesItsBarBesideTheListAndABoundBarPassesItsChangesBack()
        {
            using (var form = new Form())
            {
                var listView = new ListView { Size = new Size(200, 120) };
                var bar = new SiticoneVScrollBar();
                form.Controls.Add(listView);
                // The helper must move the bar into the list view's parent, the form.
                new SiticoneScrollBoxHelper(listView, bar);
                Assert.Same(form, bar.Parent);

                var source = new VScrollBar { Left = 250 };
                var target = new VScrollBar { Left = 280 };
                form.Controls.AddRange(new Control[] { source, target });
                form.Show();
                // Value changes on target are passed to source on the vertical axis.
                new ScrollBarControlBinding().Bind(target, source, ScrollOrientation.VerticalScroll);
                // The source takes the value first; the Windows call that then scrolls it is missing under Mono.
                Record.Exception(() => target.Value = 30);
                Assert.Equal(30, source.Value);
            }
        }

        [Fact]
        public void AFormOrAnUnsupportedControlIsRefused()
        {
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                foreach (Control control in new Control[] { new Form(), new Button() })
                {
                    // A Form and a Button are each refused with a plain Exception, and
                    // BindingContainer stays null afterwards.
                    var error = Assert.Throws<Exception>(() => bar.BindingContainer = control);
                    Assert.Equal(Environment.NewLine + Environment.NewLine + "SiticoneVScrollBar: Bind scrollbar to selected control, e.g: 'Panel', 'FlowLayoutPanel', 'UserControl', 'ContainerControl' or 'TextBox', 'RichTextBox', 'DataGridView', 'ListBox', 'CheckedListBox' and 'TreeView'.'", error.Message);
                    Assert.Null(bar.BindingContainer);
                }
            }
        }

        [Fact]
        public void DesignerActionListChangesTheBar()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                var bar = (SiticoneVScrollBar)host.CreateComponent(typeof(SiticoneVScrollBar));
                // Values set through the smart tag's action list must reach the bar's properties,
                // and the list must hold 13 items.
                var list = (ScrollBarDesigner.ScrollBarActionList)SmartTag(host, bar);
                list.Maximum = 50;
                list.Value = 20;
                list.ThumbColor = Color.Red;
                list.AutoRoundedCorners = true;
                Assert.Equal(new object[] { 50, 20, Color.Red, true }, new object[] { bar.Maximum, bar.Value, bar.ThumbColor, bar.AutoRoundedCorners });
                Assert.Equal(13, list.GetSortedActionItems().Count);
            }
        }

        [Fact]
        public void AnExpandedTreeScrollsByItsVisibleRows()
        {
            var treeView = new TreeView { Size = new Size(200, 120) };
            // Five roots with ten children each, all expanded, make 55 visible rows, so Maximum is
            // 54.
            for (int i = 0; i < 5; i++)
                treeView.Nodes.Add("r" + i).Nodes.AddRange(Enumerable.Range(0, 10).Select(j => new TreeNode(i + "." + j)).ToArray());
            treeView.ExpandAll();
            using (var form = new Form())
            {
                var bar = ShowBar(form);
                form.Controls.Add(treeView);
                bar.BindingContainer = treeView;
                Poll(() => bar.Maximum == 54);
                // The rows run r0, 0.0–0.9, r1, 1.0–1.9, r2, so row 23 is node 2.0, which must
                // become the top node.
                bar.Value = 23;
                Assert.Equal("2.0", treeView.TopNode.Text);
            }
        }
    }
}
