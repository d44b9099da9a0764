/*
 * Draws an image-only button whose picture, size, offset, rotation and flip come from the checked
 * state first, then the pressed or hover state, and otherwise from the control's own base values.
 * Mouse and focus overrides update MouseState, clear _isAnimating and invalidate. OnPaint then
 * calls PaintImages, which resolves the state, optionally advances GIF frames, and draws the
 * transformed image. Mouse clicks, Enter or Space, and mnemonics all end in OnClick, which hands a
 * non-None DialogResult to the owning form. Setting Checked raises CheckedChanged and causes a
 * repaint. A disabled button is rendered into an offscreen bitmap and drawn greyed.
 */
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Image = System.Drawing.Image;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// An image button that also acts as an IButtonControl, so a form can use it as an accept or
    /// cancel button through DialogResult and PerformClick.
    /// </summary>
    [Designer(typeof(ImageButtonDesigner))]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(Button))]
    [Description("An advanced ImageButton control.")]
    public class SiticoneImageButton : Control, IButtonControl, IControl, IImageControl
    {
        #region Variables
        /// <summary>
        /// Created in the constructor with this control as owner; the property setter re-links any
        /// replacement.
        /// </summary>
        private ShadowDecoration shadowDecoration;
        private bool useTransparentBackground;
        private bool animatedGIF;
        /// <summary>
        /// Holds the base rotation in degrees, 0 to 360, used only when no state overrides it.
        /// </summary>
        private float imageRotate;
        private FlipOrientation imageFlip;
        /// <summary>
        /// Hover overrides; the pressed and checked lookups fall back to these before falling back
        /// to the base values.
        /// </summary>
        private ImageControlState hoverState;
        private ImageControlState checkedState;
        private ImageControlState pressedState;
        private bool indicateFocus;
        private Image image;
        private Size imageSize;
        private Point imageOffset;
        private bool checkedButton;
        private bool textFormatNoPrefix;
        /// <summary>
        /// True once the current state image has been registered with ImageAnimator. Every mouse
        /// and focus handler clears it, so the next paint registers the image for the new state.
        /// </summary>
        internal bool _isAnimating;
        /// <summary>
        /// Remembers the image last passed to ImageAnimator.Animate, so PaintImages can stop it
        /// before registering another one.
        /// </summary>
        private Image _animatedImage;
        /// <summary>
        /// Tracks whether the pointer is still inside between press and release, so OnMouseUp can
        /// return to HOVER instead of OUT.
        /// </summary>
        private bool _isMouseHovered;
        /// <summary>
        /// When false, mouse handlers still update MouseState but do not request a repaint.
        /// </summary>
        internal bool _redrawOnMouseEvents;
        /// <summary>
        /// Gates the repaint in OnLostFocus the same way _redrawOnMouseEvents gates the mouse
        /// handlers.
        /// </summary>
        internal bool _redrawOnFocusEvents;

        // Button
        protected MouseState MouseState = MouseState.OUT;
        /// <summary>
        /// Copied to the parent form's DialogResult on click unless it is None.
        /// </summary>
        private DialogResult dialogResult;
        #endregion

        #region Default Constructor

        public SiticoneImageButton()
        {
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer route all drawing through
            // OnPaintBackground and OnPaint with buffering. SupportsTransparentBackColor is
            // required before BackColor may be set to Color.Transparent in
            // DrawTransparentBackground. Selectable lets the button take focus, which the keyboard
            // and focus-indicator paths depend on.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = GraphicsHelper.DoubleBufferEnabled;
            // Each state receives this control as its Parent.
            hoverState = new ImageControlState() { Parent = this };
            // The state lookups fall back only when a state size equals default (0,0), so this
            // 64x64 wins over the base size. For example, with ImageSize set to 32x32, hovering
            // still draws at 64x64 unless the hover size is cleared.
            hoverState.ImageSize = new Size(64, 64);
            checkedState = new ImageControlState() { Parent = this };
            checkedState.ImageSize = new Size(64, 64);
            pressedState = new ImageControlState() { Parent = this };
            pressedState.ImageSize = new Size(64, 64);
            shadowDecoration = new ShadowDecoration(this);
            checkedButton = false;
            dialogResult = DialogResult.None;
            imageSize = new Size(64, 64);
            
            MouseState = MouseState.OUT;
            _redrawOnMouseEvents = true;
            _redrawOnFocusEvents = true;
            // The control starts at 64x54 while the image is 64x64. Final placement depends on the
            // offset adjustment computed in PaintImages.
            Size = new Size(64, 54);
            image = ImageResources.ImageButtonDefault;
        }

        #endregion

        #region Button Implementation
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic(char charCode)
        {
            // Alt plus the letter after an ampersand in Text clicks the button. When
            // TextFormatNoPrefix is true, the check is skipped and the key goes to the base
            // handling.
            if (!textFormatNoPrefix && Control.IsMnemonic(charCode, Text))
            {
                PerformClick();
                return true;
            }
            return base.ProcessMnemonic(charCode);
        }

        public override Font Font { get => base.Font; set => base.Font = value; }

        public override string Text { get => base.Text; set => base.Text = value; }

        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        /// <summary>
        /// Reads the designer state from LicenseManager instead of the DesignMode property, which
        /// IndicateFocus uses.
        /// </summary>
        public virtual bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        #endregion

        #region Values

        /// <summary>
        /// Applies the shadow effect
        /// to the control.
        /// </summary>
        [Browsable(true)]
        [Description("Shadow property of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get
            {
                return shadowDecoration;
            }
            set
            {
                // Reassigning Parent keeps a replacement decoration bound to this control. A null
                // value is stored without further action.
                if (shadowDecoration != value)
                {
                    shadowDecoration = value;
                    if (shadowDecoration != null)
                        shadowDecoration.Parent = this;
                }
            }
        }

        /// <summary>
        /// If this property is true, the background
        /// of the control will allow a transparent color.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, the background will allow a transparent color.")]
        public virtual bool UseTransparentBackground
        {
            get
            {
                return useTransparentBackground;
            }
            set
            {
                // Repaints so OnPaintBackground can switch between the plain fill and drawing the
                // siblings behind the control.
                useTransparentBackground = value;
                Invalidate();
            }
        }

        /// <summary>
        /// If this property is true, you are allowed
        /// to add and play a GIF animation inside
        /// the control.
        /// </summary>
        [Description("Allows animated GIF Image.")]
        [Browsable(true)]
        [DefaultValue(false)]
        public virtual bool AnimatedGIF
        {
            get { return animatedGIF; }
            // Read on every paint; with false, PaintImages never calls ImageAnimator.
            set { animatedGIF = value; }
        }

        /// <summary>
        /// Sets the rotation angle of the control's image.
        /// </summary>
        [Browsable(true)]
        [Description("Set image rotation from 0 to 360.")]
        [DefaultValue(0)]
        public virtual float ImageRotate
        {
            get { return imageRotate; }
            set
            {
                if (value != imageRotate)
                {
                    // An angle outside 0..360 is not clamped. It resets the stored rotation to 0,
                    // so 400 and -10 both become 0.
                    if (value > 360 | value < 0)
                    {
                        imageRotate = 0;
                    }
                    else
                    {
                        imageRotate = value;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flip orientation of the control's image.
        /// </summary>
        [Description("Set the image orientation to flip the image.")]
        [DefaultValue(FlipOrientation.Normal)]
        [Browsable(true)]
        public virtual FlipOrientation ImageFlip
        {
            get { return imageFlip; }
            set
            {
                if (imageFlip != value)
                {
                    imageFlip = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The properties that will be applied when
        /// the cursor is hover the control.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the cursor is hover the control.")]
        public virtual ImageControlState HoverState
        {
            get { return hoverState; }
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

        /// <summary>
        /// The properties that will be applied when
        /// the control is in a checked state.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the control is in a checked state.")]
        public virtual ImageControlState CheckedState
        {
            get { return checkedState; }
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

        /// <summary>
        /// The state of the control when pressed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The state of the control when pressed.")]
        [Browsable(true)]
        public virtual ImageControlState PressedState
        {
            get { return pressedState; }
            set
            {
                if (pressedState != value)
                {
                    pressedState = value;
                    if (pressedState != null)
                        pressedState.Parent = this;
                }
            }
        }

        /// <summary>
        /// When this property is true, the control
        /// will show a dotted border around the
        /// control when it's focused.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("The focus indicator.")]
        public virtual bool IndicateFocus
        {
            get { return indicateFocus; }
            set
            {
                indicateFocus = value;
                // The repaint is skipped when the control is hosted in a designer.
                if (!DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the main image 
        /// of the control.
        /// </summary>
        public virtual Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        /// <summary>
        /// Sets the image size of the control.
        /// </summary>
        [Description("The size of the control's image.")]
        [DefaultValue(typeof(Size), "64, 64")]
        [Browsable(true)]
        public virtual Size ImageSize
        {
            get { return imageSize; }
            // This is the size used when the button is not checked and the mouse is OUT, and the
            // last fallback for the state lookups.
            set { imageSize = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the image offset.
        /// </summary>
        [Browsable(false)]
        public virtual Point ImageOffset
        {
            get { return imageOffset; }
            // The final offset used when no state supplies a non-(0,0) offset.
            set { imageOffset = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the control is checked.
        /// </summary>
        [Browsable(true)]
        [Description("The properties that will be applied when the control is checked.")]
        [DefaultValue(false)]
        public virtual bool Checked
        {
            get { return checkedButton; }
            set
            {
                // Assigning any value, even the current one, raises CheckedChanged and a repaint.
                checkedButton = value;
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turns off processing of prefix characters. Typically, the ampersand (&amp;)
        /// mnemonic-prefix character is interpreted as a directive to underscore the character that
        /// follows, and the double-ampersand (&amp;&amp;) mnemonic-prefix characters as a directive to print a single ampersand.
        /// By specifying (TextFormatNoPrefix = true), this processing is turned off. 
        /// For example, an input string of \"A & amp;bc & amp;&amp;d\" with (TextFormatNoPrefix = true) applied would
        /// result in output of \"A & amp;bc & amp;&amp;d\"
        /// </summary>
        [DefaultValue(false)]
        [Description("Turns off processing of prefix characters. Typically, the ampersand (&amp;) " +
            "mnemonic-prefix character is interpreted as a directive to underscore the character that " +
            "follows, and the double-ampersand (&amp;&amp;) mnemonic-prefix characters as a directive to print a single ampersand. " +
            "By specifying (TextFormatNoPrefix = true), this processing is turned off. " +
            "For example, an input string of \"A & amp;bc & amp;&amp;d\" with (TextFormatNoPrefix = true) applied would " +
            "result in output of \"A & amp;bc & amp;&amp;d\"")]
        public virtual bool TextFormatNoPrefix
        {
            get
            {
                return textFormatNoPrefix;
            }
            set
            {
                textFormatNoPrefix = value;
                Invalidate();
            }
        }
        #endregion

        #region Parent events

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Clearing _isAnimating makes the next paint re-register the pressed-state image with
            // ImageAnimator.
            _isAnimating = false;
            _isMouseHovered = true;
            MouseState = MouseState.DOWN;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _isAnimating = false;
            // Pressing inside, dragging out and releasing goes DOWN, then OnMouseLeave clears
            // _isMouseHovered, so the release lands in OUT. Releasing inside lands in HOVER.
            MouseState = _isMouseHovered ?
                        MouseState.HOVER : MouseState.OUT;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Entering always shows the hover state unless Checked is set, which overrides it in
            // PaintImages.
            _isAnimating = false;
            _isMouseHovered = true;
            MouseState = MouseState.HOVER;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _isAnimating = false;
            _isMouseHovered = false;
            // Leaving returns to the base image values, or the checked values if Checked is set.
            MouseState = MouseState.OUT;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus drops to OUT even if the pointer is still over the control, so a button
            // pressed and then defocused stops showing the pressed image.
            _isAnimating = false;
            _isMouseHovered = false;
            MouseState = MouseState.OUT;
            if (_redrawOnFocusEvents)
                Invalidate();
            base.OnLostFocus(e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Paints the background of the control.
        /// </summary>
        private void DrawTransparentBackground(Graphics graph)
        {
            // Without UseTransparentBackground, only the ordinary BackColor fill from the base
            // class is painted.
            if (useTransparentBackground)
            {
                graph.SmoothingMode = SmoothingMode.AntiAlias;
                graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graph.CompositingQuality = CompositingQuality.GammaCorrected;
                if (Parent != null)
                {
                    // Forcing BackColor to Transparent makes the base fill invisible. The
                    // comparison avoids reassigning BackColor on every paint.
                    if (BackColor != Color.Transparent)
                        BackColor = Color.Transparent;
                    // Receives the control and the paint Graphics after the base fill, with the
                    // anti-aliasing and quality settings applied just above.
                    GraphicsHelper.DrawSiblingsBehind(this, graph);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base fill runs first, so anything DrawTransparentBackground draws lands on top
            // of it.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            // The repaint is requested before the base handler raises Resize, so the offset
            // adjustment in PaintImages is recomputed for the new Width and Height.
            Invalidate();
            base.OnResize(e);
        }

        #endregion

        #region Button Implementation

        public DialogResult DialogResult
        {
            get => dialogResult;
            set => dialogResult = value;
        }

        public void NotifyDefault(bool value)
        {
            // Ignore
        }

        public void PerformClick()
        {
            // Routes through OnClick so keyboard, mnemonic and programmatic clicks apply
            // DialogResult exactly like a mouse click.
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// A DialogResult other than None is handed to the form, which closes a modal dialog.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Without a containing form, or with DialogResult.None, only the Click event is
            // raised.
            Form form = FindForm();
            if (form != null && dialogResult != DialogResult.None)
            {
                form.DialogResult = dialogResult;
            }
            base.OnClick(e);
        }

        #endregion Button Implementation

        public event EventHandler CheckedChanged;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            // The repaint is queued before handlers run, so a handler that changes other
            // properties is painted in the same cycle.
            Invalidate();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // KeyData includes modifiers, so only a bare Enter or Space clicks. For example,
            // Shift+Space does not. Marking Handled tells later handlers the key was consumed.
            if ((kevent.KeyData == Keys.Return) || (kevent.KeyData == Keys.Space))
            {
                PerformClick();
                kevent.Handled = true;
            }
            base.OnKeyDown(kevent);
        }

        /// <summary>
        /// Each hover getter returns the state value unless it equals the type default (null image,
        /// 0x0 size, point 0,0), and otherwise returns the base field. As a result, a state offset
        /// of (0,0) can never override a non-zero base ImageOffset.
        /// </summary>
        private Image GetHoverState_Image()
        {
            return HoverState.Image != default ? HoverState.Image : image;
        }
        private Size GetHoverState_Size()
        {
            return HoverState.ImageSize != default ? HoverState.ImageSize : imageSize;
        }
        private Point GetHoverState_Offset()
        {
            return HoverState.ImageOffset != default ? HoverState.ImageOffset : imageOffset;
        }

        /// <summary>
        /// Pressed values fall back to hover and then to base. For example, with no pressed image
        /// but a hover image set, pressing shows the hover image.
        /// </summary>
        private Image GetPressedState_Image()
        {
            return PressedState.Image != default ? PressedState.Image : GetHoverState_Image();
        }
        private Size GetPressedState_Size()
        {
            return PressedState.ImageSize != default ? PressedState.ImageSize : GetHoverState_Size();
        }
        private Point GetPressedState_Offset()
        {
            return PressedState.ImageOffset != default ? PressedState.ImageOffset : GetHoverState_Offset();
        }

        /// <summary>
        /// Checked values use the same chain as pressed: the checked state, then hover, then base.
        /// </summary>
        private Image GetCheckedState_Image()
        {
            return CheckedState.Image != default ? CheckedState.Image : GetHoverState_Image();
        }
        private Size GetCheckedState_Size()
        {
            return CheckedState.ImageSize != default ? CheckedState.ImageSize : GetHoverState_Size();
        }
        private Point GetCheckedState_Offset()
        {
            return CheckedState.ImageOffset != default ? CheckedState.ImageOffset : GetHoverState_Offset();
        }

        /// <summary>
        /// Paints the foreground of the control.
        /// </summary>
        private void PaintImages(Graphics graph)
        {
            // Start from the base values, which are used when the button is unchecked and the
            // mouse is OUT.
            float rotate = imageRotate;
            FlipOrientation flip = imageFlip;
            Image stateImage = image;
            Point location = imageOffset;
            Size size = imageSize;

            // Checked takes priority over mouse state, so a checked button never shows the hover
            // or pressed image. Rotation and flip come straight from the state with no fallback,
            // unlike image, size and offset.
            if (checkedButton)
            {
                rotate = CheckedState.ImageRotate;
                flip = CheckedState.ImageFlip;
                stateImage = GetCheckedState_Image();
                location = GetCheckedState_Offset();
                size = GetCheckedState_Size();
            }
            else
            {
                MouseState mouseState = MouseState;
                if (mouseState == MouseState.HOVER)
                {
                    rotate = HoverState.ImageRotate;
                    flip = HoverState.ImageFlip;
                    stateImage = GetHoverState_Image();
                    location = GetHoverState_Offset();
                    size = GetHoverState_Size();
                }
                else if (mouseState == MouseState.DOWN)
                {
                    rotate = PressedState.ImageRotate;
                    flip = PressedState.ImageFlip;
                    stateImage = GetPressedState_Image();
                    location = GetPressedState_Offset();
                    size = GetPressedState_Size();
                }
            }

            // When AnimatedGIF is false, nothing is started, stopped or advanced here.
            if (AnimatedGIF)
            {
                // The image is registered once per reset of _isAnimating, in place of the one
                // registered before. UpdateFrames then moves every registered GIF to its current
                // frame before it is drawn.
                if (!_isAnimating)
                    ImageAnimator.StopAnimate(_animatedImage, new EventHandler(OnAnimating));
                if (!_isAnimating && stateImage != null)
                {
                    ImageAnimator.Animate(_animatedImage = stateImage, new EventHandler(OnAnimating));
                    _isAnimating = true;
                }
                ImageAnimator.UpdateFrames();
            }

            if (stateImage != null)
            {
                // The rectangle starts at the resolved offset. The helper then shifts each axis by
                // an amount computed from the image extent and the control extent.
                Rectangle dest = new Rectangle(location.X, location.Y, size.Width, size.Height);
                dest.X += GraphicsHelper.SetAccurateEdges(size.Width, Width);
                dest.Y += GraphicsHelper.SetAccurateEdges(size.Height, Height);
                // The flipped and rotated copy is scaled into the destination rectangle, so the
                // drawn size always equals the resolved size, not the image's own pixel size.
                graph.DrawImage(GraphicsHelper.FlipRotateImage(stateImage, flip, rotate), dest);
            }

            // The dotted one-pixel border follows ClientRectangle. Its colour is chosen by
            // IdentifyLight from BackColor, between black and white.
            if (Focused && indicateFocus)
                using (var brush = new SolidBrush(GraphicsHelper.IdentifyLight(BackColor, Color.Black, Color.White, 30)))
                    GraphicsHelper.DrawBorder(graph, brush, ClientRectangle, 1f, DashStyle.Dot);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // An enabled control draws straight to the screen Graphics. A disabled one renders the
            // same state logic into a control-sized bitmap, which ControlPaint.DrawImageDisabled
            // then draws greyed at the origin.
            if (Enabled)
            {
                PaintImages(e.Graphics);
                base.OnPaint(e);
            }
            else
            {
                using Bitmap img = new Bitmap(Width, Height);
                using (Graphics graphics = Graphics.FromImage(img))
                    PaintImages(graphics);
                ControlPaint.DrawImageDisabled(e.Graphics, img, 0, 0, Color.White);
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Explicit IImageControl implementation that forwards to Control.Invalidate.
        /// </summary>
        void IImageControl.Invalidate()
        {
            Invalidate();
        }

        /// <summary>
        /// Registered with ImageAnimator.Animate. Each frame change requests a repaint, during
        /// which UpdateFrames advances the image to the frame that gets drawn.
        /// </summary>
        void OnAnimating(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
