using System.Drawing;

namespace CCWin.SkinClass
{
    public static class DrawHelper
    {
        /// <summary>
        /// Draws a skin image over the rectangle: as a nine-grid keeping a third of the image at
        /// each edge when stretched, or scaled whole.
        /// </summary>
        public static void RendererBackground(Graphics g, Rectangle rect, Image backImg, bool method)
        {
            if (backImg == null)
                return;
            if (!method)
            {
                g.DrawImage(backImg, rect);
                return;
            }
            int x = backImg.Width / 3, y = backImg.Height / 3;
            ImageDrawRect.DrawRect(g, new Bitmap(backImg), rect, Rectangle.FromLTRB(x, y, x, y), 1, 1);
        }
    }
}
