using System.Drawing;

namespace CCWin
{
    public static class ImageDrawRect
    {
        /// <summary>
        /// Draws frame index (1-based) of the totalIndex frames that stand side by side in img,
        /// stretched over dest as a nine-grid: margins.Left/Top/Right/Bottom are the left, top,
        /// right and bottom margins that keep their size.
        /// </summary>
        public static void DrawRect(Graphics g, Bitmap img, Rectangle dest, Rectangle margins, int index, int totalIndex)
        {
            int width = img.Width / totalIndex, height = img.Height;
            int x0 = (index - 1) * width;
            int l = margins.Left, t = margins.Top, r = margins.Right, b = margins.Bottom;
            int[] sx = { x0, x0 + l, x0 + width - r, x0 + width };
            int[] sy = { 0, t, height - b, height };
            int[] dx = { dest.X, dest.X + l, dest.Right - r, dest.Right };
            int[] dy = { dest.Y, dest.Y + t, dest.Bottom - b, dest.Bottom };
            for (int row = 0; row < 3; row++)
                for (int col = 0; col < 3; col++)
                {
                    var to = Rectangle.FromLTRB(dx[col], dy[row], dx[col + 1], dy[row + 1]);
                    var from = Rectangle.FromLTRB(sx[col], sy[row], sx[col + 1], sy[row + 1]);
                    if (to.Width > 0 && to.Height > 0 && from.Width > 0 && from.Height > 0)
                        g.DrawImage(img, to, from, GraphicsUnit.Pixel);
                }
        }
    }
}
