using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>The border shape of a flat block: square or rounded.</summary>
    public enum ButtonBorderType
    {
        Rectangle,
        Ellipse,
    }

    public static class BasicBlockPainter
    {
        public static void RenderFlatBackground(Graphics g, Rectangle rect, Color backColor, ButtonBorderType borderType, int radius, RoundStyle style)
        {
            using (var brush = new SolidBrush(backColor))
            {
                if (borderType == ButtonBorderType.Rectangle && (radius <= 0 || style == RoundStyle.None))
                    g.FillRectangle(brush, rect);
                else
                    using (GraphicsPath path = Shape(rect, borderType, radius, style, false))
                        g.FillPath(brush, path);
            }
        }

        public static void RenderBorder(Graphics g, Rectangle rect, Color borderColor, ButtonBorderType borderType, int radius, RoundStyle style)
        {
            using (var pen = new Pen(borderColor))
            using (GraphicsPath path = Shape(rect, borderType, radius, style, true))
                g.DrawPath(pen, path);
        }

        private static GraphicsPath Shape(Rectangle rect, ButtonBorderType borderType, int radius, RoundStyle style, bool correction)
        {
            if (borderType == ButtonBorderType.Ellipse)
            {
                var path = new GraphicsPath();
                path.AddEllipse(rect.X, rect.Y, rect.Width - (correction ? 1 : 0), rect.Height - (correction ? 1 : 0));
                return path;
            }
            return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }
    }
}
