/*
 * Draws a progress bar as a WinForms control. Value bounds, direction, style and colours live in
 * backing fields whose setters clamp input and repaint. All drawing happens in DrawBrushes, called
 * from OnPaint: it fills the background, places the bar with PBBarX, PBBarY and PBBarLength, fills
 * it with the brush from PG_Brush, then draws the border and the optional text. The constructor
 * fixes the orientation once, and that decides which axis the bar grows along. In Marquee style a
 * 20 ms timer moves a shared offset two pixels per tick so the bar slides and wraps. In other
 * styles the bar's length is proportional to Value within Minimum..Maximum.
 */
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Most appearance properties below share one pattern: the setter stores into a private backing
    /// field and calls Invalidate, so the change shows on the next paint; only the range setters
    /// also raise events.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(ProgressBar))]
    [DefaultEvent("ValueChanged")]
    [Description("An advanced progress bar control.")]
    public class SiticoneProgressBar : Control, IControl
    {
        // ROUNDED CORNERS
        int SavedBorderRadius = 0;
        /// <summary>
        /// SavedBorderRadius keeps the hand-set radius so it can be put back when automatic
        /// rounding is switched off.
        /// </summary>
        bool AutoRoundedCorners_ = false;

        [Browsable(true)]
        [Description("If true, the border on the control is rounded off automatically.")]
        [DefaultValue(false)]
        public virtual bool AutoRoundedCorners
        {
            get { return AutoRoundedCorners_; }
            set
            {
                // The manual radius is captured only on an off-to-on switch, so setting true twice
                // keeps the first saved value rather than the automatic one.
                if (!AutoRoundedCorners_ && value)
                    SavedBorderRadius = BorderRadius;

                AutoRoundedCorners_ = value;

                // Switching off restores the saved radius through the BorderRadius setter, which
                // also updates the shadow and repaints.
                if (AutoRoundedCorners_)
                    CircleRounding();
                else
                    BorderRadius = SavedBorderRadius;
            }
        }

        /// <summary>
        /// Makes the corners a half circle on the shorter side: a 300x30 bar gets 30/2 - 1 = 14. It
        /// is called from the setter and from OnResize, so the radius follows size changes; it does
        /// nothing while automatic rounding is off.
        /// </summary>
        private void CircleRounding()
        {
            if (AutoRoundedCorners)
            {
                if (Width <= Height)
                    BorderRadius = Width / 2 - 1;
                else
                    BorderRadius = Height / 2 - 1;
            }
        }

        // BORDER STYLE
        int BorderRadius_value = 0;

        [Description("The curve angle of the control on all angles.")]
        [Browsable(true)]
        [DefaultValue(0)]
        public int BorderRadius
        {
            get => BorderRadius_value;
            set
            {
                // Negative radii are stored as 0, which switches DrawBrushes to square fills. The
                // shadow is told each new radius, so ShadowDecoration must already exist when this
                // runs.
                BorderRadius_value = value < 0 ? 0 : value;
                ShadowDecoration.AdjustShadingToBorderRadius(BorderRadius_value);
                Invalidate();
            }
        }

        DashStyle BorderStyle_value = DashStyle.Solid;

        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        [DefaultValue(DashStyle.Solid)]
        [Browsable(true)]
        public DashStyle BorderStyle
        {
            get => BorderStyle_value;
            set
            {
                BorderStyle_value = value;
                Invalidate();
            }
        }

        Color BorderColor_value = Color.Black;

        [Description("The control's border color.")]
        [DefaultValue(typeof(Color), "Black")]
        [Browsable(true)]
        public Color BorderColor
        {
            get => BorderColor_value;
            set
            {
                BorderColor_value = value;
                Invalidate();
            }
        }

        int BorderThickness_value = 0;

        [DefaultValue(0)]
        [Description("The border thickness. The higher the value, the thicker the border.")]
        [Browsable(true)]
        public int BorderThickness
        {
            get => BorderThickness_value;
            set
            {
                // No lower bound is applied; DrawBrushes draws a border only when the thickness is
                // above zero.
                BorderThickness_value = value;
                Invalidate();
            }
        }

        CustomizableEdges CustomizableEdges_value = null;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CustomizableEdgesConverter))]
        [Browsable(true)]
        [Description("Style the control's border sides.")]
        public virtual CustomizableEdges CustomizableEdges
        {
            get { return CustomizableEdges_value; }
            set
            {
                // The edges object is given a back reference to this control through Parent; a
                // null assignment is stored as is.
                if (CustomizableEdges_value != value)
                {
                    CustomizableEdges_value = value;

                    if (CustomizableEdges_value != null)
                        CustomizableEdges_value.Parent = this;

                    Invalidate();
                }
            }
        }

        ShadowDecoration ShadowDecoration_value = null;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("Shadow property of the control.")]
        public virtual ShadowDecoration ShadowDecoration
        {
            get { return ShadowDecoration_value; }
            set
            {
                // Unlike most setters here this one does not repaint; it only makes this control
                // the new decoration's Parent.
                if (ShadowDecoration_value != value)
                {
                    ShadowDecoration_value = value;

                    if (ShadowDecoration_value != null)
                        ShadowDecoration_value.Parent = this;
                }
            }
        }

        bool UseTransparentBackground_value = false;

        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, the background will allow a transparent color.")]
        public bool UseTransparentBackground
        {
            get => UseTransparentBackground_value;
            set
            {
                // Takes effect in OnPaintBackground, which then forces BackColor to Transparent
                // and paints the siblings behind the control.
                UseTransparentBackground_value = value;
                Invalidate();
            }
        }

        public bool IsDesignMode
        {
            // Reads the LicenseManager usage mode, unlike the Style setter, which checks the
            // Site-based DesignMode property.
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        // MOUSE ENTER/DOWN/OUT
        protected MouseState MouseState = MouseState.OUT;
        /// <summary>
        /// Mouse state shared by the handlers below. Each handler clears Hover, and MouseInside
        /// lets OnMouseUp choose between HOVER and OUT.
        /// </summary>
        internal bool Hover = false;
        bool MouseInside = false;
        /// <summary>
        /// Both redraw flags start false, so by default the mouse and focus handlers only update
        /// state and never repaint.
        /// </summary>
        internal bool RedrawOnMouseEvents = false;
        internal bool RedrawOnLostFocus = false;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Hover = false;
            MouseInside = true;
            MouseState = MouseState.DOWN;

            if (RedrawOnMouseEvents)
                Invalidate();

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Hover = false;
            // After a release the state goes back to HOVER only if the pointer has not left since
            // the press; OnMouseLeave clears MouseInside.
            MouseState = MouseInside ? MouseState.HOVER : MouseState.OUT;

            if (RedrawOnMouseEvents)
                Invalidate();

            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Hover = false;
            MouseInside = true;
            MouseState = MouseState.HOVER;

            if (RedrawOnMouseEvents)
                Invalidate();

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Hover = false;
            MouseInside = false;

            MouseState = MouseState.OUT;

            if (RedrawOnMouseEvents)
                Invalidate();

            base.OnMouseLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus resets the state the same way as the mouse leaving, but repaints under
            // its own flag.
            Hover = false;
            MouseInside = false;

            MouseState = MouseState.OUT;

            if (RedrawOnLostFocus)
                Invalidate();

            base.OnLostFocus(e);
        }

        // PAINT METHODS
        void DrawTransparentBackground(Graphics g)
        {
            // The smoothing settings are applied before the Parent check, so they stay on the
            // graphics object even when there is no parent.
            if (UseTransparentBackground)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.GammaCorrected;

                if (Parent == null)
                    return;

                // While transparency is on, the control's own BackColor is overwritten. Turning
                // UseTransparentBackground off later does not restore it.
                if (BackColor != Color.Transparent)
                    BackColor = Color.Transparent;

                GraphicsHelper.DrawSiblingsBehind(this, g);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base background is painted first and the siblings' image on top of it.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            // CircleRounding may change BorderRadius, whose setter invalidates again.
            Invalidate();
            CircleRounding();
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A disabled control is drawn into an offscreen bitmap of its full size.
            // ControlPaint.DrawImageDisabled then copies it greyed, with white as the background,
            // so one DrawBrushes path serves both states.
            if (!Enabled)
            {
                using (var bmp = new Bitmap(Width, Height))
                {
                    using var g = Graphics.FromImage(bmp);
                    DrawBrushes(g);

                    ControlPaint.DrawImageDisabled(e.Graphics, bmp, 0, 0, Color.White);
                }

                base.OnPaint(e);
                return;
            }

            DrawBrushes(e.Graphics);
            base.OnPaint(e);
        }

        // DRAW METHODS
        Color BorderColorDefault => Color.Black;

        Orientation Orientation_value = Orientation.Vertical;

        public SiticoneProgressBar()
        {
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer make OnPaint do all
            // drawing into a buffer. ResizeRedraw repaints on every resize, and
            // SupportsTransparentBackColor permits the Transparent BackColor set in
            // DrawTransparentBackground.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            DoubleBuffered = GraphicsHelper.Tune;

            // Both decorations get this control as parent here. The BorderRadius setter
            // dereferences ShadowDecoration, so it has to exist before any radius is assigned.
            ShadowDecoration_value = new ShadowDecoration(this);
            CustomizableEdges_value = new CustomizableEdges();
            CustomizableEdges_value.Parent = this;

            // The timer is created stopped; only the Style setter starts it, for Marquee outside
            // design mode.
            this.ProgressTimer = new Timer();
            this.ProgressTimer.Interval = 20;

            this.ProgressTimer.Tick += new EventHandler(this.OnTimerTick);

            // Orientation is chosen once from bit 0 of the window style in CreateParams: clear
            // gives a horizontal 300x30 bar, set gives a vertical 30x300 one. Nothing else in this
            // class assigns Orientation_value, so the field's Vertical initializer is always
            // overwritten here.
            if ((CreateParams.Style & 1) == 0)
            {
                Orientation_value = Orientation.Horizontal;
                Size = new Size(300, 30);
                return;
            }

            Orientation_value = Orientation.Vertical;
            Size = new Size(30, 300);
        }

        /// <summary>
        /// Advances the marquee offset read by PBBarX and PBBarY. Once it reaches the axis length,
        /// it jumps back to minus one marquee length, so the bar re-enters from fully outside. For
        /// a 300 px wide bar the length is (int)(300/1.3) = 230, the offset runs from -228 to 300,
        /// and a pass takes about 265 ticks, roughly 5.3 s.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (this.progress >= (Orientation_value == Orientation.Vertical ? this.Height : this.Width))
                this.progress = -(int)PBBarLength();

            // This check also runs in the wrap tick, so the offset right after a wrap is already
            // two pixels in.
            if (this.progress < (Orientation_value == Orientation.Vertical ? this.Height : this.Width))
                this.progress += 2;

            Invalidate();
        }

        // VALUE CHANGED EVENT
        public event EventHandler MaximumChanged;

        /// <summary>
        /// Raised only from the Maximum setter after all clamping; handlers always receive
        /// EventArgs.Empty, not e.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnMaximumChanged(EventArgs e)
        {
            Invalidate();
            this.MaximumChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler MinimumChanged;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnMinimumChanged(EventArgs e)
        {
            Invalidate();
            this.MinimumChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Raised from the Value setter, and so from Increment and Decrement. Changes that the
        /// Minimum and Maximum setters make to myValue do not raise it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnValueChanged(EventArgs e)
        {
            Invalidate();
            this.ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        TextRenderingHint TextRenderingHint_value;

        [DefaultValue(TextRenderingHint.ClearTypeGridFit)]
        [Browsable(true)]
        [Description("This property allows you to change how text is printed onto the control.")]
        public virtual TextRenderingHint TextRenderingHint
        {
            get { return TextRenderingHint_value; }
            set
            {
                TextRenderingHint_value = value;
                Invalidate();
            }
        }

        Point TextOffset_value = new Point(0, 0);

        [DefaultValue(typeof(Point), "0, 0")]
        [Browsable(true)]
        [Description("The control's text position.")]
        public virtual Point TextOffset
        {
            get { return TextOffset_value; }
            set
            {
                TextOffset_value = value;
                Invalidate();
            }
        }

        HorizontalAlignment TextAlign_value = HorizontalAlignment.Center;

        [Description("The control's text alignment.")]
        [Browsable(true)]
        [DefaultValue(HorizontalAlignment.Center)]
        public virtual HorizontalAlignment TextAlign
        {
            get => TextAlign_value;
            set
            {
                TextAlign_value = value;
                Invalidate();
            }
        }

        ProgressBarTextMode ProgressBarTextMode_value = ProgressBarTextMode.Percentage;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("If true, the control's percentile value will be shown.")]
        [DefaultValue(false)]
        public virtual bool ShowPercentage
        {
            // Hidden and in effect read-only: the getter reports whether TextMode is Percentage,
            // and assignments are ignored. Use TextMode to change what is shown.
            get => ProgressBarTextMode_value == ProgressBarTextMode.Percentage;
            set { }
        }

        int Maximum_value = 100;

        [Description("The control's maximum value.")]
        [DefaultValue(100)]
        [Browsable(true)]
        public virtual int Maximum
        {
            get => Maximum_value;
            set
            {
                // Order matters: the new maximum is clamped to zero or more, then Minimum and
                // Value are pulled down to it before it is stored. With Minimum 50 and Value 80,
                // setting Maximum to 40 leaves all three at 40. Those fields are written directly,
                // so only MaximumChanged fires.
                if (Maximum_value != value)
                {
                    if (value < 0)
                        value = 0;

                    if (Minimum_value > value)
                        Minimum_value = value;

                    if (myValue > value)
                        myValue = value;

                    Maximum_value = value;
                    OnMaximumChanged(EventArgs.Empty);
                }
            }
        }

        int Minimum_value = 0;

        [Description("The control's minimum value.")]
        [DefaultValue(0)]
        [Browsable(true)]
        public virtual int Minimum
        {
            get => Minimum_value;
            set
            {
                // Mirror of the Maximum setter: the minimum is clamped to zero or more, then Value
                // and Maximum are pushed up to it. Setting Minimum to 150 with Maximum 100 makes
                // all three 150 and raises only MinimumChanged.
                if (Minimum_value != value)
                {
                    if (value < 0)
                        value = 0;

                    Minimum_value = value;

                    if (myValue < value)
                        myValue = value;

                    if (Maximum_value < value)
                        Maximum_value = value;

                    OnMinimumChanged(EventArgs.Empty);
                }
            }
        }

        int myValue = 0;

        [Description("Gets or sets the current position of the progress bar.")]
        [DefaultValue(0)]
        public virtual int Value
        {
            get => myValue;
            set
            {
                // Out-of-range input is clamped rather than rejected: with a range of 0..100, 120
                // is stored as 100 and -5 as 0.
                if (myValue != value)
                {
                    if (value < Minimum_value)
                        myValue = Minimum_value;

                    else if (value <= Maximum_value)
                        myValue = value;

                    else
                        myValue = Maximum_value;

                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        bool Backwards_value = false;

        [Description("If true, the control will progress in a backward direction.")]
        [DefaultValue(false)]
        [Browsable(true)]
        public virtual bool Backwards
        {
            get { return Backwards_value; }
            set
            {
                // Flips the anchor side: horizontal bars grow from the right, vertical bars from
                // the top, and the marquee runs the other way.
                Backwards_value = value;
                Invalidate();
            }
        }

        ProgressBarStyle Style_value = ProgressBarStyle.Blocks;

        [Browsable(true)]
        [Description("The progress bar style.")]
        [DefaultValue(ProgressBarStyle.Blocks)]
        public virtual ProgressBarStyle Style
        {
            get => Style_value;
            set
            {
                Style_value = value;

                // The timer is only touched while the control is enabled; a style set on a
                // disabled control leaves the timer as it was. Leaving Marquee stops the timer and
                // resets the offset to 0.
                if (Enabled)
                {
                    if (Style_value == ProgressBarStyle.Marquee && !DesignMode && ProgressTimer != null)
                        ProgressTimer.Enabled = true;
                    else
                    {
                        ProgressTimer.Enabled = false;
                        progress = 0;
                    }
                }

                Invalidate();
            }
        }

        Color ProgressColor_value = Color.FromArgb(139, 201, 77);

        [Description("The progress bar color.")]
        [DefaultValue(typeof(Color), "139, 201, 77")]
        [Browsable(true)]
        public virtual Color ProgressColor
        {
            get => ProgressColor_value;
            set
            {
                ProgressColor_value = value;
                Invalidate();
            }
        }

        Color ProgressColor2_value = Color.FromArgb(139, 201, 77);

        [Description("The progress bar second color in a gradient mode.")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "139, 201, 77")]
        public virtual Color ProgressColor2
        {
            get { return ProgressColor2_value; }
            set
            {
                ProgressColor2_value = value;
                Invalidate();
            }
        }

        BrushMode ProgressBrushMode_value = BrushMode.Gradient;

        [Browsable(true)]
        [DefaultValue(BrushMode.Gradient)]
        [Description("The progress bar brush mode.")]
        public virtual BrushMode ProgressBrushMode
        {
            get => ProgressBrushMode_value;
            set
            {
                ProgressBrushMode_value = value;
                Invalidate();
            }
        }

        Color FillColor_value = Color.FromArgb(213, 218, 223);

        [DefaultValue(typeof(Color), "213, 218, 223")]
        [Browsable(true)]
        [Description("The BackColor that will fill the control.")]
        public virtual Color FillColor
        {
            get => FillColor_value;
            set
            {
                FillColor_value = value;
                Invalidate();
            }
        }

        LinearGradientMode LinearGradientMode_value = LinearGradientMode.Horizontal;

        [DefaultValue(LinearGradientMode.Horizontal)]
        [Browsable(true)]
        [Description("The gradient mode to be applied.")]
        public virtual LinearGradientMode GradientMode
        {
            get { return LinearGradientMode_value; }
            set
            {
                LinearGradientMode_value = value;
                Invalidate();
            }
        }

        [Description("The progress value.")]
        [Browsable(false)]
        public virtual double ProgressTotalValue
        {
            // Equals (Value - Minimum)/(Maximum - Minimum): with a range of 20..120 and Value 70
            // it gives 1 - 50/100 = 0.5. When Maximum equals Minimum, Value is pinned to both, and
            // the double division 0/0 yields NaN.
            get { return (1.0 - ((double)(Maximum_value - myValue)) / (Maximum_value - Minimum_value)); }
        }

        [Description("The progress value represented as percentage.")]
        [Browsable(false)]
        public virtual double ProgressTotalPercent
        {
            // PG_Brush truncates this to an int for SolidTransition, and ProgressPercentText
            // rounds it.
            get { return ((1.0 - ((double)(Maximum_value - myValue)) / (Maximum_value - Minimum_value)) * 100); }
        }

        [Description("Ther progress percentage text.")]
        [Browsable(false)]
        public virtual string ProgressPercentText
        {
            // Math.Round without a mode rounds halves to even, so 62.5 shows as 62% and 63.5 as
            // 64%.
            get { return $"{Math.Round(ProgressTotalPercent)}%"; }
        }

        /// <summary>
        /// Marquee offset in pixels along the bar's axis. OnTimerTick writes it and the Style
        /// setter resets it; it is negative while the bar enters.
        /// </summary>
        int progress = 0;

        [DefaultValue(ProgressBarTextMode.Percentage)]
        [Description("Allows you to change the text mode to Percentage, Value and Custom when ShowText = true.")]
        public ProgressBarTextMode TextMode
        {
            get => ProgressBarTextMode_value;
            set
            {
                // The mode picks, in DrawBrushes, between the percent text, Value as a number and
                // the Text property.
                if (ProgressBarTextMode_value != value)
                {
                    ProgressBarTextMode_value = value;
                    Invalidate();
                }
            }
        }

        bool ShowText_value = false;

        [DefaultValue(false)]
        [Description("Allows you to show or hide text.")]
        public bool ShowText
        {
            get => ShowText_value;
            set
            {
                if (ShowText_value != value)
                {
                    ShowText_value = value;
                    Invalidate();
                }
            }
        }

        public override string Text
        {
            get => base.Text;
            set
            {
                if (value != base.Text)
                {
                    base.Text = value;

                    // Only Custom mode draws Text, so the other modes skip the repaint.
                    if (ProgressBarTextMode_value == ProgressBarTextMode.Custom)
                        Invalidate();
                }
            }
        }

        /// <summary>
        /// Top edge of the bar. Horizontal bars always start at y = 0. A vertical bar hangs from
        /// the bottom: Height 300 with Value 40 of 0..100 gives length 120 and y = 180. Backwards
        /// anchors it at the top instead, and in Marquee the offset moves it up, or down when
        /// Backwards.
        /// </summary>
        private int PBBarY()
        {
            if (Orientation_value == Orientation.Vertical)
            {
                if (Style_value == ProgressBarStyle.Marquee)
                {
                    if (Backwards_value)
                        return progress;

                    return Height - (int)PBBarLength() - progress;
                }

                if (Backwards_value)
                    return 0;

                return Height - (int)PBBarLength();
            }

            return 0;
        }

        /// <summary>
        /// Left edge of the bar. It is 0 for vertical bars and for forward horizontal bars, and
        /// Width minus the length when Backwards. In Marquee the offset is added, so the bar slides
        /// right, or left when Backwards.
        /// </summary>
        private int PBBarX()
        {
            if (Orientation_value == Orientation.Vertical)
                return 0;

            if (Style_value == ProgressBarStyle.Marquee)
            {
                if (Backwards_value)
                    return Width - (int)PBBarLength() - progress;

                return progress;
            }

            if (Backwards_value)
                return Width - (int)PBBarLength();

            return 0;
        }

        /// <summary>
        /// Marquee uses a fixed axis length divided by 1.3, about 77 percent. Other styles scale
        /// the axis by (Value - Minimum)/(Maximum - Minimum) in float: Width 300 with Value 25 of
        /// 0..100 gives 75. Every caller casts the result to int.
        /// </summary>
        private float PBBarLength()
        {
            if (Orientation_value == Orientation.Vertical)
            {
                if (Style_value == ProgressBarStyle.Marquee)
                    return Height / 1.3f;

                return Height * ((float)myValue - Minimum_value) / ((float)Maximum_value - Minimum_value);
            }

            if (Style_value == ProgressBarStyle.Marquee)
                return Width / 1.3f;

            return Width * ((float)myValue - Minimum_value) / ((float)Maximum_value - Minimum_value);
        }

        /// <summary>
        /// Goes through the Value setter, so overshoot is clamped: Value 95, Maximum 100 and
        /// Increment(10) give 100. Nothing happens once Value equals Maximum, whatever the
        /// argument.
        /// </summary>
        public void Increment(int value)
        {
            if (Value != Maximum_value)
                Value += value;
        }

        public void Decrement(int value)
        {
            // Same scheme in the other direction: Value 3, Minimum 0 and Decrement(5) give 0.
            if (Value != Minimum_value)
                Value -= value;
        }

        private Brush PG_Brush()
        {
            // The gradient spans the whole client area, widened a pixel on each side, not just the
            // bar, so the colour at a point depends on its place in the control. SolidTransition
            // instead passes the truncated percentage, 62.7 becoming 62, to
            // GraphicsHelper.InterpolateColor.
            if (ProgressBrushMode == BrushMode.Gradient)
            {
                var rect = ClientRectangle;

                return new LinearGradientBrush(new Rectangle(rect.X - 1, rect.Y, rect.Width + 2, rect.Height),
                    ProgressColor, ProgressColor2, GradientMode);
            }
            else if (ProgressBrushMode == BrushMode.SolidTransition)
                return new SolidBrush(GraphicsHelper.InterpolateColor(ProgressColor, ProgressColor2, (int)ProgressTotalPercent));

            // Any other mode uses a solid ProgressColor, falling back to ProgressColor2 when
            // ProgressColor is empty.
            if (ProgressColor == Color.Empty)
                return new SolidBrush(ProgressColor2);

            return new SolidBrush(ProgressColor);
        }

        private Timer ProgressTimer;

        /// <summary>
        /// Paints in layer order: background, bar, border, then text, so the border overlays the
        /// bar's edge and the text sits on top. The target is the screen or, for a disabled
        /// control, the bitmap from OnPaint.
        /// </summary>
        private void DrawBrushes(Graphics graphics)
        {
            // RoundRect receives twice the radius together with CustomizableEdges; the same call
            // shapes the bar and the clip below.
            if (BorderRadius > 0)
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                var path = GraphicsHelper.RoundRect(GraphicsHelper.ToRectangleF(ClientRectangle), BorderRadius * 2, CustomizableEdges);

                graphics.FillPath(new SolidBrush(FillColor), path);
            }
            else
                graphics.FillRectangle(new SolidBrush(FillColor), ClientRectangle);

            // FILLING THE BARS WITH THE BRUSH
            if (myValue > 0 || Style_value == ProgressBarStyle.Marquee)
            {
                // The bar is drawn when Value is positive or the style is Marquee. It fills the
                // whole cross axis and takes PBBarLength along the orientation axis. In Marquee it
                // can start outside the control and is cut at the edge.
                var barRect = new Rectangle(PBBarX(), PBBarY(),
                    Orientation_value == Orientation.Horizontal ? (int)PBBarLength() : Width,
                    Orientation_value == Orientation.Vertical ? (int)PBBarLength() : Height);

                if (BorderRadius > 0)
                {
                    // The rounded bar is painted into a control-sized bitmap, which then becomes a
                    // TextureBrush filling the control's rounded outline. This also clips the bar
                    // to the outer corners, and because the texture starts at the origin, bar
                    // pixels land where they were drawn.
                    var barPath = GraphicsHelper.RoundRect(GraphicsHelper.ToRectangleF(barRect), BorderRadius * 2, CustomizableEdges);

                    using (var bitmap = new Bitmap(Width, Height))
                    using (var bitmapGraphics = Graphics.FromImage(bitmap))
                    {
                        bitmapGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                        bitmapGraphics.FillPath(PG_Brush(), barPath);
                        graphics.FillPath(new TextureBrush(bitmap), GraphicsHelper.RoundRect(GraphicsHelper.ToRectangleF(ClientRectangle), BorderRadius * 2, CustomizableEdges));
                    }
                }
                else
                    graphics.FillRectangle(PG_Brush(), barRect);
            }

            // A border is drawn only for a positive thickness, rounded or square to match the
            // fill.
            if (BorderThickness > 0)
            {
                if (BorderRadius > 0)
                    GraphicsHelper.DrawRoundBorder(graphics, new SolidBrush(BorderColor), ClientRectangle, BorderRadius,
                        BorderThickness, BorderStyle, CustomizableEdges);
                else
                    GraphicsHelper.DrawBorder(graphics, new SolidBrush(BorderColor), ClientRectangle, BorderThickness, BorderStyle);
            }

            string text = string.Empty;

            var number = Value;

            #region SWITCH TEXT MODE

            // Value mode shows the raw integer, not relative to Minimum: Value 70 in 20..120 shows
            // 70, while Percentage shows 50%.
            switch (ProgressBarTextMode_value)
            {
                case ProgressBarTextMode.Percentage: text = ProgressPercentText; break;
                case ProgressBarTextMode.Value: text = number.ToString(); break;
                case ProgressBarTextMode.Custom: text = Text; break;
                default: text = string.Empty; break;
            }

            #endregion SWITCH TEXT MODE

            if (!ShowText)
                return;

            graphics.SmoothingMode = SmoothingMode.HighQuality;

            //SET TEXT RENDERING
            graphics.TextRenderingHint = TextRenderingHint;

            // The text box is the control's size shifted by TextOffset. Right alignment resets the
            // leading coordinate to -10 before re-adding the offset, and Left adds 10, giving a 10
            // px inset from the aligned edge. Centre uses the offset alone, and vertical bars
            // apply the same rule to Y.
            var textRect = new Rectangle(TextOffset.X, TextOffset.Y, Width, Height);

            if (Orientation_value == Orientation.Horizontal)
            {
                if (TextAlign == HorizontalAlignment.Right)
                {
                    textRect.X = -10;
                    textRect.X += TextOffset.X;
                }
                else if (TextAlign == HorizontalAlignment.Left)
                    textRect.X += 10;
            }
            else
            {
                if (TextAlign == HorizontalAlignment.Right)
                {
                    textRect.Y = -10;
                    textRect.Y += TextOffset.Y;
                }
                else if (TextAlign == HorizontalAlignment.Left)
                    textRect.Y += 10;
            }

            // Along the bar's axis the text follows TextAlign through
            // GraphicsHelper.GetStringAlignment and is centred across it. LineLimit lays out only
            // whole lines that fit the box.
            graphics.DrawString(text, base.Font, new SolidBrush(ForeColor), textRect, new StringFormat()
            {
                FormatFlags = StringFormatFlags.LineLimit,
                Alignment = Orientation_value == Orientation.Horizontal ? GraphicsHelper.GetStringAlignment(TextAlign) : StringAlignment.Center,
                LineAlignment = Orientation_value == Orientation.Vertical ? GraphicsHelper.GetStringAlignment(TextAlign) : StringAlignment.Center
            });
        }
    }
}
