/*
 * Tests the progress, indicator, task bar and track bar controls. It covers the fill drawn for a
 * value in each brush mode, how values clamp between Minimum and Maximum, text modes and arcs. It
 * also covers animation start and stop, and thumb moves by mouse and keys. Painted output is
 * compared pixel by pixel, with Same comparing two renderings of equal size. Value rules are
 * checked one step at a time, since each assignment can move the other bounds.
 */
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Tests
{
    public class ProgressTests
    {
        [Fact]
        public void ProgressBarsFillToValueWithEachBrushMode()
        {
            foreach (var bar in new SiticoneProgressBar[] { new SiticoneProgressBar(), new SiticoneVProgressBar() })
                using (var form = new Form { ClientSize = new Size(400, 400) })
                {
                    // Value 100 is halfway from 50 to 150, so half the bar fills. A horizontal bar
                    // fills from the left and a vertical one from the bottom, which is why filled
                    // and empty swap quarter points.
                    bar.Minimum = 50; bar.Maximum = 150; bar.Value = 100;
                    bar.FillColor = Color.White; bar.ProgressColor = Color.Red; bar.ProgressColor2 = Color.Blue;
                    form.Controls.Add(bar);
                    form.Show();
                    bool vertical = bar is SiticoneVProgressBar;
                    int w = bar.Width, h = bar.Height;
                    var filled = vertical ? new Point(w / 2, h * 3 / 4) : new Point(w / 4, h / 2);
                    var empty = vertical ? new Point(w / 2, h / 4) : new Point(w * 3 / 4, h / 2);
                    foreach (BrushMode mode in Enum.GetValues(typeof(BrushMode)))
                    {
                        bar.ProgressBrushMode = mode;
                        using (var bmp = Paint(bar))
                        {
                            var color = bmp.GetPixel(filled.X, filled.Y);
                            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(empty.X, empty.Y).ToArgb());
                            Assert.NotEqual(Color.White.ToArgb(), color.ToArgb());
                            // Solid draws ProgressColor alone, so its blue is 0, while the other
                            // non-gradient modes must mix in some of ProgressColor2's blue;
                            // Gradient only has to differ from the white track.
                            if (mode != BrushMode.Gradient)
                                Assert.Equal(mode == BrushMode.Solid, color.B == 0);
                        }
                    }
                }
        }

        [Fact]
        public void ProgressBarKeepsValueWithinItsBounds()
        {
            // Value 50 above Maximum 10 clamps to 10, and with Minimum at 0, -5 becomes 0.
            using (var bar = new SiticoneProgressBar { Maximum = 10, Value = 50 })
            {
                Assert.Equal(10, bar.Value);
                bar.Value = -5;
                Assert.Equal(0, bar.Value);
                // Raising Minimum to 20 past Maximum 10 lifts Maximum and Value to 20. Lowering
                // Maximum to 5 pulls Minimum and Value down to 5. A Maximum of -1 leaves all three
                // at 0.
                bar.Minimum = 20;
                Assert.Equal((20, 20), (bar.Maximum, bar.Value));
                bar.Maximum = 5;
                Assert.Equal((5, 5), (bar.Minimum, bar.Value));
                bar.Maximum = -1;
                Assert.Equal((0, 0, 0), (bar.Minimum, bar.Maximum, bar.Value));
            }
        }

        [Fact]
        public void ProgressBarShowsTheTextOfItsTextMode()
        {
            using (var form = new Form())
            {
                // The percentage counts from Minimum, as the bar fills.
                var bar = new SiticoneProgressBar { Minimum = 20, Maximum = 120, Value = 70 };
                var custom = new SiticoneProgressBar { Minimum = 20, Maximum = 120, Value = 70, ShowText = true, TextMode = ProgressBarTextMode.Custom };
                form.Controls.AddRange(new Control[] { bar, custom });
                form.Show();
                // Percentage is (70 - 20) / (120 - 20) = 50%, and Value mode shows the raw 70.
                foreach (var (mode, text) in new[] { (ProgressBarTextMode.Percentage, "50%"), (ProgressBarTextMode.Value, "70"), (ProgressBarTextMode.Custom, "abc") })
                {
                    bar.TextMode = mode;
                    // The custom bar shows the text it is given, so painting it with the expected
                    // string gives the reference image for each mode.
                    bar.Text = custom.Text = text;
                    using (var hidden = Paint(bar))
                    {
                        bar.ShowText = true;
                        using (var shown = Paint(bar))
                        using (var expected = Paint(custom))
                        {
                            // The shown text must match the reference exactly and differ from the
                            // same bar with its text hidden.
                            Assert.True(Same(shown, expected));
                            Assert.False(Same(shown, hidden));
                        }
                        bar.ShowText = false;
                    }
                }
            }
        }

        static bool Same(Bitmap a, Bitmap b)
        {
            // Assumes equal sizes, which holds for these default-sized bars, and stops at the
            // first pixel that differs.
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        [Fact]
        public void CircleProgressBarDrawsItsArcForItsValue()
        {
            using (var form = new Form())
            {
                var bar = new SiticoneCircleProgressBar { ProgressColor = Color.Red, ProgressColor2 = Color.Red, FillColor = Color.Blue, Value = 50 };
                form.Controls.Add(bar);
                form.Show();
                // edge sits just inside the outer rim, 1/20 of the width plus 1, at mid-height on
                // each side.
                int mid = bar.Height / 2, edge = bar.Width / 20 + 1;

                // Value 50 of 100 covers half the ring: the right side when drawn forward, the
                // left side when Backwards.
                using (var bmp = Paint(bar))
                {
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(bar.Width - edge, mid).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(edge, mid).ToArgb());
                }
                bar.Backwards = true;
                using (var bmp = Paint(bar))
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(edge, mid).ToArgb());
                // 500 clamps to the Maximum of 100.
                bar.Value = 500;
                Assert.Equal(100, bar.Value);
            }
        }

        [Fact]
        public void ProgressIndicatorsAnimateWhileStartedOnly()
        {
            using (var form = new Form())
            {
                // The first indicator is started explicitly before the form shows, and the second
                // starts through AutoStart.
                var indicators = new SiticoneProgressIndicator[] { new SiticoneProgressIndicator(), new SiticoneWinProgressIndicator { AutoStart = true } };
                form.Controls.AddRange(indicators);
                indicators[0].Start();
                form.Show();
                foreach (var indicator in indicators)
                {
                    int step = indicator.Step;
                    // Running means Step moves on by more than one; after Stop, 200 ms of pumped
                    // messages must leave it unchanged.
                    Poll(() => indicator.Step > step + 1);
                    indicator.Stop();
                    step = indicator.Step;
                    Pump(200);
                    Assert.Equal(step, indicator.Step);
                }
                // The Windows-styled indicator reports that style.
                Assert.Equal(ProgressIndicatorStyle.Windows, indicators[1].Style);
            }
        }

        [Fact]
        public void TaskBarProgressKeepsValueInBoundsAndHandsItToTheTaskBar()
        {
            using (var progress = new SiticoneTaskBarProgress { Minimum = 10, Maximum = 20 })
            {
                int changes = 0;
                progress.ValueChanged += (s, e) => changes++;
                // Increment and Decrement clamp to the bounds 10 and 20, and each clamped move
                // still changes Value, which gives two events.
                progress.Increment(50);
                Assert.Equal(20, progress.Value);
                progress.Decrement(50);
                Assert.Equal(10, progress.Value);
                Assert.Equal(2, changes);

                using (var form = new Form())
                {
                    progress.TargetForm = form;
                    // Under Mono the task bar's COM object cannot be created: the call stops in TaskBarNative.
                    var error = Record.Exception(() => progress.Value = 15);
                    Assert.True(error == null || error.StackTrace.Contains("TaskBarNative.SetProgressValue"), error?.ToString());
                    // The value is kept whether or not the task bar call succeeds.
                    Assert.Equal(15, progress.Value);
                }
            }
        }

        [Fact]
        public void TrackBarsMoveTheirThumbByMouseAndKeysWithinBounds()
        {
            foreach (var bar in new SiticoneTrackBar[] { new SiticoneTrackBar(), new SiticoneVTrackBar() })
                using (var form = new Form { ClientSize = new Size(400, 400) })
                {
                    form.Controls.Add(bar);
                    form.Show();
                    int changed = 0;
                    var scrolls = new System.Collections.Generic.List<ScrollEventType>();
                    bar.ValueChanged += (s, e) => changed++;
                    bar.Scroll += (s, e) => scrolls.Add(e.Type);
                    bool vertical = bar is SiticoneVTrackBar;

                    // x 1000 lies past a horizontal bar's end and y -50 above a vertical bar's
                    // top, and both give the Maximum 100, so a vertical bar keeps its maximum at
                    // the top.
                    Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, vertical ? 10 : 1000, vertical ? -50 : 10, 0));
                    Call(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Assert.Equal(100, bar.Value);
                    // The middle of the track gives 50; this press has no matching release, so no
                    // EndScroll follows it.
                    Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, vertical ? 10 : bar.Width / 2, vertical ? bar.Height / 2 : 10, 0));
                    Assert.Equal(50, bar.Value);
                    Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Home));
                    // Home goes to 0. Left stays clamped at 0 but still raises SmallDecrement.
                    // PageUp then adds 5.
                    Call(bar, "OnKeyDown", new KeyEventArgs(Keys.Left));
                    Assert.Equal(0, bar.Value);
                    Call(bar, "OnKeyDown", new KeyEventArgs(Keys.PageUp));
                    Assert.Equal(5, bar.Value);

                    // There are four value changes, to 100, 50, 0 and 5, because Left at 0 changed
                    // nothing.
                    Assert.Equal(4, changed);
                    Assert.Equal(new[] { ScrollEventType.ThumbTrack, ScrollEventType.EndScroll, ScrollEventType.ThumbTrack,
                        ScrollEventType.First, ScrollEventType.SmallDecrement, ScrollEventType.LargeIncrement }, scrolls.ToArray());
                }
        }

        [Fact]
        public void DesignersActionListsChangeTheirControls()
        {
            SmartTagsSet(
                (typeof(SiticoneCircleProgressBar), "Value", 40),
                (typeof(SiticoneProgressIndicator), "ProgressColor", Color.Red),
                (typeof(SiticoneTrackBar), "Style", TrackBarStyle.Metro));
        }
    }
}
