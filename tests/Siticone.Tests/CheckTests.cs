/*
 * Exercises the check box, radio button, control box, icon button and circle control-box button
 * from the outside. Each test puts the controls on a shown form or a design surface, drives their
 * protected mouse and click handlers by name through Call, and reads the painted colours back with
 * Pixel. State changes are checked twice: through properties such as Checked or WindowState, and
 * through the pixels they paint. A control that updates its state but not its drawing therefore
 * fails. Timed behaviour is waited for with Pump and Poll instead of being asserted right after
 * the event.
 */
using System.Drawing.Drawing2D;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Tests
{
    public class CheckTests
    {
        [Fact]
        public void CheckBoxesToggleOnClickAndPaintTheirState()
        {
            // The array is typed as the custom base, so the plain check box and the custom one run
            // the same steps; each gets its own form, disposed at the end of its pass.
            foreach (var box in new SiticoneCustomCheckBox[] { new SiticoneCheckBox(), new SiticoneCustomCheckBox() })
            using (var form = new Form())
            {
                form.Controls.Add(box);
                form.Show();
                int invalidated = 0;
                box.Invalidated += (s, e) => invalidated++;
                // A zero radius and a zero border make the fill reach the control's edge, so the
                // pixel sampled at x = 1 is the fill colour rather than a border or a rounded-off
                // corner.
                foreach (var state in new[] { box.CheckedState, box.UncheckedState })
                {
                    state.BorderRadius = 0;
                    state.BorderThickness = 0;
                }
                box.CheckedState.FillColor = Color.Green;
                box.UncheckedState.FillColor = Color.Red;
                // Setting a state's fill colour must repaint, counted through the Invalidated
                // handler hooked just before.
                Assert.True(invalidated > 0);

                // The box starts unchecked, so the middle-left pixel shows the unchecked red fill.
                Assert.Equal(Color.Red.ToArgb(), Pixel(box, 1, box.Height / 2));
                // Each OnClick toggles: the first checks the box and paints it green, the second
                // unchecks it.
                Call(box, "OnClick", EventArgs.Empty);
                Assert.True(box.Checked);
                Assert.Equal(Color.Green.ToArgb(), Pixel(box, 1, box.Height / 2));
                Call(box, "OnClick", EventArgs.Empty);
                Assert.False(box.Checked);
            }
        }

        [Fact]
        public void RadioButtonChecksOneOfItsGroup()
        {
            using (var form = new Form())
            {
                var radios = new[] { new SiticoneRadioButton(), new SiticoneRadioButton(), new SiticoneRadioButton() };
                var other = new Panel();
                // This checked radio has a different parent, so clicks within the form's own group
                // must leave it checked.
                var elsewhere = new SiticoneRadioButton { Checked = true };
                other.Controls.Add(elsewhere);
                form.Controls.AddRange(radios);
                form.Controls.Add(other);
                form.Show();

                // Clicking index 1 and then index 0 leaves only index 0 checked of the three
                // siblings, while elsewhere stays true, which gives true, false, false, true.
                Call(radios[1], "OnClick", EventArgs.Empty);
                Call(radios[0], "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { true, false, false, true }, radios.Concat(new[] { elsewhere }).Select(r => r.Checked));
                // The checked circle's middle is InnerColor, the unchecked one's its fill.
                radios[1].UncheckedState.FillColor = Color.Red;
                // Both radios are sampled at x = 8 on the same middle row.
                int middle = radios[0].Height / 2;
                Assert.Equal(Color.White.ToArgb(), Pixel(radios[0], 8, middle));
                Assert.Equal(Color.Red.ToArgb(), Pixel(radios[1], 8, middle));
            }
        }

        [Fact]
        public void ControlBoxesCloseMaximiseRestoreAndMinimiseTheirForm()
        {
            using (var form = new Form())
            {
                // One control box per ControlBoxType value, so Single finds exactly one box of
                // each kind.
                var boxes = Enum.GetValues(typeof(ControlBoxType)).Cast<ControlBoxType>()
                    .Select(t => new SiticoneControlBox { ControlBoxType = t }).ToArray();
                form.Controls.AddRange(boxes);
                // Shown under Xvfb, no window manager would apply the state: the form is shown to close it.
                var maximise = boxes.Single(b => b.ControlBoxType == ControlBoxType.MaximizeBox);

                // The effect of each click is read straight from WindowState: the first maximise
                // click gives Maximized, the second restores Normal.
                maximise.PerformClick();
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                maximise.PerformClick();
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                boxes.Single(b => b.ControlBoxType == ControlBoxType.MinimizeBox).PerformClick();
                Assert.Equal(FormWindowState.Minimized, form.WindowState);
                form.Show();
                boxes.Single(b => b.ControlBoxType == ControlBoxType.CloseBox).PerformClick();
                // The close box disposes the form; the using block then disposes it again at its
                // end.
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void ControlBoxPaintsHoverPressedAndFadesWhenAnimated()
        {
            using (var form = new Form())
            {
                var box = new SiticoneControlBox { FillColor = Color.Blue, HoverFillColor = Color.Red };
                form.Controls.Add(box);
                form.Show();
                // Pixel (1, 1) follows the fill through idle blue, hover red and pressed.
                Assert.Equal(Color.Blue.ToArgb(), Pixel(box, 1, 1));
                Call(box, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.Red.ToArgb(), Pixel(box, 1, 1));
                Call(box, "OnMouseDown", Mouse(1, 1));
                // The pressed shade is the hover red with its red channel at 204 of 255, which is
                // 80 percent.
                Assert.Equal(Color.FromArgb(204, 0, 0).ToArgb(), Pixel(box, 1, 1));
                // Releasing at x = -5, outside the control, drops the hover too, so the fill
                // returns to blue rather than red.
                Call(box, "OnMouseUp", Mouse(-5, 1));
                Assert.Equal(Color.Blue.ToArgb(), Pixel(box, 1, 1));

                // With Animated on, a fresh hover must not show red at once; Poll then waits for
                // the fade to reach it.
                box.Animated = true;
                Call(box, "OnMouseEnter", EventArgs.Empty);
                Assert.NotEqual(Color.Red.ToArgb(), Pixel(box, 1, 1));
                Poll(() => Pixel(box, 1, 1) == Color.Red.ToArgb());
            }
        }

        [Fact]
        public void IconButtonPaintsAndTellsItsUpperHalfFromItsLowerHalf()
        {
            using (var form = new Form())
            {
                // On a 30 by 40 button, y = 5 lies in the upper half and y = 35 in the lower half.
                var button = new SiticoneIconButton { FillColor = Color.Green, Size = new Size(30, 40) };
                form.Controls.Add(button);
                form.Show();
                string clicked = "";
                button.LeftClick += (s, e) => clicked += "up ";
                button.RightClick += (s, e) => clicked += "down ";
                // Each press follows a move to the same point; the order in the string shows the
                // upper press raised LeftClick and the lower one RightClick.
                Call(button, "OnMouseMove", Mouse(10, 5));
                Call(button, "OnMouseDown", Mouse(10, 5));
                Call(button, "OnMouseMove", Mouse(10, 35));
                Call(button, "OnMouseDown", Mouse(10, 35));
                Assert.Equal("up down ", clicked);
                Assert.Equal(Color.Green.ToArgb(), Pixel(button, 1, 1));
            }
        }

        [Fact]
        public void CircleControlBoxButtonFollowsTheMouseOverAllItsControls()
        {
            using (var form = new Form())
            using (var circle = new CircleControlBoxButtonBase())
            {
                var first = new Panel();
                var second = new Panel();
                form.Controls.AddRange(new Control[] { first, second });
                form.Show();
                string events = "";
                circle.onHover += (s, e) => events += "hover ";
                circle.onDown += (s, e) => events += "down ";
                circle.onOut += (s, e) => events += "out ";
                circle.AddHandlingControl(first);
                circle.AddHandlingControl(second);
                // Adding the same control twice counts once, so the count is 2.
                circle.AddHandlingControl(second);
                Assert.Equal(2, circle.HandlingControlCount);
                Pump(100); // the circle button's threads wait 10 ms, then invoke on the UI thread

                Call(first, "OnMouseEnter", EventArgs.Empty);
                Call(first, "OnMouseDown", Mouse(1, 1));
                Call(first, "OnMouseUp", Mouse(1, 1));
                // Moving onto another handled control keeps the hover.
                Call(first, "OnMouseLeave", EventArgs.Empty);
                Call(second, "OnMouseEnter", EventArgs.Empty);
                Pump(100);
                // Enter gives hover, press gives down and release gives hover again; leaving first
                // for second adds nothing.
                Assert.Equal("hover down hover ", events);
                Call(second, "OnMouseLeave", EventArgs.Empty);
                // The out event arrives later, so Poll waits for it instead of asserting at once.
                Poll(() => events.EndsWith("out "));

                // Once first is removed, entering it raises no event and the log is unchanged.
                circle.RemoveHandlingControl(first);
                Call(first, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(1, circle.HandlingControlCount);
                Assert.Equal("hover down hover out ", events);
            }
        }

        [Fact]
        public void DesignersSmartTagsChangeTheCheckBoxAndRadioButton()
        {
            // A design surface rooted on a Form hosts the components, so they get their designers
            // and smart-tag lists.
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                var check = (SiticoneCheckBox)host.CreateComponent(typeof(SiticoneCheckBox));
                var radio = (SiticoneRadioButton)host.CreateComponent(typeof(SiticoneRadioButton));
                foreach (Control control in new Control[] { check, radio })
                {
                    var list = SmartTag(host, control);
                    // Every property item the smart tag lists must name a real property on the
                    // list object, or the panel could not bind it.
                    foreach (var item in list.GetSortedActionItems().OfType<DesignerActionPropertyItem>())
                        Assert.NotNull(list.GetType().GetProperty(item.MemberName));
                    // The same four property names are set on both controls' lists by reflection,
                    // and the assertions below check that each value reached the control itself.
                    foreach (var set in new (string, object)[] { ("Checked", true), ("BorderStyle", DashStyle.Dot),
                        ("CheckedStateFillColor", Color.Orange), ("UncheckedStateBorderThickness", 3) })
                        list.GetType().GetProperty(set.Item1).SetValue(list, set.Item2);
                }
                Assert.True(check.Checked && radio.Checked);
                Assert.Equal(DashStyle.Dot, check.BorderStyle);
                Assert.Equal(DashStyle.Dot, radio.BorderStyle);
                Assert.Equal(Color.Orange, check.CheckedState.FillColor);
                Assert.Equal(Color.Orange, radio.CheckedState.FillColor);
                Assert.Equal(3, check.UncheckedState.BorderThickness);
                Assert.Equal(3, radio.UncheckedState.BorderThickness);
            }
        }
    }
}
