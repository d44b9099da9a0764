/*
 * Draws a configurable shape (ellipse, polygon, rectangle, line or rounded rectangle) onto another
 * control by subscribing to that control's Paint event. On each paint, the chosen shape is
 * rendered into a new bitmap of Size at the origin through ShapeDrawingHelper. That bitmap goes
 * through GraphicsHelper.FlipRotateImage, and the result is drawn at Location on the target's
 * surface. Property setters store their value and invalidate the target, some only when the value
 * changes, so the next paint reflects the change. Nothing is cached between paints, and nothing is
 * drawn until TargetControl is set.
 */
#pragma warning disable 

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Derives from Component rather than Control, so it has no surface of its own and can appear
    /// only by painting inside the target's Paint event.
    /// </summary>
    public class SiticoneShapesTool : Component
    {
        private IContainer _components;

        /// <summary>
        /// Control whose Paint event this component handles; while it is null, no shape is drawn
        /// anywhere.
        /// </summary>
        private Control _targetControl;

        private Color _fillColor = Color.FromArgb(170, 170, 251);

        private Color _borderColor = Color.FromArgb(93, 93, 166);

        private int _borderThickness = 2;

        private int _lineThickness = 5;

        /// <summary>
        /// Not initialised, so it starts at DashStyle's zero value, Solid, which matches the
        /// DefaultValue on BorderStyle.
        /// </summary>
        private DashStyle _borderStyle;

        /// <summary>
        /// Angle in degrees handed to FlipRotateImage; the setter keeps it within 0 to 360.
        /// </summary>
        private float _rotate;

        private int _roundedRadius = 20;

        private FlipOrientation _flip;

        /// <summary>
        /// Used only by the rounded-rectangle drawing; its Parent is kept pointing at the current
        /// target by both TargetControl and RoundedEdges.
        /// </summary>
        private CustomizableEdges _roundedEdges;

        private int _polygonSides = 5;

        private Orientation _lineOrientation = Orientation.Horizontal;

        private LineCap _lineStartCap = LineCap.Flat;

        private LineCap _lineEndCap = LineCap.Flat;

        /// <summary>
        /// Offset of the shape's top-left corner in the target's client coordinates.
        /// </summary>
        private Point _location = new Point(0, 0);

        private Size _size = new Size(200, 200);

        /// <summary>
        /// Passed together with _polygonSides to the polygon drawing; the setter keeps it at 1 or
        /// more.
        /// </summary>
        private int _polygonSkip = 1;

        private ShapeType _shape = ShapeType.Polygon;

        private DashStyle _lineStyle = DashStyle.Solid;

        public SiticoneShapesTool()
        {
            _roundedEdges = new CustomizableEdges();

            InitializeComponent();
        }

        public SiticoneShapesTool(IContainer container)
        {
            // Registering with the container lets the container's disposal dispose this component
            // as well.
            container.Add(this);

            _roundedEdges = new CustomizableEdges();

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent always creates _components, so this branch runs on every
            // explicit dispose.
            if (disposing && _components != null)
            {
                // Clearing the target unhooks the Paint handler, so the control no longer calls
                // into a disposed component, and invalidates it so the shape disappears.
                TargetControl = null;

                _components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _components = new Container();
        }

        public Control TargetControl
        {
            get
            {
                return _targetControl;
            }
            set
            {
                // Assigning the same control again does nothing, which keeps the Paint handler
                // from being subscribed twice.
                if (_targetControl != value)
                {
                    // Any exception raised while switching is swallowed, so this setter never
                    // throws; steps completed before the failure stay in effect.
                    try
                    {
                        // The handler is removed from the old control before the field changes,
                        // while the old reference is still at hand.
                        if (_targetControl != null)
                        {
                            _targetControl.Paint -= OnTargetControlPaint;
                        }

                        // Repaints the old control without the shape; the invalidation after the
                        // swap makes the new control paint it.
                        InvalidateTarget();

                        _targetControl = value;

                        if (_roundedEdges != null)
                        {
                            _roundedEdges.Parent = _targetControl;
                        }

                        InvalidateTarget();

                        if (_targetControl != null)
                        {
                            _targetControl.Paint += OnTargetControlPaint;
                        }
                    }
                    catch { }
                }
            }
        }

        private void InvalidateTarget()
        {
            if (_targetControl != null)
            {
                _targetControl.Invalidate();
            }
        }

        private int ShapeHeight
        {
            get
            {
                return _size.Height;
            }
        }

        private int ShapeWidth
        {
            get
            {
                return _size.Width;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "170, 170, 251")]
        [Description("The BackColor that will fill the control.")]
        public virtual Color FillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                _fillColor = value;

                InvalidateTarget();
            }
        }

        [DefaultValue(DashStyle.Solid)]
        [Browsable(true)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public virtual DashStyle BorderStyle
        {
            get
            {
                return _borderStyle;
            }
            set
            {
                _borderStyle = value;

                InvalidateTarget();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "93, 93, 166")]
        [Description("The control's border color.")]
        public virtual Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;

                InvalidateTarget();
            }
        }

        [DefaultValue(2)]
        [Browsable(true)]
        [Description("The border thickness. The higher the value, the thicker the border.")]
        public virtual int BorderThickness
        {
            get
            {
                return _borderThickness;
            }
            set
            {
                _borderThickness = value;

                InvalidateTarget();
            }
        }

        [DefaultValue(5)]
        [Browsable(true)]
        public virtual int LineThickness
        {
            get
            {
                return _lineThickness;
            }
            set
            {
                // Values below 1 become 1; for example, 0 or -3 gives a 1-pixel line.
                _lineThickness = value < 1 ? 1 : value;

                InvalidateTarget();
            }
        }

        [DefaultValue(0)]
        [Browsable(true)]
        public virtual float Rotate
        {
            get
            {
                return _rotate;
            }
            set
            {
                if (value != _rotate)
                {
                    // Out-of-range angles reset to 0 rather than clamping: 370 becomes 0, not 360,
                    // and -10 becomes 0 as well.
                    if (value > 360 || value < 0)
                    {
                        _rotate = 0;
                    }
                    else
                    {
                        _rotate = value;
                    }

                    InvalidateTarget();
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(20)]
        public virtual int RoundedRadius
        {
            get
            {
                return _roundedRadius;
            }
            set
            {
                // Radius is held at 2 or more; setting 0 stores 2.
                _roundedRadius = value < 2 ? 2 : value;

                InvalidateTarget();
            }
        }

        [Browsable(true)]
        [DefaultValue(0)]
        public virtual FlipOrientation Flip
        {
            get
            {
                return _flip;
            }
            set
            {
                if (_flip != value)
                {
                    _flip = value;

                    InvalidateTarget();
                }
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CustomizableEdgesTypeConverter))]
        public virtual CustomizableEdges RoundedEdges
        {
            get
            {
                return _roundedEdges;
            }
            set
            {
                if (_roundedEdges != value)
                {
                    // A replacement edges object is reparented to the current target. A null value
                    // is stored and later passed to the drawing helper as is.
                    _roundedEdges = value;

                    if (_roundedEdges != null)
                    {
                        _roundedEdges.Parent = TargetControl;
                    }

                    InvalidateTarget();
                }
            }
        }

        [DefaultValue(5)]
        public int PolygonSides
        {
            get
            {
                return _polygonSides;
            }
            set
            {
                // At least 2 sides; setting 1 stores 2.
                _polygonSides = value < 2 ? 2 : value;

                InvalidateTarget();
            }
        }

        public int PolygonSkip
        {
            get
            {
                return _polygonSkip;
            }
            set
            {
                // Values below 1 become 1.
                _polygonSkip = value < 1 ? 1 : value;

                InvalidateTarget();
            }
        }

        [DefaultValue(Orientation.Horizontal)]
        public Orientation LineOrientation
        {
            get
            {
                return _lineOrientation;
            }
            set
            {
                _lineOrientation = value;

                InvalidateTarget();
            }
        }

        [Browsable(true)]
        [DefaultValue(LineCap.Flat)]
        public virtual LineCap LineStartCap
        {
            get
            {
                return _lineStartCap;
            }
            set
            {
                _lineStartCap = value;

                InvalidateTarget();
            }
        }

        [DefaultValue(LineCap.Flat)]
        [Browsable(true)]
        public virtual LineCap LineEndCap
        {
            get
            {
                return _lineEndCap;
            }
            set
            {
                _lineEndCap = value;

                InvalidateTarget();
            }
        }

        public Point Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;

                InvalidateTarget();
            }
        }

        public Size Size
        {
            get
            {
                return _size;
            }
            set
            {
                // Both the bitmap dimensions and the area drawn on the target come from this size.
                // new Bitmap throws ArgumentException for a zero or negative width or height, so
                // such a size fails at paint time rather than here.
                _size = value;

                InvalidateTarget();
            }
        }

        [DefaultValue(ShapeType.Polygon)]
        public ShapeType Shape
        {
            get
            {
                return _shape;
            }
            set
            {
                _shape = value;

                InvalidateTarget();
            }
        }

        [Browsable(true)]
        [DefaultValue(DashStyle.Solid)]
        public virtual DashStyle LineStyle
        {
            get
            {
                return _lineStyle;
            }
            set
            {
                _lineStyle = value;

                InvalidateTarget();
            }
        }

        /// <summary>
        /// Drawing happens inside a bitmap of exactly the shape's size, so the shape is laid out
        /// from the origin. TargetBounds later places that bitmap on the control.
        /// </summary>
        private Rectangle DrawingBounds
        {
            get
            {
                return new Rectangle(0, 0, ShapeWidth, ShapeHeight);
            }
        }

        /// <summary>
        /// Destination on the target. For example, Location (10, 20) with Size 200x200 gives the
        /// rectangle x=10, y=20, w=200, h=200.
        /// </summary>
        private Rectangle TargetBounds
        {
            get
            {
                return new Rectangle(_location.X, _location.Y, ShapeWidth, ShapeHeight);
            }
        }

        /// <summary>
        /// Each Create method follows the same pattern: it sizes a bitmap to the shape, draws into
        /// it, and disposes the Graphics before returning. The caller owns the returned bitmap.
        /// </summary>
        private Bitmap CreateRectangleImage()
        {
            Bitmap bitmap = new Bitmap(ShapeWidth, ShapeHeight);

            Graphics graphics = Graphics.FromImage(bitmap);

            ShapeDrawingHelper.DrawSquareBorder(graphics, _fillColor, _borderColor, _borderThickness, _borderStyle, DrawingBounds);

            graphics.Dispose();

            return bitmap;
        }

        private Bitmap CreateLineImage()
        {
            Bitmap bitmap = new Bitmap(ShapeWidth, ShapeHeight);

            Graphics graphics = Graphics.FromImage(bitmap);

            // A line is stroked with the fill colour; the border colour, thickness and style are
            // not used for it.
            ShapeDrawingHelper.DrawHorizontalLineAlignedCenter(graphics, _fillColor, _lineThickness, _lineStyle, _lineOrientation, _lineStartCap, _lineEndCap, DrawingBounds);

            graphics.Dispose();

            return bitmap;
        }

        private Bitmap CreateEllipseImage()
        {
            Bitmap bitmap = new Bitmap(ShapeWidth, ShapeHeight);

            Graphics graphics = Graphics.FromImage(bitmap);

            // The ellipse shape is produced by the helper's pill drawing within the full bounds.
            ShapeDrawingHelper.DrawPill(graphics, _fillColor, _borderColor, _borderThickness, _borderStyle, DrawingBounds);

            graphics.Dispose();

            return bitmap;
        }

        private Bitmap CreateRoundedRectangleImage()
        {
            Bitmap bitmap = new Bitmap(ShapeWidth, ShapeHeight);

            Graphics graphics = Graphics.FromImage(bitmap);

            // Only this shape uses the radius and the per-edge rounding settings.
            ShapeDrawingHelper.DrawRoundBorder(graphics, _fillColor, _borderColor, _borderThickness, _borderStyle, _roundedRadius, _roundedEdges, DrawingBounds);

            graphics.Dispose();

            return bitmap;
        }

        private Bitmap CreatePolygonImage()
        {
            Bitmap bitmap = new Bitmap(ShapeWidth, ShapeHeight);

            Graphics graphics = Graphics.FromImage(bitmap);

            // Polygon drawing uses the border settings plus the side count and skip.
            ShapeDrawingHelper.DrawBorder(graphics, _fillColor, _borderColor, _borderThickness, _borderStyle, _polygonSides, _polygonSkip, DrawingBounds);

            graphics.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Paint handler for the target. It selects a renderer by _shape, and any value other than
        /// Ellipse, Polygon, Rectangle or Line falls through to the rounded rectangle.
        /// </summary>
        private void OnTargetControlPaint(object sender, PaintEventArgs e)
        {
            Bitmap image = null;

            if (_targetControl != null)
            {
                if (_shape == ShapeType.Ellipse)
                {
                    image = CreateEllipseImage();
                }
                else if (_shape == ShapeType.Polygon)
                {
                    image = CreatePolygonImage();
                }
                else if (_shape == ShapeType.Rectangle)
                {
                    image = CreateRectangleImage();
                }
                else if (_shape == ShapeType.Line)
                {
                    image = CreateLineImage();
                }
                else
                {
                    image = CreateRoundedRectangleImage();
                }

                // The flipped and rotated image is drawn into TargetBounds on the target's own
                // Graphics, so the shape is painted over the control's existing content.
                e.Graphics.DrawImage(Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.FlipRotateImage(image, _flip, _rotate), TargetBounds);

                // The source bitmap is released after each paint, because a new one is built on
                // every repaint.
                image.Dispose();
            }
        }
    }
}
