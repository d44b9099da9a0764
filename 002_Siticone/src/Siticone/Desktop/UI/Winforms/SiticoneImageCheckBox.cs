/*
 * A Windows Forms control that shows a single image, toggles a checked flag on each click and
 * redraws with different image settings for the hover, pressed and checked states. The mouse and
 * focus overrides set MouseState and invalidate. OnPaint then calls PaintImages, which resolves
 * the image, size, offset, rotation and flip for the current state. Pressed and checked settings
 * fall back to the hover settings, and those fall back to the control's own values. The checked
 * flag overrides any mouse state. When the control is disabled, the frame is rendered offscreen
 * and drawn greyed, and an optional transparent mode paints the siblings behind it before the
 * image.
 */
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(CheckBox))]
    [Designer(typeof(ImageCheckBoxDesigner))]
    [DefaultEvent(nameof(CheckedChanged))]
    [Description("An Advanced ImageCheckBox control.")]
    [ToolboxItem(true)]
    public class SiticoneImageCheckBox : Control, IControl, IImageControl
    {
        /// <summary>
        /// Created in the constructor with this control as owner; the property setter re-links
        /// Parent for any replacement.
        /// </summary>
        private ShadowDecoration _shadowDecoration;
        private bool _useTransparentBackground;
        private bool _drawFocusRectangle;
        private float _imageRotation;
        private FlipOrientation _flipOrientation;
        private ImageControlState _hoverState;
        private ImageControlState _checkedState;
        private ImageControlState _pressedState;
        private Image _image;
        private Point _imageOffset;
        private bool _checked;
        /// <summary>
        /// Each mouse and focus override below resets this internal flag to false before updating
        /// MouseState.
        /// </summary>
        internal bool _allowMouseTransportationChange;
        /// <summary>
        /// Set on enter and press, and cleared on leave and focus loss, so OnMouseUp can choose
        /// HOVER or OUT after a press.
        /// </summary>
        private bool _mouseIsInsideControl;
        /// <summary>
        /// Gates the Invalidate call in the four mouse overrides; the constructor turns it on.
        /// </summary>
        internal bool _redrawOnMouseEvents;
        /// <summary>
        /// Gates the Invalidate call in OnLostFocus; the constructor turns it on.
        /// </summary>
        internal bool _invalidateOnFocusLost;
        /// <summary>
        /// The 20x20 default matches the DefaultValue attribute on ImageSize, so the designer does
        /// not serialize it unless changed.
        /// </summary>
        private Size _imageSize = new Size(20, 20);

        /// <summary>
        /// Protected mouse state field.
        /// </summary>
        protected MouseState MouseState = MouseState.OUT;

        /// <summary>
        /// Initializes the basic properties of the control.
        /// </summary>
        public SiticoneImageCheckBox()
        {
            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaintBackground and
            // OnPaint, SupportsTransparentBackColor permits the Transparent BackColor that
            // DrawTransparentBackground assigns, and Selectable lets the control take focus for
            // IndicateFocus.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Assigning DoubleBuffered after SetStyle lets the helper's setting decide double
            // buffering, whatever OptimizedDoubleBuffer was set to above.
            DoubleBuffered = GraphicsHelper.UseDoubleBuffer;
            // Each state object gets this control as Parent, the same link the HoverState,
            // CheckedState and PressedState setters make.
            HoverState = new ImageControlState()
            {
                Parent = this
            };
            // Only the checked state gets its own image here, so checked and unchecked look
            // different by default while hover and pressed reuse the control's image.
            CheckedState = new ImageControlState()
            {
                Parent = this,
                Image = Properties.Resources.compare_2_32px
            };
            PressedState = new ImageControlState()
            {
                Parent = this
            };
            _shadowDecoration = new ShadowDecoration(this);
            _checked = false;
            _imageSize = new Size(20, 20);
            _invalidateOnFocusLost = true;
            _redrawOnMouseEvents = true;
            Size = new Size(24, 24);
            _image = Properties.Resources.unchecked_32px;
        }

        /// <summary>
        /// Gets or sets the font of the text shown by the control.
        /// </summary>
        public override Font Font { get => base.Font; set => base.Font = value; }

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        public override string Text { get => base.Text; set => base.Text = value; }

        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </summary>
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        /// <summary>
        /// Gets a value indicating if the form is in design mode.
        /// </summary>
        public virtual bool IsDesignMode
        {
            get
            {
                // Reads the license manager's usage mode rather than Component.DesignMode, so the
                // answer does not depend on the control being sited.
                return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

        /// <summary>
        /// Shadow property of the control.
        /// </summary>
        [Description("Shadow property of the control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get
            {
                return _shadowDecoration;
            }
            set
            {
                // Assigning the same instance does nothing; null is stored without a Parent link.
                if (_shadowDecoration != value)
                {
                    _shadowDecoration = value;
                    if (_shadowDecoration != null)
                        _shadowDecoration.Parent = this;
                }
            }
        }

        /// <summary>
        /// If true, the background will allow a transparent color.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("If true, the background will allow a transparent color.")]
        public virtual bool UseTransparentBackground
        {
            get
            {
                return _useTransparentBackground;
            }
            set
            {
                _useTransparentBackground = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The focus indicator.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("The focus indicator.")]
        public virtual bool IndicateFocus
        {
            get
            {
                return _drawFocusRectangle;
            }
            set
            {
                _drawFocusRectangle = value;
                // While in design mode the new value is stored without forcing a repaint.
                if (!DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Set image rotation from 0 to 360.
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        [Description("Set image rotation from 0 to 360.")]
        public virtual float ImageRotate
        {
            get
            {
                return _imageRotation;
            }
            set
            {
                // An unchanged value skips the repaint.
                if (value != _imageRotation)
                {
                    // Out-of-range input resets to 0 instead of clamping: 370 becomes 0, -10
                    // becomes 0, and 360 is kept as given.
                    if (value > 360 | value < 0)
                        _imageRotation = 0;
                    else _imageRotation = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Set the image orientation to flip the image.
        /// </summary>
        [DefaultValue(FlipOrientation.Normal)]
        [Browsable(true)]
        [Description("Set the image orientation to flip the image.")]
        public virtual FlipOrientation ImageFlip
        {
            get
            {
                return _flipOrientation;
            }
            set
            {
                // Only a real change stores the value and repaints.
                if (_flipOrientation != value)
                {
                    _flipOrientation = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The properties that will be applied when the cursor is hover the control.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the cursor is hover the control.")]
        public virtual ImageControlState HoverState
        {
            get
            {
                return _hoverState;
            }
            set
            {
                // Same rule as ShadowDecoration: a new instance is linked back to this control,
                // and null is stored unlinked.
                if (_hoverState != value)
                {
                    _hoverState = value;
                    if (_hoverState != null)
                        _hoverState.Parent = this;
                }
            }
        }

        /// <summary>
        /// The properties that will be applied when the control is in a checked state.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The properties that will be applied when the control is in a checked state.")]
        public virtual ImageControlState CheckedState
        {
            get
            {
                return _checkedState;
            }
            set
            {
                // A new checked-state object is linked to this control; PaintImages reads it
                // whenever Checked is true.
                if (_checkedState != value)
                {
                    _checkedState = value;
                    if (_checkedState != null)
                        _checkedState.Parent = this;
                }
            }
        }

        /// <summary>
        /// The state of the control when pressed.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The state of the control when pressed.")]
        public virtual ImageControlState PressedState
        {
            get
            {
                return _pressedState;
            }
            set
            {
                // A new pressed-state object is linked to this control; PaintImages reads it while
                // MouseState is DOWN.
                if (_pressedState != value)
                {
                    _pressedState = value;
                    if (_pressedState != null)
                        _pressedState.Parent = this;
                }
            }
        }

        ///<summary>
        /// Specifies an existing Image that the control should display.
        ///</summary>
        public virtual Image Image { get => _image; set { _image = value; Invalidate(); } }

        /// <summary>
        /// The size of the control's image.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(Size), "20, 20")]
        [Description("The size of the control's image.")]
        public virtual Size ImageSize { get => _imageSize; set { _imageSize = value; Invalidate(); } }

        /// <summary>
        /// Gets or sets the location of the image within the item.
        /// </summary>
        [Browsable(false)]
        public virtual Point ImageOffset { get => _imageOffset; set { _imageOffset = value; Invalidate(); } }

        /// <summary>
        /// The properties that will be applied when the control is checked.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("The properties that will be applied when the control is checked.")]
        public virtual bool Checked
        {
            get
            {
                return _checked;
            }
            // Every assignment, including one that leaves the value unchanged, goes through
            // OnCheckedChanged, which repaints and raises CheckedChanged.
            set
            {
                _checked = value;
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Switches the control to the pressed state.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Marking the mouse as inside lets the following OnMouseUp return to HOVER rather than
            // OUT.
            _allowMouseTransportationChange = false;
            _mouseIsInsideControl = true;
            MouseState = MouseState.DOWN;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Switches the control back to the hover or normal state.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _allowMouseTransportationChange = false;
            // For example, pressing, dragging out (OnMouseLeave clears the flag) and releasing
            // ends in OUT, while releasing over the control ends in HOVER.
            MouseState = _mouseIsInsideControl ? MouseState.HOVER : MouseState.OUT;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Switches the control to the hover state.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            _allowMouseTransportationChange = false;
            _mouseIsInsideControl = true;
            MouseState = MouseState.HOVER;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Switches the control back to the normal state.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            _allowMouseTransportationChange = false;
            _mouseIsInsideControl = false;
            MouseState = MouseState.OUT;
            if (_redrawOnMouseEvents)
                Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Switches the control back to the normal state when it loses focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus resets to OUT even if the cursor is still over the control, and only
            // repaints when _invalidateOnFocusLost is set.
            _allowMouseTransportationChange = false;
            _mouseIsInsideControl = false;
            MouseState = MouseState.OUT;
            if (_invalidateOnFocusLost)
                Invalidate();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Draws the visible controls behind this one when the background is transparent.
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawTransparentBackground(Graphics graphics)
        {
            if (_useTransparentBackground)
            {
                // Walks siblings from the highest child index down to the one just after this
                // control; a higher index lies further back in WinForms z-order, so the backmost
                // is drawn first and nearer ones cover it. With this control at index 1 of 4,
                // indexes 3 then 2 are drawn.
                for (int first = Parent.Controls.GetChildIndex(this) + 1, i = Parent.Controls.Count - 1; i >= first; i += -1)
                {
                    var control = Parent.Controls[i];
                    // Hidden, non-overlapping and zero-sized siblings are skipped, which also
                    // keeps the Bitmap constructor from receiving a zero dimension.
                    if (control.Visible && control.Bounds.IntersectsWith(Bounds) && control.Width > 0 && control.Height > 0)
                    {
                        // A temporary bitmap per sibling, created to match the target Graphics, is
                        // disposed once it has been drawn.
                        using (var bitmap = new Bitmap(control.Width, control.Height, graphics))
                        {
                            control.DrawToBitmap(bitmap, control.ClientRectangle);
                            // Moves the origin to the sibling's position relative to this control:
                            // a sibling at (10,10) under a control at (30,20) gives (-20,-10).
                            graphics.TranslateTransform(control.Left - Left, control.Top - Top);
                            graphics.DrawImageUnscaled(bitmap, Point.Empty);
                        }
                        // Once a sibling has been drawn, BackColor is forced to Transparent; the
                        // comparison avoids reassigning it on every pass.
                        if (BackColor != Color.Transparent)
                            BackColor = Color.Transparent;
                        // Undoes the earlier translation so the next sibling's offset is again
                        // measured from this control's origin.
                        graphics.TranslateTransform(Left - control.Left, Top - control.Top);
                    }
                }
                // These quality settings are applied to the Graphics passed in, after all siblings
                // are drawn.
                graphics.CompositingQuality = CompositingQuality.GammaCorrected;
                if (Parent != null) graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            }
        }

        /// <summary>
        /// Paints the background and, if enabled, the transparent background.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call fills the background first, so any sibling images are layered on top
            // of it.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        /// <summary>
        /// Event handler for when the check state of the control changes.
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Perform the status change states.
        /// </summary>
        /// <param name="e"></param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            // Queues a repaint so PaintImages picks up the checked-state settings.
            Invalidate();
            // Handlers receive EventArgs.Empty rather than the e passed in.
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Toggles the checked state of the control when it is clicked.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // The flag is toggled before base.OnClick, so Click handlers already see the new
            // Checked value.
            if (_checked)
                Checked = false;
            else Checked = true;
            base.OnClick(e);
        }

        /// <summary>
        /// Hover image fallback: the hover state's image if set, otherwise the control's own Image.
        /// </summary>
        private Image _GetHoverImage()
        {
            if (HoverState.Image != null)
                return HoverState.Image;
            return _image;
        }

        private Size _GetHoverImageSize()
        {
            // A 0x0 size counts as unset and falls back to ImageSize, so a state cannot request an
            // explicit 0x0 image.
            if (HoverState.ImageSize != default)
                return HoverState.ImageSize;
            return _imageSize;
        }

        private Point _GetHoverImageOffset()
        {
            // An offset of (0,0) counts as unset: with ImageOffset (5,0) and a hover offset of
            // (0,0), hover draws at (5,0).
            if (HoverState.ImageOffset != default)
                return HoverState.ImageOffset;
            return _imageOffset;
        }

        /// <summary>
        /// Pressed image chain: pressed state, then hover state, then the control's Image.
        /// </summary>
        private Image _GetPressedImage()
        {
            if (PressedState.Image != null)
                return PressedState.Image;
            return _GetHoverImage();
        }

        /// <summary>
        /// Pressed size chain: pressed, then hover, then ImageSize, with 0x0 treated as unset at
        /// each step.
        /// </summary>
        private Size _GetPressedImageSize()
        {
            if (PressedState.ImageSize != default)
                return PressedState.ImageSize;
            return _GetHoverImageSize();
        }

        /// <summary>
        /// Pressed offset chain: pressed, then hover, then ImageOffset, with (0,0) treated as unset
        /// at each step.
        /// </summary>
        private Point _GetPressedImageOffset()
        {
            if (PressedState.ImageOffset != default)
                return PressedState.ImageOffset;
            return _GetHoverImageOffset();
        }

        /// <summary>
        /// Checked image chain: checked state, then hover state, then the control's Image.
        /// </summary>
        private Image _GetCheckedStateImage()
        {
            if (CheckedState.Image != null)
                return CheckedState.Image;
            return _GetHoverImage();
        }

        /// <summary>
        /// Checked size chain: checked, then hover, then ImageSize.
        /// </summary>
        private Size _GetCheckedStateImageSize()
        {
            if (CheckedState.ImageSize != default)
                return CheckedState.ImageSize;
            return _GetHoverImageSize();
        }

        /// <summary>
        /// Checked offset chain: checked, then hover, then ImageOffset.
        /// </summary>
        private Point _GetCheckedStateImageOffset()
        {
            if (CheckedState.ImageOffset != default)
                return CheckedState.ImageOffset;
            return _GetHoverImageOffset();
        }

        /// <summary>
        /// Redraws the control when it is resized.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Repaints so the image position is recomputed from the new Width and Height.
            Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Draws the image of the current state and the focus border.
        /// </summary>
        /// <param name="graphics"></param>
        private void PaintImages(Graphics graphics)
        {
            // Starts from the control's own values, which are what the OUT state draws.
            var image = _image;
            var imageRotation = _imageRotation;
            var imageFlip = _flipOrientation;

            var imageSize = _imageSize;
            var imageOffset = _imageOffset;
            var state = MouseState;
            // Image, size and offset use the fallback helpers, but rotation and flip are read
            // directly from the state, so a hover state left at rotation 0 draws unrotated even
            // when ImageRotate is set.
            if (state == MouseState.HOVER)
            {
                image = _GetHoverImage();
                imageRotation = HoverState.ImageRotate;
                imageFlip = HoverState.ImageFlip;
                imageSize = _GetHoverImageSize();
                imageOffset = _GetHoverImageOffset();
            }
            // DOWN and HOVER are exclusive values of MouseState, so at most one of these two
            // blocks runs.
            if (state == MouseState.DOWN)
            {
                image = _GetPressedImage();
                imageRotation = PressedState.ImageRotate;
                imageFlip = PressedState.ImageFlip;
                imageSize = _GetPressedImageSize();
                imageOffset = _GetPressedImageOffset();
            }
            // Applied last, so a checked control always draws its checked settings whether the
            // mouse is hovering or pressing.
            if (_checked)
            {
                image = _GetCheckedStateImage();
                imageRotation = CheckedState.ImageRotate;
                imageFlip = CheckedState.ImageFlip;
                imageSize = _GetCheckedStateImageSize();
                imageOffset = _GetCheckedStateImageOffset();
            }
            Rectangle pos;
            // A null resolved image draws nothing, but the focus border below can still be drawn.
            if (image != null)
            {
                // The rectangle starts at the state's offset and has the state's size; each axis
                // then adds GraphicsHelper.GetOffset of the image dimension against the control
                // dimension.
                pos = new Rectangle(imageOffset.X, imageOffset.Y, imageSize.Width, imageSize.Height);
                pos.X += GraphicsHelper.GetOffset(imageSize.Width, Width);
                pos.Y += GraphicsHelper.GetOffset(imageSize.Height, Height);
                // The flipped and rotated copy is scaled into pos, so ImageSize sets the drawn
                // size whatever the source image's pixel size.
                graphics.DrawImage(GraphicsHelper.FlipRotateImage(image, imageFlip, imageRotation), pos);
            }
            // The dotted one-pixel border appears only when IndicateFocus is on and the control
            // has focus; its colour comes from the helper based on BackColor.
            if (_drawFocusRectangle && Focused)
                using (var brush = new SolidBrush(GraphicsHelper.BackColorTransition(BackColor, Color.Black, Color.White, 30)))
                    GraphicsHelper.DrawBorder(graphics, brush, ClientRectangle, 1, DashStyle.Dot);
        }

        /// <summary>
        /// Paints the image check box control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Image image;
            // When disabled, the frame is drawn into a control-sized bitmap first, so ControlPaint
            // can render the whole result greyed.
            if (!Enabled)
            {
                image = new Bitmap(Width, Height);
                using (var graphics = Graphics.FromImage(image))
                {
                    PaintImages(graphics);
                }
                ControlPaint.DrawImageDisabled(e.Graphics, image, 0, 0, Color.White);
                // The offscreen bitmap is disposed right after it has been drawn to the screen.
                image.Dispose();
            }
            else PaintImages(e.Graphics);
            // base.OnPaint runs after the image is drawn, so Paint event handlers draw on top of
            // it.
            base.OnPaint(e);
        }

        /// <summary>
        /// Explicit interface implementation that gives callers typed as IImageControl the same
        /// repaint as Control.Invalidate.
        /// </summary>
        void IImageControl.Invalidate()
        {
            Invalidate();
        }
    }
}
