/*
 * Checks how the container, picture, separator and shape controls paint. Each is rendered on a
 * white 400 by 400 form and single pixels are sampled against known colors. Show builds and shows
 * that form. Halves supplies an image with a red left half and a blue right half, so one pixel
 * reveals a flip or rotation. Fill holds the expected shape color. Further tests cover automatic
 * corner radii, transparent backgrounds that copy the siblings behind them, loading an image from
 * a path, and the thread that waits to paint a shadow.
 */
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using Siticone.Desktop.UI;
using Siticone.Desktop.UI.Controls;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// ToArgb makes colors comparable as plain ints, since Color equality also compares names.
        /// </summary>
        static int Argb(Bitmap bmp, int x, int y) => bmp.GetPixel(x, y).ToArgb();

        /// <summary>
        /// Read through reflection so one helper serves every control type held in a Control array.
        /// </summary>
        static int Radius(Control control) => (int)control.GetType().GetProperty("BorderRadius").GetValue(control);

        static Form Show(params Control[] controls)
        {
            // White BackColor is what rounded corners, clipped areas and transparent backgrounds
            // reveal in the assertions.
            var form = new Form { ClientSize = new Size(400, 400), BackColor = Color.White };
            form.Controls.AddRange(controls);
            form.Show();
            return form;
        }

        /// <summary>A picture whose left half is red and right half blue.</summary>
        static Bitmap Halves()
        {
            // At 40 by 40, StretchImage scales each half to 50 px of a 100 px box.
            var image = new Bitmap(40, 40);
            using (var g = Graphics.FromImage(image))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 20, 40);
                g.FillRectangle(Brushes.Blue, 20, 0, 20, 40);
            }
            return image;
        }

        [Fact]
        public void PanelsPaintFillRoundedBorderTitleAndShadowAndHoldChildren()
        {
            var panel = new SiticonePanel();
            var container = new SiticoneContainerControl();
            // An empty title and no custom border let the group box paint like the panel, so the
            // same pixel checks apply.
            var group = new SiticoneGroupBox { Text = "", CustomBorderThickness = Padding.Empty };
            // The desktop container gets the same red fill and blue edge through its own
            // properties.
            var desktop = new DesktopContainerControl { Background_Color = Color.Red, Shadow_Color = Color.Blue, Shadow_Offset = 3, Blur_Amount = 20 };
            foreach (var control in new Control[] { panel, container, group })
            {
                Set(control, "FillColor", Color.Red);
                Set(control, "BorderColor", Color.Blue);
                Set(control, "BorderThickness", 3);
                Set(control, "BorderRadius", 20);
            }
            var all = new Control[] { panel, container, group, desktop };
            for (int i = 0; i < all.Length; i++)
                all[i].Bounds = new Rectangle(20 + 100 * (i % 3), 20 + 150 * (i / 3), 90, 90);
            using (var form = Show(all))
                foreach (var control in all)
                {
                    var child = new Button { Bounds = new Rectangle(10, 10, 30, 30) };
                    control.Controls.Add(child);
                    // The child must be visible and lie wholly inside its parent on screen.
                    Assert.True(child.Visible && control.RectangleToScreen(control.ClientRectangle).Contains(child.RectangleToScreen(child.ClientRectangle)));
                    using (var bmp = Render(control))
                    {
                        // (1, 1) lies outside the radius-20 corner, so the white form shows. (45,
                        // 60) is inside the red fill. (1, 45) is on the left edge at mid-height,
                        // on the blue edge.
                        Assert.Equal(Color.White.ToArgb(), Argb(bmp, 1, 1));
                        Assert.Equal(Color.Red.ToArgb(), Argb(bmp, 45, 60));
                        Assert.Equal(Color.Blue.ToArgb(), Argb(bmp, 1, 45));
                    }
                }

            // The group box writes its title in the top band, on the side that TextAlign names.
            group = new SiticoneGroupBox { Bounds = new Rectangle(0, 0, 200, 100), Text = "", CustomBorderThickness = Padding.Empty, BorderThickness = 0 };
            using (var form = Show(group))
            {
                group.Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
                group.ForeColor = Color.Black;
                // ink looks for a dark pixel, with red below 100, in the columns from "from" up to
                // "to" and in rows 5 to 34, the band where the 14 pt title goes.
                Func<Bitmap, int, int, bool> ink = (bmp, from, to) =>
                    Enumerable.Range(from, to - from).Any(x => Enumerable.Range(5, 30).Any(y => bmp.GetPixel(x, y).R < 100));
                using (var bmp = Render(group))
                    Assert.False(ink(bmp, 5, 195));
                group.Text = "Title";
                using (var bmp = Render(group))
                    Assert.True(ink(bmp, 5, 60) && !ink(bmp, 140, 195));
                group.TextAlign = HorizontalAlignment.Right;
                using (var bmp = Render(group))
                    Assert.True(!ink(bmp, 5, 60) && ink(bmp, 140, 195));
            }

            // The shadow decoration is painted on the parent around the panel.
            var shadowed = new SiticonePanel { Bounds = new Rectangle(100, 100, 100, 100) };
            using (var form = Show(shadowed))
            {
                // (97, 150) is on the form 3 px left of the panel's left edge at its vertical
                // middle, where a shadow would fall.
                Func<int> beside = () => Drawn(form, 97, 150);
                Assert.Equal(Color.White.ToArgb(), beside());
                shadowed.ShadowDecoration.Depth = 255;
                shadowed.ShadowDecoration.Enabled = true;
                // Polled because the shadow need not be painted by the time Enabled returns.
                Poll(() => beside() != Color.White.ToArgb());
            }
        }

        [Fact]
        public void PictureBoxesShowTheirImageClippedFlippedAndRotated()
        {
            // Both images are stretched from 40 to 100 px, so x 15 falls in the red half, and (3,
            // 3) is red while nothing clips the square box.
            var box = new SiticonePictureBox { Bounds = new Rectangle(0, 0, 100, 100), SizeMode = PictureBoxSizeMode.StretchImage, Image = Halves() };
            var circle = new SiticoneCirclePictureBox { Bounds = new Rectangle(150, 0, 100, 100), SizeMode = PictureBoxSizeMode.StretchImage, Image = Halves() };
            using (var form = Show(box, circle))
            {
                Func<Control, int> left = control => Drawn(control, 15, 50);
                Func<Control, int> corner = control => Drawn(control, 3, 3);
                Assert.Equal(Color.Red.ToArgb(), left(box));
                Assert.Equal(Color.Red.ToArgb(), corner(box));
                // A horizontal flip mirrors the halves, which puts blue under x 15.
                box.ImageFlip = FlipOrientation.Horizontal;
                Assert.Equal(Color.Blue.ToArgb(), left(box));

                box.ImageFlip = FlipOrientation.None;
                // Radius 20 clips the corner to the white form but leaves the left half red, while
                // a 180 degree turn swaps the halves just as a flip does.
                box.BorderRadius = 20;
                Assert.Equal(Color.White.ToArgb(), corner(box));
                Assert.Equal(Color.Red.ToArgb(), left(box));
                box.ImageRotate = 180;
                Assert.Equal(Color.Blue.ToArgb(), left(box));

                // The circle clips (3, 3) from the start, and its flip and rotation swap the
                // halves the same way.
                Assert.Equal(Color.White.ToArgb(), corner(circle));
                Assert.Equal(Color.Red.ToArgb(), left(circle));
                circle.ImageFlip = FlipOrientation.Horizontal;
                Assert.Equal(Color.Blue.ToArgb(), left(circle));
                circle.ImageFlip = FlipOrientation.None;
                circle.ImageRotate = 180;
                Assert.Equal(Color.Blue.ToArgb(), left(circle));
            }
        }

        [Fact]
        public void SeparatorsDrawTheirLineWithItsStyleAndThickness()
        {
            var horizontal = new SiticoneSeparator { FillColor = Color.Red, FillThickness = 7 };
            var vertical = new SiticoneVSeparator { FillColor = Color.Red, FillThickness = 7, Left = 250 };
            // Made vertical and 10 px wide, so the line's middle is at x 5, where across and along
            // sample.
            var plain = new Separator { FillColor = Color.Red, FillThickness = 7, LineOrientation = Orientation.Vertical, Bounds = new Rectangle(300, 0, 10, 200) };
            using (var form = Show(horizontal, vertical, plain))
            {
                // Pixels across the line at 2 and 4 px from its middle, and along it.
                Func<Control, int, int> across = (control, d) =>
                {
                    using (var bmp = Render(control))
                        return control.Width > control.Height ? Argb(bmp, 100, 5 + d) : Argb(bmp, 5 + d, 100);
                };
                Func<Control, int> along = control =>
                {
                    using (var bmp = Render(control))
                        return Enumerable.Range(0, 200).Count(i => (control.Width > control.Height ? Argb(bmp, i, 5) : Argb(bmp, 5, i)) == Color.Red.ToArgb());
                };
                foreach (var separator in new Control[] { horizontal, vertical, plain })
                {
                    // At thickness 7 the line spreads about 3.5 px each side of its middle, so 2
                    // px off is red and 4 px off is not; at thickness 1 even 2 px off is clear.
                    Assert.Equal(Color.Red.ToArgb(), across(separator, 2));
                    Assert.NotEqual(Color.Red.ToArgb(), across(separator, 4));
                    Assert.Equal(200, along(separator));
                    Set(separator, "FillThickness", 1);
                    Assert.NotEqual(Color.Red.ToArgb(), across(separator, 2));
                    Set(separator, "FillStyle", DashStyle.Dash);
                    // A dashed line leaves gaps, so between 50 and 180 of the 200 stay red.
                    Assert.InRange(along(separator), 50, 180);
                }
            }
        }

        /// <summary>
        /// The pixel expected wherever a SiticoneShapes with its default colors fills; no test here
        /// changes those colors.
        /// </summary>
        static readonly int Fill = Color.FromArgb(170, 170, 251).ToArgb();

        [Fact]
        public void ShapesDrawEachTypeFlippedRotatedAndRounded()
        {
            var shapes = new SiticoneShapes();
            using (var form = Show(shapes))
            {
                Func<int, int, bool> filled = (x, y) => Drawn(shapes, x, y) == Fill;
                // Inside every shape, and outside all but the rectangle.
                foreach (ShapeType type in Enum.GetValues(typeof(ShapeType)))
                {
                    shapes.Shape = type;
                    Assert.True(filled(100, 100), type.ToString());
                    Assert.False(filled(5, 5), type.ToString());
                }
                // The shape left by the loop leaves (100, 90) empty while horizontal, and turned
                // vertical it covers that point.
                Assert.False(filled(100, 90));
                shapes.LineOrientation = Orientation.Vertical;
                Assert.True(filled(100, 90));

                // The ellipse leaves (30, 30) empty. The rectangle fills (100, 30), but its
                // rounded top-left corner leaves (23, 23) empty until that corner is made square,
                // after which (25, 25) is filled.
                shapes.Shape = ShapeType.Ellipse;
                Assert.False(filled(30, 30));
                shapes.Shape = ShapeType.Rectangle;
                Assert.True(filled(100, 30));
                Assert.False(filled(23, 23));
                shapes.RoundedEdges.TopLeft = false;
                Assert.True(filled(25, 25));

                // The triangle points up; flipped or turned it points down.
                shapes.Shape = ShapeType.Triangle;
                Assert.True(filled(100, 50));
                shapes.Flip = FlipOrientation.Vertical;
                Assert.False(filled(100, 50));
                shapes.Flip = FlipOrientation.None;
                shapes.Rotate = 180;
                Assert.False(filled(100, 50));
                Assert.True(filled(100, 150));
            }

            // The tool draws the same shape on the form it sits on, until the form's components are disposed.
            using (var form = Show())
            {
                var components = new System.ComponentModel.Container();
                // The tool draws on its target form instead of being added as a child, and it
                // belongs to components, so disposing that container ends the drawing.
                var tool = new SiticoneShapesTool(components) { Shape = ShapeType.Ellipse, Location = new Point(50, 50), Size = new Size(100, 100), TargetControl = form };
                using (var bmp = Render(form))
                    Assert.Equal(new[] { Fill, Color.White.ToArgb(), Color.White.ToArgb() }, new[] { Argb(bmp, 100, 100), Argb(bmp, 55, 55), Argb(bmp, 200, 200) });
                components.Dispose();
                using (var bmp = Render(form))
                    Assert.Equal(Color.White.ToArgb(), Argb(bmp, 100, 100));
            }
        }

        [Fact]
        public void DesignersActionListsChangeTheirControls()
        {
            // Each tuple names a control type, a property on its action list and a value of that
            // property's type, hence 90f for ImageRotate.
            SmartTagsSet(
                (typeof(SiticonePictureBox), "ImageFlip", FlipOrientation.Vertical),
                (typeof(SiticoneCirclePictureBox), "ImageRotate", 90f),
                (typeof(SiticoneSeparator), "FillThickness", 4),
                (typeof(SiticoneShapes), "Shape", ShapeType.Triangle));
        }

        [Fact]
        public void AutoRoundedCornersTakeHalfTheShorterSideAndGiveBackTheRadius()
        {
            foreach (var control in new Control[] { new SiticonePanel(), new SiticoneContainerControl(), new SiticoneGroupBox(), new SiticonePictureBox(), new SiticoneGradientButton() })
            {
                // At 300 by 200, half the shorter side is 100 and the radius comes out one less,
                // 99; at 100 by 200 it is 49.
                control.Size = new Size(300, 200);
                Set(control, "BorderRadius", 10);
                Set(control, "AutoRoundedCorners", true);
                Assert.Equal(99, Radius(control));
                control.Size = new Size(100, 200);
                Assert.Equal(49, Radius(control));
                // Switching the option off gives back the radius set before, 10.
                Set(control, "AutoRoundedCorners", false);
                Assert.Equal(10, Radius(control));
            }
        }

        [Fact]
        public void PolygonSkipDrawsAStar()
        {
            var shapes = new SiticoneShapes();
            using (var form = Show(shapes))
            {
                // Between two points of the pentagon, inside it but outside the star.
                Func<bool> filled = () => Drawn(shapes, 129, 60) == Fill;
                Assert.True(filled());
                // A skip of 2 joins every second point of the pentagon into a star, which no
                // longer covers the sampled point.
                shapes.PolygonSkip = 2;
                Assert.False(filled());
            }
        }

        [Fact]
        public void TransparentBackgroundsShowTheSiblingsBehindInTheirPlace()
        {
            foreach (var control in new Control[] { new SiticoneShapes { Shape = ShapeType.Line }, new SiticonePanel { Size = new Size(200, 200) } })
            {
                Set(control, "UseTransparentBackground", true);
                // Both controls sit at the form's origin, so control pixels match form pixels.
                // (10, 10) shows the white form, and (110, 110) shows the red panel that spans 100
                // to 140.
                using (var form = Show(control, new Panel { Bounds = new Rectangle(100, 100, 40, 40), BackColor = Color.Red }))
                using (var bmp = Render(control))
                    Assert.Equal(new[] { Color.White.ToArgb(), Color.Red.ToArgb() }, new[] { Argb(bmp, 10, 10), Argb(bmp, 110, 110) });
            }
        }

        [Fact]
        public void TransparentBackgroundsSkipSiblingsWithoutArea()
        {
            foreach (var control in new Control[] { new SiticonePanel(), new SiticoneContainerControl(), new SiticoneShapes(), new SiticonePictureBox(), new SiticoneGroupBox(), new SiticoneProgressBar(), new SiticoneChip(), new SiticoneGradientButton(), new SiticoneGradientCircleButton(), new SiticoneImageButton(), new SiticoneSeparator(), new SiticoneImageCheckBox(), new SiticoneImageRadioButton() })
            {
                // Transparency makes each control paint from the siblings behind it, which is the
                // path that meets the zero-width panel.
                Set(control, "UseTransparentBackground", true);
                control.Bounds = new Rectangle(0, 0, 120, 120);
                var behind = new Panel { Bounds = new Rectangle(50, 50, 40, 40) };
                using (var form = Show(control, behind))
                {
                    // A shown control keeps a zero width only when given it after showing.
                    behind.Width = 0;
                    // The test passes if rendering completes, since the sibling's empty area must
                    // not make painting throw.
                    Render(control).Dispose();
                }
            }
        }

        [Fact]
        public void PictureBoxLoadsItsImageLocationOrShowsTheErrorImage()
        {
            // A random name in the working folder, deleted in finally whether or not the asserts
            // pass.
            string file = Path.GetRandomFileName() + ".png";
            try
            {
                Halves().Save(file);
                var box = new SiticonePictureBox();
                box.ImageLocation = file;
                // Setting ImageLocation loads the file at once, so Image is the saved 40 by 40
                // picture.
                Assert.Equal(new Size(40, 40), box.Image.Size);
                box.ImageLocation = Path.Combine("missing", file);
                // A path that cannot be loaded leaves the very ErrorImage instance as Image.
                Assert.Same(box.ErrorImage, box.Image);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ShadowSwitchedOnBeforeItsHostWaitsOnABackgroundThread()
        {
            // The thread that waits for the host must not keep the application from exiting.
            var ui = Thread.CurrentThread;
            bool? background = null;
            using (var form = Show())
            {
                // Any invalidation raised off the UI thread records whether the thread that raised
                // it is a background thread.
                form.Invalidated += (s, e) => { if (Thread.CurrentThread != ui) background = Thread.CurrentThread.IsBackground; };
                var panel = new SiticonePanel { Bounds = new Rectangle(100, 100, 100, 100) };
                panel.ShadowDecoration.Enabled = true;
                form.Controls.Add(panel);
                // Waits until the thread that waited for the host invalidates the form, then
                // requires it to be a background thread.
                Poll(() => background != null);
                Assert.True(background);
            }
        }
    }
}
