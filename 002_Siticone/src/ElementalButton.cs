/*
 * A WinForms button control that draws itself entirely in OnPaint. It keeps the pointer and press
 * state in mouseState and _isHovered, which the mouse and focus handlers update before calling
 * Invalidate. Each paint reads that state, together with Enabled and Focused, to pick fill, text
 * and border colours. It then draws a rounded or square shape, the border and optional text.
 * Clicks can come from the mouse, from Space or Enter, or from an ampersand mnemonic in Text, and
 * the last two go through PerformClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Enums;

[ToolboxItem(true)]
internal class ElementalButton : Control
{
    /// <summary>
    /// Records whether the pointer is inside the control, apart from mouseState, so OnMouseUp can
    /// tell whether to go back to HOVER or to OUT after a press.
    /// </summary>
    private bool _isHovered;
    private Color _fillColor;
    private Color _hoverFillColor;
    private Color _disabledFillColor;
    private Color _hoverForeColor;
    private Color _disabledForeColor;
    private Color _borderColor;
    private Color _hoverBorderColor;
    private Color _disabledBorderColor;
    private Color _focusedBorderColor;
    private int _borderRadius;
    private int _borderThickness;
    private DashStyle _borderDashStyle;
    /// <summary>
    /// Read by OnPaint to choose colours: OUT gives the normal colours, HOVER gives the hover
    /// colours, and DOWN gives the hover colours darkened.
    /// </summary>
    internal MouseState mouseState = MouseState.OUT;
    /// <summary>
    /// Passed to both the rounded fill path and the rounded border so they use the same set of
    /// edges.
    /// </summary>
    private DrawingHelper.CustomizableEdges _customizableEdges = new DrawingHelper.CustomizableEdges();
    private HorizontalAlignment _textAlign = HorizontalAlignment.Center;
    private bool _animated = true;
    private bool _textVisible = true;
    
    public ElementalButton() {
        // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer means OnPaint draws the
        // whole surface into a buffer. Selectable lets the control take focus, which keyboard
        // clicks and the focused border need.
        this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        this.DoubleBuffered = true;
        this.InitializeComponent();
    }
    
    [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected override bool ProcessMnemonic(char charCode) {
        // Matches when Text marks this character with an ampersand, so pressing Alt plus that
        // letter clicks the button.
        if (Control.IsMnemonic(charCode, this.Text)) {
            this.PerformClick();
            return true;
        }
        return base.ProcessMnemonic(charCode);
    }
    
    protected override void OnGotFocus(EventArgs e) {
        this.Invalidate();
        base.OnGotFocus(e);
    }
    
    protected override void OnLostFocus(EventArgs e) {
        // Resetting to OUT on focus loss clears any hover or press look, since nothing else clears
        // it while the control is unfocused.
        this._isHovered = false;
        this.mouseState = MouseState.OUT;
        this.Invalidate();
        base.OnLostFocus(e);
    }
    
    protected override void OnMouseDown(MouseEventArgs e) {
        // A press happens over the control, so hover is set here as well, even if no MouseEnter
        // came first.
        this._isHovered = true;
        this.mouseState = MouseState.DOWN;
        this.Invalidate();
        base.OnMouseDown(e);
    }
    
    protected override void OnMouseUp(MouseEventArgs e) {
        // If the pointer left during the press, OnMouseLeave has cleared _isHovered and the state
        // becomes OUT. Otherwise it goes back to HOVER.
        this.mouseState = (this._isHovered ? MouseState.HOVER : MouseState.OUT);
        this.Invalidate();
        base.OnMouseUp(e);
    }
    
    protected override void OnMouseEnter(EventArgs e) {
        this._isHovered = true;
        this.mouseState = MouseState.HOVER;
        this.Invalidate();
        base.OnMouseEnter(e);
    }
    
    protected override void OnMouseLeave(EventArgs e) {
        this._isHovered = false;
        this.mouseState = MouseState.OUT;
        this.Invalidate();
        base.OnMouseLeave(e);
    }
    
    /// <summary>
    /// Raises Click through OnClick with no mouse data. Mnemonics, Space and Enter all use this
    /// path.
    /// </summary>
    public void PerformClick() {
        this.OnClick(EventArgs.Empty);
    }
    
    protected override void OnKeyDown(KeyEventArgs e) {
        // KeyData includes modifiers, so only a bare Space or Enter matches. For example,
        // Shift+Space does not click.
        if (e.KeyData == Keys.Space || e.KeyData == Keys.Return) {
            this.PerformClick();
            e.Handled = true;
        }
        base.OnKeyDown(e);
    }
    
    public Color FillColor {
        get {
            return this._fillColor;
        }
        set {
            this._fillColor = value;
        }
    }
    
    public Color HoverFillColor {
        get {
            return this._hoverFillColor;
        }
        set {
            this._hoverFillColor = value;
        }
    }
    
    public Color DisabledFillColor {
        get {
            return this._disabledFillColor;
        }
        set {
            this._disabledFillColor = value;
        }
    }
    
    public Color HoverForeColor {
        get {
            return this._hoverForeColor;
        }
        set {
            this._hoverForeColor = value;
        }
    }
    
    public Color DisabledForeColor {
        get {
            return this._disabledForeColor;
        }
        set {
            this._disabledForeColor = value;
        }
    }
    
    public Color BorderColor {
        get {
            return this._borderColor;
        }
        set {
            this._borderColor = value;
        }
    }
    
    public Color HoverBorderColor {
        get {
            return this._hoverBorderColor;
        }
        set {
            this._hoverBorderColor = value;
        }
    }
    
    public Color DisabledBorderColor {
        get {
            return this._disabledBorderColor;
        }
        set {
            this._disabledBorderColor = value;
        }
    }
    
    public Color FocusedBorderColor {
        get {
            return this._focusedBorderColor;
        }
        set {
            this._focusedBorderColor = value;
        }
    }
    
    public int BorderRadius {
        get {
            return this._borderRadius;
        }
        set {
            this._borderRadius = value;
        }
    }
    
    public int BorderThickness {
        get {
            return this._borderThickness;
        }
        set {
            this._borderThickness = value;
        }
    }
    
    public DrawingHelper.CustomizableEdges CustomizableEdges {
        get {
            return this._customizableEdges;
        }
        set {
            this._customizableEdges = value;
        }
    }
    
    public virtual DashStyle BorderDashStyle {
        get {
            return this._borderDashStyle;
        }
        set {
            this._borderDashStyle = value;
        }
    }
    
    public virtual HorizontalAlignment TextAlign {
        get {
            return this._textAlign;
        }
        set {
            this._textAlign = value;
        }
    }
    
    public bool Animated {
        get {
            return this._animated;
        }
        set {
            this._animated = value;
        }
    }
    
    public bool TextVisible {
        get {
            return this._textVisible;
        }
        set {
            this._textVisible = value;
        }
    }
    
    /// <summary>
    /// Uses an explicit colour when one is set, meaning it is not Color.Empty. Otherwise it derives
    /// one from the fallback with DrawingHelper.ShiftToContrast toward black or white by 15, or
    /// returns the fallback unchanged when shift is false.
    /// </summary>
    private Color ResolveColor(Color color, Color fallback, bool shift = true) {
        return (color != Color.Empty) ? color : (shift ? DrawingHelper.ShiftToContrast(fallback, Color.Black, Color.White, 15) : fallback);
    }
    
    protected override void OnResize(EventArgs e) {
        base.OnResize(e);
    }
    
    protected override void OnPaint(PaintEventArgs e) {
        Color fillColor = this.FillColor;
        Color foreColor = this.ForeColor;
        Color borderColor = this.BorderColor;
        Color focusedBorderColor = this.FocusedBorderColor;
        if (this.Enabled) {
            // Hover and pressed share the hover colours, so a pressed button looks like a hovered
            // one blended 20 toward black.
            if (this.mouseState == MouseState.HOVER || this.mouseState == MouseState.DOWN) {
                fillColor = this.ResolveColor(this.HoverFillColor, this.FillColor, true);
                foreColor = this.ResolveColor(this.HoverForeColor, this.ForeColor, true);
                borderColor = this.ResolveColor(this.HoverBorderColor, this.BorderColor, true);
                if (this.mouseState == MouseState.DOWN) {
                    fillColor = DrawingHelper.BlendColor(20, fillColor, Color.Black);
                    foreColor = DrawingHelper.BlendColor(20, foreColor, Color.Black);
                    borderColor = DrawingHelper.BlendColor(20, borderColor, Color.Black);
                }
            }
        }
        else {
            // Disabled colours are used as set, with no fallback from the normal colours.
            fillColor = this.DisabledFillColor;
            foreColor = this.DisabledForeColor;
            borderColor = this.DisabledBorderColor;
        }
        Graphics graphics = e.Graphics;
        // The focus border appears only when the button is enabled, focused and neither hovered
        // nor pressed, so mouse feedback takes priority over the focus look.
        bool focused = this.Enabled && this.Focused && this.mouseState == MouseState.OUT;
        using SolidBrush fillBrush = new SolidBrush(fillColor), borderBrush = new SolidBrush(focused ? focusedBorderColor : borderColor);
        if (this.BorderRadius > 0) {
            // The path helper receives twice BorderRadius, for example 10 for a radius of 5, with
            // bounds adjusted by AdjustBounds. Anti-aliasing is set before the fill so the curved
            // edges are smoothed.
            using (GraphicsPath path = DrawingHelper.CreateRoundedRectanglePath(DrawingHelper.AdjustBounds((RectangleF)this.ClientRectangle), this.BorderRadius * 2, this.CustomizableEdges)) {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillPath(fillBrush, path);
            }
            // When focused, the thickness is raised to at least 1. With BorderThickness 0, for
            // example, a 1-pixel focus border is still drawn.
            DrawingHelper.DrawRoundedBorder(graphics, borderBrush, this.ClientRectangle, this.BorderRadius, focused ? Math.Max(1, this.BorderThickness) : this.BorderThickness, this.BorderDashStyle, this.CustomizableEdges);
        }
        else {
            // Square shapes use default smoothing, and the fill covers the whole client rectangle.
            graphics.SmoothingMode = SmoothingMode.Default;
            graphics.FillRectangle(fillBrush, this.ClientRectangle);
            DrawingHelper.DrawBorder(graphics, borderBrush, this.ClientRectangle, focused ? Math.Max(1, this.BorderThickness) : this.BorderThickness, this.BorderDashStyle);
        }
        if (this.TextVisible) {
            // Text is drawn after the fill and border so it sits on top. Alignment comes from
            // TextAlign adjusted for RightToLeft, and Padding is passed through.
            DrawingHelper.DrawText(this, graphics, this.Text, this.Font, foreColor, this.ClientRectangle, DrawingHelper.CreateStringFormat(DrawingHelper.GetTextAlignment(this.RightToLeft, this.TextAlign)), true, this.Padding, true);
        }
        // Called last so that Paint event handlers draw over the finished button.
        base.OnPaint(e);
    }
    
    private void InitializeComponent() {
        this.SuspendLayout();
        this.EnabledChanged += this.HandleEnabledChanged;
        this.ResumeLayout(false);
    }
    
    /// <summary>
    /// Enabled changes swap between the normal and disabled colours, so the control must repaint.
    /// </summary>
    private void HandleEnabledChanged(object sender, EventArgs e) {
        this.Invalidate();
    }

}
