/*
 * A WinForms container that paints itself. It fills its client area with FillColor, either as a
 * plain rectangle or, when BorderRadius is above zero, as a rounded path, then draws the main
 * border and a second custom border on top. It can also paint sibling controls behind itself to
 * imitate transparency. Property setters store the value and call Invalidate, so OnPaint redraws
 * from the current fields. BorderRadius also sets the shadow's radius, and AutoRoundedCorners
 * recalculates the radius from the size on each resize, keeping the earlier manual radius so it
 * can be restored.
 */
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(Panel))]
    [ToolboxItem(true)]
    public class SiticoneContainerControl : ContainerControl, IControl
    {
        /// <summary>
        /// Holds the BorderRadius from just before AutoRoundedCorners was switched on, so switching
        /// it off can put that radius back.
        /// </summary>
        private int originalBorderRadius;
        private int borderRadius;
        private bool autoRoundedCorners;
        private CustomizableEdges customizableEdges;
        private DashStyle borderStyle;
        private ShadowDecoration shadowDecoration;
        private Color borderColor;
        private int borderThickness;
        private Color customBorderColor;
        private Padding customBorderThickness;
        private bool transparentBackground;
        private Color fillColor = Color.White;

        public SiticoneContainerControl()
        {
            // With UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer, OnPaintBackground
            // and OnPaint draw everything into one buffer. ResizeRedraw repaints the whole surface
            // on size changes, so the rounded path is redrawn to the new bounds.
            SetStyle(ControlStyles.UserPaint
                    | ControlStyles.ResizeRedraw
                    | ControlStyles.UserMouse
                    | ControlStyles.SupportsTransparentBackColor
                    | ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.OptimizedDoubleBuffer, true);

            // The container cannot be selected, so it does not take focus itself.
            SetStyle(ControlStyles.Selectable, false);

            DoubleBuffered = GraphicsHelper.AntiAlias;

            customizableEdges = new CustomizableEdges();
            // The edges object gets this control as its sender, as the CustomizableEdges setter
            // also does for any new non-null value.
            customizableEdges.SiticoneSender = this;

            Size = new Size(200, 200);

            // ShadowDecoration must exist before any BorderRadius assignment, because that setter
            // writes the shadow's Radius. The Size assignment above already runs OnResize, but
            // AutoRounds does nothing there because autoRoundedCorners is still false.
            shadowDecoration = new ShadowDecoration(this);
        }

        [DefaultValue(false)]
        [Description("If true, the border on the control is rounded off automatically.")]
        [Browsable(true)]
        public virtual bool AutoRoundedCorners
        {
            get => autoRoundedCorners;
            set
            {
                // The radius is saved only on the false-to-true change, so setting true again does
                // not overwrite it with the automatic radius.
                if (!autoRoundedCorners && value)
                    originalBorderRadius = BorderRadius;

                autoRoundedCorners = value;

                if (!value)
                    BorderRadius = originalBorderRadius;

                AutoRounds();
            }
        }

        private void AutoRounds()
        {
            if (autoRoundedCorners)
            {
                // Uses half the shorter side minus one. For example, a 200 by 60 control gives (60
                // / 2) - 1 = 29. OnPaint doubles this to a diameter of 58, which fits inside the
                // height of 60.
                if (Width > Height)
                    BorderRadius = (Height / 2) - 1;
                else
                    BorderRadius = (Width / 2) - 1;
            }
        }

        /// <summary>
        /// Reads the static license manager's usage mode rather than the control's Site.
        /// </summary>
        public virtual bool IsDesignMode => LicenseManager.UsageMode.Equals(LicenseUsageMode.Designtime);

        [Description("Style the control's border sides.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ShadowDecorationCustomizableEdgesConverter))]
        [Browsable(true)]
        public virtual CustomizableEdges CustomizableEdges
        {
            get => customizableEdges;
            set
            {
                if (customizableEdges != value)
                {
                    customizableEdges = value;

                    if (value != null)
                        value.SiticoneSender = this;

                    Invalidate();
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(DashStyle.Solid)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public DashStyle BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Shadow property of the control.")]
        public virtual ShadowDecoration ShadowDecoration
        {
            get => shadowDecoration;
            set
            {
                if (shadowDecoration != value)
                {
                    shadowDecoration = value;

                    if (value != null)
                        value.Parent = this;
                }
            }
        }

        [Description("The BackColor that will fill the control.")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "White")]
        public virtual Color FillColor
        {
            get => fillColor;
            set {
                fillColor = value;
                Invalidate();
            }
        }

        [Description("The control's border color.")]
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        public virtual Color BorderColor
        {
            get => borderColor;
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        [Description("The border thickness. The higher the value, the thicker the border.")]
        [Browsable(true)]
        [DefaultValue(0)]
        public virtual int BorderThickness
        {
            get => borderThickness;
            set
            {
                borderThickness = value;
                Invalidate();
            }
        }
        [Description("Additional border color.")]
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        public virtual Color CustomBorderColor
        {
            get => customBorderColor;
            set
            {
                customBorderColor = value;
                Invalidate();
            }
        }

        [Description("The thickness of the border. The higher the value, the thicker the border.")]
        [DefaultValue(typeof(Padding), "0, 0, 0, 0")]
        [Browsable(true)]
        public virtual Padding CustomBorderThickness
        {
            get => customBorderThickness;
            set
            {
                customBorderThickness = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("The curve angle of the control on all angles.")]
        [DefaultValue(0)]
        public virtual int BorderRadius
        {
            get => borderRadius;
            set
            {
                // Negative values are clamped, so -5 becomes 0 and OnPaint takes the plain
                // rectangle branch. The shadow radius always gets the clamped value.
                borderRadius = value < 0 ? 0 : value;
                ShadowDecoration.Radius = borderRadius;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        [Description("If true, the background will allow a transparent color.")]
        [Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get => transparentBackground;
            set
            {
                transparentBackground = value;
                Invalidate();
            }
        }

        private void DrawTransparentBackground(Graphics g)
        {
            if (transparentBackground)
            {
                g.CompositingQuality = CompositingQuality.GammaCorrected;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Sibling drawing needs a parent. Without one, only the quality settings above are
                // applied.
                if (Parent == null)
                    return;

                // The check avoids reassigning BackColor, and the repaint that follows, on every
                // paint once it is already transparent.
                if (BackColor != Color.Transparent)
                    BackColor = Color.Transparent;

                GraphicsHelper.DrawSiblingsBehind(this, g);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base class paints BackColor first, then the siblings behind are drawn over it
            // when transparency is on.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            using var fillBrush = new SolidBrush(fillColor);
            using var borderBrush = new SolidBrush(borderColor);

            // A radius of zero or less uses square corners: a rectangle fill and a straight
            // border.
            if (borderRadius <= 0)
            {
                graphics.FillRectangle(fillBrush, ClientRectangle);
                GraphicsHelper.DrawBorder(graphics, borderBrush, ClientRectangle, borderThickness, borderStyle);
            }
            else
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // RoundRect is given a diameter, so the radius is doubled. Because the
                // multiplication is checked, an extremely large radius throws OverflowException
                // instead of wrapping to a negative size.
                using var path = GraphicsHelper.RoundRect(GraphicsHelper.AdjustRectangle(ClientRectangle), checked(borderRadius * 2), CustomizableEdges);

                graphics.FillPath(fillBrush, path);
                graphics.SmoothingMode = SmoothingMode.HighQuality;

                // The non-short-circuit & evaluates both sides. The border is drawn solid only
                // when there is no background image and the thickness is 0. In every other case
                // the configured BorderStyle is used.
                if (BackgroundImage == null & borderThickness == 0)
                    GraphicsHelper.DrawRoundBorder(graphics, borderBrush, ClientRectangle, borderRadius, borderThickness, DashStyle.Solid, CustomizableEdges);
                else
                    GraphicsHelper.DrawRoundBorder(graphics, borderBrush, ClientRectangle, borderRadius, borderThickness, borderStyle, CustomizableEdges);
            }

            // The custom border is drawn after the fill and main border, with a thickness per side
            // taken from the Padding, so it appears above both.
            GraphicsHelper.DrawBorder(graphics, customBorderColor, ClientRectangle, customBorderThickness, borderRadius, CustomizableEdges);

            // The base call comes last, so Paint event handlers draw over the control's own
            // painting.
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            Invalidate();
            base.OnResize(e);
            // The radius is recalculated after the base resize handling, from the new Width and
            // Height. When AutoRoundedCorners is on, the BorderRadius setter invalidates again.
            AutoRounds();
        }

        /// <summary>
        /// Makes the protected DefWndProc public. The Message is received by value, so any Result
        /// the base sets changes only this local copy, not the caller's message.
        /// </summary>
        public void DefWndProc(Message m)
        {
            base.DefWndProc(ref m);
        }
    }
}
