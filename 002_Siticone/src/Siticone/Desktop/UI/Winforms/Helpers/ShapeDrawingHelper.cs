/*
 * Fills and outlines shapes into a Graphics: regular polygons or stars, a line through the centre
 * of a rectangle, an ellipse, a rounded rectangle and a plain rectangle. Each public method sets
 * graph.SmoothingMode and leaves it changed, fills the shape, then draws its outline, mostly
 * through GraphicsHelper. For polygons, DrawBorder calls DrawPolygon, which gets vertices from
 * GetPoints. When skip is not 1, GetPoints interleaves outer vertices with inner ones at a radius
 * from ConcaveRadius, which intersects two star edges with FindIntersection.
 */
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    internal static class ShapeDrawingHelper
    {
        /// <summary>
        /// The sides and skip values pass straight to GetPoints, so skip 1 gives a regular polygon
        /// and any other skip gives a star; a penSize of 0 fills the shape without an outline.
        /// </summary>
        public static void DrawBorder(Graphics graph, Color backgroundcolor, Color bordercolor, int penSize, DashStyle dashstyle, int sides, int skip, Rectangle rect)
        {
            graph.SmoothingMode = SmoothingMode.AntiAlias;

            DrawPolygon(graph, new SolidBrush(bordercolor), penSize, dashstyle, new SolidBrush(backgroundcolor), sides, skip, rect);
        }

        public static void DrawHorizontalLineAlignedCenter(Graphics graph, Color color, int penSize, DashStyle dashstyle, Orientation orientation, LineCap startcap, LineCap endcap, Rectangle rect)
        {
            graph.SmoothingMode = SmoothingMode.AntiAlias;           

            using (Pen pen = new Pen(color, penSize))
            {
                pen.StartCap = startcap;
                pen.EndCap = endcap;
                pen.DashStyle = dashstyle;

                // Integer division truncates odd sizes. For rect (10,20,100,41) horizontal,
                // midpoint is 20 and the line runs from (10,40) to (110,40).
                if (orientation == Orientation.Horizontal)
                {
                    Rectangle r = rect; 
                    int midpoint = r.Height / 2;
                    graph.DrawLine(pen, r.X, midpoint + r.Y, r.Width + r.X, midpoint + r.Y);
                }
                else
                {
                    Rectangle r = rect;
                    int offset = r.Width / 2;
                    graph.DrawLine(pen, offset + r.X, r.Y, offset + r.X, r.Height + r.Y);
                }
            }
        }

        public static void DrawPill(Graphics graph, Color fillColor, Color borderColor, int penSize, DashStyle dashStyle, Rectangle rect)
        {
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            var border = new GraphicsPath();
            // The fill uses the normalized rectangle while the border call below receives the raw
            // rect.
            border.AddEllipse(GraphicsHelper.NormalizeRect((RectangleF)rect));
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.FillPath(new SolidBrush(fillColor), border);
            GraphicsHelper.DrawEllipseBorder(graph, new SolidBrush(borderColor), rect, penSize, dashStyle);
        }

        public static void DrawRoundBorder(Graphics graph, Color fillColor, Color bordercolor, int penSize, DashStyle dashStyle, int radius, CustomizableEdges edges, Rectangle rect)
        {
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            var path = GraphicsHelper.RoundRect(GraphicsHelper.NormalizeRect((RectangleF)rect), radius * 2, edges);
            graph.FillPath(new SolidBrush(fillColor), path);
            GraphicsHelper.DrawRoundBorder(graph, new SolidBrush(bordercolor), rect, radius, penSize, dashStyle, edges);
        }

        public static void DrawSquareBorder(Graphics graph, Color fillColor, Color bordercolor, int penSize, DashStyle dashStyle, Rectangle rect)
        {
            // Default smoothing does not antialias, so the axis-aligned edges of this rectangle
            // stay crisp.
            graph.SmoothingMode = SmoothingMode.Default;
            graph.FillRectangle(new SolidBrush(fillColor), rect);
            GraphicsHelper.DrawBorder(graph, new SolidBrush(bordercolor), rect, penSize, dashStyle);
        }

        private static void DrawPolygon(Graphics g, Brush aBrush, int aWidth, DashStyle aStyle, Brush brushColor, int sides, int skip, Rectangle aRect)
        {
            // A start angle of -π/2 puts the first vertex straight above the centre, because y
            // grows downward in GDI+. The fill is drawn before the outline so the outline stays on
            // top.
            PointF[] points = GetPoints(-Math.PI / 2, sides, skip, aRect);
            g.FillPolygon(brushColor, points); 
            if (aWidth > 0)
            {
                using (var pen = new Pen(aBrush, aWidth))
                {
                    pen.DashStyle = aStyle;
                    g.DrawPolygon(pen, points);
                }
            }
        }

        private static PointF[] GetPoints(double startAngle, int numPoints, int skip, Rectangle rect)
        {
            // The radii are taken separately from width and height, so the shape stretches to fill
            // a non-square rect.
            float radiusX = rect.Width / 2f;
            float radiusY = rect.Height / 2f;
            float centerX = rect.X + radiusX;
            float centerY = rect.Y + radiusY;
            PointF[] points;
            double theta;
            double dtheta;

            // With skip 1 there are numPoints vertices, 2π/numPoints apart. For 4 points in
            // (0,0,100,100), they fall at roughly (50,0), (100,50), (50,100) and (0,50).
            if (skip == 1)
            {
                points = new PointF[numPoints];
                theta = startAngle;
                dtheta = 2 * Math.PI / numPoints;
                for (int index = 0; index < numPoints; index++)
                {
                    points[index] = new PointF((float)(centerX + radiusX * Math.Cos(theta)), (float)(centerY + radiusY * Math.Sin(theta)));
                    theta += dtheta;
                }
                return points;
            }

            // A star needs 2·numPoints vertices at steps of π/numPoints. Even indexes lie on the
            // ellipse, and odd ones lie halfway between them in angle, scaled inward by
            // concaveRadius.
            double concaveRadius = ConcaveRadius(numPoints, skip);
            points = new PointF[2 * numPoints];
            theta = startAngle;
            dtheta = Math.PI / numPoints;
            for (int index = 0; index < numPoints; index++)
            {
                points[2 * index] = new PointF((float)(centerX + radiusX * Math.Cos(theta)), (float)(centerY + radiusY * Math.Sin(theta)));
                theta += dtheta;
                points[2 * index + 1] = new PointF((float)(centerX + radiusX * Math.Cos(theta) * concaveRadius), (float)(centerY + radiusY * Math.Sin(theta) * concaveRadius));
                theta += dtheta;
            }
            return points;
        }

        private static double ConcaveRadius(int numPoints, int skip)
        {
            // Below five points a fixed inner ratio is used instead of the edge intersection.
            if (numPoints < 5)
            {
                return 0.33000001311302185;
            }

            // On the unit circle, one edge runs from vertex 0 to vertex skip, and a second runs
            // from vertex 1 back to vertex 1−skip. Their crossing lies at the angle midway between
            // vertices 0 and 1, which is where GetPoints places the first inner vertex. For 5
            // points with skip 2, the crossing's distance from the origin is about 0.382.
            double dtheta = 2 * Math.PI / numPoints;
            double theta00 = -Math.PI / 2;
            double theta01 = theta00 + dtheta * skip;
            double theta10 = theta00 + dtheta;
            double theta11 = theta10 - dtheta * skip;

            PointF pt00 = new PointF((float)Math.Cos(theta00), (float)Math.Sin(theta00));
            PointF pt01 = new PointF((float)Math.Cos(theta01), (float)Math.Sin(theta01));
            PointF pt10 = new PointF((float)Math.Cos(theta10), (float)Math.Sin(theta10));
            PointF pt11 = new PointF((float)Math.Cos(theta11), (float)Math.Sin(theta11));

            bool linesIntersect;
            bool segmentsIntersect;
            PointF intersection;
            PointF closeP1;
            PointF closeP2;
            FindIntersection(pt00, pt01, pt10, pt11, out linesIntersect, out segmentsIntersect, out intersection, out closeP1, out closeP2);

            // Only the intersection point is used. If FindIntersection finds no crossing, it
            // returns NaN coordinates, so this result is NaN too.
            return Math.Sqrt((double)(intersection.X * intersection.X + intersection.Y * intersection.Y));
        }

        /// <summary>
        /// Solves s1 + t1·(e1−s1) = s2 + t2·(e2−s2). The parameter t1 places the crossing along the
        /// first segment and t2 along the second.
        /// </summary>
        private static void FindIntersection(PointF s1, PointF e1, PointF s2, PointF e2, out bool linesIntersect, out bool segmentsIntersect, out PointF intersection, out PointF closeP1, out PointF closeP2)
        {
            float dx12 = e1.X - s1.X;
            float dy12 = e1.Y - s1.Y;
            float dx34 = e2.X - s2.X;
            float dy34 = e2.Y - s2.Y;

            float denominator = dy12 * dx34 - dx12 * dy34;

            float t1 = ((s1.X - s2.X) * dy34 + (s2.Y - s1.Y) * dx34) / denominator;
            // A zero denominator with a nonzero numerator makes t1 infinite. In that case every
            // output is set to "no intersection" with NaN points.
            if (float.IsInfinity(t1))
            {
                linesIntersect = false;
                segmentsIntersect = false;
                intersection = new PointF(float.NaN, float.NaN);
                closeP1 = new PointF(float.NaN, float.NaN);
                closeP2 = new PointF(float.NaN, float.NaN);
                return;
            }

            linesIntersect = true;

            float t2 = ((s2.X - s1.X) * dy12 + (s1.Y - s2.Y) * dx12) / -denominator;

            intersection = new PointF(s1.X + dx12 * t1, s1.Y + dy12 * t1);

            // The crossing lies on both segments only when both parameters fall within [0,1].
            // Otherwise only the infinite lines meet.
            segmentsIntersect = t1 >= 0f && t1 <= 1f && t2 >= 0f && t2 <= 1f;

            // Clamping each parameter to [0,1] pins closeP1 and closeP2 to a segment endpoint when
            // the crossing lies beyond that segment.
            if (t1 < 0f)
            {
                t1 = 0f;
            }
            else if (t1 > 1f)
            {
                t1 = 1f;
            }

            if (t2 < 0f)
            {
                t2 = 0f;
            }
            else if (t2 > 1f)
            {
                t2 = 1f;
            }

            closeP1 = new PointF(s1.X + dx12 * t1, s1.Y + dy12 * t1);
            closeP2 = new PointF(s2.X + dx34 * t2, s2.Y + dy34 * t2);
        }
    }
}
