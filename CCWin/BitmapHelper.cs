/*
 * Averages every pixel of a bitmap by reading its locked pixel memory directly, and returns an
 * opaque color, or mid-grey if anything in that read throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Permissions;

namespace CCWin
{
    public static class BitmapHelper
    {
        /// <summary>  
        /// 获取一个位图的平均色（非像素抽样方法）  
        /// </summary>  
        /// <param name="bitmap">需要处理的位图</param>  
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static unsafe Color GetImageAverageColor(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException((string)ResourceAccess.ResourceLoader.GetString(488));
            }
            int width = bitmap.Width;
            int height = bitmap.Height;
            Rectangle rect = new Rectangle(0, 0, width, height);
            try
            {
                // Locking as Format32bppArgb gives four bytes per pixel whatever the bitmap's own
                // format, so the loop can step by four.
                BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte* scan = (byte*)(void*)data.Scan0;
                // Stride can exceed width times four because of row padding, and this gap is
                // skipped after each row.
                int offset = data.Stride - (data.Width * 4);
                long count = (long)width * height;
                long alpha = 0;
                long red = 0;
                long green = 0;
                long blue = 0;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // In this format each pixel's bytes lie in memory as blue, green, red,
                        // alpha.
                        blue += *scan++;
                        green += *scan++;
                        red += *scan++;
                        alpha += *scan++;
                    }
                    scan += offset;
                }
                bitmap.UnlockBits(data);
                alpha /= count;
                red /= count;
                green /= count;
                blue /= count;
                // Integer division truncates each channel average, so red values 10 and 11 over
                // two pixels give 10, and the alpha is fixed at fully opaque.
                return Color.FromArgb(0xff, (int)red, (int)green, (int)blue);
            }
            catch
            {
                return Color.FromArgb(0x7f, 0x7f, 0x7f);
            }
        }
    }
}
