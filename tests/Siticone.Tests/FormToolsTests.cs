using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siticone.Desktop.UI;
using Siticone.Desktop.UI.WinForms;
using Siticone.Desktop.UI.WinForms.Enums;
using Xunit;
using static Siticone.Tests.TestAppTests;

namespace Siticone.Tests
{
    public class FormToolsTests
    {
        static Form Shown(params Control[] children)
        {
            var form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 300, 200) };
            form.Controls.AddRange(children);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static void Raise(Control c, string name, EventArgs e) =>
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });

        /// <summary>Presses the left button on c at the screen point from, moves to to, releases.</summary>
        static void Drag(Control c, Point from, Point to)
        {
            var at = c.PointToClient(from);
            Cursor.Position = from;
            Raise(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            Cursor.Position = to;
            Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, at.X, at.Y, 0));
            Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        }

        [Fact]
        public void DragToolsMoveTheirTargetOnlyInTheAllowedDirection()
        {
            var grip = new Panel { Bounds = new Rectangle(0, 0, 300, 30) };
            var box = new Panel { Bounds = new Rectangle(10, 50, 50, 50) };
            using (var form = Shown(grip, box))
            using (var dragControl = new DragControl(grip) { DragAxis = DragAxis.Horizontal })
            {
                Poll(() => typeof(DragControl).GetField("_parentForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dragControl) != null);
                Drag(grip, new Point(150, 110), new Point(190, 150));
                Assert.Equal(new Point(140, 100), form.Location);
                dragControl.TargetControl = null;

                var handler = new DragHandler { TargetType = DragTargetType.Control, Direction = DragDirection.Vertical };
                handler.Attach(box);
                Drag(box, box.PointToScreen(new Point(5, 5)), box.PointToScreen(new Point(25, 15)));
                Assert.Equal(new Point(10, 60), box.Location);
                handler.Detach(box);

                using (var helper = new FormDragHelper(false) { Orientation = DragOrientation.Vertical })
                {
                    helper.AttachTo(grip);
                    Drag(grip, new Point(150, 110), new Point(170, 140));
                    Assert.Equal(new Point(140, 130), form.Location);
                }
            }
        }
    }
}
