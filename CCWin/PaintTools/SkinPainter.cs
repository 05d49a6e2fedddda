/*
 * Paints skinned-control visuals with GDI+: gradient backgrounds with a white highlight band, an
 * optional glass overlay and a two-line border, small filled arrow triangles, images with scaled
 * alpha, and dot grids set pixel by pixel through GDI. PaintSkinGradient calls
 * PaintSkinGradientSplit with a corner length of 8, which calls PaintSkinGradientCore with a
 * highlight ratio of 0.45. The core derives its gradient colors from AdjustColorBrightness. The
 * class keeps no state, and every method draws onto a Graphics supplied by the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CCWin.SkinClass;
using CCWin.SkinControl;

namespace PaintTools
{
    internal class SkinPainter
    {
        /// <summary>
        /// Native GDI call that takes a device-context handle and a COLORREF packed into an int;
        /// FillRectanglePixels is its only caller and must first obtain the handle from its
        /// Graphics.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern uint SetPixel(IntPtr hdc, int X, int Y, int crColor);

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        /// <param name="backcolor">背景色</param>
        /// <param name="borderColor">外边框颜色</param>
        /// <param name="innerBorderColor">内边框颜色</param>
        /// <param name="style"></param>
        internal static void PaintSkinGradient(Graphics graph, Rectangle rect, Color backcolor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode gradientMode)
        {
            // Fixes the corner length at 8 and passes the remaining arguments through unchanged.
            PaintSkinGradientSplit(
                graph,
                rect,
                backcolor,
                borderColor,
                innerBorderColor,
                style,
                8,
                drawBorder,
                drawGlass,
                gradientMode);
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        /// <param name="backcolor">背景色</param>
        /// <param name="borderColor">外边框颜色</param>
        /// <param name="innerBorderColor">内边框颜色</param>
        /// <param name="style"></param>
        /// <param name="cor_Length"></param>
        internal static void PaintSkinGradientSplit(
            Graphics graph,
            Rectangle rect,
            Color backcolor,
            Color borderColor,
            Color innerBorderColor,
            RoundStyle style,
            int cor_Length,
            bool drawBorder,
            bool drawGlass,
            LinearGradientMode gradientMode)
        {
            // Fixes the highlight ratio at 0.45, so the gradient stops land at 0, 0.45, 0.5 and 1.
            PaintSkinGradientCore(
                graph,
                rect,
                backcolor,
                borderColor,
                innerBorderColor,
                style,
                cor_Length,
                0.45f,
                drawBorder,
                drawGlass,
                gradientMode);
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        /// <param name="backcolor">背景色</param>
        /// <param name="borderColor">外边框颜色</param>
        /// <param name="innerBorderColor">内边框颜色</param>
        /// <param name="style"></param>
        /// <param name="cor_Length"></param>
        /// <param name="ratio">高光所占比例</param>
        internal static void PaintSkinGradientCore(
            Graphics graph,
            Rectangle rect,
            Color backcolor,
            Color borderColor,
            Color innerBorderColor,
            RoundStyle style,
            int cor_Length,
            float ratio,
            bool drawBorder,
            bool drawGlass, 
            LinearGradientMode gradientMode)
        {
            // Shrinks by one pixel because a one-pixel pen on a rectangle of width w covers w+1
            // pixels; without this the border would spill past the caller's bounds.
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            // LinearGradientBrush throws on a zero-sized rectangle, for example a 1x1 rect after
            // the border shrink.
            if (rect.Height == 0 || rect.Width == 0)
                return;
            // Both start and end colors are placeholders; InterpolationColors below replaces them.
            using (LinearGradientBrush brush = new LinearGradientBrush(
                rect,
                Color.Transparent,
                Color.Transparent,
                gradientMode))
            {                
                ColorBlend blend = new ColorBlend();
                // The end stops lighten R, G and B by 35, 24 and 9, and stop 1 by 13, 8 and 3,
                // each clamped to 255. For backcolor (100,150,200) the ends become (135,174,209),
                // stop 1 becomes (113,158,203) and stop 2 stays (100,150,200).
                Color[] colors = 
                {
                    SkinPainter.AdjustColorBrightness(backcolor, 0,35,24,9),//0
                    SkinPainter.AdjustColorBrightness(backcolor,0,13,8,3),//1
                    backcolor,//2
                    SkinPainter.AdjustColorBrightness(backcolor, 0,35,24,9)//3
                };
                // The lightened edge fades slightly over the first ratio of the span, jumps to the
                // base color 0.05 later, then fades back to the lightened color at the far edge.
                // The positions stay within 0 to 1 only while ratio is at most 0.95.
                blend.Positions = new float[] { 0f, ratio, ratio + 0.05f, 1f };
                blend.Colors = colors;
                brush.InterpolationColors = blend;

                // Both branches run the same sequence of fill, highlight, glass and border; this
                // one follows the rounded path, while the else branch uses plain rectangles.
                if (style != RoundStyle.None)
                {
                   using (
                        GraphicsPath path = GraphicsPathHelper.CreatePath(
                        rect,
                        cor_Length,
                        style,
                        false))
                    {
                            graph.FillPath(brush, path);
                    }

                    #region ***画高光***

                    // Backgrounds with alpha 80 or less get no highlight. Otherwise
                    // half-transparent white covers the first ratio of the span; for a vertical
                    // height of 40 and ratio 0.45, (int)(40*0.45) gives 18 pixels.
                    if (backcolor.A > 80)
                    {
                        Rectangle hrect = rect;
                        if (gradientMode == LinearGradientMode.Vertical)
                        {
                            hrect.Height = (int) (hrect.Height*ratio);
                        }
                        else
                        {
                            hrect.Width = (int) (rect.Width*ratio);
                        }
                        // Uses RoundStyle.Top whatever style was passed, in both gradient modes.
                        using (GraphicsPath hpath = GraphicsPathHelper.CreatePath(
                            hrect,
                            cor_Length,
                            RoundStyle.Top,
                            false))
                        {
                            using (SolidBrush hBrush = new SolidBrush(Color.FromArgb(128, 255, 255, 255)))
                            {
                                graph.FillPath(hBrush, hpath);
                            }
                        }
                    }

                    #endregion

                    if (drawGlass)
                    {
                        #region ***画水波效果***

                        // Starts the glass where the highlight ends and makes it twice the
                        // remaining size, so it reaches past the far edge. For a vertical height
                        // of 40 and ratio 0.45, Y moves down by 18 and the height is 44.
                        RectangleF glassRect = (RectangleF) rect;
                        if (gradientMode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + (rect.Height * ratio);
                            glassRect.Height = (rect.Height - (rect.Height*ratio))*2;
                        }
                        else
                        {
                            glassRect.X = rect.X + (rect.Width * ratio);
                            glassRect.Width = (rect.Width - (rect.Width*ratio))*2;
                        }
                        ControlPaintEx.DrawGlass(graph, glassRect, 170, 0);

                        #endregion
                    }

                    // Drawn last so both border lines sit on top of the fill, highlight and glass.
                    if (drawBorder)
                    {
                        #region ***画边框***

                        using (GraphicsPath pathBorder = GraphicsPathHelper.CreatePath(
                            rect,
                            cor_Length,
                            style,
                            false))
                        {
                            using (Pen p2 = new Pen(borderColor))
                            {
                                graph.DrawPath(p2, pathBorder);
                            }
                        }

                        // rect is a by-value struct parameter, so this shrink affects only the
                        // inner border path and not the caller.
                        rect.Inflate(-1, -1);
                        using (GraphicsPath pathBorder = GraphicsPathHelper.CreatePath(
                            rect,
                            cor_Length,
                            style,
                            false))
                        {
                            using (Pen p2 = new Pen(innerBorderColor))
                            {
                                graph.DrawPath(p2, pathBorder);
                            }
                        }

                        #endregion
                    }
                }
                else
                {
                    // Square-cornered counterpart of the rounded branch, using the same rectangles
                    // and colors.
                    graph.FillRectangle(brush, rect);
                    #region ***画高光***
                    if (backcolor.A > 80)
                    {
                        // Same highlight sizing as the rounded branch, for example 18 of 40 pixels
                        // at ratio 0.45, but filled as a plain rectangle.
                        Rectangle hrect = rect;
                        if (gradientMode == LinearGradientMode.Vertical)
                        {
                            hrect.Height = (int)(hrect.Height * ratio);
                        }
                        else
                        {
                            hrect.Width = (int)(rect.Width * ratio);
                        }
                        using (SolidBrush hBrush = new SolidBrush(Color.FromArgb(128, 255, 255, 255)))
                        {
                            graph.FillRectangle(hBrush, hrect);
                        }
                    }
                    #endregion

                    if (drawGlass)
                    {
                        #region ***画水波效果***

                        // Same glass geometry as the rounded branch: it starts after the highlight
                        // and spans twice the remaining length.
                        RectangleF glassRect = (RectangleF) rect;
                        if (gradientMode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + (rect.Height * ratio);
                            glassRect.Height = (rect.Height - (rect.Height *ratio))*2;
                        }
                        else
                        {
                            glassRect.X = rect.X + (rect.Width * ratio);
                            glassRect.Width = (rect.Width - (rect.Width  *ratio))*2;
                        }
                        ControlPaintEx.DrawGlass(graph, glassRect, 200, 0);

                        #endregion
                    }

                    if (drawBorder)
                    {
                        #region ***画边框***

                        // The outer line traces the shrunken rect; the inner line, after
                        // Inflate(-1,-1), lies one pixel inside it.
                        using (Pen p2 = new Pen(borderColor))
                        {
                            graph.DrawRectangle(p2, rect);
                        }
                        rect.Inflate(-1, -1);
                        using (Pen p2 = new Pen(innerBorderColor))
                        {
                            graph.DrawRectangle(p2, rect);
                        }
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// 绘制开关箭头
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        /// <param name="arrow"></param>
        /// <param name="foreBrush"></param>
        internal static void DrawArrow(Graphics graph, Rectangle rect, ArrowDirection arrow, Brush foreBrush)
        {
            // Integer division centers the arrow, rounding down on odd sizes. For rect (0,0,16,16)
            // the middle is (8,8), and Left yields the triangle (9,4), (9,12), (6,8), 8 pixels
            // tall and 3 deep.
            Point middlePoint = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            Point[] pArrow;
            switch (arrow)
            {
                case ArrowDirection.Left:
                pArrow = new Point[3];
                pArrow[0] = new Point(middlePoint.X + 1, middlePoint.Y - 4);
                pArrow[1] = new Point(middlePoint.X + 1, middlePoint.Y + 4);
                pArrow[2] = new Point(middlePoint.X - 2, middlePoint.Y);
                break;
                case ArrowDirection.Up:
                pArrow = new Point[3];
                pArrow[0] = new Point(middlePoint.X - 4, middlePoint.Y + 1);
                pArrow[1] = new Point(middlePoint.X + 4, middlePoint.Y + 1);
                pArrow[2] = new Point(middlePoint.X, middlePoint.Y - 2);
                break;
                case ArrowDirection.Right:
                pArrow = new Point[3];
                pArrow[0] = new Point(middlePoint.X - 2, middlePoint.Y - 4);
                pArrow[1] = new Point(middlePoint.X - 2, middlePoint.Y + 4);
                pArrow[2] = new Point(middlePoint.X + 1, middlePoint.Y);
                break;
                // Down and any other enum value fall here, giving a downward triangle 8 pixels
                // wide.
                default:
                pArrow = new Point[3];
                pArrow[0] = new Point(middlePoint.X - 4, middlePoint.Y - 1);
                pArrow[1] = new Point(middlePoint.X + 4, middlePoint.Y - 1);
                pArrow[2] = new Point(middlePoint.X, middlePoint.Y + 2);
                break;
            }
            // FillPolygon closes the three points into a triangle, so no closing point is needed.
            graph.FillPolygon(foreBrush, pArrow);
        }

        /// <summary>
        /// 绘制图片
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="image"></param>
        /// <param name="rect"></param>
        /// <param name="opacity"></param>
        internal static void DrawTintedImage(Graphics graph, Image image, Rectangle rect, float opacity)
        {
            // The remap table turns opaque pure green pixels fully transparent, acting as a color
            // key for bitmaps.
            using (ImageAttributes attributes = new ImageAttributes())
            {
                ColorMap cm = new ColorMap();
                cm.OldColor = Color.FromArgb(255, 0, 255, 0); //old 老色彩(图片色彩)
                cm.NewColor = Color.FromArgb(0, 0, 0, 0); //new 新色彩(转换后色彩)
                ColorMap[] replace = new ColorMap[1];
                replace[0] = cm;
                attributes.SetRemapTable(replace, ColorAdjustType.Bitmap);

                // Identity matrix except the alpha diagonal, which multiplies each pixel's alpha
                // by opacity and leaves RGB unchanged; for example, opacity 0.5 takes alpha 255 to
                // about 128.
                float[][] cmx = new float[5][];
                cmx[0] = new float[] { 1.0f, 0.0f, 0.0f, 0.0f, 0.0f };
                cmx[1] = new float[] { 0.0f, 1.0f, 0.0f, 0.0f, 0.0f };
                cmx[2] = new float[] { 0.0f, 0.0f, 1.0f, 0.0f, 0.0f };
                cmx[3] = new float[] { 0.0f, 0.0f, 0.0f, opacity, 0.0f };
                cmx[4] = new float[] { 0.0f, 0.0f, 0.0f, 0.0f, 1.0f };
                ColorMatrix clrMatrix = new ColorMatrix(cmx);
                attributes.SetColorMatrix(clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                // Takes the whole image as the source in pixels and scales it into rect, applying
                // the remap and the alpha scaling.
                graph.DrawImage(
                    image,
                    rect,
                    0,
                    0,
                    image.Width,
                    image.Height,
                    GraphicsUnit.Pixel,
                    attributes);
            }
        }

        /// <summary>
        /// 按指定间距在区域内逐点绘制像素
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="area"></param>
        /// <param name="size">点之间的间距</param>
        /// <param name="clr"></param>
        internal static void FillRectanglePixels(Graphics graph, Rectangle area, Size size, Color clr)
        {
            // ToWin32 packs the color as a COLORREF and drops alpha, so dots are always drawn
            // opaque.
            int colorCreate = ColorTranslator.ToWin32(clr);
            // The Graphics must not be used between GetHdc and ReleaseHdc; ReleaseHdc below must
            // run to hand the context back.
            IntPtr hdc = graph.GetHdc();
            // Both bounds are inclusive, and Right and Bottom lie one past the area. For area
            // (0,0,10,10) with size (5,5), x and y each take 0, 5 and 10, giving 9 dots. Both size
            // components must be positive for the loops to advance.
            for (int x = area.X; x <= area.Right; x += size.Width)
            {
                for (int y = area.Y; y <= area.Bottom; y += size.Height)
                {
                    SetPixel(hdc, x, y, colorCreate);
                }
            }
            graph.ReleaseHdc(hdc);
        }

        /// <summary>
        /// 改变颜色的透明度和各颜色分量
        /// </summary>
        /// <param name="color"></param>
        /// <param name="k">透明度增量</param>
        /// <param name="r">红色增量</param>
        /// <param name="g">绿色增量</param>
        /// <param name="b">蓝色增量</param>
        /// <returns></returns>
        internal static Color AdjustColorBrightness(Color color, int k, int r, int g, int b)
        {
            // Adds each delta to its channel and clamps the result to 0..255, reusing the
            // parameters to hold the results. For example, color (200,250,10,0) with deltas
            // (0,35,-20,9) gives (200,255,0,9). A k of 0 keeps the original alpha.
            int A = color.A;
            int R = color.R;
            int G = color.G;
            int B = color.B;
            if (k + A > 255)
            {
                k = 255;
            }
            else
            {
                k = Math.Max(0, k + A);
            }
            if (r + R > 255)
            {
                r = 255;
            }
            else
            {
                r = Math.Max(0, r + R);
            }
            if (g + G > 255)
            {
                g = 255;
            }
            else
            {
                g = Math.Max(0, g + G);
            }
            if (b + B > 255)
            {
                b = 255;
            }
            else
            {
                b = Math.Max(0, b + B);
            }
            return Color.FromArgb(k, r, g, b);
        }
    }
}
