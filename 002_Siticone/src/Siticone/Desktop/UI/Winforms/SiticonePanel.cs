/*
 * A WinForms panel that paints its own fill and border, either as a rounded shape or a plain
 * rectangle, plus an optional extra per-side border and an optional see-through background copied
 * from sibling controls behind it. Each appearance setter stores its value and calls Invalidate,
 * so OnPaint redraws from the current field state. The BorderRadius setter also forwards the
 * radius to the shadow decoration object. AutoRoundedCorners derives the radius from the control's
 * smaller side and recomputes it on every resize. OnPaintBackground runs before OnPaint, so the
 * copied sibling image sits beneath the fill and borders.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(Panel))]
    [Description("An advanced panel control.")]
    public class SiticonePanel : Panel, IControl
    {
        public SiticonePanel()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer has the control paint
            // everything itself into one buffer. ResizeRedraw repaints the whole surface on
            // resize, which the size-dependent rounded shape needs. SupportsTransparentBackColor
            // is required before BackColor can be set to Color.Transparent, as
            // DrawTransparentBackground does.
            SetStyle(ControlStyles.UserPaint | 
                    ControlStyles.ResizeRedraw | 
                    ControlStyles.Selectable | 
                    ControlStyles.UserMouse | 
                    ControlStyles.SupportsTransparentBackColor |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer, true);
            // The shared helper setting decides the final double-buffering state and may turn off
            // what SetStyle enabled above.
            DoubleBuffered = GraphicsHelper.DoubleBuffered;
            // Both objects exist before any property setter can run; the BorderRadius setter
            // dereferences ShadowDecoration without a null check.
            _shadowDecoration = new ShadowDecoration(this);
            _customizableEdges = new CustomizableEdges
            {
                Parent = this
            };
        }

        #region Fields

        /// <summary>
        /// Holds the user's radius while automatic rounding is on, so switching it off can restore
        /// that value.
        /// </summary>
        private int _previousBorderRadius;
        private int _borderRadius;
        private Color _fillColor;
        private DashStyle _borderStyle;
        private bool _autoRoundedCorners;
        private Padding _customBorderThickness;
        private int _borderThickness;
        private bool _transparentBackground;
        private Color _borderColor;
        private Color _customBorderColor;
        private CustomizableEdges _customizableEdges;
        private ShadowDecoration _shadowDecoration;

        #endregion

        #region Properties

        [Description("If true, the border on the control is rounded off automatically.")]
        [Browsable(true)]
        [DefaultValue(false)]
        public virtual bool AutoRoundedCorners
        {
            get => _autoRoundedCorners;
            set
            {
                // The radius is saved only on a false-to-true change; setting true again keeps the
                // first saved value instead of capturing the auto-computed radius.
                if (!_autoRoundedCorners && value)
                    _previousBorderRadius = BorderRadius;
                _autoRoundedCorners = value;
                if (_autoRoundedCorners)
                {
                    SetAutoRoundedCorners();
                }
                else
                {
                    // Restores the saved radius, e.g. 8 before enabling auto rounding returns to 8
                    // afterwards.
                    BorderRadius = _previousBorderRadius;
                }
            }
        }

        private void SetAutoRoundedCorners()
        {
            if (AutoRoundedCorners)
            {
                // Uses the smaller side, e.g. 200x60 gives 60 / 2 - 1 = 29. A side of 1 gives -1,
                // which the BorderRadius setter clamps to 0.
                if (Width > Height)
                    BorderRadius = (Height / 2) - 1;
                else
                    BorderRadius = (Width / 2) - 1;
            }
        }

        /// <summary>
        /// LicenseManager reports Designtime while the control is hosted in the Visual Studio
        /// designer.
        /// </summary>
        public virtual bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        [Description("Style the control's border sides.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CustomizableEdgesConverter))]
        public virtual CustomizableEdges CustomizableEdges
        {
            get => _customizableEdges;
            set
            {
                // This is a reference comparison, so assigning the same instance again neither
                // re-parents it nor repaints.
                if (_customizableEdges != value)
                {
                    _customizableEdges = value;
                    if (_customizableEdges != null)
                    {
                        // Parent links the edges object back to this panel.
                        _customizableEdges.Parent = this;
                    }
                    Invalidate();
                }
            }
        }

        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        [DefaultValue(DashStyle.Solid)]
        [Browsable(true)]
        public DashStyle BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Shadow property of the control.")]
        [Browsable(true)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get => _shadowDecoration;
            set
            {
                // Unlike the other setters, this one does not repaint.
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

        [Description("The BackColor that will fill the control.")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "")]
        public virtual Color FillColor
        {
            get => _fillColor;
            set
            {
                _fillColor = value;
                Invalidate();
            }
        }

        [Description("The control's border color.")]
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        public virtual Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        [DefaultValue(0)]
        [Description("The border thickness. The higher the value, the thicker the border.")]
        [Browsable(true)]
        public virtual int BorderThickness
        {
            get => _borderThickness;
            set
            {
                _borderThickness = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "")]
        [Description("Additional border color.")]
        [Browsable(true)]
        public virtual Color CustomBorderColor
        {
            get => _customBorderColor;
            set
            {
                _customBorderColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("The thickness of the border. The higher the value, the thicker the border.")]
        [DefaultValue(typeof(Padding), "0, 0, 0, 0")]
        public virtual Padding CustomBorderThickness
        {
            get => _customBorderThickness;
            set
            {
                _customBorderThickness = value;
                Invalidate();
            }
        }

        [DefaultValue(0)]
        [Description("The curve angle of the control on all angles.")]
        [Browsable(true)]
        public virtual int BorderRadius
        {
            get => _borderRadius;
            set
            {
                // Negative values clamp to 0, and a radius of 0 makes OnPaint take the rectangular
                // drawing branch.
                _borderRadius = (value < 0) ? 0 : value;
                ShadowDecoration.SetBorderRadius(_borderRadius);
                Invalidate();
            }
        }

        [DefaultValue(false)]
        [Description("If true, the background will allow a transparent color.")]
        [Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get => _transparentBackground;
            set
            {
                _transparentBackground = value;
                Invalidate();
            }
        }

        #endregion

        #region Functions

        private void DrawTransparentBackground(Graphics g)
        {
            // Does nothing unless transparency is enabled.
            if (UseTransparentBackground)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.GammaCorrected;
                if (Parent != null)
                {
                    // Setting BackColor invalidates the control, so this check keeps it from being
                    // reassigned on every paint.
                    if (BackColor != Color.Transparent)
                    {
                        BackColor = Color.Transparent;
                    }
                    // Draws the parts of the controls behind this panel in the parent, giving the
                    // appearance of transparency.
                    GraphicsHelper.DrawSiblingsBehind(this, g);
                }
            }
        }

        #endregion

        #region Events

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints BackColor and BackgroundImage first, so the sibling image is
            // drawn over them.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;

            if (BorderRadius > 0)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // The rounded fill helper is given twice the radius, e.g. 20 for a radius of 10.
                // DrawRoundBorder below is given the radius itself.
                var path = GraphicsHelper.RoundRect(GraphicsHelper.CorrectControlFillShapeIfNeeded(ClientRectangle), BorderRadius * 2, CustomizableEdges);
                g.FillPath(new SolidBrush(FillColor), path);

                g.SmoothingMode = SmoothingMode.HighQuality;

                // The configured dash style is used when there is a background image or a nonzero
                // thickness. With no image and a thickness of 0, the border is drawn Solid
                // instead.
                if (!(BackgroundImage == null & BorderThickness == 0))
                {
                    GraphicsHelper.DrawRoundBorder(g, new SolidBrush(BorderColor),
                        ClientRectangle, BorderRadius, BorderThickness, BorderStyle, CustomizableEdges);
                }
                else
                {
                    GraphicsHelper.DrawRoundBorder(g, new SolidBrush(BorderColor),
                        ClientRectangle, BorderRadius, BorderThickness, DashStyle.Solid, CustomizableEdges);
                }
            }
            else
            {
                // With a radius of 0, the fill and the border follow the full client rectangle.
                g.FillRectangle(new SolidBrush(FillColor), ClientRectangle);
                GraphicsHelper.DrawBorder(g, new SolidBrush(BorderColor), ClientRectangle, BorderThickness, BorderStyle);
            }

            // Runs after either branch, so the extra per-side border lies on top of the main
            // border.
            GraphicsHelper.CustomBorder(g, CustomBorderColor, ClientRectangle, CustomBorderThickness, BorderRadius, CustomizableEdges);

            // The base call raises the Paint event, so user handlers draw over everything painted
            // above.
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            Invalidate();
            base.OnResize(e);
            // Runs after the base resize so the new Width and Height are used. If the radius
            // changes, the BorderRadius setter invalidates again.
            SetAutoRoundedCorners();
        }

        public void DefWndProc(Message m)
        {
            // The message is received by value, so changes the default procedure makes to m, such
            // as its Result, are not seen by the caller.
            base.DefWndProc(ref m);
        }

        #endregion
    }
}
