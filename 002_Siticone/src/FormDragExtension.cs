/*
 * Lets the user resize a target control by dragging its edges or corners with the left mouse
 * button, while the mouse events come from a separate controller control. FormDragExtension keeps
 * a map from each controller to a FormDragResizing entry, and each entry subscribes to that
 * controller's MouseDown, MouseMove and MouseUp. On mouse-down, GetAnchorStyle tests the pointer
 * against a 3-pixel band around the target's edges. If an enabled edge or corner is hit, the start
 * size and pointer are stored, and every later move calls AdjustSize until mouse-up. Hovering
 * without a drag only swaps the controller's cursor through CursorAnchor, and one shared
 * ResizingOptions object plus CanResize gate every step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Owns the controller-to-entry map and the settings that every entry reads through its
/// ControlResizer back-reference; disposing it unhooks every registered controller.
/// </summary>
internal class FormDragExtension : IDisposable
{
    /// <summary>
    /// Keyed by controller, so there is one entry per controller; registering the same controller
    /// again updates its entry instead of hooking its events a second time.
    /// </summary>
    internal readonly Dictionary<Control, FormDragResizing> controls = new Dictionary<Control, FormDragResizing>();
    /// <summary>
    /// Read by every mouse handler; setting it false stops new drags, resize steps and cursor
    /// changes without unsubscribing any events.
    /// </summary>
    private bool canResize = true;
    /// <summary>
    /// All entries share this one instance, because each reads ControlResizer.Resizing on every
    /// event; an instance assigned through Resizing takes effect on the next event.
    /// </summary>
    private ResizingOptions _properties = new ResizingOptions();
    /// <summary>
    /// Registers one controller/target pair at once; see Add.
    /// </summary>
    public FormDragExtension(Control controller, Control extendedControl)
    {
        Add(controller, extendedControl);
    }
    public FormDragExtension()
    {
    }
    public bool CanResize
    {
        get
        {
            return canResize;
        }
        set
        {
            canResize = value;
        }
    }
    /// <summary>
    /// Content visibility makes the designer write out the flags inside the options object rather
    /// than the object reference.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
    public ResizingOptions Resizing { get { return _properties; } set { _properties = value; } }
    /// <summary>
    /// Reports true only when the component is a Control; any other value, including null, gives
    /// false.
    /// </summary>
    public bool ShouldSerializeResizing(object component)
    {
        return component is Control;
    }
    [DefaultValue(typeof(Control), "")]
    public Control GetFormControl(Control controller)
    {
        if (controls.ContainsKey(controller))
        {
            return controls[controller].ExtendedControl;
        }

        return null;
    }
    /// <summary>
    /// Maps a controller control to the control it resizes. Passing null for extendedControl disposes the entry
    /// and unhooks its mouse events.
    /// </summary>
    public void Add(Control controller, Control extendedControl)
    {
        FormDragResizing entry;
        // A null controller throws ArgumentNullException here, since Dictionary keys cannot be
        // null.
        if (controls.ContainsKey(controller))
        {
            entry = controls[controller];
            if (extendedControl != null)
            {
                // Only the target changes; the entry keeps its existing mouse subscriptions on the
                // controller.
                entry.ExtendedControl = extendedControl;
            }
            else
            {
                // Disposing unhooks the mouse handlers before the entry is dropped, so this
                // controller no longer drives any resizing.
                entry.Dispose();
                controls.Remove(controller);
                return;
            }
        }
        else
        {
            // Setting Controller in the initializer attaches the mouse handlers. For an
            // unregistered controller an entry is created even when extendedControl is null, and
            // its mouse-down and mouse-move handlers do nothing until a target is set.
            entry = new FormDragResizing(this){ExtendedControl = extendedControl, Controller = controller};

            controls[controller] = entry;
        }
    }
    public void Remove(Control controller)
    {
        // For a registered controller, the null target makes Add dispose the entry and remove it
        // from the map.
        Add(controller, null);
    }
    /// <summary>
    /// Reads the live pointer position rather than an event argument and converts it to the
    /// control's client coordinates. An edge is flagged when the pointer lies within 3 pixels of it
    /// on either side, so a pointer just outside the control also counts. Corners are tested before
    /// sides, left before right and top before bottom. Every non-None result is guarded by its
    /// option flag, and a null control or a pointer away from all edges gives None.
    /// </summary>
    internal static Anchors GetAnchorStyle(Control control, ResizingOptions options)
    {
        if (control != null)
        {
            Point point = control.PointToClient(Control.MousePosition);
            // Example: for a 200x100 control with the pointer at (198, 50), |198-200| = 2 sets
            // right, while 50 and |50-100| both exceed 3, so the result is Right if that option is
            // on.
            bool left = Math.Abs(point.X) <= 3, right = Math.Abs(point.X - control.Width) <= 3, top = Math.Abs(point.Y) <= 3, bottom = Math.Abs(point.Y - control.Height) <= 3;
            if (left)
            {
                if (top)
                {
                    if (options.TopLeft)
                    {
                        return Anchors.TopLeft;
                    }
                }
                else if (bottom)
                {
                    if (options.BottomLeft)
                    {
                        return Anchors.BottomLeft;
                    }
                }
                // A pointer in a left corner whose corner flag is off falls back to the Left side
                // here.
                if (options.Left)
                {
                    return Anchors.Left;
                }
            }
            if (right)
            {
                if (top)
                {
                    if (options.TopRight)
                    {
                        return Anchors.TopRight;
                    }
                }
                else if (bottom)
                {
                    if (options.BottomRight)
                    {
                        return Anchors.BottomRight;
                    }
                }
                // A disabled Right side returns None here, so a right-edge pointer never reaches
                // the Top or Bottom checks.
                if (options.Right)
                {
                    return Anchors.Right;
                }
                else
                {
                    return Anchors.None;
                }
            }
            if (top)
            {
                if (options.Top)
                {
                    return Anchors.Top;
                }
                else
                {
                    return Anchors.None;
                }
            }
            if (bottom)
            {
                if (options.Bottom)
                {
                    return Anchors.Bottom;
                }
                else
                {
                    return Anchors.None;
                }
            }
        }
        return Anchors.None;
    }
    /// <summary>
    /// Maps the hovered anchor to a two-headed resize cursor: horizontal for the left and right
    /// sides, vertical for top and bottom, NWSE for top-left and bottom-right, and NESW for the
    /// other two corners. None or a disabled flag returns fallback, which the handlers pass as
    /// Cursors.Default so the pointer resets once it leaves an edge.
    /// </summary>
    internal static Cursor CursorAnchor(Control control, Cursor fallback, ResizingOptions options)
    {
        Anchors anchor = GetAnchorStyle(control, options);
        if (anchor == Anchors.Left)
        {
            if (options.Left)
            {
                return Cursors.SizeWE;
            }
            return fallback;
        }
        if (anchor == Anchors.TopLeft)
        {
            if (options.TopLeft)
            {
                return Cursors.SizeNWSE;
            }
            return fallback;
        }
        if (anchor == Anchors.BottomLeft)
        {
            if (options.BottomLeft)
            {
                return Cursors.SizeNESW;
            }
            return fallback;
        }

        if (anchor == Anchors.Right)
        {
            if (options.Right)
            {
                return Cursors.SizeWE;
            }
            return fallback;
        }
        if (anchor == Anchors.TopRight)
        {
            if (options.TopRight)
            {
                return Cursors.SizeNESW;
            }
            return fallback;
        }
        if (anchor == Anchors.BottomRight)
        {
            if (options.BottomRight)
            {
                return Cursors.SizeNWSE;
            }
            return fallback;
        }

        if (anchor == Anchors.Top)
        {
            if (options.Top)
            {
                return Cursors.SizeNS;
            }
            return fallback;
        }
        if (anchor == Anchors.Bottom)
        {
            if (options.Bottom)
            {
                return Cursors.SizeNS;
            }
            return fallback;
        }
        return fallback;
    }
    /// <summary>
    /// Point pointer is the current pointer and Point start is the pointer at mouse-down, both in the
    /// client coordinates of control. Size startSize is the size of control at mouse-down.
    /// </summary>
    internal static void AdjustSize(Control control, Point pointer, Point start, Size startSize, Anchors anchor, ResizingOptions options)
    {
        // Dispatches on the anchor fixed at mouse-down and changes nothing if that anchor's flag
        // has been turned off since. Edges that move the client origin (left, top) are updated by
        // deltas, and edges that do not (right, bottom) are set from startSize plus the total
        // pointer travel.
        if (anchor == Anchors.Left)
        {
            if (!options.Left)
            {
                return;
            }

            // Moving the left edge shifts the client origin, so the change is applied step by
            // step. If the left edge is grabbed at X=2 and the pointer moves 10 pixels left, pointer.X
            // is -8. Width grows by 10 and Left drops by 10, which puts the edge back under the
            // pointer so the next delta starts near zero.
            control.Width -= (pointer.X - start.X);
            control.Left += (pointer.X - start.X);
            return;
        }

        if (anchor == Anchors.TopLeft)
        {
            if (!options.TopLeft)
            {
                return;
            }

            // Combines the Left and Top delta updates; on each axis the position moves by the same
            // amount the size loses, so Left+Width and Top+Height stay where they were.
            control.Width -= (pointer.X - start.X);
            control.Left += (pointer.X - start.X);
            control.Height -= (pointer.Y - start.Y);
            control.Top += (pointer.Y - start.Y);
            return;
        }
        if (anchor == Anchors.BottomLeft)
        {
            if (!options.BottomLeft)
            {
                return;
            }

            // The X axis uses the left-edge delta update, while the height is set absolutely,
            // because moving Left does not shift the client Y origin.
            control.Width -= (pointer.X - start.X);
            control.Left += (pointer.X - start.X);
            control.Height = (pointer.Y - start.Y) + startSize.Height;
            return;
        }
        if (anchor == Anchors.Right)
        {
            if (!options.Right)
            {
                return;
            }

            // The client origin stays put while the right edge moves, so the total delta since
            // mouse-down applies. Example: startSize.Width 200, start.X 198 and pointer.X 248 give
            // Width 250.
            control.Width = (pointer.X - start.X) + startSize.Width;
            return;
        }

        if (anchor == Anchors.TopRight)
        {
            if (!options.TopRight)
            {
                return;

            }

            // Width is set absolutely as for Right, and height is updated by deltas as for Top.
            control.Width = (pointer.X - start.X) + startSize.Width;
            control.Height -= (pointer.Y - start.Y);
            control.Top += (pointer.Y - start.Y);
            return;

        }
        if (anchor == Anchors.Top)
        {
            if (!options.Top)
            {
                return;
            }

            control.Height -= (pointer.Y - start.Y);
            control.Top += (pointer.Y - start.Y);
            return;
        }

        if (anchor == Anchors.BottomRight)
        {
            if (!options.BottomRight)
            {
                return;
            }

            // Both axes are absolute, since neither edge moves the origin.
            control.Width = (pointer.X - start.X) + startSize.Width;
            control.Height = (pointer.Y - start.Y) + startSize.Height;
            return;

        }
        if (anchor == Anchors.Bottom)
        {
            if (!options.Bottom)
            {
                return;
            }

            control.Height = (pointer.Y - start.Y) + startSize.Height;
        }
        return;
    }
    /// <summary>
    /// Disposes every entry, which unhooks its handlers, then empties the map; errors raised while
    /// doing so are caught and not rethrown.
    /// </summary>
    public void Dispose()
    {
        try
        {
            foreach (KeyValuePair<Control, FormDragResizing> pair in controls)
            {
                pair.Value.Dispose();
            }
            controls.Clear();
        }
        catch
        {
        }
    }
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show the eight flags as child rows under
    /// Resizing. All of them start true, so every edge and corner is resizable by default.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ResizingOptions
    {
        private bool _bottom = true;

        public ResizingOptions()
        {
        }

        [DefaultValue(true)]
        public bool Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                _bottom = value;
            }
        }
        private bool _bottomLeft = true;

        [DefaultValue(true)]
        public bool BottomLeft
        {
            get
            {
                return _bottomLeft;
            }
            set
            {
                _bottomLeft = value;
            }
        }
        private bool _bottomRight = true;

        [DefaultValue(true)]
        public bool BottomRight
        {
            get
            {
                return _bottomRight;
            }
            set
            {
                _bottomRight = value;
            }
        }
        private bool _left = true;

        [DefaultValue(true)]
        public bool Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }
        private bool _right = true;

        [DefaultValue(true)]
        public bool Right
        {
            get
            {
                return _right;
            }
            set
            {
                _right = value;
            }
        }
        private bool _top = true;

        [DefaultValue(true)]
        public bool Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
            }
        }
        private bool _topLeft = true;

        [DefaultValue(true)]
        public bool TopLeft
        {
            get
            {
                return _topLeft;
            }
            set
            {
                _topLeft = value;
            }
        }
        private bool _topRight = true;

        [DefaultValue(true)]
        public bool TopRight
        {
            get
            {
                return _topRight;
            }
            set
            {
                _topRight = value;
            }
        }
        /// <summary>
        /// Joins the flags with the current culture's list separator plus a space, wrapped in
        /// braces; with a comma separator this gives {Bottom=True, BottomLeft=True, ...,
        /// TopRight=True}.
        /// </summary>
        public override string ToString()
        {
            return String.Join(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator + " ",
            "{Bottom=" + Bottom.ToString(),
                "BottomLeft=" + BottomLeft.ToString(),
                "BottomRight=" + BottomRight.ToString(),
                "Left=" + Left.ToString(),
                "Right=" + Right.ToString(),
                "Top=" + Top.ToString(),
                "TopLeft=" + TopLeft.ToString(),
                "TopRight=" + TopRight.ToString() + "}");
        }
    }
    /// <summary>
    /// Holds the per-controller drag state. It hooks the controller's mouse events, but the edge
    /// tests, pointer coordinates and size changes all use ExtendedControl.
    /// </summary>
    public class FormDragResizing : IDisposable
    {
        /// <summary>
        /// Lets DetachEvents unsubscribe only after AttachEvents has run since the last detach.
        /// </summary>
        private bool eventsAttached;
        private bool isDragging;
        /// <summary>
        /// anchorStyle, startPoint and startSize are captured on a successful mouse-down and stay
        /// fixed until the next one; AdjustSize computes every step from them.
        /// </summary>
        private Anchors anchorStyle;
        private Point startPoint;
        private Size startSize;
        private FormDragExtension resizer;
        private Control extendedControl;
        private Control controller;
        public FormDragResizing(FormDragExtension owner)
        {
            resizer = owner;
        }
        public FormDragExtension ControlResizer
        {
            get
            {
                return resizer;
            }
            internal set
            {
                resizer = value;
            }
        }
        public Control ExtendedControl
        {
            get
            {
                return extendedControl;
            }
            set
            {
                extendedControl = value;
            }
        }
        public Control Controller
        {
            get
            {
                return controller;
            }
            set
            {
                // The inequality test keeps the same control from being subscribed twice, and the
                // old controller is unhooked before the new one is hooked.
                if (controller != value)
                {
                    if (controller != null)
                    {
                        DetachEvents(controller);
                    }
                    controller = value;
                    if (controller != null)
                    {
                        AttachEvents(controller);
                    }
                }
            }
        }
        void MouseDown(object sender, MouseEventArgs e)
        {
            // A drag starts only for the left button, with resizing enabled and a target set, and
            // only when the pointer is on an enabled edge or corner; otherwise the click is
            // ignored and no hook runs.
            if (ControlResizer.CanResize && ExtendedControl != null && e.Button == MouseButtons.Left)
            {
                anchorStyle = GetAnchorStyle(ExtendedControl, ControlResizer.Resizing);
                if (anchorStyle != Anchors.None)
                {
                    startSize = ExtendedControl.Size;
                    // startPoint uses the target's client coordinates, matching the pointer that
                    // AdjustSize will receive. It comes from Control.MousePosition because
                    // e.Location is relative to the controller, which may be a different control.
                    startPoint = new Point(ExtendedControl.PointToClient(Control.MousePosition).X, ExtendedControl.PointToClient(Control.MousePosition).Y);
                    controller.Cursor = CursorAnchor(ExtendedControl, Cursors.Default, ControlResizer.Resizing);
                    isDragging = true;
                    OnMouseDown();
                }
            }
        }
        void MouseUp(object sender, MouseEventArgs e)
        {
            // Clears the drag and calls the hook only when a drag is active and resizing is still
            // enabled.
            if (ControlResizer.CanResize && isDragging)
            {
                isDragging = false;
                OnMouseUp();
            }
        }
        void MouseMove(object sender, MouseEventArgs e)
        {
            if (ControlResizer.CanResize && ExtendedControl != null)
            {
                if (isDragging)
                {
                    // The pointer is re-read in the target's client coordinates on every move. For
                    // left or top drags those coordinates have shifted since the previous move,
                    // which is why AdjustSize handles those edges by deltas.
                    AdjustSize(ExtendedControl, ExtendedControl.PointToClient(Control.MousePosition), startPoint, startSize, anchorStyle, ControlResizer.Resizing);
                    OnMouseMove();
                }
                else
                {
                    // Without a drag, a move only updates the hover cursor on the controller.
                    controller.Cursor = CursorAnchor(ExtendedControl, Cursors.Default, ControlResizer.Resizing);
                }

            }
        }
        /// <summary>
        /// Empty hooks for subclasses: OnMouseMove runs after each resize step, OnMouseDown after a
        /// drag starts, and OnMouseUp after it ends.
        /// </summary>
        protected virtual void OnMouseMove()
        {

        }

        protected virtual void OnMouseDown()
        {
        }

        protected virtual void OnMouseUp()
        {
        }

        /// <summary>
        /// Does not check eventsAttached itself; the Controller setter's inequality test prevents
        /// duplicate subscriptions.
        /// </summary>
        private void AttachEvents(Control control)
        {
            eventsAttached = true;
            control.MouseDown += new MouseEventHandler(MouseDown);
            control.MouseUp += new MouseEventHandler(MouseUp);
            control.MouseMove += new MouseEventHandler(MouseMove);
        }

        private void DetachEvents(Control control)
        {
            if (eventsAttached)
            {
                eventsAttached = false;
                // Delegate equality compares target and method, so these new delegates match the
                // ones added in AttachEvents and remove those subscriptions.
                control.MouseDown -= new MouseEventHandler(MouseDown);
                control.MouseUp -= new MouseEventHandler(MouseUp);
                control.MouseMove -= new MouseEventHandler(MouseMove);
            }
        }

        /// <summary>
        /// Unhooks the handlers but keeps the controller and target references.
        /// </summary>
        public void Dispose()
        {
            if (controller != null)
            {
                DetachEvents(controller);
            }
        }
    }
}
