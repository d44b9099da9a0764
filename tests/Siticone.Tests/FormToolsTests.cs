/*
 * Tests the drag, resize, dock, shadow, rounding, message box, mouse-state, focus and device-info
 * tools on real borderless forms. Shown puts each form at screen 100, 100 with a 300 by 200 size,
 * so a screen point minus 100, 100 is its client point, and the drag coordinates rely on that. The
 * tools are driven through Drag, which moves the real pointer and calls the mouse handlers by
 * name. Dispose puts the pointer back after each test. Background work that the tools start is
 * waited for with Pump and Poll.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Siticone.Desktop.UI;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Tests
{
    public class FormToolsTests : IDisposable
    {
        /// <summary>
        /// True when the Mono runtime type exists; tests then accept Mono's behaviour for
        /// Windows-only calls.
        /// </summary>
        static readonly bool Mono = Type.GetType("Mono.Runtime") != null;

        // The tests move the real pointer; it goes back afterwards so that it is over no other test's form.
        readonly Point pointer = Cursor.Position;

        /// <summary>
        /// xUnit creates and disposes one instance per test, so the pointer captured in the field
        /// at construction is restored when that test ends.
        /// </summary>
        public void Dispose() => Cursor.Position = pointer;

        static Form Shown(params Control[] children)
        {
            // The form is borderless, so edge points such as x = 399 fall on the form itself
            // rather than on a frame.
            var form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 300, 200) };
            form.Controls.AddRange(children);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Presses the left button on c at the screen point from, moves to to, releases.</summary>
        static void Drag(Control c, Point from, Point to)
        {
            // All three events carry the start point in client coordinates and only
            // Cursor.Position moves, so a tool sees the drag only if it reads the real pointer.
            var at = c.PointToClient(from);
            Cursor.Position = from;
            Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            Cursor.Position = to;
            Call(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, at.X, at.Y, 0));
            Call(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        }

        [Fact]
        public void DragToolsMoveTheirTargetOnlyInTheAllowedDirection()
        {
            var grip = new Panel { Bounds = new Rectangle(0, 0, 300, 30) };
            var box = new Panel { Bounds = new Rectangle(10, 50, 50, 50) };
            using (var form = Shown(grip, box))
            using (var dragControl = new DragControl(grip) { DragAxis = DragAxis.Horizontal })
            {
                // Waits until the DragControl has found its form before any drag.
                Poll(() => typeof(DragControl).GetField("_parentForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dragControl) != null);
                // A 40, 40 move with only the horizontal axis allowed takes the form from 100, 100
                // to 140, 100.
                Drag(grip, new Point(150, 110), new Point(190, 150));
                Assert.Equal(new Point(140, 100), form.Location);
                // Clearing the target stops this DragControl from also moving the form when the
                // grip is dragged again below.
                dragControl.TargetControl = null;

                var handler = new DragHandler { TargetType = DragTargetType.Control, Direction = DragDirection.Vertical };
                handler.Attach(box);
                Drag(box, box.PointToScreen(new Point(5, 5)), box.PointToScreen(new Point(25, 15)));
                // The box starts at 10, 50; the 20, 10 move is vertical only, so it ends at 10,
                // 60.
                Assert.Equal(new Point(10, 60), box.Location);
                handler.Detach(box);

                using (var helper = new FormDragHelper(false) { Orientation = DragOrientation.Vertical })
                {
                    helper.AttachTo(grip);
                    // The form is now at 140, 100; a 20, 30 move, vertical only, puts it at 140,
                    // 130.
                    Drag(grip, new Point(150, 110), new Point(170, 140));
                    Assert.Equal(new Point(140, 130), form.Location);
                }
            }
        }

        [Fact]
        public void DragHighlightFramesThePressedControlWhileItIsDraggedAndOnlyWhenOn()
        {
            var label = new Label { Bounds = new Rectangle(20, 20, 60, 20) };
            var panel = new Panel { Bounds = new Rectangle(0, 0, 200, 100) };
            panel.Controls.Add(label);
            using (Shown(panel))
            {
                // The highlight runs on in Form mode, on in Control mode, then off, with the same
                // steps each time.
                foreach (var (on, mode) in new[] { (true, DragMode.Form), (true, DragMode.Control), (false, DragMode.Control) })
                {
                    using (var helper = new FormDragHelper(on) { DragHighlightColor = Color.Lime, Mode = mode })
                    {
                        helper.AttachTo(label);
                        Cursor.Position = label.PointToScreen(new Point(5, 5));
                        Call(label, "OnMouseDown", Mouse(5, 5));
                        Cursor.Position = label.PointToScreen(new Point(15, 10));
                        Call(label, "OnMouseMove", Mouse(5, 5));
                        // The pixel just left of the label at its bottom lies on the frame: lime
                        // while dragging with the highlight on, 0 with it off and after release.
                        Assert.Equal(on ? Color.Lime.ToArgb() : 0, Pixel(panel, label.Left - 1, label.Bottom));
                        Call(label, "OnMouseUp", Mouse(5, 5));
                        Assert.Equal(0, Pixel(panel, label.Left - 1, label.Bottom));
                    }
                }
            }
        }

        [Fact]
        public void TransparencySensitivityHoldsTheDragTransparencyBackUntilThePointerHasMovedThatFar()
        {
            var grip = new Panel { Bounds = new Rectangle(0, 0, 300, 30) };
            using (var form = Shown(grip))
            using (var helper = new FormDragHelper(false) { TransparencySensitivity = 20 })
            {
                helper.AttachTo(grip);
                // Pressing at x = 150 starts the count. At 160 the pointer has moved 10, under the
                // sensitivity of 20, so opacity stays 1; at 170 it has moved 20 and opacity drops
                // to 0.9.
                Cursor.Position = new Point(150, 110);
                Call(grip, "OnMouseDown", Mouse(50, 10));
                Assert.Equal(1, form.Opacity);
                foreach (var (x, opacity) in new[] { (160, 1), (170, 0.9) })
                {
                    Cursor.Position = new Point(x, 110);
                    Call(grip, "OnMouseMove", Mouse(50, 10));
                    Assert.Equal(opacity, form.Opacity);
                }
                Call(grip, "OnMouseUp", Mouse(50, 10));
                // Releasing restores full opacity.
                Assert.Equal(1, form.Opacity);
            }
        }

        [Fact]
        public void ElipseRoundsItsTargetAndClearRestoresIt()
        {
            using (var form = new Form())
            using (var elipse = new SiticoneElipse())
            {
                if (Mono) // gdi32 CreateRoundRectRgn is the Windows host; Mono maps gdi32 to libgdiplus, which lacks it
                {
                    // On Mono the call must fail with the missing entry point, and the rest of the
                    // test is skipped.
                    Assert.Throws<EntryPointNotFoundException>(() => elipse.SetElipse(form, 20));
                    return;
                }
                elipse.SetElipse(form, 20);
                // Rounding makes the form borderless and gives it a region; Clear removes that
                // region.
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.NotNull(form.Region);
                elipse.Clear();
                Assert.Null(form.Region);
            }
        }

        [Fact]
        public void ShadowFormGivesItsFormAShadowThatFollowsItAndGoesWithIt()
        {
            // Not in a using block, because disposing the form is itself a step of the test.
            var form = Shown();
            using (var component = new SiticoneShadowForm { TargetForm = form })
            {
                Poll(() => Application.OpenForms.OfType<ShadowForm>().Any());
                var shadow = Application.OpenForms.OfType<ShadowForm>().Single();
                Assert.True(shadow.Visible);
                // The shadow reaches 6 px past each side of the 300 by 200 form at 100, 100; after
                // the move to 50, 60 at 200 by 100, it is 44, 54 at 212 by 112.
                Assert.Equal(new Rectangle(94, 94, 312, 212), shadow.Bounds);
                component.ShadowColor = Color.Navy;
                Assert.Equal(Color.Navy, shadow.BackColor);
                form.Bounds = new Rectangle(50, 60, 200, 100);
                Assert.Equal(new Rectangle(44, 54, 212, 112), shadow.Bounds);
                // Hiding the form hides the shadow, and disposing the form disposes the shadow.
                form.Hide();
                Assert.False(shadow.Visible);
                form.Dispose();
                Assert.True(shadow.IsDisposed);
            }
        }

        [Fact]
        public void LicenceMessageBoxShowsItsMessageOverADimmedOwnerAndClosesOnOk()
        {
            using (var owner = Shown())
            using (var timer = new Timer { Interval = 50 })
            {
                string[] text = LicenseMessages.ActivationErrors.LicenseInvalid, shown = null;
                bool dimmed = false;
                // The message box call below does not return until the box closes, so a 50 ms
                // timer inspects it. Once it is visible, the timer stops, records title and
                // message, looks for a visible shadow form covering the owner, and clicks OK.
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.OfType<UIMessageBox>().FirstOrDefault();
                    if (box == null || !box.Visible)
                        return;
                    timer.Stop();
                    shown = new[] { box.Controls.Find("lbTitle", true)[0].Text, box.Controls.Find("lbMsg", true)[0].Text };
                    dimmed = Application.OpenForms.OfType<ShadowForm>().Any(f => f.Visible && f.Bounds == owner.Bounds);
                    ((IButtonControl)box.Controls.Find("OK", true)[0]).PerformClick();
                };
                timer.Start();
                UIMessageBox.ShowMessageTextBox(owner, text[0], text[1]);
                // The title and the message come from the two entries of the LicenseInvalid array,
                // in that order.
                Assert.Equal(text, shown);
                Assert.True(dimmed);
                // After the box closes, pumping lets the dimming form go, so no ShadowForm is left
                // open.
                Pump();
                Assert.Empty(Application.OpenForms.OfType<ShadowForm>());
                // Neither a missing file nor this test assembly counts as signed.
                Assert.False(SignatureVerifier.IsSignedBy("Siticone", "no-such-file.dll"));
                Assert.False(SignatureVerifier.IsSignedBy("Siticone", typeof(FormToolsTests).Assembly.Location));
            }
        }

        [Fact]
        public void ResizeFormResizesABorderlessFormFromItsEdges()
        {
            using (var form = Shown())
            using (new SiticoneResizeForm(form))
            {
                // x = 399 is the right edge at mid height: the 50 px move widens the form to 350,
                // and the 60 px vertical part is ignored.
                Drag(form, new Point(399, 200), new Point(449, 260));
                Assert.Equal(new Rectangle(100, 100, 350, 200), form.Bounds);
                // x = 100 is the left edge: moving 20 left puts the form at 80 and widens it to
                // 370.
                Drag(form, new Point(100, 150), new Point(80, 150));
                Assert.Equal(new Rectangle(80, 100, 370, 200), form.Bounds);
            }
        }

        [Fact]
        public void ResizingStartsOnlyOnAnAllowedEdgeOfAnAddedControl()
        {
            using (var form = Shown())
            using (var resizer = new FormResizer { AllowResize = true })
            {
                resizer.ResizeForm(form, form);
                // With Right and TopLeft disabled, the pointer at the form's top-left corner
                // resolves only to the Left anchor.
                resizer.Resizing.Right = false;
                resizer.Resizing.TopLeft = false;
                Cursor.Position = new Point(100, 100);
                Assert.Equal(Anchors.Left, FormDragExtension.GetAnchorStyle(form, resizer.Resizing));
                // The drag on the disabled right edge, and the left-edge drag after
                // ResizeForm(form, null), both leave the bounds at 100, 100, 300, 200.
                Drag(form, new Point(399, 200), new Point(449, 200));
                resizer.ResizeForm(form, null);
                Drag(form, new Point(100, 150), new Point(80, 150));
                Assert.Equal(new Rectangle(100, 100, 300, 200), form.Bounds);
            }
        }

        // Resizing and docking through a control other than the form.

        [Fact]
        public void ResizingThroughAControllerGoesByTheEdgesOfTheResizedForm()
        {
            var bar = new Panel { Bounds = new Rectangle(0, 170, 300, 30) };
            using (var form = Shown(bar))
            using (var resizer = new FormResizer { AllowResize = true })
            {
                // The bar receives the mouse, but the form is what gets resized.
                resizer.ResizeForm(bar, form);
                Drag(bar, new Point(399, 271), new Point(449, 291)); // the form's right edge, the bar's top right corner
                // The point lies on the form's right edge and away from its top and bottom, so
                // only the width changes, from 300 to 350, even though the pointer also moved 20
                // down.
                Assert.Equal(new Rectangle(100, 100, 350, 200), form.Bounds);
            }
        }

        [Fact]
        public void AFormDockedAgainWhileDockedGetsItsOwnSizeBackWhenUndocked()
        {
            var grip = new Panel { Bounds = new Rectangle(0, 0, 300, 30) };
            using (var form = Shown(grip))
            using (var dragControl = new DragControl(grip) { UseDockingIndicators = true })
            {
                // Waits for the DragControl to find its form, as in the first drag test.
                Poll(() => typeof(DragControl).GetField("_parentForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dragControl) != null);
                Drag(grip, new Point(150, 110), new Point(0, 500)); // docks on the left
                Drag(grip, new Point(0, 500), new Point(0, 50)); // docks again, top left
                Drag(grip, new Point(0, 50), new Point(600, 600)); // undocks
                // After docking twice, undocking restores the 300 by 200 size from before the
                // first dock, not a docked size.
                Assert.Equal(new Size(300, 200), form.Size);
            }
        }

        [Fact]
        public void TransitionSitsOnAFormInADesigner()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                // Creating the component through the host adds it to the design container.
                var transition = host.CreateComponent(typeof(SiticoneTransition));
                Assert.Contains(transition, host.Container.Components.Cast<IComponent>());
            }
        }

        [Fact]
        public void MouseStateHandlerReportsHoverPressAndIdleForItsControlsTogether()
        {
            var a = new Panel();
            var b = new Panel { Left = 120 };
            using (var form = Shown(a, b))
            using (var handler = new SiticoneMouseStateHandler())
            {
                var log = new List<string>();
                handler.HoverState += (s, e) => log.Add("hover");
                handler.PressedState += (s, e) => log.Add("pressed");
                handler.IdleState += (s, e) => log.Add("idle");
                handler.Add(a);
                handler.Add(b);
                Pump(); // lets the checks that Add starts finish first
                var press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                Call(a, "OnMouseEnter", EventArgs.Empty);
                Call(a, "OnMouseDown", press);
                Call(a, "OnMouseUp", press);
                Call(a, "OnMouseLeave", EventArgs.Empty);
                Call(b, "OnMouseEnter", EventArgs.Empty);
                Pump();
                Call(b, "OnMouseLeave", EventArgs.Empty);
                // The idle event arrives late, so Poll waits for four entries; moving from a to b
                // adds no idle in between.
                Poll(() => log.Count == 4);
                Assert.Equal(new[] { "hover", "pressed", "hover", "idle" }, log);
            }
        }

        [Fact]
        public void FocusHandlersReportWhenFocusEntersAndLeavesTheirControls()
        {
            var a = new TextBox();
            var b = new TextBox { Top = 30 };
            var other = new TextBox { Top = 60 };
            Cursor.Position = new Point(200, 200); // the X input focus follows the pointer where no window manager runs
            using (var form = Shown(other, a, b))
            using (var handler = new SiticoneControlFocusHandler())
            using (var tracker = new FocusTracker())
            {
                var log = new List<string>();
                handler.GotFocus += (s, e) => log.Add("handler got");
                handler.LostFocus += (s, e) => log.Add("handler lost");
                tracker.GotFocus += (s, e) => log.Add("tracker got");
                tracker.LostFocus += (s, e) => log.Add("tracker lost");
                // Each text box is added to both the handler and the tracker.
                foreach (var c in new[] { a, b })
                {
                    handler.Add(c);
                    tracker.Add(c);
                }
                Pump(); // lets the checks that Add starts finish first
                a.Focus();
                b.Focus();
                Pump();
                // The log is sorted because handler and tracker events may arrive in either order.
                // Focus moving from a to b stays within the tracked set, so each reports one gain
                // and no loss.
                Assert.Equal("handler got,tracker got", string.Join(",", log.OrderBy(x => x)));
                other.Focus();
                Pump();
                // Focus moving to other, which neither tracks, adds one loss from each.
                Assert.Equal("handler got,handler lost,tracker got,tracker lost", string.Join(",", log.OrderBy(x => x)));
            }
        }

        [Fact]
        public void DeviceInfoAnswersFromThisMachine()
        {
            var info = new SiticoneDeviceInfo();
            // The machine name must match the environment's, and every string property must return
            // non-null.
            Assert.Equal(Environment.MachineName, info.GetSystemMachineName);
            foreach (var property in typeof(SiticoneDeviceInfo).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                // A property that throws reaches the test as a TargetInvocationException from
                // GetValue. This is accepted only on Mono, and only when the inner exception is
                // NotImplementedException.
                try
                {
                    Assert.NotNull(property.GetValue(info));
                }
                catch (TargetInvocationException e) when (Mono && e.InnerException is NotImplementedException)
                {
                    // WMI (System.Management) is the Windows host; Mono does not implement it.
                }
            }
        }
    }
}
