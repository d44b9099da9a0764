// The namespaces that nearly every test file uses, and these helpers, for all files of this project.
global using System;
global using System.ComponentModel.Design;
global using System.Drawing;
global using System.Linq;
global using System.Windows.Forms;
global using Siticone.Desktop.UI.WinForms;
global using Xunit;
global using static Siticone.Tests.Ui;
using System.ComponentModel;
using System.Reflection;
using System.Threading;

namespace Siticone.Tests
{
    /// <summary>
    /// The helpers that the WinForms tests share: they drive a control's protected members, paint it, and run the message loop.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Invokes the method, protected ones such as OnMouseEnter too, that the target's most derived type declares for the arguments' types.
        /// </summary>
        internal static object Call(object target, string method, params object[] args)
        {
            var types = args.Select(a => a.GetType()).ToArray();
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, types, null);
                if (m != null)
                    return m.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>A left button event at (x, y).</summary>
        internal static MouseEventArgs Mouse(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        /// <summary>Reads the property at a dotted path, such as "HoverState.FillColor".</summary>
        internal static object Get(object target, string path)
        {
            foreach (var name in path.Split('.'))
                target = target.GetType().GetProperty(name).GetValue(target);
            return target;
        }

        /// <summary>Sets the property at a dotted path, such as "HoverState.FillColor".</summary>
        internal static void Set(object target, string path, object value)
        {
            int dot = path.LastIndexOf('.');
            if (dot >= 0)
                target = Get(target, path.Substring(0, dot));
            target.GetType().GetProperty(path.Substring(dot + 1)).SetValue(target, value);
        }

        /// <summary>Paints the control through its own OnPaint onto a new bitmap.</summary>
        internal static Bitmap Paint(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bitmap))
                Call(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
            return bitmap;
        }

        /// <summary>
        /// Paints the control through its own OnPaint and reads the ARGB of the pixel at (x, y); the middle by default.
        /// </summary>
        internal static int Pixel(Control control, int x = -1, int y = -1)
        {
            using (var bitmap = Paint(control))
                return bitmap.GetPixel(x < 0 ? control.Width / 2 : x, y < 0 ? control.Height / 2 : y).ToArgb();
        }

        /// <summary>Draws the control, its background and children included, with DrawToBitmap.</summary>
        internal static Bitmap Render(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>Draws the control with DrawToBitmap and reads the ARGB of the pixel at (x, y).</summary>
        internal static int Drawn(Control control, int x, int y)
        {
            using (var bitmap = Render(control))
                return bitmap.GetPixel(x, y).ToArgb();
        }

        /// <summary>The designer host of a design surface, on which tests create components.</summary>
        internal static IDesignerHost Host(DesignSurface surface) => (IDesignerHost)surface.GetService(typeof(IDesignerHost));

        /// <summary>The first smart-tag action list of the designer of a component that the host created.</summary>
        internal static DesignerActionList SmartTag(IDesignerHost host, IComponent component) =>
            ((ComponentDesigner)host.GetDesigner(component)).ActionLists[0];

        /// <summary>
        /// Creates each type on a design surface, reads every property that its smart tag lists, sets the named one
        /// through the smart tag and asserts that the control took the value.
        /// </summary>
        internal static void SmartTagsSet(params (Type type, string property, object value)[] cases)
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = Host(surface);
                foreach (var (type, property, value) in cases)
                {
                    var control = host.CreateComponent(type);
                    var list = SmartTag(host, control);
                    foreach (var item in list.GetSortedActionItems().OfType<DesignerActionPropertyItem>())
                        list.GetType().GetProperty(item.MemberName).GetValue(list);
                    list.GetType().GetProperty(property).SetValue(list, value);
                    Assert.Equal(value, type.GetProperty(property).GetValue(control));
                }
            }
        }

        /// <summary>Runs the message loop for the given time, so that timers and invokes from other threads get through.</summary>
        internal static void Pump(int milliseconds = 300)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < until);
            Application.DoEvents();
        }

        /// <summary>Runs the message loop until the condition holds, for 5 seconds at most, and asserts it.</summary>
        internal static void Poll(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }
    }
}
