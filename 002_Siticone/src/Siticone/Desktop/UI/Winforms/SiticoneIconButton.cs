/*
 * Draws a filled, optionally rounded button with an up arrow above a down arrow, and splits clicks
 * by height. OnMouseMove stores the pointer position, and OnMouseDown reads that stored point to
 * raise LeftClick for the upper half or RightClick otherwise. OnPaint renders the background
 * through GenerateButton into a bitmap wider than the control, then draws two arrow bitmaps from
 * GenerateArrow in ForeColor. Border colour, radius, thickness and style come from the base class,
 * and CustomizableEdges selects which edges are rounded. Getting focus raises FocusReceived.
 */
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    internal class SiticoneIconButton : SiticoneControlBase
    {
        private CustomizableEdges borderEdges;
        private Color fillColor;
        private Point mousePoint;
        public SiticoneIconButton()
          : base()
        {
            // SetStyle turns OptimizedDoubleBuffer on, but the DoubleBuffered assignment on the
            // next line runs later and decides the final buffering setting.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.OptimizedDoubleBuffered;
            borderEdges = new CustomizableEdges();
        }
        [Description("Style the control's border sides.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(Siticone.Desktop.UI.WinForms.CustomizableEdgesConverter))]
        [Browsable(true)]
        public virtual CustomizableEdges CustomizableEdges
        {
            get => borderEdges;
            // Assigning the same instance does nothing. A new non-null instance gets this control
            // as its Owner, and any change repaints.
            set
            {
                if (borderEdges != value)
                {
                    borderEdges = value; 
                    if (borderEdges != null)
                        borderEdges.Owner = this;
                    Invalidate();
                }
            }
        }
        [DefaultValue(typeof(Color), "")]
        [Browsable(true)]
        public Color FillColor
        {
            get => fillColor;
            set
            {
                fillColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Uses integer division, so for Height 41 the midpoint is 20 and a click at Y = 20 counts
        /// as the lower half.
        /// </summary>
        private bool IsUpperHalf(Point point)
        {
            if (point.Y < Height / 2)
                    return true;
            return false;
        }
        private bool IsLowerHalf(Point point)
        {
            if (point.Y > Height / 2)
                return true;
            return false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            mousePoint = e.Location;
            base.OnMouseMove(e);
        }
        /// <summary>
        /// The half is decided from the point last stored by OnMouseMove, not from e.Location.
        /// Before any move has been seen that point is (0,0), which reads as the upper half.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (IsUpperHalf(this.mousePoint))
                OnLeftClick(EventArgs.Empty);
            else
                OnRightClick(EventArgs.Empty);
        }
        /// <summary>
        /// Fires when the upper half of the control is clicked
        /// </summary>
        public event EventHandler LeftClick;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnLeftClick(EventArgs e)
        {
            if (this.LeftClick == null)
                return;
            this.LeftClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires when the lower half of the control is clicked
        /// </summary>
        public event EventHandler RightClick;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnRightClick(EventArgs e)
        {
            if (this.RightClick == null)
                return;
            this.RightClick(this, EventArgs.Empty);
        }
        /// <summary>
        /// The bitmap is Height pixels wider than the control. OnPaint draws it starting at x =
        /// -Height, so the left edge and its rounded corners fall outside the control and only the
        /// right corners show.
        /// </summary>
        private Image GenerateButton()
        {
            int width = Height + Width;
            int height = Height;
            Bitmap bitmap = new Bitmap(width, height);
            using Graphics graphics = Graphics.FromImage(bitmap);
            using SolidBrush fillBrush = new SolidBrush(FillColor), borderBrush = new SolidBrush(BorderColor);
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            if (BorderRadius <= 0)
            {
                graphics.FillRectangle(fillBrush, rect);
                Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.DrawBorder(graphics, borderBrush, rect, BorderThickness, BorderStyle);
            }
            else
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using GraphicsPath graphicsPath = Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.RoundRect(Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.AdjustBounds(rect), BorderRadius * 2, borderEdges);
                graphics.FillPath(fillBrush, graphicsPath);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                // With no background image and zero thickness the border is drawn Solid; otherwise
                // the configured BorderStyle applies.
                if (BackgroundImage == null & BorderThickness == 0)
                    Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.DrawRoundBorder(graphics, borderBrush, rect, BorderRadius, BorderThickness, DashStyle.Solid, CustomizableEdges);
                else
                    Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.DrawRoundBorder(graphics, borderBrush, rect, BorderRadius, BorderThickness, BorderStyle, CustomizableEdges);
            }
            return bitmap;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            using (Image button = GenerateButton())
                graphics.DrawImage(button, new Rectangle(-Height, 0, Width + Height, Height));
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            #region Arrow Icon
            using Image image1 = GenerateArrow(ForeColor), image2 = GenerateArrow(ForeColor);
            // GenerateArrow's triangle points down; rotating 180° and flipping horizontally
            // mirrors it vertically, so image1 is the up arrow.
            image1.RotateFlip(RotateFlipType.Rotate180FlipX);
            // Both arrows share an x offset that moves left as BorderRadius grows. For example,
            // with Width 30, Height 40 and BorderRadius 0 the arrows sit at x = 11, the up arrow
            // at y = 7 and the down arrow at y = 19, each drawn 15×15.
            graphics.DrawImage(image1, new Rectangle(this.Width / 2 - (4 + BorderRadius / 10), this.Height / 2 - 13, 15, 15));
            graphics.DrawImage(image2, new Rectangle(this.Width / 2 - (4 + BorderRadius / 10), this.Height / 2 - 1, 15, 15));
            #endregion
            // Called after the custom drawing, so handlers attached to Paint draw on top of the
            // button.
            base.OnPaint(e);
        }
        private Bitmap GenerateArrow(Color arrowColor)
        {
            // In the 20×20 bitmap the vertices are (0,8), (11,8) and (5,14): a downward-pointing
            // triangle in the upper-left area.
            Point[] points = { new Point(20 - 20, 20 / 2 - 2), new Point(20 - 9, 20 / 2 - 2), new Point(20 - 15, 20 / 2 + 4) };
            Bitmap b = new Bitmap(20, 20);
            using Graphics g = Graphics.FromImage(b);
            using SolidBrush brush = new SolidBrush(arrowColor);
            g.FillPolygon(brush, points);
            return b;
        }

        /// <summary>
        /// Fires when the control receives focus
        /// </summary>
        public event EventHandler FocusReceived;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnFocusReceived(EventArgs e)
        {
            if (this.FocusReceived == null)
                return;
            this.FocusReceived(this, EventArgs.Empty);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            // FocusReceived handlers run before the base GotFocus processing.
            OnFocusReceived(e);
            base.OnGotFocus(e);
        }
    }
}
