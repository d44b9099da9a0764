/*
 * Puts Siticone buttons, image buttons, image check and radio boxes and chips on a shown form.
 * Each is driven through its mouse, key and click handlers, then checked by painted pixel colour,
 * click and change counts, checked state and parent. Filled and Gif build their images in memory.
 * The last test creates each control on a design surface and drives it through its smart tag list.
 * Every form sits in a using block and is disposed at the end.
 */
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Tests
{
    public class ButtonTests
    {
        /// <summary>
        /// The left half gets one colour and the right half the other, so a pixel at x = 10 changes
        /// colour under a horizontal flip or a 180° rotation.
        /// </summary>
        private static Bitmap Filled(Color left, Color right)
        {
            var bitmap = new Bitmap(64, 64);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(new SolidBrush(left), 0, 0, 32, 64);
                g.FillRectangle(new SolidBrush(right), 32, 0, 32, 64);
            }
            return bitmap;
        }

        /// <summary>A 1 x 1 GIF of two frames that loops.</summary>
        private static Image Gif()
        {
            var frame = new byte[] { 0x21, 0xF9, 4, 0, 2, 0, 0, 0, 0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 1, 0 };
            var header = "GIF89a".Select(c => (byte)c).Concat(new byte[] { 1, 0, 1, 0, 0x80, 0, 0, 0, 0, 0, 255, 255, 255, 0x21, 0xFF, 11 })
                .Concat("NETSCAPE2.0".Select(c => (byte)c)).Concat(new byte[] { 3, 1, 0, 0, 0 });
            // The stream is left open because GDI+ reads from it for the image's whole life.
            return Image.FromStream(new System.IO.MemoryStream(header.Concat(frame).Concat(frame).Concat(new byte[] { 0x3B }).ToArray()));
        }

        /// <summary>
        /// Shows the form without a modal loop; disposing it also disposes the controls added to
        /// it.
        /// </summary>
        private static Form Show(params Control[] controls)
        {
            var form = new Form();
            form.Controls.AddRange(controls);
            form.Show();
            return form;
        }

        /// <summary>
        /// Blue at rest, red under the mouse, darker red while pressed, and a click.
        /// </summary>
        private static void PaintsHoverPressAndClick(Control button, int pressedRed)
        {
            // Empty text keeps glyphs off the sampled fill.
            button.Text = "";
            using (Show(button))
            {
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                Assert.Equal(Color.Blue.ToArgb(), Pixel(button));
                Call(button, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.Red.ToArgb(), Pixel(button));
                Call(button, "OnMouseDown", Mouse(5, 5));
                // The pressed red is accepted within 3 either side. 178 is close to 0.7 × 255, and
                // 204 equals 0.8 × 255.
                Assert.InRange(Color.FromArgb(Pixel(button)).R, pressedRed - 3, pressedRed + 3);
                Call(button, "OnMouseUp", Mouse(5, 5));
                Call(button, "OnKeyDown", new KeyEventArgs(Keys.Space));
                // Across mouse down, mouse up and Space, exactly one Click must be raised.
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void ButtonsPaintHoverAndPressAndClick()
        {
            // The flat colour names that form code sets reach the hover state.
            PaintsHoverPressAndClick(new SiticoneButton { FillColor = Color.Blue, HoverFillColor = Color.Red }, 178);
            PaintsHoverPressAndClick(new SiticoneTileButton { FillColor = Color.Blue, HoverFillColor = Color.Red }, 178);
            var circle = new SiticoneCircleButton { FillColor = Color.Blue };
            // This button's hover colour is set through HoverState rather than a flat
            // HoverFillColor property.
            circle.HoverState.FillColor = Color.Red;
            PaintsHoverPressAndClick(circle, 178);
            PaintsHoverPressAndClick(new ElementalButton { FillColor = Color.Blue, HoverFillColor = Color.Red, Size = new Size(100, 40) }, 204);
        }

        [Fact]
        public void ImageControlsShowTheirStateImagesFlipRotateAndCheck()
        {
            var button = new SiticoneImageButton { Size = new Size(64, 64), Image = Filled(Color.Blue, Color.Blue) };
            button.HoverState.Image = Filled(Color.Red, Color.Red);
            button.PressedState.Image = Filled(Color.Lime, Color.Lime);
            button.CheckedState.Image = Filled(Color.Yellow, Color.Yellow);
            var box = new SiticoneImageCheckBox { Size = new Size(64, 64), ImageSize = new Size(64, 64), Image = Filled(Color.Red, Color.Blue) };
            box.CheckedState.Image = Filled(Color.Lime, Color.Lime);
            using (Show(button, box))
            {
                Assert.Equal(Color.Blue.ToArgb(), Pixel(button));
                Call(button, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.Red.ToArgb(), Pixel(button));
                Call(button, "OnMouseDown", Mouse(5, 5));
                Assert.Equal(Color.Lime.ToArgb(), Pixel(button));
                // Checked is set while the button is still pressed, and yellow wins, so the
                // checked image is shown above the pressed one.
                button.Checked = true;
                Assert.Equal(Color.Yellow.ToArgb(), Pixel(button));

                // At (10, 32) the unflipped image shows its left red half. Both a horizontal flip
                // and a 180° rotation bring the blue right half there.
                Assert.Equal(Color.Red.ToArgb(), Pixel(box, 10, 32));
                box.ImageFlip = FlipOrientation.Horizontal;
                Assert.Equal(Color.Blue.ToArgb(), Pixel(box, 10, 32));
                box.ImageFlip = FlipOrientation.Normal;
                box.ImageRotate = 180;
                Assert.Equal(Color.Blue.ToArgb(), Pixel(box, 10, 32));

                // Each click toggles Checked, and the checked image is lime.
                Call(box, "OnClick", EventArgs.Empty);
                Assert.True(box.Checked);
                Assert.Equal(Color.Lime.ToArgb(), Pixel(box));
                Call(box, "OnClick", EventArgs.Empty);
                Assert.False(box.Checked);
            }
        }

        [Theory]
        [InlineData(typeof(SiticoneImageButton))]
        [InlineData(typeof(SiticoneGradientButton))]
        [InlineData(typeof(SiticoneGradientCircleButton))]
        public void ButtonsStopAnimatingTheHoverGifOnceThePointerLeaves(Type type)
        {
            var button = (Control)Activator.CreateInstance(type);
            button.Size = new Size(64, 64);
            Set(button, "AnimatedGIF", true);
            Set(button, "HoverState.Image", Gif());
            using (Show(button))
            {
                Pump(100); // the form's own first repaints
                Call(button, "OnMouseEnter", EventArgs.Empty);
                Paint(button).Dispose();
                Call(button, "OnMouseLeave", EventArgs.Empty);
                Paint(button).Dispose();
                int repaints = 0;
                // Invalidated is hooked only after both paints, so only repaints that happen on
                // their own during the 500 ms pump are counted.
                button.Invalidated += (s, e) => repaints++;
                Pump(500);
                Assert.Equal(0, repaints);
            }
        }

        [Fact]
        public void ImageButtonClosesADialogWithItsDialogResult() =>
            Assert.Equal(DialogResult.OK, GradientButtonTests.ShowDialogAndClick(new SiticoneImageButton()));

        [Fact]
        public void ImageRadioButtonsCheckOneOfTheirGroup()
        {
            // Three radios sit directly on the form. A fourth, already checked, sits inside a
            // Panel and so has a different parent.
            var radios = Enumerable.Range(0, 3).Select(i => new SiticoneImageRadioButton()).ToArray();
            var other = new Panel();
            var outside = new SiticoneImageRadioButton { Checked = true };
            other.Controls.Add(outside);
            using (Show(radios.Concat(new Control[] { other }).ToArray()))
            {
                int changes = 0;
                radios[0].CheckedChanged += (s, e) => changes++;
                Call(radios[0], "OnClick", EventArgs.Empty);
                // A click on an already checked radio raises no second change.
                Call(radios[0], "OnClick", EventArgs.Empty);
                Assert.Equal(1, changes);
                Call(radios[2], "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { false, false, true }, radios.Select(r => r.Checked));
                Assert.Equal(2, changes);
                // Checking the third clears the first (the second change), while the radio in the
                // Panel stays checked.
                Assert.True(outside.Checked);
            }
        }

        [Fact]
        public void ChipPaintsItsTextAndClosesFromItsCloseButtonOnly()
        {
            var chip = new SiticoneChip { Text = "", FillColor = Color.Blue };
            var kept = new SiticoneChip { Text = "", IsClosable = false };
            using (var form = Show(chip, kept))
            {
                // With no text, the blue fill shows at x = 30.
                Assert.Equal(Color.Blue.ToArgb(), Pixel(chip, 30));
                chip.Text = "WWWWW";
                chip.ForeColor = Color.White;
                using (var bitmap = Paint(chip))
                    Assert.Contains(Enumerable.Range(30, 60), x => bitmap.GetPixel(x, chip.Height / 2).R > 100);

                int clicks = 0;
                chip.Click += (s, e) => clicks++;
                Call(chip, "OnMouseMove", Mouse(20, 20));
                Call(chip, "OnClick", EventArgs.Empty);
                Assert.Same(form, chip.Parent);
                // On the chip that is not closable, a click near the right edge leaves it on the
                // form.
                Call(kept, "OnMouseMove", Mouse(kept.Width - 5, 20));
                Call(kept, "OnClick", EventArgs.Empty);
                Assert.Same(form, kept.Parent);
                Call(chip, "OnMouseMove", Mouse(chip.Width - 5, 20));
                Call(chip, "OnClick", EventArgs.Empty);
                Assert.Null(chip.Parent);
                // The clicks at (20, 20) and at the close button are both counted; kept's click is
                // not hooked.
                Assert.Equal(2, clicks);
            }
        }

        [Fact]
        public void DesignersSmartTagsChangeTheButtonsAndImageControls()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                foreach (var type in new[] { typeof(SiticoneButton), typeof(SiticoneCircleButton), typeof(SiticoneImageButton),
                    typeof(SiticoneImageCheckBox), typeof(SiticoneImageRadioButton) })
                {
                    var control = (Control)host.CreateComponent(type);
                    var list = SmartTag(host, control);
                    foreach (var item in list.GetSortedActionItems().OfType<DesignerActionPropertyItem>())
                        Assert.NotNull(list.GetType().GetProperty(item.MemberName));

                    var name = type.Name.Contains("Image") ? "ImageRotate" : "BorderThickness";
                    // The boxed types must match the control's property: float 90 for ImageRotate,
                    // int 3 for BorderThickness. Assert.Equal on objects fails when the types
                    // differ.
                    object value = type.Name.Contains("Image") ? (object)90f : 3;
                    list.GetType().GetProperty(name).SetValue(list, value);
                    Assert.Equal(value, type.GetProperty(name).GetValue(control));
                    // Every control's list must pass UseTransparentBackground through to the
                    // control.
                    list.GetType().GetProperty("UseTransparentBackground").SetValue(list, true);
                    Assert.Equal(true, type.GetProperty("UseTransparentBackground").GetValue(control));
                }
            }
        }
    }
}
