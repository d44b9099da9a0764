/*
 * A WinForms container that paints its own background: a filled shape plus a drop shadow. When a
 * blur amount is set, the shape is a rounded, anti-aliased path; otherwise it is a plain
 * rectangle. When transparent background is on and the control has a parent, the background pass
 * forces BackColor to transparent and draws the sibling controls behind it, so they show through.
 * Only the transparency setter invalidates, so changes to colours, blur, offset or corners appear
 * on the next repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Helpers;

namespace Siticone.Desktop.UI
{
    [ToolboxItem(true)]
    internal class DesktopContainerControl : ContainerControl
    {
        private bool transparent_background;
        private Color fill_color;
        private Color shadow_color;
        private int blur_amount;
        private int offset;
        private DashStyle shadow_style = DashStyle.Solid;
        private RoundRect.CornerSettings corner_settings = new RoundRect.CornerSettings();

        public DesktopContainerControl()
        {
            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaintBackground and
            // OnPaint, and SupportsTransparentBackColor is what lets BackColor be set to
            // Color.Transparent further down.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                          ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
        }

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("If true, the background will allow a transparent color.")]
        public virtual bool Transparent_Background { get { return transparent_background; } set { transparent_background = value; this.Invalidate(); } }

        private void DrawTransparentBackground(Graphics graphics)
        {
            if (this.Transparent_Background)
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.CompositingQuality = CompositingQuality.GammaCorrected;

                if (this.Parent != null)
                {
                    // Assigning only when the value differs keeps the property change to a single
                    // one instead of repeating it on every paint.
                    if (BackColor != Color.Transparent)
                        BackColor = Color.Transparent;

                    // This runs after the base background fill, so the siblings' pixels are drawn
                    // over it.
                    GraphicsHelper.DrawSiblingsBehind(this, graphics);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call fills with BackColor first; any transparent-background drawing then
            // goes on top.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        public Color Background_Color { get { return fill_color; } set { fill_color = value; } }
        public Color Shadow_Color { get { return shadow_color; } set { shadow_color = value; } }
        public int Blur_Amount { get { return blur_amount; } set { blur_amount = value; } }
        public int Shadow_Offset { get { return offset; } set { offset = value; } }
        public RoundRect.CornerSettings Corner_Settings { get { return corner_settings; } set { corner_settings = value; } }

        /// <summary>
        /// This style lives in the shadow_style field and is passed to both shadow routines in
        /// OnPaint.
        /// </summary>
        public virtual DashStyle BackgroundDashStyle { get { return shadow_style; } set { shadow_style = value; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            if (this.Blur_Amount > 0)
            {
                // The radius argument is twice the blur amount, so a Blur_Amount of 5 rounds the
                // fill path with 10.
                GraphicsPath path = RoundRect.Draw(RoundRect.Rectangles((RectangleF)this.ClientRectangle), this.Blur_Amount * 2, this.Corner_Settings);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillPath(new SolidBrush(this.Background_Color), path);
                RoundRect.Draw_Shadow(graphics, new SolidBrush(this.Shadow_Color), this.ClientRectangle, this.Blur_Amount,
                    this.Shadow_Offset, this.BackgroundDashStyle, this.Corner_Settings);
            }
            else
            {
                graphics.SmoothingMode = SmoothingMode.Default;
                graphics.FillRectangle(new SolidBrush(this.Background_Color), this.ClientRectangle);
                RoundRect.Draw_Shadow_Rectangle(graphics, new SolidBrush(this.Shadow_Color), this.ClientRectangle,
                    this.Shadow_Offset, this.BackgroundDashStyle);
            }
            // Calling the base last raises Paint handlers after the fill and shadow, so their
            // drawing lands on top.
            base.OnPaint(e);
        }
    }
}
