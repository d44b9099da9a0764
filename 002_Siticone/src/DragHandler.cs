/*
 * Moves a form or control with the mouse. Attach subscribes a handler instance to a control's
 * mouse events: a left-button press records the target and the cursor's offset from it, each move
 * repositions it on the allowed axes, and any button release ends the drag. The optional opacity
 * change always applies to the containing form. A static list of DragState entries is shared by
 * every instance and keyed by object reference. Begin-drag and end-drag mark that list through
 * SetDragging, while SetSize and GetOrAdd create the entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class DragHandler
{
    /// <summary>
    /// One list for all instances. Lookups compare Target by reference in a linear scan, and no
    /// shown method removes entries.
    /// </summary>
    public static List<DragState> States = new List<DragState>();

    // Methods
    public DragHandler()
    {
        this._form = null;
        this._enabled = true;
        this._direction = DragDirection.Both;
        this._startOpacity = 0.9;
        this._endOpacity = 1.0;
    }

    /// <summary>
    /// Changes only an existing entry and never adds one, so an untracked target is ignored.
    /// </summary>
    public static void SetDragging(object target, bool dragging)
    {
        foreach (DragState state in States)
        {
            if (state.Target == target)
            {
                state.IsDragging = dragging;
                return;
            }
        }
    }

    /// <summary>
    /// Adds an entry when the target is absent. An existing entry gets the new size only while it
    /// is not dragging, so the size held during a drag is kept until it ends.
    /// </summary>
    public static void SetSize(object target, Size size)
    {
        foreach (DragState state in States)
        {
            if (state.Target == target)
            {
                if (!state.IsDragging)
                {
                    state.Target = target;
                    state.Size = size;
                }
                return;
            }
        }
        States.Add(new DragState { Target = target, Size = size });
    }

    /// <summary>
    /// An existing entry is returned unchanged, and size and dragging are used only when a new
    /// entry is created.
    /// </summary>
    public static DragState GetOrAdd(object target, Size size, bool dragging)
    {
        foreach (DragState state in States)
        {
            if (state.Target == target)
            {
                return state;
            }
        }
        DragState added = new DragState { Target = target, Size = size, IsDragging = dragging };
        States.Add(added);
        return added;
    }

    public static DragState Find(object target)
    {
        foreach (DragState state in States)
        {
            if (state.Target == target)
            {
                return state;
            }
        }
        return null;
    }

    /// <summary>
    /// Covers only the direct children in the collection, not nested controls, and skips items that
    /// are not Controls.
    /// </summary>
    public void AttachAll(Control.ControlCollection controls)
    {
        foreach (object item in controls)
        {
            Control current = item as Control;
            if (current != null)
            {
                Attach(current);
            }
        }
    }

    public void DetachAll(Control.ControlCollection controls)
    {
        foreach (object item in controls)
        {
            Control current = item as Control;
            if (current != null)
            {
                Detach(current);
            }
        }
    }

    public void AttachAll(Control[] controls)
    {
        for (int i = 0; i < controls.Length; i++)
        {
            Control c = controls[i];
            if (c != null)
            {
                Attach(c);
            }
        }
    }

    public void DetachAll(Control[] controls)
    {
        for (int i = 0; i < controls.Length; i++)
        {
            Control c = controls[i];
            if (c != null)
            {
                Detach(c);
            }
        }
    }

    public void AttachAll(List<Control> controls)
    {
        foreach (Control control in controls)
        {
            if (control != null)
            {
                Attach(control);
            }
        }
    }

    public void DetachAll(List<Control> controls)
    {
        foreach (Control control in controls)
        {
            if (control != null)
            {
                Detach(control);
            }
        }
    }

    /// <summary>
    /// Removing a handler that was never added has no effect, so this may run on any control.
    /// </summary>
    public void Detach(Control control)
    {
        try
        {
            control.MouseDown -= new MouseEventHandler(this.OnMouseDown);
            control.MouseMove -= new MouseEventHandler(this.OnMouseMove);
            control.MouseUp -= new MouseEventHandler(this.OnMouseUp);
        }
        catch
        {
        }
    }

    /// <summary>
    /// A Form passed in is its own target form; otherwise the form containing the control is used.
    /// _form follows the most recently attached control.
    /// </summary>
    public void Attach(Control control)
    {
        Form form = control as Form;
        this._form = control.FindForm();
        if (form != null)
        {
            this._form = form;
        }
        // Unsubscribing first means repeated Attach calls leave one subscription per event, not
        // several that would move the target several times per mouse move.
        this.Detach(control);
        try
        {
            control.MouseDown += new MouseEventHandler(this.OnMouseDown);
            control.MouseMove += new MouseEventHandler(this.OnMouseMove);
            control.MouseUp += new MouseEventHandler(this.OnMouseUp);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Only the left button starts a drag. The form is looked up again at press time, so it matches
    /// the control's current parent chain rather than the one at Attach.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        if (!this.Enabled)
        {
            return;
        }
        try
        {
            if (e.Button == MouseButtons.Left)
            {
                Control control = sender as Control;
                if (control != null)
                {
                    this._form = control.FindForm();
                    if (this.TargetType == DragTargetType.Form)
                    {
                        this.BeginDrag(this._form);
                    }
                    else
                    {
                        this.BeginDrag(control);
                    }
                }
            }
        }
        catch
        {
        }
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (!this.Enabled)
        {
            return;
        }
        try
        {
            // For example, Vertical gives vertical true and horizontal false, and Both sets both.
            bool vertical = this.Direction == DragDirection.Vertical || this.Direction == DragDirection.Both;
            bool horizontal = this.Direction == DragDirection.Horizontal || this.Direction == DragDirection.Both;
            this.MoveTarget(horizontal, vertical);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Any button release ends the drag, not only the left one.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (!this.Enabled)
        {
            return;
        }
        try
        {
            this.EndDrag();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Hook run on each mouse move during a drag, before the target is repositioned.
    /// </summary>
    protected virtual void OnDragMove()
    {
    }

    /// <summary>
    /// Acts on the form even when TargetType is Control, so dragging a child control still marks
    /// and fades its form. SetDragging changes only an entry already in States.
    /// </summary>
    protected virtual void ShowDragStart()
    {
        if (this._form != null)
        {
            SetDragging(this._form, true);
            if (this.UseTransparentDrag)
            {
                this._form.Opacity = this.DragStartOpacity;
            }
        }
    }

    /// <summary>
    /// Opacity is set to DragEndOpacity, not to whatever value the form had before the drag.
    /// </summary>
    protected virtual void ShowDragEnd()
    {
        if (this._form != null)
        {
            if (this.UseTransparentDrag)
            {
                this._form.Opacity = this.DragEndOpacity;
            }
            SetDragging(this._form, false);
        }
    }

    /// <summary>
    /// The offset is the cursor's screen position minus the target's Left/Top. For example, cursor
    /// X 500 and Left 200 give an offset of 300, so a later cursor X of 550 puts Left at 250 and
    /// keeps the grab point under the cursor.
    /// </summary>
    private void BeginDrag(Control target)
    {
        try
        {
            this._target = target;
            this._dragging = true;
            Point point = Control.MousePosition;
            this._offsetX = point.X - this._target.Left;
            point = Control.MousePosition;
            this._offsetY = point.Y - this._target.Top;
            this.ShowDragStart();
        }
        catch (Exception)
        {
        }
    }

    private void EndDrag()
    {
        this._dragging = false;
        this.ShowDragEnd();
    }

    /// <summary>
    /// The cursor position is read again on each call. Nothing moves unless BeginDrag has set
    /// _dragging.
    /// </summary>
    private void MoveTarget(bool horizontal = true, bool vertical = true)
    {
        try
        {
            if (this._dragging)
            {
                this.OnDragMove();
                Point point = Control.MousePosition;
                int x = point.X;
                point = Control.MousePosition;
                int y = point.Y;
                // An axis that is not allowed keeps the target's current coordinate.
                if (horizontal)
                {
                    this._target.Left = x - this._offsetX;
                }
                if (vertical)
                {
                    this._target.Top = y - this._offsetY;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// When false, all three mouse handlers return at once. A drag already in progress keeps
    /// _dragging set until a release arrives while enabled.
    /// </summary>
    public bool Enabled
    {
        get
        {
            return this._enabled;
        }
        set
        {
            this._enabled = value;
        }
    }

    [Description("Gets or sets a value indicating whether the parent form or control will be dragging."), DefaultValue(DragTargetType.Form)]
    public DragTargetType TargetType
    {
        get
        {
            return this._targetType;
        }
        set
        {
            this._targetType = value;
        }
    }

    [Description("Allows you to move the form or control on the vertical, horizontal or both axis"), DefaultValue(DragDirection.Both)]
    public DragDirection Direction
    {
        get
        {
            return this._direction;
        }
        set
        {
            this._direction = value;
        }
    }

    [Description("Gets or sets a value indicating whether the parent form's opacity or transparency will be changed whenever it's being dragged on screen."), DefaultValue(false)]
    public bool UseTransparentDrag
    {
        get
        {
            return this._transparentDrag;
        }
        set
        {
            this._transparentDrag = value;
        }
    }

    /// <summary>
    /// Clamped to the range 0.1 to 0.9, so for example 0.95 becomes 0.9 and 0.0 becomes 0.1.
    /// </summary>
    [Description("Gets or sets the opacity or transparency value that will be applied when the dragging starts."), Browsable(true), DefaultValue(0.9), TypeConverter(typeof(OpacityConverter))]
    public double DragStartOpacity
    {
        get
        {
            return this._startOpacity;
        }
        set
        {
            this._startOpacity = value;
            if (this._startOpacity > 0.9)
            {
                this._startOpacity = 0.9;
            }
            if (this._startOpacity < 0.1)
            {
                this._startOpacity = 0.1;
            }
        }
    }

    /// <summary>
    /// Values above 1.0 become 1.0, and values not above zero become 0.1. Values between, such as
    /// 0.05, are kept as given.
    /// </summary>
    [TypeConverter(typeof(OpacityConverter)), Description("Gets or sets the opacity or transparency value that will be applied when the dragging ends."), DefaultValue(1.0), Browsable(true)]
    public double DragEndOpacity
    {
        get
        {
            return this._endOpacity;
        }
        set
        {
            this._endOpacity = value;
            if (this._endOpacity > 1.0)
            {
                this._endOpacity = 1.0;
            }
            else if (!(this._endOpacity > 0.0))
            {
                this._endOpacity = 0.1;
            }
        }
    }
    // Fields
    private Form _form;
    private DragTargetType _targetType;
    private bool _enabled;
    private bool _transparentDrag;
    /// <summary>
    /// Set by BeginDrag and cleared by EndDrag. MoveTarget moves the target only while this is
    /// true.
    /// </summary>
    private bool _dragging;
    /// <summary>
    /// Cursor-to-target distance captured at drag start and subtracted from each later cursor
    /// position.
    /// </summary>
    private int _offsetX;
    private int _offsetY;
    /// <summary>
    /// The form or control chosen at the last press, moved by MoveTarget.
    /// </summary>
    private Control _target;
    private DragDirection _direction;
    private double _startOpacity;
    private double _endOpacity;

    /// <summary>
    /// Per-target record in States that holds a size and whether that target is being dragged.
    /// </summary>
    public class DragState
    {
        public object Target;
        public Size Size;
        public bool IsDragging;
    }
}
