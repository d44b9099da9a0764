/*
 * Clips a WinForms control or form to a rounded rectangle and keeps that shape as it resizes.
 * Assigning a target detaches any previous one: its Resize handler is removed and its default
 * region is restored. The new target is then hooked and reshaped at once. Resizes and radius
 * changes only start a 200 ms timer. Its tick rebuilds the region and stops, so several triggers
 * within one interval cause one rebuild. Disposing or calling Clear detaches the target the same
 * way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.Native;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxItem(true), Description("A component to apply radius to the winform edges")]
    public class SiticoneElipse : Component
    {
        /// <summary>
        /// Owns the timer, so disposing this container also disposes the timer.
        /// </summary>
        private IContainer components;
        private Timer timer1;
        private Control control;
        private Region round_region;
        private Region rect_region;
        private int borderRadius = 6;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                Clear();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
            timer1 = new Timer(components);
            timer1.Interval = 200;
            timer1.Tick += new EventHandler(timer1_Tick);
        }

        public SiticoneElipse()
        {
            InitializeComponent();
        }
        public SiticoneElipse(IContainer container)
        {
            // Registering with the container lets the designer-generated code dispose this
            // component along with its form.
            container.Add(this);
            InitializeComponent();
        }
        public SiticoneElipse(Control control)
        {
            InitializeComponent();
            SetElipse(control);
        }
        public SiticoneElipse(Control control, int borderRadius)
        {
            InitializeComponent();
            SetElipse(control, borderRadius);
        }

        [Description("The curve angle of the control on all angles."), Browsable(true), DefaultValue(6)]
        public int BorderRadius
        {
            get { return borderRadius; }
            set
            {
                borderRadius = value;
                // With no target attached, the value is only stored and takes effect on the next
                // attach.
                if (control != null) { timer1.Start(); }
            }
        }
        [DefaultValue(typeof(Control), "")]
        [Description("The target control to apply curves to the edges"), Browsable(true)]
        public Control TargetControl
        {
            get { return control; }
            set
            {
                CheckingControl(value);
                // Also runs when null is assigned; the tick then finds no control and leaves
                // everything unchanged.
                timer1.Start();
            }
        }
        //Setting curves to the control
        public void SetElipse(Control control) { TargetControl = control; }
        /// <summary>
        /// Writes the field rather than BorderRadius, so the new radius is already set when
        /// attaching reshapes the control.
        /// </summary>
        public void SetElipse(Control control, int borderRadius) { this.borderRadius = borderRadius; TargetControl = control; }
        public void Clear() { ResetControl(false); }
        private void CheckingControl(Control val)
        {
            if (control != null)
            {
                // Detaching first stops the old control from triggering rebuilds and gives it back
                // its default region.
                ResetControl(false);
            }
            control = val;
            if (control != null)
            {
                ResetControl(true);
            }
        }
        private void ResetControl(bool attach)
        {
            Form form;
            if (control == null)
            {
                return;
            }
            if (attach)
            {
                form = control as Form;
                if (form != null)
                {
                    if (form.FormBorderStyle != FormBorderStyle.None)
                    {
                        form.FormBorderStyle = FormBorderStyle.None;
                    }
                    // Each Resize only schedules a rebuild, because the region must match the new
                    // Width and Height.
                    form.Resize += new EventHandler(ResetEvent);
                }
                else
                {
                    control.Resize += new EventHandler(ResetEvent);
                }
                SetRound(borderRadius);
                return;
            }
            form = control as Form;
            if (form != null)
            {
                // A freshly built delegate still unsubscribes, because delegates compare equal by
                // target and method.
                form.Resize -= new EventHandler(ResetEvent);
            }
            else
            {
                control.Resize -= new EventHandler(ResetEvent);
            }
            // Must run before the field is cleared, since CreateReg only acts while a control is
            // set.
            CreateReg();
            control = null;
        }
        private void ResetEvent(object sender, EventArgs e)
        {
            timer1.Start();
        }
        private void CreateReg()
        {
            if(control != null)
            {
                if (rect_region == null)
                {
                    // The region of a new, never-shown Control is cached once and reused for every
                    // restore to the default shape.
                    Control plain = new Control();
                    rect_region = plain.Region;
                    plain.Dispose();
                }
                if (control.Region != rect_region)
                {
                    control.Region = rect_region;
                }
            }
        }
        private void SetRound(int radius)
        {
            // FromHrgn copies the native region, so it is deleted at once; the previous Region goes once the control has the new one.
            Region previous = round_region;
            IntPtr hrgn;
            // A zero radius means square corners, so the default region is put back instead of a
            // clipped one.
            if (radius == 0 && control != null)
            {
                round_region = Region.FromHrgn(hrgn = WinApi.CreateRoundRectRgn(0, 0, control.Width, control.Height, 0, 0));
                WinApi.DeleteObject(hrgn);
                CreateReg();
                previous?.Dispose();
                return;
            }
            if (control != null)
            {
                try
                {
                    // For a 300×200 control with radius 6, the corners are cut by 6×6 ellipses and
                    // the edges remain straight.
                    round_region = Region.FromHrgn(hrgn = WinApi.CreateRoundRectRgn(0, 0, control.Width, control.Height, radius, radius));
                }
                catch
                {
                    // If the rounded region cannot be built, the fallback is a plain rectangle the
                    // size of the control.
                    round_region = Region.FromHrgn(hrgn = WinApi.CreateRoundRectRgn(0, 0, control.Width, control.Height, 0, 0));
                }
                WinApi.DeleteObject(hrgn);
                control.Region = round_region;
                previous?.Dispose();
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            SetRound(borderRadius);
            // Stopping after one rebuild makes the next Resize or radius change schedule a fresh
            // single pass.
            timer1.Stop();
        }
    }
}
