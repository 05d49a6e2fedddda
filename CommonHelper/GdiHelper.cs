/*
 * Supplies lazily built shared GDI objects and draws a frame-shaped highlight straight onto the
 * screen. The pen, fonts, string format and brush handle are each created on first read and then
 * reused. CreateRectangleRegion builds a hollow rectangle region. The Rectangle overload of
 * DrawRegion hands that region to the Region overload, which clips the screen to it and fills it
 * with the highlight brush. A static flag shared by all callers flips on each draw and decides
 * whether the window's own rectangle is cut out.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace CommonHelper
{
    public static partial class GdiHelper
    {
        /// <summary>
        /// Flipped on every DrawRegion call, across all callers, so the window-rectangle cut-out
        /// happens on the first, third, fifth call and so on.
        /// </summary>
        static bool drawn = false;

        /// <summary>
        /// Stays zero until HighlightBrush is first read; the handle is then kept and is not
        /// released anywhere in this class.
        /// </summary>
        static IntPtr highlightBrush = IntPtr.Zero;
        static Pen dashedPen;
        static Font boldFont;
        static Font underlineFont;
        static StringFormat centerFormat;

        public static IntPtr HighlightBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                if (highlightBrush == IntPtr.Zero)
                {
                    highlightBrush =CreateHighlightBrush();
                }
                return highlightBrush;
            }
        }
        public static Pen DashedPen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Built once and handed to every caller, so disposing the returned pen would break
                // later reads; the same holds for the fonts and the format below.
                if (dashedPen == null)
                {
                    Pen pen = null;

                    pen = new Pen(Color.DarkGray);                

                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                    dashedPen = pen;
                }
                return dashedPen;
            }
        }
        public static Font BoldFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (boldFont == null)
                {
                    boldFont = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold,
                        System.Drawing.GraphicsUnit.Point);
                }
                return boldFont;
            }
        }
        public static Font UnderlineFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             get
            {
                if (underlineFont == null)
                {
                    underlineFont = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline,
                        System.Drawing.GraphicsUnit.Point);
                }
                return underlineFont;
            }
        }
        public static StringFormat CenterFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             get
            {
                if (centerFormat == null)
                {
                    StringFormat format = null;

                    // NoWrap keeps text on one line; horizontal alignment is Near while vertical
                    // alignment is centred.
                    format = new StringFormat(System.Drawing.StringFormatFlags.NoWrap);

                    format.Alignment = System.Drawing.StringAlignment.Near;

                    format.LineAlignment = System.Drawing.StringAlignment.Center;

                    centerFormat = format;
                }
                return centerFormat;
            }
        }


        /// <summary>
        /// The returned region belongs to the caller, who must dispose it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Region CreateRectangleRegion(Rectangle rect, int thickness)
        {
            Region windowRegion = null; // 声明要返回的区域变量

            // get the largest region
            windowRegion = new Region(rect);

            // leave a hole in the middle
            if (thickness > 0 && rect.Width > 2 * thickness && rect.Height > 2 * thickness)
            {
                // Shrinks the copy by thickness on every side; e.g. (10,10,100,50) with thickness
                // 3 becomes (13,13,94,44), and the Xor leaves a 3-pixel frame. A zero thickness or
                // a rectangle too small for the hole skips this, and the solid rectangle is
                // returned.
                rect.X += thickness;
                rect.Y += thickness;
                rect.Width -= 2 * thickness;
                rect.Height -= 2 * thickness;

                windowRegion.Xor(rect);
            }

            return windowRegion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRegion(Rectangle rct, IntPtr handle)
        {
            // The temporary region is disposed after drawing, so the Exclude in the other overload
            // never reaches a region the caller keeps.
            using (Region region = CreateRectangleRegion(rct, 3))
                DrawRegion(region, handle);
        }


        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="region"></param>
        /// <param name="handle"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRegion(Region region, IntPtr handle)
        {
            if (region == null)
            {
                return;
            }

            drawn = !drawn;

            // Only on calls that turn the flag on is the window's screen rectangle removed, and
            // this changes the caller's region in place.
            if (drawn)
            {
                WinAPI.RECT rect;

                WinAPI.GetWindowRect(handle, out rect);

                Rectangle rctNew = new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height);

                region.Exclude(rctNew);
            }

            // A zero window handle gives a device context for the whole screen, so the region is
            // read in screen coordinates.
            IntPtr hdc = WinAPI.GetDC(IntPtr.Zero);

            Graphics graphics = Graphics.FromHdc(hdc);

            // The handle from GetHrgn must go back through ReleaseHrgn, which happens below after
            // the clip is cleared.
            IntPtr hrgn = region.GetHrgn(graphics);

            WinAPI.SelectClipRgn(hdc, hrgn);

            WinAPI.RECT cliprect = new WinAPI.RECT();

            IntPtr prevBrush;

            // The fill covers the clip box, the bounding rectangle of the clip region, while the
            // clip keeps the paint inside the frame.
            WinAPI.GetClipBox(hdc, ref cliprect);

            prevBrush = WinAPI.SelectObject(hdc, GdiHelper.HighlightBrush);

            WinAPI.PatBlt(hdc, cliprect.Left, cliprect.Top, cliprect.Right - cliprect.Left,
                cliprect.Bottom - cliprect.Top, 0x005A0049);

            // The previous brush and the clip are restored before the DC is released, so the
            // screen DC is handed back as it was found.
            WinAPI.SelectObject(hdc, prevBrush);

            WinAPI.SelectClipRgn(hdc, IntPtr.Zero);

            region.ReleaseHrgn(hrgn);

            graphics.Dispose();

            WinAPI.ReleaseDC(IntPtr.Zero, hdc);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static IntPtr CreateHighlightBrush()
        {
            return CreateBrushHandle();
        }
    }
}
