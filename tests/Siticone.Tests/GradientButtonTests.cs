/*
 * Drives the gradient button family through painting, clicking, checking, animation, dialog
 * closing and designer smart tags, and reads protected members and private fields by reflection.
 * Style gives every state its own solid color, so one sampled pixel tells which state is painted.
 * PaintsStatesClicksAndAnimates then takes a styled button through its default, hover, pressed and
 * checked looks before it times the hover animation. ShowDialogAndClick checks that a click closes
 * a modal form with the button's DialogResult. The remaining tests cover radio and toggle modes
 * and the text converter for CustomizableEdges.
 */
using System.ComponentModel;
using System.Reflection;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.Material.Animation;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Tests
{
    public class GradientButtonTests
    {
        /// <summary>
        /// Walks from the runtime type up through each base type, because GetField with NonPublic
        /// finds private fields only on the exact type it is asked; the first match wins, and if no
        /// type declares the field it throws MissingFieldException.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        private static void Style(Control button)
        {
            // Empty text keeps glyphs off the fill, and both gradient ends get one color, so the
            // painted pixel is exactly Blue, Red or Green for the default, hover and checked
            // states.
            button.Text = "";
            // The empty prefix sets the plain FillColor, while the other two reach the nested
            // state objects, as in HoverState.FillColor2.
            foreach (var state in new[] { "", "HoverState.", "CheckedState." })
            {
                var color = state == "" ? Color.Blue : state == "HoverState." ? Color.Red : Color.Green;
                Set(button, state + "FillColor", color);
                Set(button, state + "FillColor2", color);
            }
            // Toggle mode lets the click in PaintsStatesClicksAndAnimates leave the button
            // checked, so the Green checked look can be read.
            Set(button, "ButtonMode", ButtonMode.ToogleButton);
        }

        /// <summary>
        /// Paints the default, hover, pressed and checked looks, clicks, and runs the hover animation.
        /// </summary>
        private static void PaintsStatesClicksAndAnimates(Control button)
        {
            Style(button);
            using (var form = new Form())
            {
                form.Controls.Add(button);
                form.Show();
                int clicks = 0;
                button.Click += (s, e) => clicks++;

                // Colors are read right after each call with no polling, before Animated is
                // switched on at the end.
                Assert.Equal(Color.Blue.ToArgb(), Pixel(button));
                Call(button, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.Red.ToArgb(), Pixel(button));
                Call(button, "OnMouseDown", Mouse(5, 5));
                // Pressing darkens FillColor only: the middle lies between the pressed end (178) and the hover end (255).
                Assert.InRange(Color.FromArgb(Pixel(button)).R, 210, 222);
                Call(button, "OnMouseUp", Mouse(5, 5));
                ((IButtonControl)button).PerformClick();
                // Only PerformClick raises Click, because the reflected OnMouseUp adds none, so
                // the count is exactly one; the toggle click also leaves the button checked and
                // painted Green.
                Assert.Equal(1, clicks);
                Assert.Equal(Color.Green.ToArgb(), Pixel(button));

                var hover = Field<AnimationManager>(button, "HoveredAnimationManager");
                var check = Field<AnimationManager>(button, "CheckedAnimationManager");
                // Unchecking and leaving start animations, so the test waits until all three
                // managers are idle; the next enter then starts the hover animation from rest.
                Set(button, "Checked", false);
                Set(button, "Animated", true);
                Call(button, "OnMouseLeave", EventArgs.Empty);
                var ripple = Field<AnimationManager>(button, "AnimationManager");
                Poll(() => !hover.IsAnimating() && !check.IsAnimating() && !ripple.IsAnimating());
                Call(button, "OnMouseEnter", EventArgs.Empty);
                Assert.True(hover.IsAnimating());
                // Once hover progress reaches 1, the painted color must have settled on the plain
                // hover Red.
                Poll(() => hover.GetProgress() == 1);
                Assert.Equal(Color.Red.ToArgb(), Pixel(button));
            }
        }

        internal static DialogResult ShowDialogAndClick(Control button)
        {
            ((IButtonControl)button).DialogResult = DialogResult.OK;
            using (var dialog = new Form())
            {
                dialog.Controls.Add(button);
                // The click in Shown should close the dialog with OK through the button's
                // DialogResult. If it does not, Close still ends the modal loop, so ShowDialog
                // returns Cancel instead of hanging the test.
                dialog.Shown += (s, e) =>
                {
                    ((IButtonControl)button).PerformClick();
                    if (dialog.DialogResult == DialogResult.None)
                        dialog.Close();
                };
                return dialog.ShowDialog();
            }
        }

        [Fact]
        public void GradientAndTileButtonsPaintStatesClickAnimateAndCloseADialog()
        {
            PaintsStatesClicksAndAnimates(new SiticoneGradientButton());
            PaintsStatesClicksAndAnimates(new SiticoneGradientTileButton());
            Assert.Equal(DialogResult.OK, ShowDialogAndClick(new SiticoneGradientButton()));

            // TestApp's gradient button opens the styler dialog.
            using (var form = TestApp.Program.CreateMainForm())
            {
                form.Show();
                Form opened = null;
                // PerformClick blocks while the styler dialog runs modally, so the dialog is found
                // and closed from Application.Idle, which fires inside that modal loop; opened
                // records that the dialog appeared.
                EventHandler close = (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<TestApp.DataGridViewStylerDialog>().FirstOrDefault();
                    if (dialog != null)
                    {
                        opened = dialog;
                        dialog.Close();
                    }
                };
                Application.Idle += close;
                ((SiticoneGradientButton)form.Controls["style"]).PerformClick();
                // Unhooked so the handler does not outlive this test.
                Application.Idle -= close;
                Assert.NotNull(opened);
            }
        }

        [Fact]
        public void GradientCircleButtonPaintsStatesClicksAnimatesAndClosesADialog()
        {
            PaintsStatesClicksAndAnimates(new SiticoneGradientCircleButton());
            Assert.Equal(DialogResult.OK, ShowDialogAndClick(new SiticoneGradientCircleButton()));
        }

        [Fact]
        public void DesignersSmartTagsChangeTheButtons()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                foreach (var type in new[] { typeof(SiticoneGradientButton), typeof(SiticoneGradientCircleButton) })
                {
                    var button = (Control)host.CreateComponent(type);
                    var list = SmartTag(host, button);
                    // Every property item must name a real property on the action list, or the
                    // smart tag panel has nothing to bind it to.
                    foreach (DesignerActionPropertyItem item in list.GetSortedActionItems())
                        Assert.NotNull(list.GetType().GetProperty(item.MemberName));

                    // Values set on the list must reach the designed button itself, as the Get
                    // checks show.
                    Set(list, "ButtonMode", ButtonMode.RadioButton);
                    Set(list, "FillColor2", Color.Orange);
                    Set(list, "BorderThickness", 3);
                    Assert.Equal(ButtonMode.RadioButton, Get(button, "ButtonMode"));
                    Assert.Equal(Color.Orange, Get(button, "FillColor2"));
                    Assert.Equal(3, Get(button, "BorderThickness"));
                }
            }
        }

        [Fact]
        public void RadioButtonUnchecksItsSiblingsAndToggleButtonFlips()
        {
            using (var form = new Form())
            {
                // The circle button is a different type, but as a sibling on the same form it
                // shares one radio group with first and second.
                var first = new SiticoneGradientButton { ButtonMode = ButtonMode.RadioButton };
                var second = new SiticoneGradientButton { ButtonMode = ButtonMode.RadioButton };
                var circle = new SiticoneGradientCircleButton { ButtonMode = ButtonMode.RadioButton };
                var toggle = new SiticoneGradientButton { ButtonMode = ButtonMode.ToogleButton };
                form.Controls.AddRange(new Control[] { first, second, circle, toggle });
                form.Show();
                int firstChanges = 0;
                first.CheckedChanged += (s, e) => firstChanges++;

                // Clicking a checked radio button again keeps it checked and raises no second
                // change. So first changes exactly twice: on here, and off when circle is clicked.
                first.PerformClick();
                first.PerformClick();
                Assert.True(first.Checked);
                circle.PerformClick();
                Assert.True(circle.Checked);
                Assert.False(first.Checked);
                Assert.Equal(2, firstChanges);
                second.PerformClick();
                Assert.Equal(new[] { false, true, false }, new[] { first.Checked, second.Checked, circle.Checked });

                // Toggle mode flips Checked on each click.
                toggle.PerformClick();
                Assert.True(toggle.Checked);
                toggle.PerformClick();
                Assert.False(toggle.Checked);
            }
        }

        [Fact]
        public void CustomizableEdgesConvertToAndFromText()
        {
            // The converter is taken from the property descriptor, which is where the property
            // grid gets it.
            var converter = TypeDescriptor.GetProperties(typeof(SiticoneGradientButton))["CustomizableEdges"].Converter;
            // The text lists TopLeft, TopRight, BottomLeft and BottomRight in that order. A fresh
            // CustomizableEdges is all True, so clearing TopRight gives True, False, True, True.
            Assert.Equal("True, False, True, True", converter.ConvertToInvariantString(new CustomizableEdges { TopRight = false }));
            var edges = (CustomizableEdges)converter.ConvertFromInvariantString("False, True, True, False");
            Assert.Equal(new[] { false, true, true, false }, new[] { edges.TopLeft, edges.TopRight, edges.BottomLeft, edges.BottomRight });
            // Fewer than four values are rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => converter.ConvertFromInvariantString("True, False"));
            // Property support lets the grid expand the four corners one by one.
            Assert.True(converter.GetPropertiesSupported());
        }
    }
}
