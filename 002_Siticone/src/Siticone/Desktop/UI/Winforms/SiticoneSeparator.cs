/*
 * A WinForms control that draws one straight line through its centre, horizontal or vertical,
 * using a configurable color, pen width and dash pattern. The constructor sets the paint styles
 * and a default orientation, which also sets the control's size. Each property setter stores its
 * field and invalidates, so the next OnPaint reads the new values. When UseTransparentBackground
 * is set, OnPaintBackground first copies images of overlapping sibling controls onto the
 * background, before the line is drawn.
 */
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [Designer(typeof(SeparatorDesigner))]
    [Description("A Separator Control."), ToolboxItem(true)]
    public class SiticoneSeparator : Control, IControl
    {
        DashStyle fillStyle= DashStyle.Solid;
        bool useTransparentBackground = false;
        Orientation orientation;
        Color fillColor = Color.FromArgb(193, 200, 207);
        int fillThickness = 1;

        public SiticoneSeparator()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserMouse, true);
            // UserPaint with AllPaintingInWmPaint routes all painting through OnPaintBackground
            // and then OnPaint during WM_PAINT, and ResizeRedraw repaints the whole control after
            // a size change.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			// Setting DoubleBuffered also sets the double-buffer styles, so the helper's value
			// takes precedence over the line above.
			DoubleBuffered = GraphicsHelper.DoubleBuffered;
			SetOrientation(Orientation.Horizontal);
        }

        /// <summary>
        /// Replaces the current size with a default for the given direction, for example 10 wide by
        /// 200 high for Vertical.
        /// </summary>
        protected void SetOrientation(Orientation orientation)
        {
            this.orientation = orientation;
            if(orientation == Orientation.Vertical)
            {
                Size = new Size(10, 200);
            }else
            {
                Size = new Size(200, 10);
            }
        }

        public override Font Font { get => base.Font; set => base.Font = value; }
        public override string Text { get => base.Text; set => base.Text = value; }
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        // Properties
        public virtual bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        [DefaultValue(typeof(Color), "193, 200, 207"), Browsable(true)]
        [Description("The BackColor that will fill the control.")]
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

        [DefaultValue(1), Browsable(true)]
        [Description("The thickness of the separator control.")]
        public virtual int FillThickness
        {
            get
            {
                return fillThickness;
            }
            set
            {
                // Zero or negative values are ignored and the previous thickness is kept, so the
                // pen width is never below 1.
                if(value > 0)
                {
                    fillThickness = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(DashStyle.Solid), Browsable(true)]
        [Description("The css-style of the separator.")]
        public virtual DashStyle FillStyle
        {
            get
            {
                return fillStyle;
            }
            set
            {
                fillStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// the transparentbackground
        /// </summary>
        [DefaultValue(false), Browsable(true)]
        [Description("If true, the background will allow a transparent color.")]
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
        /// Imitates transparency by painting the siblings that lie behind this control and overlap
        /// it into this control's own graphics.
        /// </summary>
        void DrawTransparentBackground(Graphics g)
        {
            if (UseTransparentBackground)
            {
                int ownerIndex;
                if (Parent != null)
                {
                    ownerIndex = Parent.Controls.GetChildIndex(this);
                }
                else
                {
                    // Without a parent there are no siblings to copy, and BackColor is left
                    // unchanged.
                    return;
                }
                int current = ownerIndex + 1;
                int last = Parent.Controls.Count - 1;
                // Higher indices in Controls are further back in the z-order, so iterating
                // downward draws the back-most sibling first and nearer ones over it.
                for (int i = last; i >= current; i--)
                {
                    if(Parent.Controls[i] is Control ctl)
                    {
                        if (ctl.Visible && ctl.Bounds.IntersectsWith(Bounds) && ctl.Width > 0 && ctl.Height > 0)
                        {
                            Bitmap bitmap = new Bitmap(ctl.Width, ctl.Height, g);
                            ctl.DrawToBitmap(bitmap, ctl.ClientRectangle);
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            // Shifts the origin to the sibling's position relative to this
                            // control; for example, a sibling at Left 50 and this control at Left
                            // 80 gives an offset of -30.
                            g.TranslateTransform(ctl.Left - Left, ctl.Top - Top);
                            g.CompositingQuality = CompositingQuality.GammaCorrected;
                            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                            g.DrawImageUnscaled(bitmap, Point.Empty);
                            bitmap.Dispose();
                            // Undoes the shift so that the next sibling starts from an
                            // untranslated origin.
                            g.TranslateTransform(Left - ctl.Left, Top - ctl.Top);
                        }
                    }
                }

                // With SupportsTransparentBackColor enabled, a Transparent BackColor makes the
                // base background paint use the parent's background instead of a solid fill.
                if (this.BackColor != Color.Transparent)
                    BackColor = Color.Transparent;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base background is painted first so that the sibling images land on top of it.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            Invalidate();
            base.OnResize(e);
        }

		protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            // The pen is centred on the line, so a thicker line spreads equally to both sides of
            // the midpoint.
            using var pen = new Pen(FillColor, fillThickness);
            pen.DashStyle = fillStyle;
            if (orientation == Orientation.Vertical)
            {
                // Integer division rounds down for odd sizes; for example, a width of 11 gives x =
                // 5.
                int x = Width / 2;
                g.DrawLine(pen, x, 0, x, Height);
            }
            else
            {
                int y = Height / 2;
                g.DrawLine(pen, 0, y, Width, y);
            }
            // Calling the base last raises the Paint event after the line is drawn, so handlers
            // can draw over it.
            base.OnPaint(e);
        }
	}
}
