/*
 * Fills an ellipse inscribed in the given rectangle with a radial white gradient; the path and
 * brush are created and disposed within each call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    public static class ControlPaintEx
    {
        /// <summary>A white elliptical glow over the rectangle: alphaCenter at its centre fading to alphaSurround at its rim.</summary>
        public static void DrawGlass(Graphics g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(glassRect);
                using (var brush = new PathGradientBrush(path))
                {
                    // Both alpha arguments must lie in 0–255, or Color.FromArgb throws.
                    brush.CenterColor = Color.FromArgb(alphaCenter, Color.White);
                    brush.SurroundColors = new[] { Color.FromArgb(alphaSurround, Color.White) };
                    // The gradient centre is the rectangle's midpoint; for example (10, 20, 100,
                    // 40) gives (60, 40).
                    brush.CenterPoint = new PointF(glassRect.X + glassRect.Width / 2, glassRect.Y + glassRect.Height / 2);
                    g.FillPath(brush, path);
                }
            }
        }
    }
}
