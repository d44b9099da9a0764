/*
 * Draws an image-based radio button whose picture, size, offset, flip and rotation change with the
 * checked state and with the mouse state (hover, pressed, out). Mouse and focus handlers update
 * MouseState and request repaints, and PaintImages picks per-state values, falling back from
 * pressed or checked to hover and then to the base properties. Clicking an unchecked button sets
 * Checked, which raises CheckedChanged and unchecks every other SiticoneImageRadioButton in the
 * same parent. With UseTransparentBackground, the background paint copies the siblings that lie
 * behind the control and overlap it, so they show through.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;
using Control = System.Windows.Forms.Control;
using ControlPaint = System.Windows.Forms.ControlPaint;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(RadioButton))]
    [ToolboxItem(true)]
    [DefaultEvent("CheckedChanged")]
    [Description("An advanced ImageRadioButton control.")]
    [Designer(typeof(ImageRadioButtonDesigner))]
    public class SiticoneImageRadioButton : Control, IControl, IImageControl
    {
        /// <summary>
        /// Backing delegate for CheckedChanged, changed only through the compare-exchange loops in
        /// the event accessors.
        /// </summary>
        private EventHandler checkedChangedEvent;
        private ShadowDecoration shadow;
        private bool backgroundTransparent;
        private bool _indicateFocus;
        private float _imageRotate;
        private FlipOrientation _imageFlip;
        private ImageControlState _hoverState;
        private ImageControlState _checkedState;
        private ImageControlState _pressedState;
        private Image _image;
        private Size _imageSize = new Size(20, 20);
        private Point _imageOffset;
        private bool _checked;
        /// <summary>
        /// Isclicked, clicked and MouseState are reset together by the mouse and focus handlers;
        /// clicked records whether the pointer entered or pressed since the last leave or focus
        /// loss.
        /// </summary>
        internal bool Isclicked;
        private bool clicked;
        /// <summary>
        /// Both flags are set to true in the constructor, and the mouse and focus handlers only
        /// invalidate while they are set.
        /// </summary>
        internal bool blockClick;
        internal bool blockCheckedChanged;

        protected MouseState MouseState = MouseState.OUT;

        public SiticoneImageRadioButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = GraphicsHelper.BufferState;

            shadow = new ShadowDecoration(this);
            _hoverState = new ImageControlState {Parent = this};
            _checkedState = new ImageControlState {Parent = this};
            // The checked state gets its own default picture, while hover and pressed start with
            // no image and so fall back to the base image.
            _checkedState.Image = Properties.Resources.radio_checked;
            _pressedState = new ImageControlState {Parent = this};

            _checked = false;
            blockClick = true;
            blockCheckedChanged = true;
            _image = Properties.Resources.placeholder;
            Size = new Size(24, 24);
        }

        /// <summary>
        /// Does nothing before the handle exists or while this button is unchecked, so several
        /// buttons can be checked before the form is shown. Setting a sibling's Checked to false
        /// runs its OnCheckedChanged, but that sibling is now unchecked and returns here at once,
        /// so there is no recursion. Only direct children of the same parent that are
        /// SiticoneImageRadioButton are affected.
        /// </summary>
        private void UncheckSiblingRadioButtons()
        {
            if (IsHandleCreated && _checked)
            {
                foreach (Control control in Parent.Controls)
                {
                    if (control == this || !(control is SiticoneImageRadioButton)) continue;
                    var sibling = (SiticoneImageRadioButton) control;
                    if (!sibling.Checked) 
                        continue;
                    sibling.Checked = false;
                }
            }
        }

        public event EventHandler CheckedChanged
        {
            // Lock-free add: it reads the current delegate, builds the combined one and swaps it
            // in only if the field still holds the value read. If another thread changed it in
            // between, the loop retries with the new value.
            add
            {
                var current = checkedChangedEvent;
                EventHandler temp;

                do
                {
                    temp = current;
                    current = Interlocked.CompareExchange(ref checkedChangedEvent,
                        (EventHandler) Delegate.Combine(temp, value), temp);
                } while (current != temp);
            }
            // Same retry pattern as add, but using Delegate.Remove so a concurrent add or remove
            // is not lost.
            remove
            {
                var current = checkedChangedEvent;
                EventHandler temp;

                do
                {
                    temp = current;
                    current = Interlocked.CompareExchange(ref checkedChangedEvent,
                        (EventHandler) Delegate.Remove(temp, value), temp);
                } while (current != temp);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            UncheckSiblingRadioButtons();
            Invalidate();
            checkedChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public override Font Font
        {
            get => base.Font;
            set => base.Font = value;
        }

        public override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public override Color ForeColor
        {
            get => base.ForeColor;
            set => base.ForeColor = value;
        }

        /// <summary>
        /// Reads the static license usage mode rather than the per-control DesignMode flag, which
        /// IndicateFocus uses instead.
        /// </summary>
        public bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("Shadow property of the control.")]
        public virtual ShadowDecoration ShadowDecoration
        {
            get => shadow;
            // Re-parents the new decoration to this control. Passing null is accepted and left
            // unparented, and no repaint is requested.
            set
            {
                if (shadow == value)
                    return;
                shadow = value;
                if (shadow != null)
                    shadow.Parent = this;
            }
        }

        [Description("If true, the background will allow a transparent color.")]
        [DefaultValue(false)]
        [Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get => backgroundTransparent;
            set
            {
                backgroundTransparent = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("The focus indicator.")]
        [DefaultValue(false)]
        public virtual bool IndicateFocus
        {
            get => _indicateFocus;
            set
            {
                _indicateFocus = value;
                if (!DesignMode)
                    Invalidate();
            }
        }

        [Description("Set image rotation from 0 to 360.")]
        [DefaultValue(0)]
        [Browsable(true)]
        public virtual float ImageRotate
        {
            get => _imageRotate;
            set
            {
                if (value == _imageRotate)
                    return;
                if (value > 360f || value < 0f)
                    _imageRotate = 0f;
                else
                    _imageRotate = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("Set the image orientation to flip the image.")]
        [DefaultValue(0)]
        public virtual FlipOrientation ImageFlip
        {
            get => _imageFlip;
            set
            {
                if (_imageFlip == value)
                    return;
                _imageFlip = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("The properties that will be applied when the cursor is hover the control.")]
        public virtual ImageControlState HoverState
        {
            get => _hoverState;
            // The new state object is pointed back at this control. The same pattern is used for
            // CheckedState and PressedState, and none of these setters repaints by itself.
            set
            {
                if (_hoverState == value)
                    return;
                _hoverState = value;
                if (_hoverState != null)
                    _hoverState.Parent = this;
            }
        }

        [Description("The properties that will be applied when the control is in a checked state.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ImageControlState CheckedState
        {
            get => _checkedState;
            set
            {
                if (_checkedState == value)
                    return;
                _checkedState = value;
                if (_checkedState != null)
                    _checkedState.Parent = this;
            }
        }

        [Description("The state of the control when pressed.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ImageControlState PressedState
        {
            get => _pressedState;
            set
            {
                if (_pressedState == value)
                    return;
                _pressedState = value;
                if (_pressedState != null)
                    _pressedState.Parent = this;
            }
        }

        public virtual Image Image
        {
            get => _image;
            set
            {
                _image = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("The size of the control's image.")]
        [DefaultValue(typeof(Size), "20, 20")]
        public virtual Size ImageSize
        {
            get => _imageSize;
            set
            {
                _imageSize = value;
                Invalidate();
            }
        }

        [Browsable(false)]
        public virtual Point ImageOffset
        {
            get => _imageOffset;
            set
            {
                _imageOffset = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("The properties that will be applied when the control is checked.")]
        public virtual bool Checked
        {
            get => _checked;
            set
            {
                _checked = value;
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Isclicked = false;
            clicked = true;
            MouseState = MouseState.DOWN;
            if (blockClick)
                Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Returns to HOVER if the pointer entered or pressed since the last leave, otherwise to
        /// OUT. The release itself does not change Checked; that happens in OnClick.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Isclicked = false;
            MouseState = clicked ? MouseState.HOVER : MouseState.OUT;
            if (blockClick)
                Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Isclicked = false;
            clicked = true;
            MouseState = MouseState.HOVER;
            if (blockClick)
                Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Isclicked = false;
            clicked = false;
            MouseState = MouseState.OUT;

            if (blockClick)
                Invalidate();

            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Unlike the mouse handlers, the base call runs before the local state is reset.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            Isclicked = false;
            base.OnLostFocus(e);
            clicked = false;
            MouseState = MouseState.OUT;
            if (blockCheckedChanged)
                Invalidate();
        }

        /// <summary>
        /// Siblings with a higher index in Parent.Controls lie behind this control, so the loop
        /// walks from the back-most sibling forward to the one just behind it, letting nearer
        /// controls paint over farther ones. Each visible, overlapping, non-empty sibling is
        /// rendered to a bitmap and drawn shifted by its position relative to this control. For
        /// example, a sibling at Left 10 with this control at Left 30 is drawn at x = -20. The
        /// second transform undoes the first so the next sibling starts from the original origin.
        /// </summary>
        private void DrawTransparentBackground(Graphics g)
        {
            if (!backgroundTransparent || Parent == null) 
                return;
            
            var index = Parent.Controls.GetChildIndex(this);

            var lastIndex = Parent.Controls.Count - 1;

            for (var i = lastIndex; i >= index + 1; i += -1) 
            {
                var sibling = Parent.Controls[i];

                if (!sibling.Visible)
                    continue;

                if (!sibling.Bounds.IntersectsWith(Bounds) || sibling.Width <= 0 || sibling.Height <= 0)
                    continue;

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.CompositingQuality = CompositingQuality.GammaCorrected;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var siblingBitmap = new Bitmap(sibling.Width, sibling.Height, g);

                sibling.DrawToBitmap(siblingBitmap, sibling.ClientRectangle);

                g.TranslateTransform(sibling.Left - Left, sibling.Top - Top);
                g.DrawImageUnscaled(siblingBitmap, Point.Empty);
                g.TranslateTransform(Left - sibling.Left, Top - sibling.Top);

                siblingBitmap.Dispose();
            }
            // BackColor is forced to Transparent after the siblings are drawn, so the base
            // background paint lets the copied siblings show through.
            if (BackColor != Color.Transparent)
                BackColor = Color.Transparent;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        /// <summary>
        /// Only an unchecked button changes state, so clicking an already checked button raises no
        /// CheckedChanged; a radio button cannot be unchecked by clicking it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!_checked) 
                Checked = true;

            base.OnClick(e);
        }

        private Image HoverImg()
        {
            return HoverState.Image != null ? HoverState.Image : _image;
        }

        /// <summary>
        /// A size of 0x0 means "not set" and falls back to the base ImageSize, so a state cannot
        /// ask for a zero-size image.
        /// </summary>
        private Size HoverSize()
        {
            return HoverState.ImageSize != default(Size) ? HoverState.ImageSize : _imageSize;
        }

        /// <summary>
        /// An offset of (0,0) also counts as unset. For example, with a base offset of (3,0) and a
        /// hover offset of (0,0), the hover image is drawn at (3,0).
        /// </summary>
        private Point HoverOfset()
        {
            return HoverState.ImageOffset != default(Point) ? HoverState.ImageOffset : _imageOffset;
        }

        /// <summary>
        /// Pressed and checked values fall back to the hover values, which in turn fall back to the
        /// base properties.
        /// </summary>
        private Image PressedImg()
        {
            return PressedState.Image != null ? PressedState.Image : HoverImg();
        }

        private Size PressedSize()
        {
            return PressedState.ImageSize != default(Size) ? PressedState.ImageSize : HoverSize();
        }

        private Point PressedOfset()
        {
            return PressedState.ImageOffset != default(Point) ? PressedState.ImageOffset : HoverOfset();
        }

        private Image CheckedImg()
        {
            return CheckedState.Image != null ? CheckedState.Image : HoverImg();
        }

        private Size CheckedSize()
        {
            return CheckedState.ImageSize != default(Size) ? CheckedState.ImageSize : HoverSize();
        }

        private Point CheckedOfset()
        {
            return CheckedState.ImageOffset != default(Point) ? CheckedState.ImageOffset : HoverOfset();
        }

        /// <summary>
        /// The checked state takes priority over any mouse state, and OUT keeps the base values.
        /// Flip and rotation are taken straight from the chosen state with no fallback, so a state
        /// left at its defaults replaces the base flip and rotation.
        /// </summary>
        private void PaintImages(Graphics g)
        {
            Image img = _image;
            Size imageSize = _imageSize;
            Point imageOffset = _imageOffset;
            FlipOrientation flip = _imageFlip;
            float rotate = _imageRotate;

            if (_checked)
            {
                img = CheckedImg();
                imageSize = CheckedSize();
                imageOffset = CheckedOfset();
                flip = CheckedState.ImageFlip;
                rotate = CheckedState.ImageRotate;
            }
            else
            {
                MouseState state = MouseState;

                switch (state)
                {
                    case MouseState.HOVER:
                        img = HoverImg();
                        imageSize = HoverSize();
                        imageOffset = HoverOfset();
                        flip = HoverState.ImageFlip;
                        rotate = HoverState.ImageRotate;
                        break;
                    case MouseState.DOWN:
                        img = PressedImg();
                        imageSize = PressedSize();
                        imageOffset = PressedOfset();
                        flip = PressedState.ImageFlip;
                        rotate = PressedState.ImageRotate;
                        break;
                }
            }

            if (img != null)
            {
                var position = imageOffset;
                // The rectangle starts at the chosen offset, and GetMiddleCoordinates for each
                // axis is added to it, using the image size and the control size.
                var rectangle = new Rectangle(position.X, position.Y, imageSize.Width, imageSize.Height);

                rectangle.X += GraphicsHelper.GetMiddleCoordinates(imageSize.Width, Width);
                rectangle.Y += GraphicsHelper.GetMiddleCoordinates(imageSize.Height, Height);

                g.DrawImage(GraphicsHelper.FlipRotateImage(img, flip, rotate), rectangle);
            }

            // The focus border is drawn only when IndicateFocus is on and the control has focus.
            // Its color comes from BackColor through GetModeColor.
            if (_indicateFocus && Focused)
                using (var brush = new SolidBrush(GraphicsHelper.GetModeColor(BackColor, Color.Black, Color.White, 30)))
                    GraphicsHelper.DrawBorder(g, brush, ClientRectangle, 1, DashStyle.Dot);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // When disabled, the image is first painted into an offscreen bitmap of the control's
            // size, then drawn in its disabled look at the origin. The temporary Graphics is
            // disposed before that bitmap is used.
            if (!Enabled)
            {
                using (var bitmap = new Bitmap(Width, Height))
                {
                    var graphics = Graphics.FromImage(bitmap);
                    PaintImages(graphics);
                    graphics.Dispose();
                    ControlPaint.DrawImageDisabled(e.Graphics, bitmap, 0, 0, Color.White);
                }
            }
            else
            {
                PaintImages(e.Graphics);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Explicit interface member that forwards to Control.Invalidate, so callers that only hold
        /// the IImageControl reference can ask for a repaint.
        /// </summary>
        void IImageControl.Invalidate()
        {
            Invalidate();
        }
    }
}
