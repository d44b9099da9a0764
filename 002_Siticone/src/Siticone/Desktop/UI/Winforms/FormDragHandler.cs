using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The drag handler of FormDragHelper: a DragHandler with its settings grouped and its controls
    /// bound and unbound by one call.
    /// </summary>
    internal class FormDragHandler : DragHandler, IDisposable
    {
        private readonly List<Control> bound = new List<Control>();
        private Control pressed;
        private Control marked;
        private Rectangle frame;
        private Point start;
        private bool held;

        public FormDragHandler()
        {
            Settings = new DragSettings(this);
        }

        public DragSettings Settings { get; }

        public DragTargetType Target
        {
            get { return TargetType; }
            set { TargetType = value; }
        }

        /// <summary>
        /// Attaches the drag to the control, or detaches it when attach is false.
        /// </summary>
        public void Bind(Control control, bool attach)
        {
            bound.Remove(control);
            control.MouseDown -= Pressed;
            if (attach)
            {
                // Ahead of the drag's own handler, so that the drag start knows the pressed control.
                control.MouseDown += Pressed;
                Attach(control);
                bound.Add(control);
            }
            else
            {
                Detach(control);
            }
        }

        private void Pressed(object sender, MouseEventArgs e)
        {
            pressed = (Control)sender;
        }

        /// <summary>
        /// Marks the pressed control with the highlight frame, and holds the drag start's transparency back
        /// until the pointer is Sensitivity pixels from where it was pressed.
        /// </summary>
        protected override void ShowDragStart()
        {
            start = Control.MousePosition;
            held = true;
            OnDragMove();
            if (Settings.Highlight.Enabled && pressed.Parent != null)
            {
                marked = pressed;
                marked.Parent.Paint += PaintFrame;
                marked.Move += Reframe;
                Reframe(marked, EventArgs.Empty);
            }
        }

        protected override void OnDragMove()
        {
            Point point = Control.MousePosition;
            if (held && Math.Sqrt(Math.Pow(point.X - start.X, 2) + Math.Pow(point.Y - start.Y, 2)) >= Settings.Sensitivity)
            {
                held = false;
                base.ShowDragStart();
            }
        }

        protected override void ShowDragEnd()
        {
            held = false;
            if (marked != null)
            {
                marked.Parent.Paint -= PaintFrame;
                marked.Move -= Reframe;
                marked.Parent.Invalidate(frame);
                marked = null;
            }
            base.ShowDragEnd();
        }

        /// <summary>
        /// Places the frame Highlight.Margin pixels outside the marked control and repaints its old and new areas.
        /// </summary>
        private void Reframe(object sender, EventArgs e)
        {
            marked.Parent.Invalidate(frame);
            frame = Rectangle.Inflate(marked.Bounds, Settings.Highlight.Margin + 1, Settings.Highlight.Margin + 1);
            marked.Parent.Invalidate(frame);
        }

        private void PaintFrame(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb((int)(Settings.Highlight.Opacity * 255), Settings.Highlight.Color)))
            {
                e.Graphics.DrawRectangle(pen, frame.X, frame.Y, frame.Width - 1, frame.Height - 1);
            }
        }

        public void Dispose()
        {
            foreach (Control control in bound)
            {
                control.MouseDown -= Pressed;
            }
            DetachAll(bound);
            bound.Clear();
        }

        internal class DragSettings
        {
            private readonly DragHandler handler;

            public DragSettings(DragHandler handler)
            {
                this.handler = handler;
            }

            public HighlightSettings Highlight { get; } = new HighlightSettings();

            /// <summary>
            /// The opacity of the form while it is dragged.
            /// </summary>
            public double Opacity
            {
                get { return handler.DragStartOpacity; }
                set { handler.DragStartOpacity = value; }
            }

            public bool Transparency
            {
                get { return handler.UseTransparentDrag; }
                set { handler.UseTransparentDrag = value; }
            }

            public double Sensitivity { get; set; }
        }

        internal class HighlightSettings
        {
            public bool Enabled { get; set; }

            public Color Color { get; set; }

            public double Opacity { get; set; } = 1;

            public int Margin { get; set; }
        }
    }
}
