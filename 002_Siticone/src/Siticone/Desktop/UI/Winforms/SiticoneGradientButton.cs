/*
 * Draws a button whose background is a two-colour linear gradient with an optional rounded border,
 * state and custom images and text, and that can act as a push, toggle or radio button. Mouse,
 * focus, key and click handlers update _mouseState, _mouseInside and Checked, and then request a
 * repaint, either directly or through animation managers that invalidate on every progress step.
 * Each paint calls UpdateState, which resolves the colours, image and font into _currentState from
 * the default, hover, checked and disabled state objects. DrawControl then paints everything from
 * that snapshot. With AutoSize on, the size follows measured text plus image and padding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.Material.Animation;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Implementing IButtonControl lets a form use this control as its AcceptButton or
    /// CancelButton. NotifyDefault is empty, so being the default button never changes the look.
    /// </summary>
    [ToolboxItem(true), Designer(typeof(GradientButtonDesigner))]
    [ToolboxBitmap(typeof(Button)), Description("An advanced button control that supports a gradient background.")]
    public class SiticoneGradientButton : Control, IButtonControl, IControl, ICustomButtonControl
    {
        /// <summary>
        /// Reset to false by mouse, focus and Checked changes. DrawControl sets it to true after it
        /// registers the state image with ImageAnimator.
        /// </summary>
        private bool _imageAnimating;
        /// <summary>
        /// The state image last registered with ImageAnimator. It is kept so that registration can
        /// be stopped before a different image is registered.
        /// </summary>
        private Image _animatedImage;
        /// <summary>
        /// The custom image last registered with ImageAnimator. Its registration is stopped when
        /// CustomImages supplies a different image.
        /// </summary>
        private Image _animatedCustomImage;
        private DialogResult _dialogResult;
        /// <summary>
        /// Holds the user's BorderRadius while AutoRoundedCorners replaces it with a computed
        /// value.
        /// </summary>
        private int _savedBorderRadius;
        private bool _autoRoundedCorners;
        private bool _textFormatNoPrefix;
        private Color _focusedColor;
        private int _borderRadius;
        private DashStyle _borderStyle;
        private int _borderThickness;
        private ShadowDecoration _shadowDecoration;
        private Image _image;
        private Size _imageSize;
        private Point _imageOffset;
        private Point _textOffset;
        private HorizontalAlignment _textAlign;
        private HorizontalAlignment _imageAlign;
        private System.Drawing.Text.TextRenderingHint _textRenderingHint;
        private TextTransform _textTransform;
        private bool _tile;
        private bool _animated;
        private bool _checked;
        private Color _customBorderColor;
        private ButtonMode _buttonMode;
        private bool _useTransparentBackground;
        private CustomizableEdges _customizableEdges;
        private bool _animatedGif;
        private bool _indicateFocus;
        private ButtonImages _customImages;
        private GradientButtonState _hoverState;
        private GradientButtonState _checkedState;
        private GradientButtonState _disabledState;
        private LinearGradientMode _gradientMode;
        private ButtonDefaultState _defaultState;
        /// <summary>
        /// Graphics on a 10x10 bitmap, used only to measure text for the preferred size. It is
        /// needed because SetBoundsCore runs outside any paint and has no paint Graphics.
        /// </summary>
        private Graphics _measureGraphics = Graphics.FromImage(new Bitmap(10, 10));
        private Color _borderColor = Color.Black;
        private Color _fillColor = DefaultColors.FillColor;
        private Padding _customBorderThickness = new Padding(0);
        private Color _pressedColor = Color.Black;
        /// <summary>
        /// Amount by which the pressed colours are blended toward PressedColor. Zero turns off both
        /// the pressed tint and the ripple.
        /// </summary>
        private int _pressedDepth = 30;
        /// <summary>
        /// OUT, HOVER or DOWN. UpdateState and DrawControl read it to pick hover colours, pressed
        /// blending, hovered custom images and the focus cue.
        /// </summary>
        internal MouseState _mouseState = MouseState.OUT;
        private Color _fillColor2 = DefaultColors.FillColor2;
        /// <summary>
        /// Scratch state that UpdateState overwrites at the start of every paint. It is never
        /// exposed and has no Parent.
        /// </summary>
        private GradientButtonState _currentState = new GradientButtonState();

        /// <summary>
        /// The state objects receive this control as Parent before anything can paint. The
        /// animation managers must exist before Checked or a paint can run, because both use them.
        /// InitializeButton runs last, and its Size assignment goes through OnResize.
        /// </summary>
        public SiticoneGradientButton()
        {
            _customImages = new ButtonImages();
            _customImages.Parent = this;
            _customizableEdges = new CustomizableEdges();
            _customizableEdges.Owner = this;
            _shadowDecoration = new ShadowDecoration(this);
            _checkedState = new GradientButtonState();
            _checkedState.Parent = this;
            _hoverState = new GradientButtonState();
            _disabledState = new GradientButtonState();
            // Disabled defaults are greys, so a disabled button ignores its normal colours unless
            // DisabledState is changed.
            _disabledState.CustomBorderColor = Color.DarkGray;
            _disabledState.BorderColor = Color.DarkGray;
            _disabledState.ForeColor = Color.FromArgb(141, 141, 141);
            _disabledState.FillColor = Color.FromArgb(169, 169, 169);
            _disabledState.FillColor2 = Color.FromArgb(169, 169, 169);
            _disabledState.Parent = this;
            InitializeAnimationManager();
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.Selectable | ControlStyles.UserMouse |
                ControlStyles.SupportsTransparentBackColor | 
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            // The DoubleBuffered setter rewrites the OptimizedDoubleBuffer style set just above,
            // so actual buffering follows GraphicsHelper.EnableFormDoubleBuffering.
            DoubleBuffered = GraphicsHelper.EnableFormDoubleBuffering;
            ResizeRedraw = true;
            _dialogResult = DialogResult.None;
            InitializeButton();
        }

        /// <summary>
        /// Processes a mnemonic character.
        /// </summary>
        /// <param name="charCode">The character to process.</param>
        [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic(char charCode)
        {
            // While prefixes are processed, pressing Alt with the letter after "&" in Text clicks
            // the button and consumes the key. With TextFormatNoPrefix true, every mnemonic goes
            // to the base class.
            if (!TextFormatNoPrefix)
            {
                if (Control.IsMnemonic(charCode, Text))
                {
                    PerformClick();
                    return true;
                }
            }
            return base.ProcessMnemonic(charCode);
        }

        /// <summary>
        /// Passes the current bounds with BoundsSpecified.Size so that SetBoundsCore swaps in the
        /// preferred width and height.
        /// </summary>
        private void SetBoundsSizeFromPreferredSizeIfAutosize()
        {
            if (AutoSize)
            {
                SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
            }
        }

        /// <summary>
        /// Adds 26 px across and 10 px down to the measured text and Padding. The image sits beside
        /// the text, or above it when Tile is on. Example: text 50x15, zero padding, no image gives
        /// 76x25. A 20x20 image gives 96x25 untiled, or 76x45 when tiled.
        /// </summary>
        private Size GetPreferredSize()
        {
            if (Image == null)
            {
                return new Size((int)_measureGraphics.MeasureString(Text, Font).Width + Padding.Left + Padding.Right + 26,
                    (int)_measureGraphics.MeasureString(Text, Font).Height + Padding.Top + Padding.Bottom + 10);
            }
            else
            {
                if (Tile)
                {
                    return new Size((int)_measureGraphics.MeasureString(Text, Font).Width + Padding.Left + Padding.Right + 26,
                        ImageSize.Height + (int)_measureGraphics.MeasureString(Text, Font).Height + Padding.Top + Padding.Bottom + 10);
                }
                else
                {
                    return new Size(ImageSize.Width + (int)_measureGraphics.MeasureString(Text, Font).Width +
                        Padding.Left + Padding.Right + 26, (int)_measureGraphics.MeasureString(Text, Font).Height +
                        Padding.Top + Padding.Bottom + 10);
                }
            }
        }

        /// <summary>
        /// proposedSize is ignored, so layout engines always get the content-based size.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return GetPreferredSize();
        }

        /// <summary>
        /// While AutoSize is on, any call that includes a size replaces it with the preferred size.
        /// Calls that only move the control pass through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            if (AutoSize)
            {
                Size preferredSize = GetPreferredSize();
                if ((specified & BoundsSpecified.Size) != BoundsSpecified.None)
                {
                    width = preferredSize.Width;
                    height = preferredSize.Height;
                }
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Only stored here. OnClick copies it to the owning form.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }

        public void NotifyDefault(bool value) { }

        /// <summary>
        /// Runs OnClick directly. Mode switching, DialogResult and the Click event therefore happen
        /// for mnemonics, Space and Enter as well as mouse clicks.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the corners of the control are rounded automatically.
        /// </summary>
        [Description("If true, the border on the control is rounded off automatically."), DefaultValue(false)]
        [Browsable(true)]
        public virtual bool AutoRoundedCorners
        {
            // Turning this on saves BorderRadius in _savedBorderRadius and replaces it with the
            // computed value. Turning it off restores the saved radius.
            get => _autoRoundedCorners;
            set
            {
                // The radius is saved only on a false-to-true change, so setting true twice does
                // not overwrite the user's radius with the computed one.
                if (!_autoRoundedCorners && value)
                {
                    _savedBorderRadius = BorderRadius;
                }

                _autoRoundedCorners = value;

                if (value)
                {
                    UpdateAutoRoundedCorners();
                } else
                {
                    BorderRadius = _savedBorderRadius;
                }
            }
        }

        /// <summary>
        /// Makes the radius half the shorter side minus one, giving pill-shaped ends. Example:
        /// 180x45 gives 45/2 - 1 = 21. OnResize calls it so the radius follows size changes.
        /// </summary>
        private void UpdateAutoRoundedCorners()
        {
            if (_autoRoundedCorners)
            {
                if (Width > Height)
                {
                    BorderRadius = Height / 2 - 1;
                }
                else
                {
                    BorderRadius = Width / 2 - 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets if mnemonic characters will be processed. Typically, the ampersand (&amp;) mnemonic-prefix character
        /// is interpreted as a directive to underscore the character that follows, and the
        /// double-ampersand (&amp;&amp;) mnemonic-prefix characters as a directive to print
        /// a single ampersand. By specifying <strong>(TextFormatNoPrefix = true)</strong>, this processing is turned off.
        /// <para>For example, an input string of "A &amp;bc &amp;&amp;d" with <strong>(TextFormatNoPrefix = true)</strong> applied would result in output of 
        /// "A &amp;bc &amp;&amp;d"
        /// </para>
        /// </summary>
        [Description("Turns off processing of prefix characters. Typically, the ampersand (&amp;) mnemonic-prefix character is interpreted" +
                      " as a directive to underscore the character that follows, and the double-ampersand (&amp;&amp;) mnemonic-prefix characters" +
                      " as a directive to print a single ampersand. By specifying (TextFormatNoPrefix = true), this processing is turned off." +
                      " For example, an input string of \"A & amp;bc & amp;&amp;d\" with (TextFormatNoPrefix = true) applied would result in output" +
                      " of \"A & amp;bc & amp;&amp;d\""), DefaultValue(false)]
        public virtual bool TextFormatNoPrefix
        {
            get { return _textFormatNoPrefix; }
            // Affects both mnemonic handling and drawing: DrawControl passes !_textFormatNoPrefix
            // to GraphicsHelper.DrawText.
            set { _textFormatNoPrefix = value; Invalidate(); }
        }

        /// <summary>
        /// Resizes Siticone Button to contents.
        /// </summary>
        [Browsable(false)]
        public new bool AutoSize
        {
            // Hidden from the property grid. Setting it here changes only the flag, and no resize
            // happens until the next bounds change.
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        /// <summary>
        /// Resizes Siticone Button to contents.
        /// </summary>
        [Description("Enables automatic resizing based."), DefaultValue(false), Browsable(true)]
        [DisplayName("AutoSize")]
        public virtual bool DefaultAutoSize
        {
            // Appears in the designer under the name AutoSize. Unlike the hidden AutoSize, setting
            // it resizes the control at once.
            get { return base.AutoSize; }
            set
            {
                base.AutoSize = value;
                SetBoundsSizeFromPreferredSizeIfAutosize();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Layout and repaint run only when the text actually changes. Assigning the same
                // string does nothing.
                if (base.Text != value)
                {
                    base.Text = value;
                    if (AutoSize)
                    {
                        SetBoundsSizeFromPreferredSizeIfAutosize();
                    }

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Indicates if the current mode is a design mode.
        /// </summary>
        public bool IsDesignMode
        {
            // Reads the global LicenseManager usage mode rather than DesignMode, so it does not
            // depend on the control being sited.
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        /// <summary>
        /// The setter does not repaint. UpdateState blends 20 toward this colour for the focus cue,
        /// and DrawControl uses it as the focus border colour.
        /// </summary>
        [Description("The focused color."), DefaultValue(typeof(Color), ""), Browsable(true)]
        public virtual Color FocusedColor
        {
            get { return _focusedColor; }
            set { _focusedColor = value; }
        }

        /// <summary>
        /// Indicates the curve angle of the Siticone Button Control on all angles.
        /// </summary>
        [Description("The curve angle of the control on all angles."), DefaultValue(0), Browsable(true)]
        public virtual int BorderRadius
        {
            get { return _borderRadius; }
            set
            {
                // Negative values are clamped to 0. The radius is also pushed to ShadowDecoration
                // so the shadow's corners match the button.
                _borderRadius = value < 0 ? 0 : value;
                ShadowDecoration.UpdateBorderRadius(_borderRadius);
                Invalidate();
            }
        }

        [Description("The css-like style of the border. You can customize the border to meet your design needs."),
        DefaultValue(DashStyle.Solid), Browsable(true)]
        public virtual DashStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        /// <summary>
        /// Default border colour. DefaultState reads it through, and hover and checked colours fall
        /// back to a shade of it.
        /// </summary>
        public virtual Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }

        /// <summary>
        /// The border thickness. The higher the value, the thicker the border.
        /// </summary>
        [Description("The border thickness. The higher the value, the thicker the border."), DefaultValue(0), Browsable(true)]
        public virtual int BorderThickness
        {
            get { return _borderThickness; }
            // With 0 the normal border disappears, but when the focus cue is drawn a thickness of
            // 1 is used instead.
            set { _borderThickness = value; Invalidate(); }
        }

        /// <summary>
        /// Shadow property of the Siticone Button Control.
        /// </summary>
        [Description("Shadow property of the control."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get { return _shadowDecoration; }
            set
            {
                // A new decoration takes this control as Parent. No repaint is requested.
                if (_shadowDecoration != value)
                {
                    _shadowDecoration = value;
                    if (_shadowDecoration != null)
                    {
                        _shadowDecoration.Parent = this;
                    }
                }
            }
        }

        /// <summary>
        /// The default image. DefaultState returns it, and a change re-runs AutoSize layout because
        /// GetPreferredSize includes ImageSize.
        /// </summary>
        public virtual Image Image { get { return _image; } set { if (_image != value) { _image = value; if (AutoSize) { SetBoundsSizeFromPreferredSizeIfAutosize(); } Invalidate(); } } }

        [Description("The size of the control's image."), DefaultValue(typeof(Size), "20, 20"), Browsable(true)]
        public virtual Size ImageSize { get { return _imageSize; } set { _imageSize = value; Invalidate(); } }

        [Description("Setting the position of the control's image."), DefaultValue(typeof(Point), "0, 0"), Browsable(true)]
        public virtual Point ImageOffset { get { return _imageOffset; } set { _imageOffset = value; Invalidate(); } }

        [Description("The control's text position."), DefaultValue(typeof(Point), "0, 0"), Browsable(true)]
        public virtual Point TextOffset { get { return _textOffset; } set { _textOffset = value; Invalidate(); } }

        [Browsable(true), Description("The control's text alignment."), DefaultValue(HorizontalAlignment.Center)]
        public virtual HorizontalAlignment TextAlign { get { return _textAlign; } set { _textAlign = value; Invalidate(); } }

        [Description("The control's image alignment."), DefaultValue(HorizontalAlignment.Center), Browsable(true)]
        public virtual HorizontalAlignment ImageAlign { get { return _imageAlign; } set { _imageAlign = value; Invalidate(); } }

        [Browsable(true), Description("This property allows you to change how text is printed onto the control."),
        DefaultValue(System.Drawing.Text.TextRenderingHint.ClearTypeGridFit)]
        public virtual System.Drawing.Text.TextRenderingHint TextRenderingHint
        {
            get { return _textRenderingHint; }
            set { _textRenderingHint = value; Invalidate(); }
        }

        [Browsable(true), Description("The control's text-transform property allows you to change the appearance of the text."),
        DefaultValue(TextTransform.None)]
        public virtual TextTransform TextTransform
        {
            get { return _textTransform; }
            set { _textTransform = value; Invalidate(); }
        }

        /// <summary>
        /// If true, tiles will be applied.
        /// </summary>
        [Browsable(true), DefaultValue(false), Description("If true, tiles will be applied.")]
        public virtual bool Tile
        {
            get { return _tile; }
            // When true, the image is stacked above the text in both GetPreferredSize and the
            // centered layout in DrawControl.
            set { _tile = value; Invalidate(); }
        }

        [Description("If true, the control will be animated while interacting with the mouse."), DefaultValue(false), Browsable(true)]
        public virtual bool Animated
        {
            get { return _animated; }
            // Chooses between immediate repaints and transitions driven by the hover, checked and
            // ripple animation managers. The setter does not repaint.
            set { _animated = value; }
        }

        public virtual bool Checked
        {
            get { return _checked; }
            set
            {
                // The checked animation starts only on a real change outside the designer. The
                // assignment, the _imageAnimating reset and OnCheckedChanged still run when the
                // value is unchanged.
                if (!DesignMode && _checked != value)
                {
                    if (value)
                    {
                        CheckedAnimationManager.StartNewAnimation(AnimationDirection.In);
                    }
                    else
                    {
                        CheckedAnimationManager.StartNewAnimation(AnimationDirection.Out);
                    }
                }

                _checked = value;
                _imageAnimating = false;
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Start colour of the gradient. The end colour is FillColor2.
        /// </summary>
        public virtual Color FillColor { get { return _fillColor; } set { _fillColor = value; Invalidate(); } }

        public virtual Color CustomBorderColor { get { return _customBorderColor; } set { _customBorderColor = value; Invalidate(); } }

        [Description("The thickness of the border. The higher the value, the thicker the border.")]
        [Browsable(true), DefaultValue(typeof(Padding), "0, 0, 0, 0")]
        public virtual Padding CustomBorderThickness { get { return _customBorderThickness; } set { _customBorderThickness = value; Invalidate(); } }

        [Description("The color of the control when pressed down by the mouse."), Browsable(true), DefaultValue(typeof(Color), "Black")]
        public virtual Color PressedColor { get { return _pressedColor; } set { _pressedColor = value; Invalidate(); } }

        [Description("The visual effect of the pressing event. This property helps animate the pressing event."),
        DefaultValue(30), Browsable(true)]
        public virtual int PressedDepth { get { return _pressedDepth; } set { _pressedDepth = value; Invalidate(); } }

        [Description("The type of Button. The control can act as a toggle button, radio button, or general button."), DefaultValue(ButtonMode.DefaultButton), Browsable(true)]
        public virtual ButtonMode ButtonMode { get { return _buttonMode; } set { _buttonMode = value; Invalidate(); } }

        [Description("If true, the background will allow a transparent color."),
        Browsable(true), DefaultValue(false)]
        public virtual bool UseTransparentBackground { get { return _useTransparentBackground; } set { _useTransparentBackground = value; Invalidate(); } }

        /// <summary>
        /// Ripple animations, one per left mouse-down, each with the click location as its source.
        /// </summary>
        protected AnimationManager AnimationManager;
        /// <summary>
        /// Progress from 0 to 1 blends colours from the default state toward the hover state in
        /// UpdateState.
        /// </summary>
        protected AnimationManager HoveredAnimationManager;
        /// <summary>
        /// Progress from 0 to 1 blends the hover result toward the checked state in UpdateState.
        /// </summary>
        protected AnimationManager CheckedAnimationManager;

        /// <summary>
        /// Adds animation to all of the button's transitions.
        /// </summary>
        protected void InitializeAnimationManager()
        {
            // The ripple advances in smaller steps (0.03) than the hover and checked transitions
            // (0.07). Every progress callback invalidates, so running animations drive repainting.
            AnimationManager = new AnimationManager(false)
            {
                Increment = 0.03f,
                AnimationType = AnimationType.EaseOut
            };
            AnimationManager.OnAnimationProgress += (a) => Invalidate();
            HoveredAnimationManager = new AnimationManager(true)
            {
                Increment = 0.07f,
                AnimationType = AnimationType.Linear
            };
            HoveredAnimationManager.OnAnimationProgress += (a) => Invalidate();
            CheckedAnimationManager = new AnimationManager(true)
            {
                Increment = 0.07f,
                AnimationType = AnimationType.Linear
            };
            CheckedAnimationManager.OnAnimationProgress +=
                (a) => Invalidate();
        }

        /// <summary>
        /// Unchecks every other ICustomButtonControl with the same Parent, whatever its mode. An
        /// unchecked sibling's own OnCheckedChanged only repaints it, so this does not recurse.
        /// Nothing happens before the handle exists.
        /// </summary>
        private void UncheckOtherButtons()
        {
            // Walks only the direct children of Parent, so buttons in other containers are not
            // affected.
            if (IsHandleCreated && _checked && _buttonMode == ButtonMode.RadioButton)
            {
                foreach (Control control in Parent.Controls)
                {
                    if (control is ICustomButtonControl && control != this)
                    {
                        var button = (ICustomButtonControl)control;
                        if (button.Checked)
                        {
                            button.Checked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised on every assignment to Checked, after sibling unchecking and any repaint.
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Raises the CheckedChanged event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            // Checking a radio button also unchecks its siblings.
            if (_buttonMode == ButtonMode.RadioButton)
            {
                if (_checked && !DesignMode)
                {
                    UncheckOtherButtons();
                }
            }

            // When Animated is on outside the designer, the repaint comes from
            // CheckedAnimationManager's progress callbacks instead.
            if (!_animated || DesignMode)
            {
                Invalidate();
            }

            if (CheckedChanged != null)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set by MouseEnter and MouseDown, and cleared by MouseLeave and LostFocus. OnMouseUp uses
        /// it to choose HOVER or OUT.
        /// </summary>
        private bool _mouseInside;

        /// <summary>
        /// Set during a paint for the tiled, centered layout; the image moves up and the text moves
        /// down by this amount.
        /// </summary>
        private int _verticalShift;
        /// <summary>
        /// The rounded outline built in the last paint with BorderRadius above 0. The ripple is
        /// filled through it so it stays inside the corners.
        /// </summary>
        private GraphicsPath _borderPath;

        [Description("Style the control's border sides."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CustomizableEdgesConverter)), Browsable(true)]
        public virtual CustomizableEdges CustomizableEdges
        {
            // Passed to RoundRect, DrawRoundBorder and DrawCustomBorder to select which corners
            // are rounded and which edges are drawn.
            get { return _customizableEdges; }
            set
            {
                if (_customizableEdges != value)
                {
                    _customizableEdges = value;
                    if (_customizableEdges != null)
                    {
                        _customizableEdges.Owner = this;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Specifies if the animated GIF Image should animate. The image would still maintain all the other native image requisites. 
        /// True, to enable it, false, likewise.
        /// </summary>
        [Description("Allows animated GIF Image."), DefaultValue(false), Browsable(true)]
        public virtual bool AnimatedGIF { get { return _animatedGif; } set { _animatedGif = value; } }

        /// <summary>
        /// Specifies whether focus cues are displayed.
        /// </summary>
        [Browsable(true), Description("The focus indicator."), DefaultValue(false)]
        public virtual bool IndicateFocus { get { return _indicateFocus; } set { _indicateFocus = value; if (!DesignMode) { Invalidate(); } } }

        /// <summary>
        /// A second image layer drawn over the state image. DrawControl picks Image, HoveredImage
        /// or CheckedImage from it by state.
        /// </summary>
        [Browsable(true), Description("Custom images of the control."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ButtonImages CustomImages
        {
            get { return _customImages; }
            set
            {
                if (_customImages != value)
                {
                    _customImages = value;
                    if (_customImages != null)
                    {
                        _customImages.Parent = this;
                    }
                }
            }
        }

        [Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("The properties that will be applied when the cursor is hover the control.")]
        public virtual GradientButtonState HoverState
        {
            // Hover colours left empty fall back to an automatic shade of the default colour (see
            // PickColor). A null image or font falls back to the default one.
            get { return _hoverState; }
            set
            {
                if (_hoverState != value)
                {
                    _hoverState = value;
                    if (_hoverState != null)
                    {
                        _hoverState.Parent = this;
                    }
                }
            }
        }

        [Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("The properties that will be applied when the control is in a checked state.")]
        public virtual GradientButtonState CheckedState
        {
            // Checked values fall back to the hover value, and then to a shade of the default.
            // Image and Font fall back the same way.
            get { return _checkedState; }
            set
            {
                if (_checkedState != value)
                {
                    _checkedState = value;
                    if (_checkedState != null)
                    {
                        _checkedState.Parent = this;
                    }
                }
            }
        }

        [Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual GradientButtonState DisabledState
        {
            // Used as a whole while Enabled is false. Its colours have no fallback, and only a
            // null Image or Font falls back to the button's own.
            get { return _disabledState; }
            set
            {
                if (_disabledState != value)
                {
                    _disabledState = value;
                    if (_disabledState != null)
                    {
                        _disabledState.Parent = this;
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the direction of the gradient.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(LinearGradientMode.Horizontal)]
        [Description("The gradient mode to be applied.")]
        public virtual LinearGradientMode GradientMode { get { return _gradientMode; } set { _gradientMode = value; Invalidate(); } }

        [Description("The second fill BackColor in a gradient mode."), DefaultValue(typeof(Color), "255, 77, 165"), Browsable(true)]
        public virtual Color FillColor2
        {
            get { return _fillColor2; }
            // End colour of the gradient.
            set { _fillColor2 = value; Invalidate(); }
        }

        /// <summary>
        /// Draws the ripples into a full-size bitmap so that DrawControl can paint it through
        /// _borderPath with a TextureBrush. This clips the ripples to the rounded shape. The caller
        /// disposes the bitmap.
        /// </summary>
        private Bitmap CreateRippleBitmap()
        {
            var image = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(image))
            {
                if (Enabled)
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    for (int i = 0; i <= AnimationManager.GetAnimationCount() - 1; i++)
                    {
                        double progress = AnimationManager.GetProgress(i);
                        var loc = AnimationManager.GetSource(i);
                        // Alpha fades as the ripple grows. Progress 0 gives 101, 0.5 gives 51 and
                        // 1 gives 1.
                        using (Brush b = new SolidBrush(Color.FromArgb((int)Math.Round(101d - progress * 100d), PressedColor)))
                        {
                            // The diameter grows to twice the width, centred on the click point.
                            // Example: width 180 at progress 0.25 gives a circle 90 px across.
                            int diameter = (int)Math.Round(progress * Width * 2d);
                            g.FillEllipse(b, new Rectangle((int)Math.Round(loc.X - diameter / 2d), (int)Math.Round(loc.Y - diameter / 2d), diameter, diameter));
                        }
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// Draws the same ripples straight onto the paint Graphics. It is used when corners are
        /// square and no clipping path is needed.
        /// </summary>
        private void DrawRipple(Graphics g)
        {
            if (Enabled)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                for (int i = 0; i <= AnimationManager.GetAnimationCount() - 1; i++)
                {
                    double progress = AnimationManager.GetProgress(i);
                    var loc = AnimationManager.GetSource(i);
                    using (Brush b = new SolidBrush(Color.FromArgb((int)Math.Round(101d - progress * 100d), PressedColor)))
                    {
                        int diameter = (int)Math.Round(progress * Width * 2d);
                        g.FillEllipse(b, new Rectangle((int)Math.Round(loc.X - diameter / 2d), (int)Math.Round(loc.Y - diameter / 2d), diameter, diameter));
                    }
                }
            }
        }

        /// <summary>
        /// Created on first use. It reads and writes the button's own properties, so the default
        /// state always reflects the current values.
        /// </summary>
        private ButtonDefaultState DefaultState
        {
            get
            {
                if (_defaultState == null)
                {
                    _defaultState = new ButtonDefaultState(this);
                }
                return _defaultState;
            }
        }

        /// <summary>
        /// Fills _currentState for the coming paint. Unchecked buttons use hover values while the
        /// mouse is over or down. Checked buttons use checked, then hover, then default values
        /// whatever the mouse does. Disabled buttons use DisabledState. Later steps overwrite
        /// earlier ones: the animated blends replace the fill, fore and border colours, and the
        /// focus tint replaces those again.
        /// </summary>
        private void UpdateState()
        {
            if (Enabled)
            {
                if (!_checked)
                {
                    if (_mouseState == MouseState.HOVER || _mouseState == MouseState.DOWN)
                    {
                        _currentState.BorderColor = PickColor(HoverState.BorderColor, DefaultState.BorderColor, true);
                        _currentState.CustomBorderColor = PickColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true);
                        _currentState.FillColor = PickColor(HoverState.FillColor, DefaultState.FillColor, true);
                        _currentState.FillColor2 = PickColor(HoverState.FillColor2, DefaultState.FillColor2, true);
                        _currentState.ForeColor = PickColor(HoverState.ForeColor, DefaultState.ForeColor, false);
                        _currentState.Image = HoverState.Image != null ? HoverState.Image : DefaultState.Image;
                        _currentState.Font = HoverState.Font != null ? HoverState.Font : DefaultState.Font;

                        // Pressing tints the hover colours by PressedDepth toward PressedColor.
                        // Example: the default depth of 30 applies a blend of 30.
                        if (_mouseState == MouseState.DOWN && PressedDepth > 0)
                        {
                            _currentState.FillColor = GraphicsHelper.Blend(_currentState.FillColor, PressedColor, PressedDepth);
                            _currentState.CustomBorderColor = GraphicsHelper.Blend(_currentState.CustomBorderColor, PressedColor, PressedDepth);
                            _currentState.BorderColor = GraphicsHelper.Blend(_currentState.BorderColor, PressedColor, PressedDepth);
                        }
                    }
                    else
                    {
                        _currentState.BorderColor = DefaultState.BorderColor;
                        _currentState.CustomBorderColor = DefaultState.CustomBorderColor;
                        _currentState.FillColor = DefaultState.FillColor;
                        _currentState.FillColor2 = DefaultState.FillColor2;
                        _currentState.ForeColor = DefaultState.ForeColor;
                        _currentState.Image = DefaultState.Image;
                        _currentState.Font = DefaultState.Font;
                    }
                }
                else
                {
                    // Nested PickColor calls give the order checked, then hover, then shaded
                    // default.
                    _currentState.BorderColor = PickColor(CheckedState.BorderColor, PickColor(HoverState.BorderColor, DefaultState.BorderColor, true), true);
                    _currentState.CustomBorderColor = PickColor(CheckedState.CustomBorderColor, PickColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true), true);
                    _currentState.FillColor = PickColor(CheckedState.FillColor, PickColor(HoverState.FillColor, DefaultState.FillColor, true), true);
                    _currentState.FillColor2 = PickColor(CheckedState.FillColor2, PickColor(HoverState.FillColor2, DefaultState.FillColor2, true), true);
                    _currentState.ForeColor = PickColor(CheckedState.ForeColor, PickColor(HoverState.ForeColor, DefaultState.ForeColor, false), false);
                    // The image and font are first chosen as hover or default, then replaced by
                    // the checked value when one is set.
                    _currentState.Image = HoverState.Image != null ? HoverState.Image : DefaultState.Image;
                    _currentState.Image = CheckedState.Image != null ? CheckedState.Image : _currentState.Image;
                    _currentState.Font = HoverState.Font != null ? HoverState.Font : DefaultState.Font;
                    _currentState.Font = CheckedState.Font != null ? CheckedState.Font : _currentState.Font;
                }

                if (Animated && !IsDesignMode)
                {
                    // Hover progress scales to a blend of 0 to 100. Example: progress 0.5 blends
                    // 50 of the way from the default toward the hover colour. These lines replace
                    // the colours chosen above, including the pressed tint.
                    _currentState.FillColor = GraphicsHelper.Blend(DefaultState.FillColor, PickColor(HoverState.FillColor, DefaultState.FillColor, true), (int)Math.Round(HoveredAnimationManager.GetProgress() * 100d));
                    _currentState.FillColor2 = GraphicsHelper.Blend(DefaultState.FillColor2, PickColor(HoverState.FillColor2, DefaultState.FillColor2, true), (int)Math.Round(HoveredAnimationManager.GetProgress() * 100d));
                    _currentState.ForeColor = GraphicsHelper.Blend(DefaultState.ForeColor, PickColor(HoverState.ForeColor, DefaultState.ForeColor, false), (int)Math.Round(HoveredAnimationManager.GetProgress() * 100d));
                    _currentState.CustomBorderColor = GraphicsHelper.Blend(DefaultState.CustomBorderColor, PickColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true), (int)Math.Round(HoveredAnimationManager.GetProgress() * 100d));
                    _currentState.BorderColor = GraphicsHelper.Blend(DefaultState.BorderColor, PickColor(HoverState.BorderColor, DefaultState.BorderColor, true), (int)Math.Round(HoveredAnimationManager.GetProgress() * 100d));

                    // Checked progress then blends the hover result toward the checked colours.
                    // Only colours are animated; the image and font keep the non-animated choice.
                    _currentState.FillColor = GraphicsHelper.Blend(_currentState.FillColor, PickColor(CheckedState.FillColor, PickColor(HoverState.FillColor, DefaultState.FillColor, true), true), (int)Math.Round(CheckedAnimationManager.GetProgress() * 100d));
                    _currentState.FillColor2 = GraphicsHelper.Blend(_currentState.FillColor2, PickColor(CheckedState.FillColor2, PickColor(HoverState.FillColor2, DefaultState.FillColor2, true), true), (int)Math.Round(CheckedAnimationManager.GetProgress() * 100d));
                    _currentState.ForeColor = GraphicsHelper.Blend(_currentState.ForeColor, PickColor(CheckedState.ForeColor, PickColor(HoverState.ForeColor, DefaultState.ForeColor, false), false), (int)Math.Round(CheckedAnimationManager.GetProgress() * 100d));
                    _currentState.CustomBorderColor = GraphicsHelper.Blend(_currentState.CustomBorderColor, PickColor(CheckedState.CustomBorderColor, PickColor(HoverState.CustomBorderColor, DefaultState.CustomBorderColor, true), true), (int)Math.Round(CheckedAnimationManager.GetProgress() * 100d));
                    _currentState.BorderColor = GraphicsHelper.Blend(_currentState.BorderColor, PickColor(CheckedState.BorderColor, PickColor(HoverState.BorderColor, DefaultState.BorderColor, true), true), (int)Math.Round(CheckedAnimationManager.GetProgress() * 100d));
                }

                // The focus cue applies only to an unchecked, focused button with the mouse
                // outside. It blends the default colours 20 toward FocusedColor.
                if (!Checked && _indicateFocus && _mouseState == MouseState.OUT && Focused)
                {
                    _currentState.FillColor = GraphicsHelper.Blend(DefaultState.FillColor, FocusedColor, 20);
                    _currentState.FillColor2 = GraphicsHelper.Blend(DefaultState.FillColor2, FocusedColor, 20);
                    _currentState.CustomBorderColor = GraphicsHelper.Blend(DefaultState.CustomBorderColor, FocusedColor, 20);
                    _currentState.BorderColor = GraphicsHelper.Blend(DefaultState.BorderColor, FocusedColor, 20);
                }
            }
            else
            {
                _currentState.BorderColor = DisabledState.BorderColor;
                _currentState.CustomBorderColor = DisabledState.CustomBorderColor;
                _currentState.FillColor = DisabledState.FillColor;
                _currentState.FillColor2 = DisabledState.FillColor2;
                _currentState.ForeColor = DisabledState.ForeColor;
                // A null DisabledState image or font falls back to the button's Image or Font, so
                // disabled buttons still show them.
                _currentState.Image = DisabledState.Image == null ? Image : DisabledState.Image;
                _currentState.Font = DisabledState.Font == null ? Font : DisabledState.Font;
            }
        }

        /// <summary>
        /// Color.Empty means "not set". Any other colour, including Transparent, is returned as is.
        /// When shadeFallback is true, the fallback is passed through GraphicsHelper.AutoShade with
        /// black, white and 15. Fore colours use the plain fallback.
        /// </summary>
        private Color PickColor(Color color, Color fallback, bool shadeFallback = true)
        {
            if (color != Color.Empty)
            {
                return color;
            }

            if (shadeFallback)
            {
                return GraphicsHelper.AutoShade(fallback, Color.Black, Color.White, 15);
            }

            return fallback;
        }

        /// <summary>
        /// The brush that fills the button with the current state's two fill colours.
        /// </summary>
        protected virtual Brush CreateFillBrush(Color fillColor, Color fillColor2)
        {
            return new LinearGradientBrush(ClientRectangle, fillColor, fillColor2, _gradientMode);
        }

        /// <summary>
        /// Paints in a fixed order, each layer over the last: fill and border, custom border, state
        /// image, custom image, text, then the ripple. The ripple is therefore drawn over the text.
        /// </summary>
        private void DrawControl(Graphics g)
        {
            UpdateState();
            // Uses the same conditions as the focus tint in UpdateState, so the focus border and
            // the focus colours appear together.
            bool drawFocus = !_checked && Enabled && Focused && _indicateFocus && _mouseState == MouseState.OUT;

            using (var fillBrush = CreateFillBrush(_currentState.FillColor, _currentState.FillColor2))
            {
                if (BorderRadius > 0)
                {
                    // RoundRect receives twice BorderRadius. The resulting path is kept in
                    // _borderPath for the ripple.
                    _borderPath = GraphicsHelper.RoundRect(GraphicsHelper.AdjustRectangle(ClientRectangle), BorderRadius * 2, CustomizableEdges);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPath(fillBrush, _borderPath);

                    if (drawFocus)
                    {
                        // With BorderThickness 0 the focus border is still drawn 1 px wide.
                        GraphicsHelper.DrawRoundBorder(g, new SolidBrush(FocusedColor), ClientRectangle, _borderRadius, _borderThickness == 0 ? 1 : _borderThickness, _borderStyle, CustomizableEdges);
                    }
                    else
                    {
                        GraphicsHelper.DrawRoundBorder(g, new SolidBrush(_currentState.BorderColor), ClientRectangle, _borderRadius, _borderThickness, _borderStyle, CustomizableEdges);
                    }
                }
                else
                {
                    // Square corners use default smoothing, so the rectangle edges stay crisp.
                    g.SmoothingMode = SmoothingMode.Default;
                    g.FillRectangle(fillBrush, ClientRectangle);

                    if (drawFocus)
                    {
                        GraphicsHelper.DrawBorder(g, new SolidBrush(FocusedColor), ClientRectangle, _borderThickness == 0 ? 1 : _borderThickness, _borderStyle);
                    }
                    else
                    {
                        GraphicsHelper.DrawBorder(g, new SolidBrush(_currentState.BorderColor), ClientRectangle, _borderThickness, _borderStyle);
                    }
                }
            }

            GraphicsHelper.DrawCustomBorder(g, _currentState.CustomBorderColor, ClientRectangle, CustomBorderThickness, BorderRadius, CustomizableEdges);

            // The text rectangle covers the whole control, shifted by TextOffset. The image layout
            // below adjusts it further.
            var textRect = new Rectangle(TextOffset.X, TextOffset.Y, Width, Height);
            SizeF textSize = g.MeasureString(Text, Font);
            int textWidth = (int)textSize.Width;

            if (GraphicsHelper.GetRtlAlignment(RightToLeft, TextAlign) == HorizontalAlignment.Right)
            {
                // Right-aligned text is moved by TextOffset.X again. Example: TextOffset.X = 5
                // moves right-aligned text 10 px.
                textRect.X += TextOffset.X;
            }

            // HoveredImage applies only to an unchecked button under the mouse. CheckedImage
            // applies to any checked button. Otherwise CustomImages.Image is used, which may be
            // null.
            Image customImage = CustomImages.Image;
            if (!Checked)
            {
                if (_mouseState == MouseState.HOVER || _mouseState == MouseState.DOWN)
                {
                    if (CustomImages.HoveredImage != null)
                    {
                        customImage = CustomImages.HoveredImage;
                    }
                }
            }
            else if (CustomImages.CheckedImage != null)
            {
                customImage = CustomImages.CheckedImage;
            }

            // _imageAnimating makes ImageAnimator.Animate register the current state image only
            // once. Every mouse, focus and Checked change clears the flag, so the next paint
            // registers whichever image that state now shows, in place of the one before.
            // UpdateFrames advances the registered images to their current frame.
            if (AnimatedGIF && Enabled)
            {
                if (!_imageAnimating)
                {
                    ImageAnimator.StopAnimate(_animatedImage, OnImageFrameChanged);
                    if (_currentState.Image != null)
                    {
                        ImageAnimator.Animate(_animatedImage = _currentState.Image, OnImageFrameChanged);
                    }
                    _imageAnimating = true;
                }
                ImageAnimator.UpdateFrames();
            }

            if (_currentState.Image != null)
            {
                // Starts from ImageOffset. Each alignment case below adds its own position on top.
                var imageRect = new Rectangle(ImageOffset.X, ImageOffset.Y, ImageSize.Width, ImageSize.Height);

                switch (GraphicsHelper.GetRtlAlignment(RightToLeft, ImageAlign))
                {
                    case HorizontalAlignment.Left:
                        // Untiled left-aligned text moves right past the image plus a 5 px gap.
                        // Example: a 20 px image moves the text 25 px.
                        if (!Tile && GraphicsHelper.GetRtlAlignment(RightToLeft, TextAlign) == HorizontalAlignment.Left)
                        {
                            textRect.X += ImageSize.Width + 5;
                        }
                        // The image sits 10 px from the left edge and is positioned vertically by
                        // GraphicsHelper.GetCenterOffset.
                        imageRect.X += 10;
                        imageRect.Y += GraphicsHelper.GetCenterOffset(ImageSize.Height, Height);
                        break;

                    case HorizontalAlignment.Right:
                        if (!Tile && GraphicsHelper.GetRtlAlignment(RightToLeft, TextAlign) == HorizontalAlignment.Right)
                        {
                            textRect.X -= ImageSize.Width + 5;
                        }
                        // Measured from the right edge. Example: width 180, image 20, offset 0
                        // gives X = 150; an offset of 5 gives 145.
                        imageRect.X = Width - (ImageSize.Width + imageRect.X + 10);
                        imageRect.Y += GraphicsHelper.GetCenterOffset(ImageSize.Height, Height);
                        break;

                    case HorizontalAlignment.Center:
                        imageRect.X += GraphicsHelper.GetCenterOffset(ImageSize.Width, Width);
                        imageRect.Y += GraphicsHelper.GetCenterOffset(ImageSize.Height, Height);
                        if (Text != string.Empty)
                        {
                            if (Tile)
                            {
                                // Tiled layout moves the image up and the text down by a third of
                                // their combined height. Example: image 20 plus text 15 gives 35 /
                                // 3 = 11.
                                _verticalShift = (int)(ImageSize.Height + g.MeasureString(Text, Font).Height) / 3;
                                imageRect.Y -= _verticalShift;
                                textRect.Y += _verticalShift;
                            }
                            else if (TextAlign == HorizontalAlignment.Center)
                            {
                                // Places centered text beside the centered image. The image moves
                                // left by half the text width, and the text moves right by half
                                // the image width, TextOffset.X and 2 px. Example: text 50, image
                                // 20 moves the image 25 left and the text 12 right, plus the
                                // offset.
                                imageRect.X -= textWidth / 2;
                                textRect.X += ImageSize.Width / 2;
                                textRect.X += TextOffset.X;
                                textRect.X += 2;
                            }
                        }
                        break;
                }

                if (!Enabled && DisabledState.Image == null)
                {
                    // Without a DisabledState image, the current image is scaled to the image
                    // rectangle and drawn greyed by ControlPaint.DrawImageDisabled. The scaled
                    // copy is disposed right after.
                    Bitmap disabledImage = GraphicsHelper.ResizeImage(_currentState.Image, imageRect.Width, imageRect.Height);
                    ControlPaint.DrawImageDisabled(g, disabledImage, imageRect.X, imageRect.Y, Color.Black);
                    disabledImage.Dispose();
                }
                else
                {
                    g.DrawImage(_currentState.Image, imageRect);
                }
            }

            if (customImage != null)
            {
                var customRect = new Rectangle(CustomImages.ImageOffset.X, CustomImages.ImageOffset.Y, CustomImages.ImageSize.Width, CustomImages.ImageSize.Height);

                switch (GraphicsHelper.GetRtlAlignment(RightToLeft, CustomImages.ImageAlign))
                {
                    case HorizontalAlignment.Left:
                        customRect.X += 10;
                        customRect.Y += GraphicsHelper.GetCenterOffset(CustomImages.ImageSize.Height, Height);
                        break;

                    case HorizontalAlignment.Right:
                        customRect.X = Width - (CustomImages.ImageSize.Width + customRect.X + 10);
                        customRect.Y += GraphicsHelper.GetCenterOffset(CustomImages.ImageSize.Height, Height);
                        break;

                    case HorizontalAlignment.Center:
                        customRect.X += GraphicsHelper.GetCenterOffset(CustomImages.ImageSize.Width, Width);
                        customRect.Y += GraphicsHelper.GetCenterOffset(CustomImages.ImageSize.Height, Height);
                        break;
                }

                if (AnimatedGIF && Enabled)
                {
                    // The previous custom image is unregistered only when a different one is
                    // shown. Animate is called on every paint while AnimatedGIF is on.
                    if (_animatedCustomImage != customImage)
                        ImageAnimator.StopAnimate(_animatedCustomImage, OnCustomImageFrameChanged);
                    ImageAnimator.Animate(_animatedCustomImage = customImage, OnCustomImageFrameChanged);
                }

                g.DrawImage(customImage, customRect);
            }

            g.TextRenderingHint = TextRenderingHint;
            string text = Text;
            // ToUpper and ToLower use the current culture. Text itself is left unchanged.
            if (TextTransform == TextTransform.UpperCase)
            {
                text = Text.ToUpper();
            }
            else if (TextTransform == TextTransform.LowerCase)
            {
                text = Text.ToLower();
            }

            // Prefix processing is on unless TextFormatNoPrefix is set. Alignment is mirrored for
            // right-to-left layouts through GetRtlAlignment.
            GraphicsHelper.DrawText(this, g, text, _currentState.Font, _currentState.ForeColor, textRect,
                GraphicsHelper.GetTextFormatFlags(GraphicsHelper.GetRtlAlignment(RightToLeft, TextAlign)), !_textFormatNoPrefix, Padding, true);

            // Ripples are drawn only while a ripple animation runs, Animated is on and
            // PressedDepth is not 0. With rounded corners they are clipped to the path built
            // earlier in this paint.
            if (Animated && PressedDepth != 0 && AnimationManager.IsAnimating())
            {
                if (BorderRadius > 0)
                {
                    using (Bitmap ripple = CreateRippleBitmap())
                    using (var rippleBrush = new TextureBrush(ripple))
                    {
                        g.FillPath(rippleBrush, _borderPath);
                    }
                }
                else
                {
                    DrawRipple(g);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The control draws first, so Paint event handlers raised by base.OnPaint draw on top
            // of it.
            DrawControl(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Lets state objects and other holders of ICustomButtonControl request a repaint of this
        /// control.
        /// </summary>
        void ICustomButtonControl.Invalidate()
        {
            Invalidate();
        }

        /// <summary>
        /// Repaints when an animated custom image advances. The next paint's UpdateFrames then
        /// selects the new frame.
        /// </summary>
        private void OnCustomImageFrameChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Repaints when the animated state image advances a frame.
        /// </summary>
        private void OnImageFrameChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// When a transparent background is used, draws the overlapping sibling controls that lie above this control.
        /// </summary>
        private void DrawTransparentBackground(Graphics g)
        {
            if (_useTransparentBackground && Parent != null)
            {
                int index = Parent.Controls.GetChildIndex(this);
                for (int i = Parent.Controls.Count - 1; i >= index + 1; i += -1)
                {
                    var control = Parent.Controls[i];
                    if (control.Visible == true && control.Bounds.IntersectsWith(Bounds) && control.Width > 0 && control.Height > 0)
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        g.CompositingQuality = CompositingQuality.GammaCorrected;
                        if (BackColor != Color.Transparent)
                        {
                            BackColor = Color.Transparent;
                        }

                        using (var bmp = new Bitmap(control.Width, control.Height, g))
                        {
                            control.DrawToBitmap(bmp, control.ClientRectangle);
                            g.TranslateTransform(control.Left - Left, control.Top - Top);
                            g.DrawImageUnscaled(bmp, Point.Empty);
                            g.TranslateTransform(Left - control.Left, Top - control.Top);
                        }
                    }
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base class paints the normal background first, and the overlapping siblings are
            // drawn over it.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            // The whole control repaints because the gradient brush and border depend on the size.
            // The auto radius is recomputed after the base handler, so Width and Height are
            // current.
            Invalidate();
            base.OnResize(e);
            UpdateAutoRoundedCorners();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus changes alter the focus cue and can change the state image, so the image
            // registration is redone and the control repaints.
            _imageAnimating = false;
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus also resets the mouse state, so no hover or pressed look remains
            // afterward.
            _imageAnimating = false;
            _mouseInside = false;
            _mouseState = MouseState.OUT;
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _imageAnimating = false;
            _mouseInside = true;
            // Only a left press on an unchecked button starts a ripple at the click point and
            // enters DOWN. Checked buttons get no pressed look. With Animated on, the ripple's
            // progress callbacks do the repainting.
            if (!Checked)
            {
                if (e.Button == MouseButtons.Left)
                {
                    AnimationManager.StartNewAnimation(AnimationDirection.In, e.Location);
                    _mouseState = MouseState.DOWN;
                    if (!Animated)
                    {
                        Invalidate();
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _imageAnimating = false;
            // Returns to HOVER if the pointer is still considered inside, otherwise to OUT. The
            // hover animation then runs in the matching direction.
            _mouseState = !_mouseInside ? MouseState.OUT : MouseState.HOVER;

            if (!Animated)
            {
                Invalidate();
            }
            else if (!DesignMode && !Checked)
            {
                HoveredAnimationManager.StartNewAnimation((_mouseState == MouseState.OUT) ? AnimationDirection.Out : AnimationDirection.In);
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _imageAnimating = false;
            _mouseInside = true;
            // Checked buttons skip the hover-in animation, so their colours stay on the checked
            // blend.
            _mouseState = MouseState.HOVER;

            if (!Animated)
            {
                Invalidate();
            }
            else if (!DesignMode && !Checked)
            {
                HoveredAnimationManager.StartNewAnimation(AnimationDirection.In);
            }

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _imageAnimating = false;
            _mouseInside = false;
            _mouseState = MouseState.OUT;

            if (!Animated)
            {
                Invalidate();
            }
            else if (!DesignMode)
            {
                // Unlike MouseEnter, leaving starts the hover-out animation even while checked.
                HoveredAnimationManager.StartNewAnimation(AnimationDirection.Out);
            }

            base.OnMouseLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // KeyData includes modifier keys, so only plain Space or Enter clicks. Shift+Space,
            // for example, passes to the base class.
            if (kevent.KeyData == Keys.Space || kevent.KeyData == Keys.Return)
            {
                kevent.Handled = true;
                PerformClick();
                return;
            }
            base.OnKeyDown(kevent);
        }

        /// <summary>
        /// The mode logic runs before base.OnClick, so Click handlers already see the new Checked
        /// value. Clicking a checked radio button leaves it checked. A DialogResult other than None
        /// is handed to the form, which closes a modal dialog.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // The form's DialogResult is set before the mode logic and before Click handlers run.
            Form form = FindForm();
            if (form != null && _dialogResult != DialogResult.None)
            {
                form.DialogResult = _dialogResult;
            }

            switch(_buttonMode)
            {
                case ButtonMode.RadioButton:
                    {
                        // Radio mode only ever checks. Unchecking happens through OnCheckedChanged
                        // on a sibling.
                        if(!_checked)
                        {
                            Checked = true;
                        }
                        break;
                    }

                case ButtonMode.ToogleButton:
                {
                        // Toggle mode flips Checked on each click, which also starts the checked
                        // animation.
                        if (_checked)
                        {
                            Checked = false;
                        } else
                        {
                            Checked = true;
                        }
                        break;
                }
            }

            base.OnClick(e);
            // Taking focus after the click sends keyboard input here and enables the focus cue
            // once the mouse leaves.
            Focus();
        }

        /// <summary>
        /// Font and ForeColor go to the base properties, which DefaultState reads. Setting Size
        /// last runs OnResize, which applies any auto radius.
        /// </summary>
        private void InitializeButton()
        {
            _imageSize = new Size(20, 20);
            Font = new Font("Segoe UI", 9F);
            ForeColor = Color.White;
            _textAlign = HorizontalAlignment.Center;
            _imageAlign = HorizontalAlignment.Center;
            _textRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Size = new Size(180, 45);
        }

        /// <summary>
        /// A state whose properties pass straight through to the owning button. Reading it gives
        /// the button's current values, and writing it sets the button's properties, which repaint.
        /// </summary>
        private class ButtonDefaultState : GradientButtonState
        {
            private SiticoneGradientButton _button;

            public ButtonDefaultState(SiticoneGradientButton button)
            {
                Button = button;
            }

            public SiticoneGradientButton Button
            {
                get { return _button; }
                set { _button = value; }
            }

            public override Color BorderColor
            {
                get { return Button.BorderColor; }
                set { Button.BorderColor = value; }
            }

            public override Color CustomBorderColor
            {
                get { return Button.CustomBorderColor; }
                set { Button.CustomBorderColor = value; }
            }

            public override Color FillColor
            {
                get { return Button.FillColor; }
                set { Button.FillColor = value; }
            }

            public override Color FillColor2
            {
                get { return Button.FillColor2; }
                set { Button.FillColor2 = value; }
            }

            public override Color ForeColor
            {
                get { return Button.ForeColor; }
                set { Button.ForeColor = value; }
            }

            public override Font Font
            {
                get { return Button.Font; }
                set { Button.Font = value; }
            }

            public override Image Image
            {
                get { return Button.Image; }
                set { Button.Image = value; }
            }
        }
    }
}
