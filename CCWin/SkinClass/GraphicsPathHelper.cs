using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// The outline of the rectangle with the corners that style names rounded to the radius;
        /// with correction the outline is one pixel smaller, to lie inside a region or border.
        /// </summary>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            var path = new GraphicsPath();
            int fix = correction ? 1 : 0;
            int d = radius * 2;
            if (style == RoundStyle.None || radius <= 0 || d > rect.Width || d > rect.Height)
            {
                path.AddRectangle(new Rectangle(rect.X, rect.Y, rect.Width - fix, rect.Height - fix));
                return path;
            }
            bool topLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
            bool topRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
            bool bottomRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom || style == RoundStyle.BottomRight;
            bool bottomLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom || style == RoundStyle.BottomLeft;
            int right = rect.Right - fix, bottom = rect.Bottom - fix;
            if (topLeft)
                path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            else
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (topRight)
                path.AddArc(right - d, rect.Y, d, d, 270, 90);
            else
                path.AddLine(right, rect.Y, right, rect.Y);
            if (bottomRight)
                path.AddArc(right - d, bottom - d, d, d, 0, 90);
            else
                path.AddLine(right, bottom, right, bottom);
            if (bottomLeft)
                path.AddArc(rect.X, bottom - d, d, d, 90, 90);
            else
                path.AddLine(rect.X, bottom, rect.X, bottom);
            path.CloseFigure();
            return path;
        }
    }
}
