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
            if (attach)
            {
                Attach(control);
                bound.Add(control);
            }
            else
            {
                Detach(control);
            }
        }

        public void Dispose()
        {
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

            public double Opacity { get; set; }

            public int Margin { get; set; }
        }
    }
}
