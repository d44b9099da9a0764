/*
 * Lets the user drag a borderless form, or a single control, with the left mouse button, and can
 * snap the form to a half, a quarter or the whole of the primary screen's working area. Setting
 * TargetControl hooks the target's mouse events and starts a timer that polls until the target's
 * form can be found; the timer then hooks the form's Resize to remember its undocked size. Mouse
 * down records where the cursor sits relative to the dragged control, mouse move repositions it
 * along the allowed axes, and mouse up ends the drag. When docking indicators are on, each drag
 * step checks whether the cursor is on the top, left or right edge and shows a translucent
 * indicator form there. On release the form takes the indicator's bounds, or goes back to its
 * saved size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this class's methods instead of into them.
/// </summary>
[global::System.ComponentModel.ToolboxItem(true)]
[global::System.Diagnostics.DebuggerStepThrough]
[global::System.ComponentModel.Description("The component that is used to drag a borderless winform.")]
internal class DragControl : global::System.ComponentModel.Component
{
    /// <summary>
    /// Size to restore when the form leaves a docked position. It is set when the parent form is
    /// found, on Resize while nothing is docked, and by ApplyDock before the first dock.
    /// </summary>
    private Size _formSize;
    /// <summary>
    /// True once the form has taken an indicator's bounds, so a second dock does not overwrite
    /// _formSize with the docked size.
    /// </summary>
    private bool _docked;
    /// <summary>
    /// Polls every 300 ms for the target's form, because a target can be assigned before it has
    /// been placed on a form.
    /// </summary>
    private Timer _timer;
    /// <summary>
    /// Stays null until Timer_Tick finds the form; mouse down does nothing until then.
    /// </summary>
    private Form _parentForm;
    private IContainer components;
    private ContainerControl _containerControl;
    private Control _targetControl;
    private DragMode _dragMode;
    private bool _transparentWhileDrag;
    private bool _useDockingIndicators;
    private bool _isDragging;
    /// <summary>
    /// Screen cursor position minus the target's Left and Top at drag start. For example, cursor X
    /// 500 and Left 420 give an offset of 80, so a later cursor X of 600 moves Left to 520 and the
    /// same point stays under the cursor.
    /// </summary>
    private int _offsetX;
    private int _offsetY;
    private Control _dragTarget;
    /// <summary>
    /// Docking area the indicator currently shows; None means no snap is pending.
    /// </summary>
    private DockPosition _dockPosition;
    private DragAxis _dragAxis = DragAxis.Both;
    private double _dragStartOpacity = 0.9;
    private double _dragEndOpacity = 1d;
    private double _dockIndicatorOpacity = 0.2;
    private Color _dockIndicatorColor = Color.White;
    /// <summary>
    /// A single indicator form, created with the component and reused by every show and hide.
    /// </summary>
    private IndicatorForm _indicator = new IndicatorForm();

    public DragControl()
    {
        InitializeComponent();
    }

    public DragControl(Control targetControl)
    {
        InitializeComponent();
        TargetControl = targetControl;
    }

    public DragControl(IContainer container)
    {
        // Adding to the container ties this component's disposal to the designer's container.
        container.Add(this);
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // Detaches from the form and the target before disposing the timer through components.
        // Exceptions during unhooking are swallowed so that disposal still runs.
        if (disposing && components != null)
        {
            try
            {
                if (_parentForm != null)
                {
                    _parentForm.Load -= ParentForm_Load;
                    _parentForm.Resize -= ParentForm_Resize;
                }
                if (_targetControl != null)
                {
                    _targetControl.MouseDown -= TargetControl_MouseDown;
                }
            }
            catch
            {
            }
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        _timer = new Timer(components);
        _timer.Interval = 300;
        _timer.Tick += Timer_Tick;
    }

    [Browsable(false)]
    [Description("Gets a value that indicates whether the Component is currently in design mode.")]
    public new bool DesignMode
    {
        // Hides the inherited member and reports design time from the license usage mode, not from
        // the component's site.
        get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
    }

    [Browsable(false)]
    [DefaultValue(typeof(ContainerControl), "")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ContainerControl ContainerControl
    {
        get { return _containerControl; }
        set { _containerControl = value; }
    }

    [Description("The target control or form to apply drag.")]
    [DefaultValue(typeof(Control), "")]
    public Control TargetControl
    {
        get { return _targetControl; }
        set
        {
            // Returning early on the same value keeps handlers from being attached twice.
            if (_targetControl == value)
                return;
            try
            {
                // Moves the three mouse handlers from the old target to the new one, then starts
                // the parent-form polling. Any exception is swallowed and leaves the property in
                // whatever state it had reached.
                if (_targetControl != null)
                {
                    _targetControl.MouseDown -= TargetControl_MouseDown;
                    _targetControl.MouseUp -= TargetControl_MouseUp;
                    _targetControl.MouseMove -= TargetControl_MouseMove;
                }
                _targetControl = value;
                if (_targetControl != null)
                {
                    _targetControl.MouseDown += TargetControl_MouseDown;
                    _targetControl.MouseUp += TargetControl_MouseUp;
                    _targetControl.MouseMove += TargetControl_MouseMove;
                    if (!_timer.Enabled)
                    {
                        _timer.Start();
                    }
                }
            }
            catch
            {
            }
        }
    }

    [DefaultValue(DragAxis.Both)]
    [Description("Allows you to move the form or control on the vertical, horizontal or both axis.")]
    public DragAxis DragAxis
    {
        get { return _dragAxis; }
        set { _dragAxis = value; }
    }

    [DefaultValue(DragMode.Form)]
    [Description("Gets or sets a value indicating whether the parent form or control will be dragging.")]
    public DragMode DragMode
    {
        get { return _dragMode; }
        set { _dragMode = value; }
    }

    [DefaultValue(false)]
    [Description("Gets or sets a value indicating whether the parent form's opacity or transparency will be changed whenever it's being dragged on screen.")]
    [Browsable(false)]
    public bool UseTransparentDrag
    {
        get { return TransparentWhileDrag; }
        set { TransparentWhileDrag = value; }
    }

    [Description("Gets or sets a value indicating whether the parent form's opacity or transparency will be changed whenever it's being dragged on screen.")]
    [DefaultValue(false)]
    public bool TransparentWhileDrag
    {
        get { return _transparentWhileDrag; }
        set { _transparentWhileDrag = value; }
    }

    [Description("Gets or sets the opacity or transparency value that will be applied when the dragging starts.")]
    [TypeConverter(typeof(OpacityConverter))]
    [Browsable(true)]
    [DefaultValue(0.9)]
    public double DragStartTransparencyValue
    {
        get { return _dragStartOpacity; }
        set
        {
            _dragStartOpacity = value;
            // Clamps to the range 0.1 to 0.9, so 0.95 becomes 0.9 and 0.05 becomes 0.1.
            if (_dragStartOpacity > 0.9)
            {
                _dragStartOpacity = 0.9;
            }
            if (_dragStartOpacity < 0.1)
            {
                _dragStartOpacity = 0.1;
            }
        }
    }

    [Browsable(true)]
    [DefaultValue(typeof(double), "1")]
    [Description("Gets or sets the opacity or transparency value that will be applied when the dragging ends.")]
    [TypeConverter(typeof(OpacityConverter))]
    public double DragEndTransparencyValue
    {
        get { return _dragEndOpacity; }
        set
        {
            _dragEndOpacity = value;
            // Values above 1 become 1, and zero or negative values become 0.1. A value between 0
            // and 0.1, such as 0.05, is kept as it is.
            if (_dragEndOpacity > 1d)
            {
                _dragEndOpacity = 1d;
            }
            else if (_dragEndOpacity <= 0d)
            {
                _dragEndOpacity = 0.1;
            }
        }
    }

    [Description("Gets or sets a value indicating whether the docking indicators will be used on the parent form.")]
    [DefaultValue(false)]
    [Browsable(true)]
    public bool UseDockingIndicators
    {
        get { return _useDockingIndicators; }
        set { _useDockingIndicators = value; }
    }

    [DefaultValue(0.2)]
    [TypeConverter(typeof(OpacityConverter))]
    [Browsable(true)]
    [Description("Gets or sets the opacity or transparency of the docking indicators.")]
    public double DockIndicatorTransparencyValue
    {
        get { return _dockIndicatorOpacity; }
        set { _dockIndicatorOpacity = value; }
    }

    [Description("Gets or sets the color of the docking indicators.")]
    [DefaultValue(typeof(Color), "White")]
    [Browsable(true)]
    public Color DockIndicatorColor
    {
        get { return _dockIndicatorColor; }
        set { _dockIndicatorColor = value; }
    }

    public void SetTarget(Control targetControl)
    {
        TargetControl = targetControl;
    }

    private void ParentForm_Resize(object sender, EventArgs e)
    {
        // Records the size only while no dock position is pending, so sizing the form to an
        // indicator does not replace the size to restore.
        if (_parentForm != null && _dockPosition == DockPosition.None)
        {
            _formSize = _parentForm.Size;
        }
    }

    private void ParentForm_Load(object sender, EventArgs e)
    {
    }

    private void TargetControl_MouseMove(object sender, MouseEventArgs e)
    {
        // Both sets both flags; MoveTarget ignores the call unless a drag is in progress.
        bool vertical = _dragAxis == DragAxis.Vertical || _dragAxis == DragAxis.Both;
        bool horizontal = _dragAxis == DragAxis.Horizontal || _dragAxis == DragAxis.Both;
        MoveTarget(horizontal, vertical);
    }

    private void TargetControl_MouseUp(object sender, MouseEventArgs e)
    {
        if (_isDragging)
            EndDrag();
    }

    private void OnDragging()
    {
        if (_useDockingIndicators)
        {
            UpdateDockIndicator();
        }
    }

    private void OnDragStart()
    {
        if (_useDockingIndicators)
        {
            UpdateDockIndicator();
        }
        if (TransparentWhileDrag)
        {
            _parentForm.Opacity = DragStartTransparencyValue;
        }
    }

    private void OnDragEnd()
    {
        // Order matters: the indicator is updated from the final cursor position first, the
        // opacity is restored next, and ApplyDock then uses the position that was just computed.
        if (_useDockingIndicators)
        {
            UpdateDockIndicator();
        }
        if (TransparentWhileDrag)
        {
            _parentForm.Opacity = DragEndTransparencyValue;
        }
        if (_useDockingIndicators)
        {
            ApplyDock();
        }
    }

    private void TargetControl_MouseDown(object sender, MouseEventArgs e)
    {
        // Only left-button presses start a drag, and only after the parent form has been resolved.
        if (e.Button != MouseButtons.Left)
            return;
        if (_parentForm == null)
            return;
        if (_dragMode == DragMode.Form)
        {
            BeginDrag(_parentForm);
        }
        else
        {
            BeginDrag(_targetControl);
        }
    }

    private Form GetParentForm(Control control)
    {
        if (control is Form)
        {
            return (Form)control;
        }
        // FindForm returns null when the control is not yet on a form, and the timer keeps polling
        // in that case.
        return control.FindForm();
    }

    /// <summary>
    /// Public so that code can start a drag itself; the offsets pair the screen cursor position
    /// with the target's Left and Top.
    /// </summary>
    public void BeginDrag(Control target)
    {
        try
        {
            _dragTarget = target;
            _isDragging = true;
            _offsetX = Control.MousePosition.X - _dragTarget.Left;
            _offsetY = Control.MousePosition.Y - _dragTarget.Top;
            OnDragStart();
        }
        catch (Exception)
        {
        }
    }

    public void EndDrag()
    {
        _isDragging = false;
        OnDragEnd();
    }

    /// <summary>
    /// While dragging, each enabled axis sets the target's coordinate to the cursor position minus
    /// the stored offset, and a disabled axis keeps its current value.
    /// </summary>
    public void MoveTarget(bool horizontal = true, bool vertical = true)
    {
        try
        {
            if (_isDragging)
            {
                if (horizontal)
                {
                    _dragTarget.Left = Control.MousePosition.X - _offsetX;
                }
                if (vertical)
                {
                    _dragTarget.Top = Control.MousePosition.Y - _offsetY;
                }
                OnDragging();
            }
        }
        catch
        {
        }
    }

    private void ApplyDock()
    {
        // With no dock position, only the saved size is restored; the form's location is left
        // where the drag ended.
        if (_dockPosition == DockPosition.None)
        {
            _parentForm.Size = _formSize;
            _docked = false;
            return;
        }
        // Saves the restore size only on the first dock, then copies the indicator's bounds onto
        // the form and hides the indicator.
        if (!_docked)
            _formSize = _parentForm.Size;
        _docked = true;
        _parentForm.Size = _indicator.Size;
        _parentForm.Left = _indicator.Left;
        _parentForm.Top = _indicator.Top;
        _indicator.Hide();
    }

    private void ShowIndicator(Size size, Point location)
    {
        // Colour and opacity are applied on every show, so changes to the properties take effect
        // on the next indicator. Focus then goes back to the parent form after the indicator
        // appears.
        _indicator.BackColor = _dockIndicatorColor;
        _indicator.Opacity = _dockIndicatorOpacity;
        _indicator.Size = size;
        _indicator.Location = location;
        _indicator.Show();
        _parentForm.Select();
        _parentForm.Focus();
    }

    private void UpdateDockIndicator()
    {
        Point cursor = Cursor.Position;
        int cursorX = cursor.X;
        int cursorY = Cursor.Position.Y;
        Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
        int screenLeft = workingArea.Left;
        int screenTop = workingArea.Top;
        int screenWidth = workingArea.Width;
        int screenHeight = workingArea.Height;

        // The cursor must sit exactly on an edge pixel. With a 1920x1040 working area at 0,0,
        // touching the top with X below 100 gives a 960x520 quarter at 0,0, X above 1820 gives
        // 960x520 at 960,0, and anywhere else gives the full 1920x1040.
        if (cursorY == screenTop)
        {
            if (cursorX < screenLeft + 100)
            {
                // Each branch shows the indicator only when the position changes, so repeated
                // mouse moves on the same edge do not show it again.
                if (_dockPosition != DockPosition.TopLeft)
                {
                    ShowIndicator(new Size(screenWidth / 2, screenHeight / 2), new Point(screenLeft, screenTop));
                    _dockPosition = DockPosition.TopLeft;
                }
            }
            else if (cursorX > screenWidth - 100)
            {
                if (_dockPosition != DockPosition.TopRight)
                {
                    int width = screenWidth / 2;
                    ShowIndicator(new Size(width, screenHeight / 2), new Point(screenWidth - width, screenTop));
                    _dockPosition = DockPosition.TopRight;
                }
            }
            else if (_dockPosition != DockPosition.FullScreen)
            {
                ShowIndicator(new Size(screenWidth, screenHeight), new Point(screenLeft, screenTop));
                _dockPosition = DockPosition.FullScreen;
            }
        }
        else if (cursorX == screenLeft)
        {
            if (cursorY < screenTop + 100)
            {
                if (_dockPosition != DockPosition.TopLeft)
                {
                    ShowIndicator(new Size(screenWidth / 2, screenHeight / 2), new Point(screenLeft, screenTop));
                    _dockPosition = DockPosition.TopLeft;
                }
            }
            else if (_dockPosition != DockPosition.Left)
            {
                ShowIndicator(new Size(screenWidth / 2, screenHeight), new Point(screenLeft, screenTop));
                _dockPosition = DockPosition.Left;
            }
        }
        else if (cursorX == screenWidth - 1)
        {
            int width = screenWidth / 2;
            if (cursorY < screenTop + 100)
            {
                if (_dockPosition != DockPosition.TopRight)
                {
                    ShowIndicator(new Size(width, screenHeight / 2), new Point(screenWidth - width, screenTop));
                    _dockPosition = DockPosition.TopRight;
                }
            }
            else if (_dockPosition != DockPosition.Right)
            {
                ShowIndicator(new Size(width, screenHeight), new Point(screenWidth - width, screenTop));
                _dockPosition = DockPosition.Right;
            }
        }
        else if (_dockPosition != DockPosition.None)
        {
            _dockPosition = DockPosition.None;
            _indicator.Hide();
        }
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        // Keeps polling while a target exists without a form, and stops as soon as the form is
        // known, after saving its size and hooking Load and Resize.
        if (_targetControl != null && _parentForm == null)
        {
            _parentForm = GetParentForm(_targetControl);
            if (_parentForm != null)
            {
                _formSize = _parentForm.Size;
                _parentForm.Load += ParentForm_Load;
                _parentForm.Resize += ParentForm_Resize;
                _timer.Stop();
            }
        }
        else if (_parentForm != null)
        {
            _timer.Stop();
        }
    }

    /// <summary>
    /// Borderless window with no taskbar entry; the manual start position lets the Location set by
    /// ShowIndicator apply on the first show.
    /// </summary>
    private class IndicatorForm : global::System.Windows.Forms.Form
    {
        private IContainer components;

        public IndicatorForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(800, 450);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Indicator";
            this.Opacity = 0.5;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Indicator";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// UpdateDockIndicator's choice among these values selects the indicator bounds that ApplyDock
    /// copies onto the form.
    /// </summary>
    private enum DockPosition
    {
        None,
        Left,
        Right,
        TopLeft,
        TopRight,
        FullScreen,
        BottomLeft,
        BottomRight
    }
}
