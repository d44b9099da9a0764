/*
 * Configures one FormDragHandler and exposes its drag, transparency and highlight settings as
 * properties that read and write straight through to it. The constructor seeds defaults, and
 * Orientation and Mode translate between this class's enums and the handler's DragDirection and
 * DragTargetType. Each collection, list and array overload of AttachTo and DetatchFrom loops into
 * the single-control overload, which calls the handler's Bind with true or false, so binding
 * behaviour rests on that one call. Dispose passes disposal on to the handler.
 */
using Siticone.Desktop.UI.WinForms.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    class FormDragHelper : IDisposable
    {
        /// <summary>
        /// Last value accepted by the Mode setter; the setter compares against this field rather
        /// than the handler's current Target.
        /// </summary>
        public DragMode mode;
        Form form;
        internal FormDragHandler formDrag = new FormDragHandler();

        public FormDragHelper(bool enable)
        {
            // Defaults applied before any caller configures the helper: no highlight margin,
            // highlight on only when enable is true, and transparency on at 0.9 opacity.
            formDrag.Settings.Highlight.Margin = 0;
            formDrag.Settings.Highlight.Enabled = enable;
            formDrag.Settings.Opacity = 0.9;
            formDrag.Settings.Transparency = true;
        }

        public bool AllowDragging { get; set; } = true;
        public DragOrientation Orientation
        {
            get => this.GetUserOrientation(formDrag.Direction);
            set => formDrag.Direction = this.GetEffectiveOrientation(value);
        }

        /// <summary>
        /// Any DragDirection other than Horizontal or Vertical reads back as Both.
        /// </summary>
        private DragOrientation GetUserOrientation(DragDirection value)
        {
            switch (value)
            {
                case DragDirection.Horizontal:
                    return DragOrientation.Horizontal;
                case DragDirection.Vertical:
                    return DragOrientation.Vertical;
                default:
                    return DragOrientation.Both;
            }
        }

        /// <summary>
        /// Inverse of GetUserOrientation; for example DragOrientation.Vertical becomes
        /// DragDirection.Vertical, and any unlisted value falls to DragDirection.Both.
        /// </summary>
        private DragDirection GetEffectiveOrientation(DragOrientation value)
        {
            switch (value)
            {
                case DragOrientation.Horizontal:
                    return DragDirection.Horizontal;
                case DragOrientation.Vertical:
                    return DragDirection.Vertical;
                default:
                    return DragDirection.Both;
            }
        }

        public DragMode Mode
        {
            // Derived from the handler's Target, so anything other than DragTargetType.Form
            // reports as Control.
            get => (formDrag.Target == DragTargetType.Form) ? DragMode.Form : DragMode.Control;
            set
            {
                // A value equal to the field's current contents is never pushed to the handler, so
                // Target is only rewritten on a change.
                if (value != mode)
                {
                    mode = value;
                    formDrag.Target = (mode == DragMode.Form) ? DragTargetType.Form : DragTargetType.Control;
                }
            }
        }

        public bool EnableTransparency
        {
            get => formDrag.Settings.Transparency;
            set => formDrag.Settings.Transparency = value;
        }

        public double TransparencyOpacity
        {
            get => formDrag.Settings.Opacity;
            set => formDrag.Settings.Opacity = value;
        }

        public double TransparencySensitivity
        {
            get => formDrag.Settings.Sensitivity;
            set => formDrag.Settings.Sensitivity = value;
        }

        public bool EnableHighlight
        {
            get => formDrag.Settings.Highlight.Enabled;
            set => formDrag.Settings.Highlight.Enabled = value;
        }

        public Color DragHighlightColor
        {
            get => formDrag.Settings.Highlight.Color;
            set => formDrag.Settings.Highlight.Color = value;
        }

        public double HighlightOpacity
        {
            get => formDrag.Settings.Highlight.Opacity;
            set => formDrag.Settings.Highlight.Opacity = value;
        }

        public Form TargetForm
        {
            get => this.form;
            set => this.form = value;
        }

        public void AttachTo(Control container) => formDrag.Bind(container, true);

        public void AttachTo(Control.ControlCollection collection)
        {
            // Only the direct children in the collection are bound, one Bind call each.
            foreach (Control control in collection)
                this.AttachTo(control);
        }

        public void AttachTo(List<Control> list)
        {
            foreach (Control control in list)
                this.AttachTo(control);
        }

        public void AttachTo(Control[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
                this.AttachTo(arr[i]);
        }

        public void DetatchFrom(Control.ControlCollection collection)
        {
            foreach (Control control in collection)
                this.DetatchFrom(control);
        }

        public void DetatchFrom(Control[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
                this.DetatchFrom(arr[i]);
        }

        public void DetatchFrom(List<Control> list)
        {
            foreach (Control control in list)
                this.DetatchFrom(control);
        }

        /// <summary>
        /// Same Bind call as attaching, with false as the second argument.
        /// </summary>
        public void DetatchFrom(Control container) => formDrag.Bind(container, false);

        /// <summary>
        /// The null-conditional call makes Dispose do nothing if formDrag is null.
        /// </summary>
        public void Dispose() => this.formDrag?.Dispose();
    }
}
