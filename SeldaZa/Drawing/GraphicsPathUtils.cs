/*
 * Fills and outlines rounded rectangles. Each call builds a temporary GraphicsPath through
 * RoundedRectangle.Create and disposes it after the single fill or draw. The fill defaults to no
 * pen correction, so it covers all of bounds, while the outline defaults to correction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SeldaZa.Drawing
{
    public static class GraphicsPathUtils
    {
        public static void FillRoundedRectangle(Graphics graphics, Brush brush, Rectangle bounds, int radius, bool penCorrection = false)
        {
            using (GraphicsPath path = RoundedRectangle.Create(bounds, radius, penCorrection))
            {
                graphics.FillPath(brush, path);
            }
        }

        public static void DrawRoundedRectangle(Graphics graphics, Pen pen, Rectangle bounds, int radius, bool penCorrection = true)
        {
            using (GraphicsPath path = RoundedRectangle.Create(bounds, radius, penCorrection))
            {
                graphics.DrawPath(pen, path);
            }
        }

        public static class RoundedRectangle
        {
            /// <summary>
            /// The outline of bounds with corners rounded by radius. With penCorrection the path
            /// is one pixel narrower and lower, so a 1 px pen stays inside bounds, as
            /// Graphics.DrawRectangle would.
            /// </summary>
            public static GraphicsPath Create(Rectangle bounds, int radius, bool penCorrection)
            {
                float x = bounds.X, y = bounds.Y, width = bounds.Width, height = bounds.Height;
                if (penCorrection)
                {
                    // With bounds 0,0,10,10 the path runs from 0 to 9, so a 1 px pen centered on
                    // it paints pixels 0 to 9 and nothing at 10.
                    width -= 1;
                    height -= 1;
                }
                GraphicsPath path = new GraphicsPath();
                // The diameter is capped by the shorter side: radius 10 in a 15×40 rectangle gives
                // min(20, 15) = 15, so opposite arcs meet instead of overlapping.
                float diameter = Math.Min(radius * 2f, Math.Min(width, height));
                // A zero or negative radius, or an empty rectangle, gives a plain rectangle, with
                // negative sizes clamped to 0.
                if (diameter <= 0)
                {
                    path.AddRectangle(new RectangleF(x, y, Math.Max(0, width), Math.Max(0, height)));
                    return path;
                }
                // The arcs go clockwise from the top left, each sweeping 90 degrees; GraphicsPath
                // joins consecutive arcs with straight edges, and CloseFigure adds the left edge.
                path.AddArc(x, y, diameter, diameter, 180, 90);
                path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
                path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
                path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
                path.CloseFigure();
                return path;
            }
        }
    }
}
