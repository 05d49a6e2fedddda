/*
 * Static GDI+ painters for a busy indicator, each filling rect with backColor and then drawing one
 * frame around the centre of rect at the given startAngle. Callers animate it by redrawing with a
 * changing angle. RenderDefault draws colored spokes, RenderChromeOneQuarter draws a 120-degree
 * arc, and RenderDiamondRing draws a circle outline with a small filled dot on it. Each method
 * wraps its drawing in SmoothingModeGraphics scopes: HighSpeed for the background fill, then
 * AntiAlias for the shapes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 绘画器GreenRollingBar
    /// </summary>
    public class RollingBarPainter
    {
        /// <summary>
        /// 滚动条绘画
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="rect">大小</param>
        /// <param name="backColor">背景色</param>
        /// <param name="startAngle">开始角度(0-360)</param>
        /// <param name="radius1">第一个半径</param>
        /// <param name="radius2">第二个半径</param>
        /// <param name="spokeNum">个数</param>
        /// <param name="penWidth">画笔宽度</param>
        /// <param name="colorArray">颜色数组</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenderDefault(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius1, int radius2, int spokeNum, float penWidth, Color[] colorArray)
        {
            // Both checks run before anything is painted, so bad arguments leave the canvas
            // untouched.
            if (spokeNum < 1)
            {
                throw new ArgumentException("spokeNum的数目必须大于0", "spokeNum");
            }

            // Only the first spokeNum colors are read; extra entries are ignored.
            if (colorArray.Length < spokeNum)
            {
                throw new ArgumentException("颜色数组的长度必须大于等于spokeNum", "colorArray");
            }

            using (SolidBrush brush = new SolidBrush(backColor))
            {
                using (SmoothingModeGraphics newSmoothModeGraphics = new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            // Integer division puts the centre on whole pixels, so a 41-wide rect has its centre
            // at X + 20.
            Point point = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            PointF pointF = new PointF(0, 0);
            // PointF is a struct, so this is an independent copy whose fields are overwritten in
            // the loop.
            PointF pointF2 = pointF;
            // This is the angular step between spokes, in radians; for example, 8 spokes give π/4,
            // which is 45 degrees.
            double d = 2 * Math.PI / spokeNum;
            // The angle is converted from degrees to radians because Math.Cos and Math.Sin expect
            // radians; 90 becomes π/2.
            startAngle = (float)(startAngle * 2 * Math.PI / 360);
            //指定抗锯齿的绘制质量
            using (SmoothingModeGraphics smoothGraphics = new SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
            {
                // White is only a placeholder, because each spoke sets its own color before it is
                // drawn.
                using (Pen pen = new Pen(Color.White, penWidth))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    for (int j = 0; j < spokeNum; j++)
                    {
                        // Because screen Y grows downward, increasing angles place the spokes
                        // clockwise.
                        double angle = startAngle + d * j;
                        // radius1 / 2 is integer division before the multiply, so radius1 = 25
                        // gives an inner distance of 12, not 12.5.
                        pointF.X = point.X + (float)(radius1 / 2 * Math.Cos(angle));
                        pointF.Y = point.Y + (float)(radius1 / 2 * Math.Sin(angle));
                        // Each spoke runs from half of radius1 to half of radius2 from the centre,
                        // so the radii act as diameters.
                        pointF2.X = point.X + (float)(radius2 / 2 * Math.Cos(angle));
                        pointF2.Y = point.Y + (float)(radius2 / 2 * Math.Sin(angle));
                        pen.Color = colorArray[j];
                        g.DrawLine(pen, pointF, pointF2);
                    }
                }
            }
        }
        /// <summary>
        /// 绘画背景只有四分之一
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="rect">大小</param>
        /// <param name="backColor">背景色</param>
        /// <param name="startAngle">开始角度</param>
        /// <param name="radius">直径</param>
        /// <param name="baseColor">颜色</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenderChromeOneQuarter(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius, Color baseColor)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                using (SmoothingModeGraphics newSmoothModeGraphics = new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            // This square has a side of radius, centred in rect; a 40x40 rect with radius 30 gives
            // a square at offset (5,5).
            Rectangle rectangle = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
            using (Pen pen = new Pen(baseColor, 3f))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                using (SmoothingModeGraphics smoothGraphics = new SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
                {
                    // DrawArc takes the angle in degrees, measured clockwise from the positive X
                    // axis, so startAngle is passed without conversion and the arc always sweeps
                    // 120 degrees.
                    g.DrawArc(pen, rectangle, startAngle, 120f);
                }
            }
        }
        /// <summary>
        /// 滚动圈
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="rect">大小</param>
        /// <param name="backColor">背景色</param>
        /// <param name="startAngle">开始角度</param>
        /// <param name="radius">直径</param>
        /// <param name="baseColor">圆环颜色</param>
        /// <param name="diamondColor">菱形颜色</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenderDiamondRing(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius, Color baseColor, Color diamondColor)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                using (SmoothingModeGraphics newSmoothModeGraphics = new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            Point point = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // The angle is converted to radians for Math.Cos and Math.Sin, because DrawEllipse
            // below takes no angle.
            startAngle = (float)((double)(startAngle * 2f) * 3.1415926535897931 / 360.0);
            PointF pointF = PointF.Empty;
            // This uses floating division, so the dot sits exactly on the circle; with radius 30
            // and angle 0 it lands at centre X + 15.
            pointF.X = point.X + (float)(Math.Cos(startAngle) * radius / 2.0);
            pointF.Y = point.Y + (float)(Math.Sin(startAngle) * radius / 2.0);
            Rectangle rectangle = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
            float dotSize = 4f;
            // The 4x4 box is centred on the point on the circle, which makes the dot straddle the
            // ring outline.
            RectangleF rectF = new RectangleF(pointF.X - dotSize / 2f, pointF.Y - dotSize / 2f, dotSize, dotSize);
            using (SmoothingModeGraphics smoothGraphics = new SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
            {
                using (Pen pen = new Pen(baseColor))
                {
                    // The ring uses a default 1-pixel pen, unlike the 3-pixel arc.
                    g.DrawEllipse(pen, rectangle);
                }
                using (SolidBrush diamondBrush = new SolidBrush(diamondColor))
                {
                    g.FillEllipse(diamondBrush, rectF);
                }
            }
        }
    }
}
