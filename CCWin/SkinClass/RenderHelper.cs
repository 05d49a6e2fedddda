using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Painter = CCWin.GradientRendering.SkinPainter;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Glassy gradient backgrounds and small arrows. The painting is the GradientRendering
    /// SkinPainter's, the copy that honours the radius.
    /// </summary>
    public static class RenderHelper
    {
        public static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor,
            RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            Painter.PaintSkinGradient(g, rect, baseColor, borderColor, innerBorderColor, style, radius, basePosition, drawBorder, drawGlass, mode);
        }

        public static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor,
            RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            Painter.DrawSkin(g, rect, baseColor, borderColor, innerBorderColor, style, radius, drawBorder, drawGlass, mode);
        }

        public static void RenderArrowInternal(Graphics g, Rectangle dropDownRect, ArrowDirection direction, Brush brush)
        {
            Painter.DrawArrow(g, dropDownRect, direction, brush);
        }
    }
}
