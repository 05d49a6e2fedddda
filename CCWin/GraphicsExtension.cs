using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin
{
    public static class GraphicsExtension
    {
        /// <summary>Draws the image into the rectangle at the given opacity (0 to 1).</summary>
        public static void DrawImage(this Graphics g, Image image, Rectangle rect, float opacity)
        {
            var matrix = new ColorMatrix { Matrix33 = opacity };
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
