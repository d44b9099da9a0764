/*
 * A WinForms control that paints one of five shapes: polygon, ellipse, rectangle, triangle or
 * line. On each paint it draws the chosen shape with ShapeDrawingHelper into a new bitmap the size
 * of the control. The shape sits inside a centred area scaled by Zoom. The bitmap is then flipped
 * and rotated through GraphicsHelper and stretched over the client area. Every property setter
 * stores its value, clamps some inputs and calls Invalidate, so the next paint uses the new state.
 * When the transparent-background flag is set, background painting forces BackColor to Transparent
 * and draws the sibling controls that lie behind this one.
 */
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Suite;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#pragma warning disable CS1591
namespace Siticone.Desktop.UI.WinForms
{
    [Designer(typeof(Siticone.Desktop.UI.Designer.ShapesDesigner))]
    public class SiticoneShapes : Control
    {
        /// <summary>
        /// Enum and bool fields start at their zero values: Solid for DashStyle, Flat for LineCap
        /// and Horizontal for Orientation, matching the DefaultValue attributes below.
        /// </summary>
        private DashStyle _BorderStyle;
        private float _Rotate;
        private FlipOrientation _Flip;
        private CustomizableEdges _RoundedEdges;
        private Orientation _LineOrientation;
        private LineCap _LineStartCap;
        private LineCap _LineEndCap;
        private DashStyle _LineStyle;
        private bool _UseTransparentBackground;
        /// <summary>
        /// These initial colours must stay equal to the DefaultValue strings on FillColor and
        /// BorderColor, or the designer will treat the defaults as changed values.
        /// </summary>
        private Color _FillColor = Color.FromArgb(170, 170, 251);
        private Color _BorderColor = Color.FromArgb(93, 93, 166);
        private int _BorderThickness = 2;
        private int _LineThickness = 5;
        private int _RoundedRadius = 20;
        /// <summary>
        /// Percentage of the control's width and height that the shape's drawing area takes up; see
        /// ZoomRange.
        /// </summary>
        private int _Zoom = 80;
        private int _PolygonSides = 5;
        private int _PolygonSkip = 1;
        private ShapeType _Shape = ShapeType.Polygon;

        public SiticoneShapes()
        {
            // Not selectable, so the control does not take keyboard focus.
            SetStyle(ControlStyles.Selectable, false);
            // ResizeRedraw repaints the whole control on resize because the shape depends on its
            // size. SupportsTransparentBackColor is required before BackColor can be set to
            // Color.Transparent, which DrawTransparentBackground does.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = GraphicsHelper.DoubleBuffer;
            // Gives the edges object a reference back to this control; the RoundedEdges setter
            // repeats this for replacement objects.
            _RoundedEdges = new CustomizableEdges() { _Owner = this };
            Size = new Size(200, 200);
        }

        private Rectangle ZoomRange
        {
            get
            {
                // Integer maths centres the scaled area. For example, 200x200 at Zoom 80 gives
                // width 160 and x = 100 - 80 = 20, so the area is (20,20,160,160). A Zoom above
                // 100 gives an area larger than the control with a negative origin.
                int width = Width * Zoom / 100;
                int height = Height * Zoom / 100;
                int x = Width / 2 - width / 2;
                int y = Height / 2 - height / 2;
                return new Rectangle(x, y, width, height);
            }
        }

        private Bitmap PolygonImage()
        {
            // Each image method creates a new control-sized bitmap and disposes only its Graphics;
            // OnPaint disposes the bitmap after drawing it.
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics graph = Graphics.FromImage(bmp);
            ShapeDrawingHelper.DrawBorder(graph, _FillColor, _BorderColor, _BorderThickness, _BorderStyle, _PolygonSides, _PolygonSkip, ZoomRange);
            graph.Dispose();
            return bmp;
        }

        private Bitmap EllipseImage()
        {
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics graph = Graphics.FromImage(bmp);
            ShapeDrawingHelper.DrawPill(graph, _FillColor, _BorderColor, _BorderThickness, _BorderStyle, ZoomRange);
            graph.Dispose();
            return bmp;
        }

        private Bitmap TriangleImage()
        {
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics graph = Graphics.FromImage(bmp);
            // The triangle uses the polygon routine with 3 sides and a skip of 1, ignoring
            // PolygonSides and PolygonSkip.
            ShapeDrawingHelper.DrawBorder(graph, _FillColor, _BorderColor, _BorderThickness, _BorderStyle, 3, 1, ZoomRange);
            graph.Dispose();
            return bmp;
        }

        private Bitmap RectImage()
        {
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics graph = Graphics.FromImage(bmp);
            // Only the Rectangle shape uses RoundedRadius and RoundedEdges.
            ShapeDrawingHelper.DrawRoundBorder(graph, _FillColor, _BorderColor, _BorderThickness, _BorderStyle, _RoundedRadius, _RoundedEdges, ZoomRange);
            graph.Dispose();
            return bmp;
        }

        private Bitmap LineImage()
        {
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics graph = Graphics.FromImage(bmp);
            // The line is drawn in FillColor with LineThickness; the border colour, thickness and
            // style are not used here.
            ShapeDrawingHelper.DrawHorizontalLineAlignedCenter(graph, _FillColor, _LineThickness, _LineStyle, _LineOrientation, _LineStartCap, _LineEndCap, ZoomRange);
            graph.Dispose();
            return bmp;
        }

        private void DrawTransparentBackground(Graphics graph)
        {
            // When the flag is off, only the base background painting happens.
            if(_UseTransparentBackground)
            {
                graph.SmoothingMode = SmoothingMode.AntiAlias;
                graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graph.CompositingQuality = CompositingQuality.GammaCorrected;

                // Assigning only when different avoids setting BackColor again on every background
                // paint.
                if(BackColor != Color.Transparent)
                    BackColor = Color.Transparent;

                // Without a parent there are no siblings to draw behind the control.
                if(Parent == null)
                    return;

                GraphicsHelper.DrawSiblingsBehind(this, graph);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints BackColor first, then siblings are drawn over it when
            // transparency is on.
            base.OnPaintBackground(e);

            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap bitmap = null;
            // Shape selects which render method produces the bitmap for this paint.
            switch(_Shape)
            {
                case ShapeType.Polygon:
                    bitmap = PolygonImage();
                    break;
                case ShapeType.Ellipse:
                    bitmap = EllipseImage();
                    break;
                case ShapeType.Rectangle:
                    bitmap = RectImage();
                    break;
                case ShapeType.Triangle:
                    bitmap = TriangleImage();
                    break;
                case ShapeType.Line:
                    bitmap = LineImage();
                    break;
            }
            // The bitmap has the same size as the control, so stretching the flipped and rotated
            // image to ClientRectangle keeps its scale.
            e.Graphics.DrawImage(GraphicsHelper.FlipRotateImage(bitmap, _Flip, _Rotate), ClientRectangle);
            bitmap.Dispose();
            base.OnPaint(e);
        }

        [DefaultValue(typeof(Color), "170, 170, 251"), Browsable(true), Description("The BackColor that will fill the control.")]
        public virtual Color FillColor
        {
            get => _FillColor;
            // FillColor fills the closed shapes and is also the stroke colour of the Line shape.
            set
            {
                _FillColor = value;
                Invalidate();
            }
        }

        [DefaultValue(DashStyle.Solid), Browsable(true)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public virtual DashStyle BorderStyle
        {
            get => _BorderStyle;
            set
            {
                _BorderStyle = value;
                Invalidate();
            }
        }
        [DefaultValue(typeof(Color), "93, 93, 166"), Browsable(true), Description("The control's border color.")]
        public virtual Color BorderColor
        {
            get => _BorderColor;
            set
            {
                _BorderColor = value;
                Invalidate();
            }
        }

        [DefaultValue(2), Browsable(true), Description("The border thickness. The higher the value, the thicker the border.")]
        public virtual int BorderThickness
        {
            get => _BorderThickness;
            // The value is passed to the helpers unchanged, with no lower bound.
            set
            {
                _BorderThickness = value;
                Invalidate();
            }
        }

        [DefaultValue(5), Browsable(true)]
        public virtual int LineThickness
        {
            get => _LineThickness;
            set
            {
                // Values below 1 are clamped, so 0 or -3 become 1.
                _LineThickness = value < 1 ? 1 : value;
                Invalidate();
            }
        }

        [DefaultValue(0), Browsable(true)]
        public virtual float Rotate
        {
            get => _Rotate;
            set
            {
                if(value != _Rotate)
                {
                    // Out-of-range angles are reset rather than wrapped: 370 and -90 both become
                    // 0.
                    _Rotate = value > 360 || value < 0 ? 0 : value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(FlipOrientation.None), Browsable(true)]
        public virtual FlipOrientation Flip
        {
            get => _Flip;
            set
            {
                if(_Flip != value)
                {
                    _Flip = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(20), Browsable(true)]
        public virtual int RoundedRadius
        {
            get => _RoundedRadius;
            set
            {
                // Radii below 2 are raised to 2.
                _RoundedRadius = value < 2 ? 2 : value;
                Invalidate();
            }
        }

        public int Zoom
        {
            get => _Zoom;
            set
            {
                // Only a lower bound of 1 applies, so values above 100 enlarge the area past the
                // control's edges.
                _Zoom = value < 1 ? 1 : value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true)]
        public virtual CustomizableEdges RoundedEdges
        {
            get => _RoundedEdges;
            set
            {
                if(_RoundedEdges != value)
                {
                    // A replacement edges object is pointed back at this control. Null is accepted
                    // and skips that step.
                    _RoundedEdges = value;
                    if(_RoundedEdges != null)
                        _RoundedEdges._Owner = this;
                    Invalidate();
                }
            }
        }

        [DefaultValue(Orientation.Horizontal)]
        public Orientation LineOrientation
        {
            get => _LineOrientation;
            set
            {
                // Only the Line shape reads this orientation.
                _LineOrientation = value;
                Invalidate();
            }
        }

        [DefaultValue(5)]
        public int PolygonSides
        {
            get => _PolygonSides;
            set
            {
                // Values below 2 become 2. Sides and skip are used only by the Polygon shape.
                _PolygonSides = value < 2 ? 2 : value;
                Invalidate();
            }
        }

        public int PolygonSkip
        {
            get => _PolygonSkip;
            set
            {
                // Values below 1 become 1.
                _PolygonSkip = value < 1 ? 1 : value;
                Invalidate();
            }
        }

        [DefaultValue(LineCap.Flat), Browsable(true)]
        public virtual LineCap LineStartCap
        {
            get => _LineStartCap;
            set
            {
                // Start and end caps apply only to the Line shape.
                _LineStartCap = value;
                Invalidate();
            }
        }

        [DefaultValue(LineCap.Flat), Browsable(true)]
        public virtual LineCap LineEndCap
        {
            get => _LineEndCap;
            set
            {
                _LineEndCap = value;
                Invalidate();
            }
        }

        [DefaultValue(DashStyle.Solid), Browsable(true)]
        public virtual DashStyle LineStyle
        {
            get => _LineStyle;
            set
            {
                // LineStyle dashes the Line shape, while BorderStyle dashes the outlines of the
                // closed shapes.
                _LineStyle = value;
                Invalidate();
            }
        }
        [DefaultValue(false), Description("If true, the background will allow a transparent color."), Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get => _UseTransparentBackground;
            set
            {
                // Once this is set, the next background paint changes BackColor to Transparent.
                _UseTransparentBackground = value;
                Invalidate();
            }
        }
        [DefaultValue(ShapeType.Polygon)]
        public ShapeType Shape
        {
            get => _Shape;
            set
            {
                // Takes effect on the next paint, when OnPaint switches on this value.
                _Shape = value;
                Invalidate();
            }
        }
    }
}
