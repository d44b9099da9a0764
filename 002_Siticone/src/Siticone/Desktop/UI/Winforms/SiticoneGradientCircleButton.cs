/*
 * Draws a WinForms button as an ellipse filled with a two-colour linear gradient, with an optional
 * border, images, text and a press ripple. OnPaint calls PaintButton, which first runs
 * UpdateStateProperties to merge the default, hover, checked, disabled and focus colours into the
 * shared currentState object, then draws the fill, borders, images, text and ripple in that order.
 * Mouse, focus and key handlers update mouseState and either repaint at once or start one of three
 * AnimationManagers, whose progress callbacks invalidate the control so that each animation frame
 * repaints. Clicks from the mouse, the keyboard, mnemonics or PerformClick all pass through
 * OnClick, which sets the form's DialogResult and changes Checked according to ButtonMode. In
 * radio mode, checking the button unchecks its sibling ICustomButtonControl instances, and
 * AutoSize sizes the control from measured text and image through GetDesiredSize and
 * SetBoundsCore.
 */
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.Material.Animation;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Puts the control in the toolbox under the standard Button bitmap and attaches
    /// GradientCircleButtonDesigner as its design-time designer.
    /// </summary>
    [ToolboxBitmap(typeof(Button)), ToolboxItem(true), Designer(typeof(GradientCircleButtonDesigner))]
    [Description("An advanced circle button control that supports a gradient background.")]
    public class SiticoneGradientCircleButton : Control, IButtonControl, IControl, ICustomButtonControl
    {
        /// <summary>
        /// When false, the next paint re-registers GIF images with ImageAnimator; every mouse,
        /// focus and Checked change clears it so that the images of the new state are the ones that
        /// animate.
        /// </summary>
        private bool imageAnimationStarted;
        private DialogResult dialogResult;
        private bool textFormatNoPrefix;
        private Color focusedColor;
        private DashStyle borderStyle;
        private int borderThickness;
        private ShadowDecoration shadowDecoration;
        private Image image;
        /// <summary>
        /// The images last passed to ImageAnimator.Animate, kept so that PaintButton can stop them
        /// before it registers the images of a new state.
        /// </summary>
        private Image animatedImage;
        private Image animatedCustomImage;
        private Size imageSize;
        private Point imageOffset;
        private Point textOffset;
        private HorizontalAlignment textAlign;
        private HorizontalAlignment imageAlign;
        private System.Drawing.Text.TextRenderingHint textRenderingHint;
        private TextTransform textTransform;
        private bool animated;
        private bool isChecked;
        private Color customBorderColor;
        private ButtonMode buttonType;
        private bool useTransparentBackground;
        /// <summary>
        /// Drives the press ripples; each running ripple has its own progress and source point,
        /// which DrawEffectedImage reads.
        /// </summary>
        protected AnimationManager AnimationManager;
        /// <summary>
        /// Its progress (0 to 1) blends the default colours toward the hover colours in
        /// UpdateStateProperties when Animated is on.
        /// </summary>
        protected AnimationManager HoveredAnimationManager;
        /// <summary>
        /// Its progress blends the colours toward the checked colours, after the hover blend has
        /// been applied.
        /// </summary>
        protected AnimationManager CheckedAnimationManager;
        /// <summary>
        /// Decides whether a mouse-up returns the state to HOVER or to OUT.
        /// </summary>
        private bool isMouseInside;
        /// <summary>
        /// Rebuilt on every paint; kept as a field so that the ripple overlay at the end of
        /// PaintButton fills exactly the same ellipse as the background.
        /// </summary>
        private GraphicsPath graphicsPath;
        private bool animatedGif;
        private bool mIndicateFocus;
        private ButtonImages customImages;
        private GradientButtonState hoverState;
        private GradientButtonState checkedState;
        private GradientButtonState disabledState;
        private LinearGradientMode gradientMode;
        /// <summary>
        /// Created lazily by DefaultState; its properties read and write the control's own
        /// properties.
        /// </summary>
        private DefaultButtonState defaultState;
        /// <summary>
        /// A Graphics over a small private bitmap, used only for text measurement in
        /// GetDesiredSize, so that sizes can be computed outside a paint event.
        /// </summary>
        Graphics measureGraphics = Graphics.FromImage(new Bitmap(10, 10));
        private Color borderColor = Color.Black;
        private bool tile = true;
        private Color fillColor = ThemeColors.Primary;
        private Padding customBorderThickness = new Padding(0);
        private Color pressedColor = Color.Black;
        private int pressedDepth = 30;
        /// <summary>
        /// OUT, HOVER or DOWN; it selects which state colours UpdateStateProperties uses and which
        /// custom image PaintButton picks.
        /// </summary>
        internal MouseState mouseState = MouseState.OUT;
        private Color fillColor2 = ThemeColors.Secondary;
        /// <summary>
        /// A scratch state that UpdateStateProperties overwrites on each paint and PaintButton
        /// reads; unlike the other states it gets no Parent.
        /// </summary>
        private GradientButtonState currentState = new GradientButtonState();

        public SiticoneGradientCircleButton()
        {
            // Creates the three animation managers and hooks their progress callbacks to
            // Invalidate before any property setter runs.
            InitializeAnimationManager();
            // Turns on owner painting with buffered drawing and transparent back colours;
            // Selectable lets the control take focus, which the keyboard and focus-indicator paths
            // need.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The double-buffering flag then follows GraphicsHelper.UseDoubleBuffering rather than
            // staying on from the style above.
            DoubleBuffered = GraphicsHelper.UseDoubleBuffering;
            shadowDecoration = new ShadowDecoration(this);

            // The checked and hover states get only their Parent here; any colour they leave as
            // Color.Empty is later derived by GetStateColor.
            checkedState = new GradientButtonState
            {
                Parent = this
            };

            hoverState = new GradientButtonState
            {
                Parent = this
            };

            // The disabled state starts with its own greys, so a disabled button looks different
            // even when none of its colours are set.
            disabledState = new GradientButtonState
            {
                Parent = this,
                CustomBorderColor = Color.DarkGray,
                BorderColor = Color.DarkGray,
                ForeColor = Color.FromArgb(141, 141, 141),
                FillColor = Color.FromArgb(169, 169, 169),
                FillColor2 = Color.FromArgb(169, 169, 169)
            };

            customImages = new ButtonImages()
            {
                Parent = this
            };

            // None means that OnClick leaves the owning form's DialogResult alone.
            dialogResult = System.Windows.Forms.DialogResult.None;

            // Must run after shadowDecoration is assigned, because it sets ShadowDecoration.Mode;
            // it also applies the 148 x 148 default size and text defaults through their setters.
            InitializeButtonProperties();
            ResizeRedraw = true;
        }

        /// <summary>
        /// Lets Alt plus the letter marked with &amp; in Text click the button.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic(char charCode)
        {
            // With TextFormatNoPrefix on, the & markers are drawn literally, so mnemonics are
            // skipped and the base handling decides. For example, with Text "&Save", Alt+S reaches
            // PerformClick and the method reports the key as handled.
            if (!textFormatNoPrefix)
                if (Control.IsMnemonic(charCode, this.Text))
                {
                    PerformClick();
                    return true;
                }
            return base.ProcessMnemonic(charCode);
        }

        /// <summary>
        /// Passes the current bounds with BoundsSpecified.Size so that the SetBoundsCore override
        /// swaps in the width and height from GetDesiredSize.
        /// </summary>
        private void FitToContents()
        {
            if (AutoSize)
                SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
        }

        /// <summary>
        /// Width is the measured text width plus horizontal Padding plus 26, and height is the text
        /// height plus vertical Padding plus 10. With an Image, Tile stacks it above the text by
        /// adding ImageSize.Height to the height; without Tile it sits beside the text, adding
        /// ImageSize.Width to the width. For example, with text 40 x 15, no padding and a 20 x 20
        /// image, Tile gives 66 x 45 and no Tile gives 86 x 25.
        /// </summary>
        private Size GetDesiredSize()
        {
            Size size = new Size();
            if (this.Image != null)
            {
                if (this.Tile)
                {
                    size = new Size(
                        (int)measureGraphics.MeasureString(this.Text, this.Font).Width + Padding.Left + Padding.Right + 26,
                        this.ImageSize.Height + (int)measureGraphics.MeasureString(this.Text, this.Font).Height + Padding.Top +
                        Padding.Bottom + 10);
                }
                else
                {
                    size = new Size(
                        this.ImageSize.Width + (int)measureGraphics.MeasureString(this.Text, this.Font).Width + Padding.Left + Padding.Right + 26,
                        (int)measureGraphics.MeasureString(this.Text, this.Font).Height + Padding.Top + Padding.Bottom + 10);
                }
            }
            else
            {
                size = new Size(
                    (int)measureGraphics.MeasureString(this.Text, this.Font).Width + Padding.Left + Padding.Right + 26,
                    (int)measureGraphics.MeasureString(this.Text, this.Font).Height + Padding.Top + Padding.Bottom + 10);
            }

            return size;
        }

        /// <summary>
        /// The proposed size is ignored; the result depends only on text, font, padding and image.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return GetDesiredSize();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Only size changes are replaced while AutoSize is on; a call that only moves the
            // control keeps the width and height it was given.
            if (AutoSize && ((specified & BoundsSpecified.Size) != BoundsSpecified.None))
            {
                Size desiredSize = GetDesiredSize();
                width = desiredSize.Width;
                height = desiredSize.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Copied to the owning form in OnClick whenever it is not None.
        /// </summary>
        public DialogResult DialogResult
        {
            get
            {
                return dialogResult;
            }
            set
            {
                dialogResult = value;
            }
        }

        /// <summary>
        /// Part of IButtonControl; it does nothing, so being the form's default button never
        /// changes how this control is painted.
        /// </summary>
        public void NotifyDefault(bool value) { }

        /// <summary>
        /// Goes through OnClick, so keyboard, mnemonic and programmatic clicks get the same
        /// DialogResult and Checked handling as mouse clicks.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        [DefaultValue(false), Description("Turns off processing of prefix characters. Typically, the ampersand (&amp;) mnemonic-prefix character is interpreted as a directive to underscore the character that follows, and the double-ampersand (&amp;&amp;) mnemonic-prefix characters as a directive to print a single ampersand. By specifying (TextFormatNoPrefix = true), this processing is turned off. For example, an input string of \"A & amp;bc & amp;&amp;d\" with (TextFormatNoPrefix = true) applied would result in output of \"A & amp;bc & amp;&amp;d\"")]
        public virtual bool TextFormatNoPrefix
        {
            get { return textFormatNoPrefix; }
            set
            {
                textFormatNoPrefix = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hidden from the property grid; DefaultAutoSize shows the same base.AutoSize value there
        /// under the name "AutoSize".
        /// </summary>
        [Browsable(false)]
        public new bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        [DefaultValue(false), Description("Enables automatic resizing based."), Browsable(true), DisplayName("AutoSize")]
        public virtual bool DefaultAutoSize
        {
            get { return base.AutoSize; }
            // Refits the control right away through FitToContents, which the hidden AutoSize
            // setter does not do.
            set
            {
                base.AutoSize = value;
                FitToContents();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // An unchanged value does nothing; a new one refits under AutoSize, because the
                // desired size depends on the measured text.
                if (base.Text != value)
                {
                    base.Text = value;
                    if (AutoSize)
                        FitToContents();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads LicenseManager instead of DesignMode, so it also answers inside constructors
        /// before a site exists; UpdateStateProperties uses it to skip the animated blending in the
        /// designer.
        /// </summary>
        public bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        /// <summary>
        /// The setter does not repaint; the colour is used for the 20-percent focus tint in
        /// UpdateStateProperties and for the focus ring in PaintButton.
        /// </summary>
        [Browsable(true), DefaultValue(typeof(Color), ""), Description("The focused color.")]
        public virtual Color FocusedColor
        {
            get { return focusedColor; }
            set
            {
                focusedColor = value;
            }
        }

        [Description("The css-like style of the border. You can customize the border to meet your design needs."), Browsable(true), DefaultValue(DashStyle.Solid)]
        public virtual DashStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The base border colour that DefaultState returns; empty hover and checked border colours
        /// are derived from it.
        /// </summary>
        public virtual Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }

        [DefaultValue(0), Description("The border thickness. The higher the value, the thicker the border."), Browsable(true)]
        public virtual int BorderThickness
        {
            get { return borderThickness; }
            set
            {
                borderThickness = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true), Description("Shadow property of the control.")]
        public virtual ShadowDecoration ShadowDecoration
        {
            // A replacement decoration is reparented to this control, and null is accepted without
            // reparenting.
            get { return shadowDecoration; }
            set
            {
                if (shadowDecoration != value)
                {
                    shadowDecoration = value;
                    if (shadowDecoration != null)
                        shadowDecoration.Parent = this;
                }
            }
        }

        public virtual Image Image
        {
            get { return image; }
            set
            {
                // Compared by reference; a new image refits under AutoSize because GetDesiredSize
                // counts its size.
                if (image != value)
                {
                    image = value;
                    if (AutoSize)
                        FitToContents();
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(Size), "20, 20"), Description("The size of the control's image."), Browsable(true)]
        public virtual Size ImageSize
        {
            get { return imageSize; }
            set
            {
                imageSize = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Point), "0, 0"), Browsable(true), Description("Setting the position of the control's image.")]
        public virtual Point ImageOffset
        {
            get { return imageOffset; }
            set
            {
                imageOffset = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Point), "0, 0"), Description("The control's text position."), Browsable(true)]
        public virtual Point TextOffset
        {
            get { return textOffset; }
            set
            {
                textOffset = value;
                Invalidate();
            }
        }

        [Description("The control's text alignment."), Browsable(true), DefaultValue(HorizontalAlignment.Center)]
        public virtual HorizontalAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                Invalidate();
            }
        }

        [DefaultValue(HorizontalAlignment.Center), Description("The control's image alignment."), Browsable(true)]
        public virtual HorizontalAlignment ImageAlign
        {
            get { return imageAlign; }
            set
            {
                imageAlign = value;
                Invalidate();
            }
        }

        [DefaultValue(System.Drawing.Text.TextRenderingHint.ClearTypeGridFit), Description("This property allows you to change how text is printed onto the control."), Browsable(true)]
        public virtual System.Drawing.Text.TextRenderingHint TextRenderingHint
        {
            get { return textRenderingHint; }
            set
            {
                textRenderingHint = value;
                Invalidate();
            }
        }

        [Browsable(true), Description("The control's text-transform property allows you to change the appearance of the text."), DefaultValue(TextTransform.None)]
        public virtual TextTransform TextTransform
        {
            get => textTransform;
            set
            {
                textTransform = value;
                Invalidate();
            }
        }

        /// <summary>
        /// True stacks the image over the text, both in GetDesiredSize and in the vertical shift in
        /// PaintButton; false puts them side by side.
        /// </summary>
        [DefaultValue(true), Description("If true, tiles will be applied."), Browsable(true)]
        public virtual bool Tile
        {
            get { return tile; }
            set
            {
                tile = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Switches the mouse handlers from repainting at once to starting the hover and ripple
        /// animations; the ripple overlay is drawn only while this is true.
        /// </summary>
        [Browsable(true), Description("If true, the control will be animated while interacting with the mouse."), DefaultValue(false)]
        public virtual bool Animated
        {
            get
            {
                return animated;
            }
            set
            {
                animated = value;
            }
        }

        /// <summary>
        /// Outside the designer, a real change starts the checked animation in or out.
        /// </summary>
        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (!this.DesignMode && value != isChecked)
                {
                    if (value)
                        CheckedAnimationManager.StartNewAnimation(AnimationDirection.In);
                    else
                        CheckedAnimationManager.StartNewAnimation(AnimationDirection.Out);
                }
                // The field update, the image-animation reset and OnCheckedChanged run even when
                // the value has not changed, so assigning the current value still raises
                // CheckedChanged.
                isChecked = value;
                imageAnimationStarted = false;
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        public virtual Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
                Invalidate();
            }
        }

        public virtual Color CustomBorderColor
        {
            get
            {
                return customBorderColor;
            }
            set
            {
                customBorderColor = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Padding), "0, 0, 0, 0"), Browsable(true), Description("The thickness of the border. The higher the value, the thicker the border.")]
        public virtual Padding CustomBorderThickness
        {
            get
            {
                return customBorderThickness;
            }
            set
            {
                customBorderThickness = value;
                Invalidate();
            }
        }

        [Browsable(true), DefaultValue(typeof(Color), "Black"), Description("The color of the control when pressed down by the mouse.")]
        public virtual Color PressedColor
        {
            get
            {
                return pressedColor;
            }
            set
            {
                pressedColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The third argument of GraphicsHelper.GetColor when the pressed state blends toward
        /// PressedColor; 0 turns off both that tint and the ripple overlay.
        /// </summary>
        [Browsable(true), DefaultValue(30), Description("The visual effect of the pressing event. This property helps animate the pressing event.")]
        public virtual int PressedDepth
        {
            get
            {
                return pressedDepth;
            }
            set
            {
                pressedDepth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// OnClick flips Checked for ToogleButton, only sets it for RadioButton, and leaves it
        /// alone for DefaultButton.
        /// </summary>
        [DefaultValue(ButtonMode.DefaultButton), Description("The type of Button. The control can act as a toggle button, radio button, or general button."), Browsable(true)]
        public virtual ButtonMode ButtonMode
        {
            get { return buttonType; }
            set
            {
                buttonType = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When true, DrawTransparentBackground paints overlapping siblings behind the ellipse
        /// during background painting.
        /// </summary>
        [DefaultValue(false), Description("If true, the background will allow a transparent color."), Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get
            {
                return useTransparentBackground;
            }
            set
            {
                useTransparentBackground = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets up three managers: the ripple manager steps by 0.03 with ease-out, while hover and
        /// checked step by 0.07 linearly. Every progress callback invalidates, so animation frames
        /// come from normal paints.
        /// </summary>
        protected void InitializeAnimationManager()
        {
            AnimationManager = new AnimationManager(false)
            {
                Increment = 0.03,
                AnimationType = AnimationType.EaseOut
            };
            AnimationManager.OnAnimationProgress += sender => Invalidate();
            CheckedAnimationManager = new AnimationManager(true)
            {
                Increment = 0.07,
                AnimationType = AnimationType.Linear
            };
            CheckedAnimationManager.OnAnimationProgress += sender => Invalidate();

            HoveredAnimationManager = new AnimationManager(true)
            {
                Increment = 0.07,
                AnimationType = AnimationType.Linear
            };
            HoveredAnimationManager.OnAnimationProgress += sender => Invalidate();
        }

        private void InvalidateRadioButtons()
        {
            // Acts only when a handle exists and this button has just become a checked radio
            // button.
            if (IsHandleCreated && isChecked && buttonType == ButtonMode.RadioButton)
            {
                foreach (Control control in Parent.Controls)
                {
                    // Any sibling that implements ICustomButtonControl is unchecked, whatever its
                    // own ButtonMode; its Checked setter then raises its own CheckedChanged.
                    if (control != this && control is ICustomButtonControl)
                    {
                        var button = (ICustomButtonControl)control;
                        if (button.Checked)
                            button.Checked = false;
                    }
                }
            }
        }

        public event EventHandler CheckedChanged;

        /// <summary>
        /// Clears the other radio buttons first, then repaints unless the checked animation's
        /// progress callbacks will do it, then raises CheckedChanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (buttonType == ButtonMode.RadioButton)
            {
                if (isChecked && !this.DesignMode)
                    InvalidateRadioButtons();
            }

            // With Animated on at run time, the repaint comes from CheckedAnimationManager's
            // progress callbacks instead.
            if (!Animated || this.DesignMode)
            {
                Invalidate();
            }

            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the look of sibling controls that lie behind and overlap this one into the
        /// background, so they show through the corners outside the ellipse.
        /// </summary>
        private void DrawTransparentBackground(Graphics graph)
        {
            if (useTransparentBackground)
            {
                graph.SmoothingMode = SmoothingMode.AntiAlias;
                graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graph.CompositingQuality = CompositingQuality.GammaCorrected;

                if (this.Parent != null)
                {
                    int start, end;

                    var siblingControls = this.Parent.Controls;

                    // Siblings with a higher child index are lower in the z-order, so the loop
                    // covers only controls behind this one. It runs from the last index down,
                    // painting the bottommost first; for example, with this control at index 1 of
                    // 4, index 3 is drawn and then index 2.
                    start = siblingControls.GetChildIndex(this) + 1;
                    end = siblingControls.Count - 1;

                    for (int i = end; i >= start; i--)
                    {
                        var c = siblingControls[i];
                        if (c.Visible && this.Bounds.IntersectsWith(c.Bounds) && c.Width > 0 && c.Height > 0)
                        {
                            // The first time an overlapping sibling is found, BackColor is
                            // switched to Transparent.
                            if (this.BackColor != Color.Transparent)
                                this.BackColor = Color.Transparent;

                            Bitmap bmp = new Bitmap(c.Width, c.Height, graph);
                            c.DrawToBitmap(bmp, c.ClientRectangle);

                            // Moves the origin to the sibling's position relative to this control
                            // and back afterwards. For example, a sibling at (10, 20) under a
                            // control at (30, 50) is drawn at (-20, -30).
                            graph.TranslateTransform(c.Left - this.Left, c.Top - this.Top);
                            graph.DrawImageUnscaled(bmp, Point.Empty);
                            graph.TranslateTransform(this.Left - c.Left, this.Top - c.Top);

                            bmp.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base background is painted first so that the sibling images land on top of it.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Repaints so the focus tint or focus ring can appear, and resets the GIF registration for
        /// the new state.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            imageAnimationStarted = false;
            Invalidate();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Forces OUT and clears the inside flag, so a hover look does not stay after focus moves
        /// away.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            imageAnimationStarted = false;
            isMouseInside = false;
            mouseState = MouseState.OUT;
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            imageAnimationStarted = false;
            isMouseInside = true;
            mouseState = MouseState.DOWN;
            // With Animated on, only a left press on an unchecked button starts a ripple, centred
            // at the press point; other presses rely on later repaints.
            if (!Animated)
            {
                Invalidate();
            }
            else if (e.Button == MouseButtons.Left && !Checked)
            {
                AnimationManager.StartNewAnimation(AnimationDirection.In, e.Location);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            imageAnimationStarted = false;
            // Returns to HOVER if the pointer is still inside, otherwise to OUT, and plays the
            // hover animation in the matching direction.
            this.mouseState = isMouseInside ? MouseState.HOVER : MouseState.OUT;

            if (!Animated)
            {
                Invalidate();
            }
            else if (!this.DesignMode && !Checked)
            {
                HoveredAnimationManager.StartNewAnimation(mouseState == MouseState.HOVER ? AnimationDirection.In : AnimationDirection.Out);
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Checked buttons skip the hover animation, because the checked colours apply to them.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            imageAnimationStarted = false;
            isMouseInside = true;
            mouseState = MouseState.HOVER;
            if (!Animated)
                Invalidate();
            else if (!this.DesignMode && !Checked)
                HoveredAnimationManager.StartNewAnimation(AnimationDirection.In);
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// The hover-out animation plays even when the button is checked.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            imageAnimationStarted = false;
            isMouseInside = false;
            mouseState = MouseState.OUT;

            if (!Animated)
                Invalidate();
            else if (!this.DesignMode)
                HoveredAnimationManager.StartNewAnimation(AnimationDirection.Out);
            base.OnMouseLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // KeyData must equal Space or Return exactly, so these keys pressed with a modifier
            // fall through to the base handler; Handled stops further processing of the key.
            if (kevent.KeyData == Keys.Space || kevent.KeyData == Keys.Return)
            {
                this.PerformClick();
                kevent.Handled = true;
            }
            else
                base.OnKeyDown(kevent);
        }

        /// <summary>
        /// First passes DialogResult to the form, then changes Checked by ButtonMode, then focuses
        /// the button only if it ends unchecked, and finally raises Click through the base call.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && dialogResult != System.Windows.Forms.DialogResult.None)
                form.DialogResult = dialogResult;
            switch (buttonType)
            {
                case ButtonMode.ToogleButton:
                    // A toggle button flips its state; for example, a checked toggle becomes
                    // unchecked and then takes focus below.
                    if (isChecked)
                        Checked = false;
                    else
                        Checked = true;
                    break;
                case ButtonMode.RadioButton:
                    // A radio button can only be checked by a click; a second click leaves it
                    // checked.
                    if (!isChecked)
                        Checked = true;
                    break;
            }
            if (!isChecked)
                Focus();
            base.OnClick(e);
        }

        /// <summary>
        /// Sets the defaults through the property setters, except ImageSize, which is set on its
        /// field. The 148 x 148 size draws a true circle, because the ellipse fills the client
        /// area.
        /// </summary>
        private void InitializeButtonProperties()
        {
            imageSize = new Size(20, 20);
            Font = new Font("Segoe UI", 9f);
            ForeColor = Color.White;
            TextAlign = HorizontalAlignment.Center;
            ImageAlign = HorizontalAlignment.Center;
            TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Tile = true;
            Size = new Size(148, 148);
            ShadowDecoration.Mode = ShadowMode.Circle;
        }

        /// <summary>
        /// When true, PaintButton registers the current state and custom images with ImageAnimator
        /// and advances their frames on each paint.
        /// </summary>
        [Browsable(true), DefaultValue(false), Description("Allows animated GIF Image.")]
        public virtual bool AnimatedGIF
        {
            get
            {
                return animatedGif;
            }
            set
            {
                animatedGif = value;
            }
        }

        [DefaultValue(false), Description("The focus indicator."), Browsable(true)]
        public virtual bool IndicateFocus
        {
            get { return mIndicateFocus; }
            // Repaints only in the designer; at run time the change shows on the next paint.
            set { mIndicateFocus = value; if (this.DesignMode) Invalidate(); }
        }

        [Description("Custom images of the control."), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ButtonImages CustomImages
        {
            get { return customImages; }
            set
            {
                // Each replacement state or image set is reparented to this control when not null;
                // the same pattern follows for the hover, checked and disabled states.
                if (customImages != value)
                {
                    customImages = value;
                    if (customImages != null)
                        customImages.Parent = this;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true), Description("The properties that will be applied when the cursor is hover the control.")]
        public virtual GradientButtonState HoverState
        {
            get => hoverState;
            set
            {
                if (hoverState != value)
                {
                    hoverState = value;
                    if (hoverState != null)
                        hoverState.Parent = this;
                }
            }
        }

        [Browsable(true), Description("The properties that will be applied when the control is in a checked state."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual GradientButtonState CheckedState
        {
            get => checkedState;
            set
            {
                if (checkedState != value)
                {
                    checkedState = value;
                    if (checkedState != null)
                        checkedState.Parent = this;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
        public virtual GradientButtonState DisabledState
        {
            get => disabledState;
            set
            {
                if (disabledState != value)
                {
                    disabledState = value;
                    if (disabledState != null)
                        disabledState.Parent = this;
                }
            }
        }

        [Browsable(true), Description("The gradient mode to be applied."), DefaultValue(LinearGradientMode.Horizontal)]
        public virtual LinearGradientMode GradientMode
        {
            get { return gradientMode; }
            set
            {
                gradientMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The end colour of the gradient; DefaultState returns it as its FillColor2.
        /// </summary>
        [Description("The second fill BackColor in a gradient mode."), DefaultValue(typeof(Color), "255, 77, 165"), Browsable(true)]
        public virtual Color FillColor2
        {
            get { return fillColor2; }
            set
            {
                fillColor2 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Returns a bitmap the size of the control with one translucent circle in PressedColor per
        /// running ripple; nothing is drawn while the control is disabled.
        /// </summary>
        private Bitmap DrawEffectedImage()
        {
            var returnImg = new Bitmap(this.Width, this.Height);
            Graphics graph = Graphics.FromImage(returnImg);
            try
            {
                if (this.Enabled == true)
                {
                    graph.SmoothingMode = SmoothingMode.AntiAlias;
                    // With no running ripples lastIndex is -1 and the loop is skipped; the checked
                    // arithmetic throws OverflowException instead of wrapping.
                    int lastIndex = checked(AnimationManager.GetAnimationCount() - 1);
                    for (int i = 0; i <= lastIndex; i++)
                    {
                        double progress = AnimationManager.GetProgress(i);
                        Point source = AnimationManager.GetSource(i);
                        // Alpha is round(101 - progress * 100) and the diameter is round(progress
                        // * Width * 2), centred on the press point. For example, progress 0.25 on
                        // a 148-pixel-wide control gives alpha 76 and diameter 74, and at progress
                        // 1 it gives alpha 1 and diameter 296.
                        var brush = new SolidBrush(Color.FromArgb(checked((int)Math.Round(101d - (progress * 100d))), PressedColor));
                        try
                        {
                            var diameter = checked((int)Math.Round(progress * Width * 2d));
                            graph.FillEllipse(brush, checked(new Rectangle((int)Math.Round(source.X - diameter / 2d), (int)Math.Round(source.Y - diameter / 2d), diameter, diameter)));
                        }
                        finally
                        {
                            if (brush != null)
                                brush.Dispose();
                        }
                    }
                }
                return returnImg;
            }
            finally
            {
                if (graph != null)
                    graph.Dispose();
            }
        }

        /// <summary>
        /// Built on first use; it forwards every property to this control, so the default state
        /// always matches the control's current settings.
        /// </summary>
        private DefaultButtonState DefaultState
        {
            get
            {
                if (defaultState == null)
                    defaultState = new DefaultButtonState(this);
                return defaultState;
            }
        }

        /// <summary>
        /// Fills currentState in order of priority. Disabled returns early; otherwise checked
        /// colours beat hover colours, which beat the defaults, and pressing adds a PressedColor
        /// tint. Animated blending then recomputes the colours, and a focus tint comes last.
        /// </summary>
        private void UpdateStateProperties()
        {
            if (!Enabled)
            {
                // Disabled colours are copied as they are, while a null disabled Image or Font
                // falls back to the control's own.
                currentState.BorderColor = DisabledState.BorderColor;
                currentState.CustomBorderColor = DisabledState.CustomBorderColor;
                currentState.FillColor = DisabledState.FillColor;
                currentState.FillColor2 = DisabledState.FillColor2;
                currentState.ForeColor = DisabledState.ForeColor;
                currentState.Image = DisabledState.Image == null ? Image : DisabledState.Image;
                currentState.Font = DisabledState.Font == null ? Font : DisabledState.Font;
                return;
            }

            if (isChecked)
            {
                // Each checked colour falls back to the hover colour, and that to a
                // contrast-adjusted default; ForeColor uses no adjustment, so unset text colours
                // inherit unchanged.
                currentState.BorderColor = GetStateColor(CheckedState.BorderColor, GetStateColor(HoverState.BorderColor, DefaultState.BorderColor, true), true);
                currentState.FillColor = GetStateColor(CheckedState.FillColor, GetStateColor(HoverState.FillColor, DefaultState.FillColor, true), true);
                currentState.FillColor2 = GetStateColor(CheckedState.FillColor2, GetStateColor(HoverState.FillColor2, DefaultState.FillColor2, true), true);
                currentState.ForeColor = GetStateColor(CheckedState.ForeColor, GetStateColor(HoverState.ForeColor, DefaultState.ForeColor, false), false);
                currentState.CustomBorderColor = GetStateColor(CheckedState.CustomBorderColor, GetStateColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true), true);
                // Images and fonts fall back in the same chain, without any derivation.
                currentState.Image = HoverState.Image != null ? HoverState.Image : DefaultState.Image;
                currentState.Image = CheckedState.Image != null ? CheckedState.Image : currentState.Image;
                currentState.Font = HoverState.Font != null ? HoverState.Font : DefaultState.Font;
                currentState.Font = CheckedState.Font != null ? CheckedState.Font : currentState.Font;
            }
            else if (mouseState == MouseState.HOVER || mouseState == MouseState.DOWN)
            {
                currentState.BorderColor = GetStateColor(HoverState.BorderColor, DefaultState.BorderColor, true);
                currentState.CustomBorderColor = GetStateColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true);
                currentState.FillColor = GetStateColor(HoverState.FillColor, DefaultState.FillColor, true);
                currentState.FillColor2 = GetStateColor(HoverState.FillColor2, DefaultState.FillColor2, true);
                currentState.ForeColor = GetStateColor(HoverState.ForeColor, DefaultState.ForeColor, false);
                currentState.Image = HoverState.Image != null ? HoverState.Image : DefaultState.Image;
                currentState.Font = HoverState.Font != null ? HoverState.Font : DefaultState.Font;

                // Pressing blends fill and both border colours toward PressedColor by
                // PressedDepth, for example 30 with the default value; FillColor2 and ForeColor
                // are left unblended.
                if (mouseState == MouseState.DOWN && PressedDepth > 0)
                {
                    currentState.FillColor = GraphicsHelper.GetColor(currentState.FillColor, PressedColor, PressedDepth);
                    currentState.CustomBorderColor = GraphicsHelper.GetColor(currentState.CustomBorderColor, PressedColor, PressedDepth);
                    currentState.BorderColor = GraphicsHelper.GetColor(currentState.BorderColor, PressedColor, PressedDepth);
                }
            }
            else
            {
                currentState.BorderColor = DefaultState.BorderColor;
                currentState.CustomBorderColor = DefaultState.CustomBorderColor;
                currentState.FillColor = DefaultState.FillColor;
                currentState.FillColor2 = DefaultState.FillColor2;
                currentState.ForeColor = DefaultState.ForeColor;
                currentState.Font = DefaultState.Font;
                currentState.Image = DefaultState.Image;
            }

            // With Animated on at run time, the colours chosen above are replaced by a blend from
            // default to hover by hover progress, then toward checked by checked progress. The
            // pressed tint is therefore replaced as well; images and fonts are not animated.
            if (Animated && !IsDesignMode)
            {
                // Progress from 0 to 1 becomes a whole number from 0 to 100 for
                // GraphicsHelper.GetColor; for example, 0.42 becomes 42.
                int hoverProgress = (int)Math.Round(HoveredAnimationManager.GetProgress() * 100d);
                int checkedProgress = (int)Math.Round(CheckedAnimationManager.GetProgress() * 100d);

                currentState.FillColor = GraphicsHelper.GetColor(DefaultState.FillColor,
                    GetStateColor(HoverState.FillColor, DefaultState.FillColor, true), hoverProgress);
                currentState.FillColor2 = GraphicsHelper.GetColor(DefaultState.FillColor2,
                    GetStateColor(HoverState.FillColor2, DefaultState.FillColor2, true), hoverProgress);
                currentState.ForeColor = GraphicsHelper.GetColor(DefaultState.ForeColor,
                    GetStateColor(HoverState.ForeColor, DefaultState.ForeColor, false), hoverProgress);
                currentState.CustomBorderColor = GraphicsHelper.GetColor(DefaultState.CustomBorderColor,
                    GetStateColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true), hoverProgress);
                currentState.BorderColor = GraphicsHelper.GetColor(DefaultState.BorderColor,
                    GetStateColor(HoverState.BorderColor, DefaultState.BorderColor, true), hoverProgress);

                currentState.FillColor = GraphicsHelper.GetColor(currentState.FillColor,
                    GetStateColor(CheckedState.FillColor, GetStateColor(HoverState.FillColor, DefaultState.FillColor, true), true), checkedProgress);
                currentState.BorderColor = GraphicsHelper.GetColor(currentState.BorderColor,
                    GetStateColor(CheckedState.BorderColor, GetStateColor(HoverState.BorderColor, DefaultState.BorderColor, true), true), checkedProgress);
                currentState.FillColor2 = GraphicsHelper.GetColor(currentState.FillColor2,
                    GetStateColor(CheckedState.FillColor2, GetStateColor(HoverState.FillColor2, DefaultState.FillColor2, true), true), checkedProgress);
                currentState.ForeColor = GraphicsHelper.GetColor(currentState.ForeColor,
                    GetStateColor(CheckedState.ForeColor, GetStateColor(HoverState.ForeColor, DefaultState.ForeColor, false), false), checkedProgress);
                currentState.CustomBorderColor = GraphicsHelper.GetColor(currentState.CustomBorderColor,
                    GetStateColor(CheckedState.CustomBorderColor, GetStateColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true), true), checkedProgress);
            }

            // Checked buttons keep their colours and skip the focus tint.
            if (Checked)
                return;

            // When idle and focused with IndicateFocus on, fill and border colours are rebuilt
            // from the defaults blended 20 toward FocusedColor, replacing the earlier results.
            if (mIndicateFocus && mouseState == MouseState.OUT && Focused)
            {
                currentState.FillColor = GraphicsHelper.GetColor(DefaultState.FillColor, FocusedColor, 20);
                currentState.FillColor2 = GraphicsHelper.GetColor(DefaultState.FillColor2, FocusedColor, 20);
                currentState.BorderColor = GraphicsHelper.GetColor(DefaultState.BorderColor, FocusedColor, 20);
                currentState.CustomBorderColor = GraphicsHelper.GetColor(DefaultState.CustomBorderColor, FocusedColor, 20);
            }
        }

        /// <summary>
        /// A colour that is set wins. An empty one either returns the base unchanged or, with
        /// adjust, a colour from GraphicsHelper.GetContrastColor based on the base with Black,
        /// White and 15. Only Color.Empty counts as unset, because System.Drawing Color equality
        /// also compares names, so a transparent ARGB colour is kept.
        /// </summary>
        private Color GetStateColor(Color stateColor, Color baseColor, bool adjust = true)
        {
            if (stateColor != Color.Empty)
                return stateColor;
            if (adjust)
                return GraphicsHelper.GetContrastColor(baseColor, Color.Black, Color.White, 15);
            return baseColor;
        }

        /// <summary>
        /// The brush that fills the circle with the current state's two fill colours.
        /// </summary>
        protected virtual Brush CreateFillBrush(Color fillColor, Color fillColor2)
        {
            // The gradient rectangle starts one pixel left of the client area and is two pixels
            // wider; GradientMode sets the direction from the first colour to the second.
            return new LinearGradientBrush(new Rectangle(ClientRectangle.X - 1, ClientRectangle.Y,
                ClientRectangle.Width + 2, ClientRectangle.Height),
                fillColor, fillColor2,
                GradientMode);
        }

        /// <summary>
        /// The painting order sets the layering: fill, border or focus ring, custom borders, the
        /// state image, the custom image, text, and then the ripple over everything.
        /// </summary>
        private void PaintButton(Graphics graph)
        {
            UpdateStateProperties();

            // A checked button takes CheckedImage, else HoveredImage, else Image; hover and press
            // take HoveredImage, else Image.
            var image = CustomImages.Image;
            if (Checked)
            {
                if (CustomImages.CheckedImage != null)
                    image = CustomImages.CheckedImage;
                else if (CustomImages.HoveredImage != null)
                    image = CustomImages.HoveredImage;
            }
            else if (mouseState == MouseState.HOVER || mouseState == MouseState.DOWN)
            {
                if (CustomImages.HoveredImage != null)
                    image = CustomImages.HoveredImage;
            }

            // The same idle-and-focused condition as the focus tint, with Enabled added; when true
            // a focus ring replaces the normal border.
            bool useFill = !isChecked && Enabled && Focused && mIndicateFocus && mouseState == MouseState.OUT;

            var brush = CreateFillBrush(currentState.FillColor, currentState.FillColor2);
            try
            {
                // The previous path is disposed before a new one replaces it, since each paint
                // builds its own.
                graphicsPath?.Dispose();
                graphicsPath = new GraphicsPath();
                // The ellipse is one pixel smaller than the control in each direction so that its
                // right and bottom edges stay inside the client area.
                graphicsPath.AddEllipse(0, 0, Width - 1, Height - 1);

                graph.SmoothingMode = SmoothingMode.AntiAlias;
                graph.FillPath(brush, graphicsPath);

                if (useFill || (BorderThickness > 0))
                {
                    // The focus ring is drawn at least one pixel thick even when BorderThickness
                    // is 0, while the normal border only appears when the thickness is above 0.
                    if (useFill)
                        using (var focusBrush = new SolidBrush(focusedColor))
                            GraphicsHelper.DrawCircleBorder(graph, focusBrush, ClientRectangle,
                                borderThickness == 0 ? 1 : borderThickness, borderStyle);
                    else
                        using (var borderBrush = new SolidBrush(currentState.BorderColor))
                            GraphicsHelper.DrawCircleBorder(graph, borderBrush, ClientRectangle,
                                borderThickness, borderStyle);
                }
            }
            finally
            {
                if (brush != null)
                    brush.Dispose();
            }

            // Drawn on every paint with the per-side CustomBorderThickness, after the gradient and
            // border.
            GraphicsHelper.DrawRoundedBorders(graph, currentState.CustomBorderColor, ClientRectangle, customBorderThickness);

            // The text rectangle starts at TextOffset with the full control size; the image layout
            // below may shift it.
            Rectangle textRect = new Rectangle(textOffset.X, textOffset.Y, Width, Height);
            SizeF textSize = graph.MeasureString(Text, Font);
            int textWidth = (int)textSize.Width;

            if (animatedGif)
            {
                // Registration happens once per state change; the flag stays true until a mouse,
                // focus or Checked event clears it.
                if (!imageAnimationStarted)
                {
                    // The images registered before stop, so only those of the current state go on.
                    ImageAnimator.StopAnimate(animatedImage, OnImageFrameChanged);
                    ImageAnimator.StopAnimate(animatedCustomImage, OnImageFrameChanged);
                    if (currentState.Image != null)
                    {
                        ImageAnimator.Animate(animatedImage = currentState.Image, OnImageFrameChanged);
                        // The custom image is registered only when the state has an image and
                        // CustomImages.Image is set, and the image registered is the one chosen
                        // for the current state.
                        if (CustomImages.Image != null)
                            ImageAnimator.Animate(animatedCustomImage = image, OnImageFrameChanged);
                    }
                    imageAnimationStarted = true;
                }
                // Moves each registered image to its current frame before drawing;
                // OnImageFrameChanged invalidates on frame ticks, which keeps the loop going.
                ImageAnimator.UpdateFrames();
            }

            if (currentState.Image != null)
            {
                // The image rectangle starts at ImageOffset with ImageSize, then alignment adds to
                // it.
                Rectangle rect = new Rectangle(imageOffset.X, imageOffset.Y, imageSize.Width, imageSize.Height);

                // Alignment is resolved through GraphicsHelper together with RightToLeft before
                // the cases are chosen.
                switch (GraphicsHelper.GetHorizontalAlignment(RightToLeft, imageAlign))
                {
                    case HorizontalAlignment.Left:
                        {
                            // A left image beside left-aligned text pushes the text right by the
                            // image width plus 5.
                            if (!tile && GraphicsHelper.GetHorizontalAlignment(RightToLeft, textAlign) == HorizontalAlignment.Left)
                                textRect.X += ImageSize.Width + 5;
                            rect.X += 10;
                            // The vertical position adds GraphicsHelper.GetValue of the image
                            // height and control height to the Y offset; the other cases use the
                            // same step.
                            rect.Y += GraphicsHelper.GetValue(imageSize.Height, Height);
                            break;
                        }
                    case HorizontalAlignment.Right:
                        {
                            if (!tile && GraphicsHelper.GetHorizontalAlignment(RightToLeft, textAlign) == HorizontalAlignment.Right)
                                textRect.X -= imageSize.Width + 5;
                            // The right case measures from the right edge; for example, width 148,
                            // a 20-pixel image and offset 0 give X = 118.
                            rect.X = Width - (imageSize.Width + rect.X + 10);
                            rect.Y += GraphicsHelper.GetValue(imageSize.Height, Height);
                            break;
                        }
                    case HorizontalAlignment.Center:
                        {
                            rect.X += GraphicsHelper.GetValue(imageSize.Width, Width);
                            rect.Y += GraphicsHelper.GetValue(imageSize.Height, Height);
                            break;
                        }
                }

                // Stacked layout moves the image up and the text down by a third of the image
                // height plus the text height. For example, 20 + 15.96 truncates to 35, giving an
                // offset of 11.
                if (tile && Text != string.Empty)
                {
                    int offset = (int)(imageSize.Height + graph.MeasureString(Text, Font).Height) / 3;
                    rect.Y -= offset;
                    textRect.Y += offset;
                }
                else if (textAlign == HorizontalAlignment.Center && imageAlign == HorizontalAlignment.Center)
                {
                    // Side by side and centred, text moves right by half the image width plus
                    // TextOffset.X plus 2, and the image moves left by half the text width plus 1,
                    // plus ImageOffset.X; both offsets count twice here. For example, a 20-pixel
                    // image and 40-pixel text with zero offsets move the text +12 and the image
                    // -21.
                    if (Width > textWidth)
                    {
                        textRect.X += imageSize.Width / 2;
                        textRect.X += textOffset.X;
                        textRect.X += 2;
                        rect.X -= textWidth / 2;
                        rect.X -= 1;
                        rect.X += imageOffset.X;
                    }
                    else
                    {
                        // When the text is wider than the control, the stacked layout is used
                        // instead.
                        int offset = (int)(imageSize.Height + graph.MeasureString(Text, Font).Height) / 3;
                        rect.Y -= offset;
                        textRect.Y += offset;
                    }
                }

                // A disabled button without its own disabled image draws a greyed copy of the
                // image, scaled to the rectangle.
                if (!Enabled && DisabledState.Image == null)
                {
                    Bitmap bitmap = GraphicsHelper.GetBitmap(currentState.Image, rect.Width, rect.Height);
                    ControlPaint.DrawImageDisabled(graph, bitmap, rect.X, rect.Y, Color.Black);
                    bitmap.Dispose();
                }
                else
                {
                    graph.DrawImage(currentState.Image, rect);
                }
            }

            // The custom image uses its own offset, size and alignment and never shifts the text.
            if (image != null)
            {
                Rectangle customRect = new Rectangle(CustomImages.ImageOffset.X, CustomImages.ImageOffset.Y,
                    CustomImages.ImageSize.Width, CustomImages.ImageSize.Height);

                switch (GraphicsHelper.GetHorizontalAlignment(RightToLeft, CustomImages.ImageAlign))
                {
                    case HorizontalAlignment.Left:
                        {
                            customRect.X += 10;
                            customRect.Y += GraphicsHelper.GetValue(CustomImages.ImageSize.Height, Height);
                            break;
                        }
                    case HorizontalAlignment.Right:
                        {
                            customRect.X = Width - (CustomImages.ImageSize.Width + customRect.X + 10);
                            customRect.Y += GraphicsHelper.GetValue(CustomImages.ImageSize.Height, Height);
                            break;
                        }
                    case HorizontalAlignment.Center:
                        {
                            customRect.X += GraphicsHelper.GetValue(CustomImages.ImageSize.Width, Width);
                            customRect.Y += GraphicsHelper.GetValue(CustomImages.ImageSize.Height, Height);
                            break;
                        }
                }

                graph.DrawImage(image, customRect);
            }

            // ToLower and ToUpper follow the current culture; the original Text is not changed.
            string text = Text;
            switch (textTransform)
            {
                case TextTransform.LowerCase:
                    {
                        text = Text.ToLower();
                        break;
                    }
                case TextTransform.UpperCase:
                    {
                        text = Text.ToUpper();
                        break;
                    }
            }

            // Uses the state font and colour, aligns by TextAlign under RightToLeft, handles &
            // prefixes unless TextFormatNoPrefix is set, and honours Padding.
            GraphicsHelper.DrawText(this, graph, text, currentState.Font, currentState.ForeColor, textRect,
                GraphicsHelper.GetTextAlignment(GraphicsHelper.GetHorizontalAlignment(RightToLeft, TextAlign)),
                !textFormatNoPrefix, Padding, true);

            // The ripple bitmap is used as a texture to fill the same ellipse path, so ripples
            // stay inside the circle and cover the text and images.
            if (animated && pressedDepth != 0 && AnimationManager.IsAnimating())
            {
                using (Bitmap effect = DrawEffectedImage())
                using (TextureBrush effectBrush = new TextureBrush(effect))
                {
                    graph.FillPath(effectBrush, graphicsPath);
                }
            }
        }

        /// <summary>
        /// Each GIF frame change schedules a repaint, which in turn calls
        /// ImageAnimator.UpdateFrames.
        /// </summary>
        private void OnImageFrameChanged(object sender, EventArgs e) => Invalidate();

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Painting happens before the base call, so Paint event handlers draw over the button.
            PaintButton(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Explicit implementation that routes the interface's Invalidate to Control.Invalidate.
        /// </summary>
        void ICustomButtonControl.Invalidate()
        {
            Invalidate();
        }

        /// <summary>
        /// A state object that stores nothing itself: every property reads and writes the owning
        /// control, so changing a default-state value changes the control.
        /// </summary>
        private class DefaultButtonState : GradientButtonState
        {
            private SiticoneGradientCircleButton owner;

            public DefaultButtonState(SiticoneGradientCircleButton button)
            {
                Owner = button;
            }

            public SiticoneGradientCircleButton Owner
            {
                get
                {
                    return owner;
                }
                set
                {
                    owner = value;
                }
            }

            public override Color BorderColor
            {
                get
                {
                    return Owner.BorderColor;
                }
                set
                {
                    Owner.BorderColor = value;
                }
            }

            public override Color CustomBorderColor
            {
                get
                {
                    return Owner.CustomBorderColor;
                }
                set
                {
                    Owner.CustomBorderColor = value;
                }
            }

            public override Color FillColor
            {
                get
                {
                    return Owner.FillColor;
                }
                set
                {
                    Owner.FillColor = value;
                }
            }

            public override Color FillColor2
            {
                get
                {
                    return Owner.FillColor2;
                }
                set
                {
                    Owner.FillColor2 = value;
                }
            }

            public override Color ForeColor
            {
                get
                {
                    return Owner.ForeColor;
                }
                set
                {
                    Owner.ForeColor = value;
                }
            }

            public override Font Font
            {
                get
                {
                    return Owner.Font;
                }
                set
                {
                    Owner.Font = value;
                }
            }

            /// <summary>
            /// Returns the control's Image, so the default, hover and checked fallbacks end at that
            /// image.
            /// </summary>
            public override Image Image
            {
                get
                {
                    return Owner.Image;
                }
                set
                {
                    Owner.Image = value;
                }
            }
        }
    }
}
