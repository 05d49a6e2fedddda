/*
 * Paints skinned control surfaces with GDI+: a gradient fill with an optional glass highlight,
 * glow and double border, a small filled arrow triangle, and an image drawn with a color remap and
 * an opacity factor. Gradient painting runs PaintGradientSkin → PaintGradientSkinForward →
 * PaintGlassGradientSkin → PaintGlassGradientForward → PaintGlassGradientCore, and each hop fixes
 * one more argument (radius 8, then split 0.45). Graphics, brushes, pens, paths and images are
 * passed as object and cast back in one-line wrappers, so a wrong type throws InvalidCastException
 * inside the wrapper. No state is shared between calls, and every disposable created here is
 * released in a finally block or using statement.
 */
namespace SkinPainting
{
    
    /// <summary>
    /// Holds only static helpers and no fields, so every call is independent and needs no setup.
    /// </summary>
    internal class SkinPainter {

        /// <summary>
        /// Entry point for a gradient skin with a fixed corner radius of 8, handed on to the path
        /// helper by way of the forwarding chain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void PaintGradientSkin(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, bool drawBorder, bool drawGlass
            , System.Drawing.Drawing2D.LinearGradientMode mode)
        {
            PaintGradientSkinForward(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Forwards its radius and a split point of 0.45, meaning the highlight covers 45% of the
        /// length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void PaintGlassGradientSkin(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
        {
            PaintGlassGradientForward(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, 0.45f, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Does all the gradient painting: it fills rect with a four-stop blend along mode, then
        /// may add a half-transparent white highlight over the first basePosition fraction, a glow
        /// from the split point outward, and an outer and an inner one-pixel border. A RoundStyle
        /// of None takes the plain-rectangle branch; any other style draws through rounded paths.
        /// The two branches differ in shape and in the glow's center alpha (170 rounded, 200
        /// rectangular).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void PaintGlassGradientCore(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
        {
            // A one-pixel pen outline covers width + 1 by height + 1 pixels, so shrinking first
            // keeps the border inside the caller's rectangle; the fill is shrunk with it so fill
            // and border line up.
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }

            // A rectangle that is zero in either dimension, for example 1 pixel wide with
            // drawBorder set, paints nothing, and the gradient brush is not created for it.
            if (rect.Width == 0 || rect.Height == 0)
                return;

            // The start and end colors given here are not what gets painted: the
            // InterpolationColors set below override them across the whole brush.
            var brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, GetTransparentColor(), GetTransparentColor(), mode);
            try
            {
                // Stops 0 and 3 use the same brightened color, so the fill is bright at both ends
                // and darkest at the base color just past the split. ShiftColor adds the offsets
                // per channel and clamps at 255; for base (255, 200, 100, 50) the end color
                // becomes (255, 235, 124, 59).
                System.Drawing.Color[] colors = new System.Drawing.Color[4];
                colors[0] = ShiftColor(baseColor, 0, 35, 24, 9);
                colors[1] = ShiftColor(baseColor, 0, 13, 8, 3);
                colors[2] = baseColor;
                colors[3] = ShiftColor(baseColor, 0, 35, 24, 9);
                var blend = new System.Drawing.Drawing2D.ColorBlend();
                // Element 0 keeps its default of 0. GDI+ needs blend positions that start at 0,
                // end at 1 and match the color count (four here), so removing either end value
                // makes the brush reject the blend.
                float[] positions = new float[4];
                // With basePosition 0.45 the stops fall at 0, 0.45, 0.50 and 1, so the brightest
                // band spans the first 45% and the drop to the base color happens over the next
                // 5%. Positions must rise, so basePosition has to stay below 0.95.
                positions[1] = basePosition;
                positions[2] = basePosition + 0.05f;
                positions[3] = 1f;
                // Positions and colors are both stored on the blend before it is handed to the
                // brush, so the brush sees a complete four-stop blend in one assignment.
                SetColorBlendPositions(blend, positions);
                SetColorBlendColors(blend, colors);
                SetInterpolationColors(brush, blend);
                if (style != CCWin.SkinClass.RoundStyle.None)
                {
                    // The fill path is disposed straight after filling; the border code later
                    // builds its own paths from the same rect.
                    var path = (System.Drawing.Drawing2D.GraphicsPath)CreateRoundPath(rect, radius, style, false);
                    try
                    {
                        FillGraphicsPath(graphics, brush, path);
                    }
                    finally
                    {
                        // DisposeObject casts and calls Dispose without a null check, so the null
                        // guard has to stay at each call site.
                        if (path != null)
                        {
                            DisposeObject(path);
                        }
                    }

                    if (drawGlass)
                    {
                        // The white highlight is skipped for base colors with alpha 80 or less;
                        // the glow below is still drawn.
                        if (baseColor.A > 80)
                        {
                            // Rectangle is a value type, so resizing glassRect leaves rect
                            // untouched for the glow and border steps.
                            var glassRect = rect;
                            if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
                            {
                                // Only Vertical splits by height; Horizontal and both diagonal
                                // modes fall into the width branch. The cast truncates: a height
                                // of 30 with basePosition 0.45 gives 13, not 13.5.
                                glassRect.Height = (int)(glassRect.Height * basePosition);
                            }
                            else
                            {
                                glassRect.Width = (int)(rect.Width * basePosition);
                            }

                            // The highlight path always uses RoundStyle.Top, whatever style the
                            // fill used.
                            var glassPath = (System.Drawing.Drawing2D.GraphicsPath)CreateRoundPath(glassRect, radius, CCWin.SkinClass.RoundStyle.Top, false);
                            try
                            {
                                // Alpha 128 on pure white gives a half-transparent white wash over
                                // the upper part of the gradient.
                                var glassBrush = new System.Drawing.SolidBrush(MakeColor(128, 255, 255, 255));
                                try
                                {
                                    FillGraphicsPath(graphics, glassBrush, glassPath);
                                }
                                finally
                                {
                                    if (glassBrush != null)
                                    {
                                        DisposeObject(glassBrush);
                                    }
                                }
                            }
                            finally
                            {
                                if (glassPath != null)
                                {
                                    DisposeObject(glassPath);
                                }
                            }
                        }

                        // The glow starts at the split point and is twice as long as the rest of
                        // the rectangle, so it reaches past the far edge. For Y = 0, height 30 and
                        // basePosition 0.45: Y = 13.5 and height = (30 − 13.5) × 2 = 33, ending at
                        // 46.5.
                        var glowRect = ToRectangleF(rect);
                        if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
                        {
                            glowRect.Y = rect.Y + rect.Height * basePosition;
                            glowRect.Height = (rect.Height - rect.Height * basePosition) * 2;
                        }
                        else
                        {
                            glowRect.X = rect.X + rect.Width * basePosition;
                            glowRect.Width = (rect.Width - rect.Width * basePosition) * 2;
                        }

                        // Center alpha 170 and surround alpha 0 go to ControlPaintEx.DrawGlass;
                        // the rectangular branch passes 200 instead.
                        DrawGlassEffect(graphics, glowRect, 170, 0);
                    }

                    // The border is drawn after the fill and glass, so it sits on top of them.
                    if (drawBorder)
                    {
                        var borderPath = (System.Drawing.Drawing2D.GraphicsPath)CreateRoundPath(rect, radius, style, false);
                        try
                        {
                            var borderPen = new System.Drawing.Pen(borderColor);
                            try
                            {
                                DrawPathWithPen(graphics, borderPen, borderPath);
                            }
                            finally
                            {
                                if (borderPen != null)
                                {
                                    DisposeObject(borderPen);
                                }
                            }
                        }
                        finally
                        {
                            if (borderPath != null)
                            {
                                DisposeObject(borderPath);
                            }
                        }

                        // Shrinking by one pixel on every side (width and height drop by 2) places
                        // the inner border just inside the outer one. This changes rect, so
                        // nothing after this point can use the original bounds.
                        rect.Inflate(-1, -1);
                        var innerPath = (System.Drawing.Drawing2D.GraphicsPath)CreateRoundPath(rect, radius, style, false);
                        try
                        {
                            var innerPen = new System.Drawing.Pen(innerBorderColor);
                            try
                            {
                                DrawPathWithPen(graphics, innerPen, innerPath);
                            }
                            finally
                            {
                                if (innerPen != null)
                                {
                                    DisposeObject(innerPen);
                                }
                            }
                        }
                        finally
                        {
                            if (innerPath != null)
                            {
                                DisposeObject(innerPath);
                            }
                        }
                    }
                }
                else
                {
                    // With no rounding the gradient fills the whole rectangle.
                    FillRectangleWithBrush(graphics, brush, rect);
                    if (drawGlass)
                    {
                        // Same alpha threshold as the rounded branch, but the highlight is a plain
                        // rectangle with square corners.
                        if (baseColor.A > 80)
                        {
                            var glassRect = rect;
                            if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
                            {
                                glassRect.Height = (int)(glassRect.Height * basePosition);
                            }
                            else
                            {
                                glassRect.Width = (int)(rect.Width * basePosition);
                            }

                            var glassBrush = new System.Drawing.SolidBrush(MakeColor(128, 255, 255, 255));
                            try
                            {
                                FillRectangleWithBrush(graphics, glassBrush, glassRect);
                            }
                            finally
                            {
                                if (glassBrush != null)
                                {
                                    DisposeObject(glassBrush);
                                }
                            }
                        }

                        // Same glow geometry as the rounded branch: it starts at the split point
                        // and has twice the remaining length.
                        var glowRect = ToRectangleF(rect);
                        if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
                        {
                            glowRect.Y = rect.Y + rect.Height * basePosition;
                            glowRect.Height = (rect.Height - rect.Height * basePosition) * 2;
                        }
                        else
                        {
                            glowRect.X = rect.X + rect.Width * basePosition;
                            glowRect.Width = (rect.Width - rect.Width * basePosition) * 2;
                        }

                        // The rectangular branch uses a brighter glow center (200) than the
                        // rounded branch (170).
                        DrawGlassEffect(graphics, glowRect, 200, 0);
                    }

                    // Outer border in borderColor on the already-shrunk rect, then an inner border
                    // one pixel further in.
                    if (drawBorder)
                    {
                        var borderPen = new System.Drawing.Pen(borderColor);
                        try
                        {
                            DrawRectangleWithPen(graphics, borderPen, rect);
                        }
                        finally
                        {
                            if (borderPen != null)
                            {
                                DisposeObject(borderPen);
                            }
                        }

                        // Inflating by −1 moves every edge inward by one pixel, so the inner pen
                        // line sits right next to the outer one.
                        rect.Inflate(-1, -1);
                        var innerPen = new System.Drawing.Pen(innerBorderColor);
                        try
                        {
                            DrawRectangleWithPen(graphics, innerPen, rect);
                        }
                        finally
                        {
                            if (innerPen != null)
                            {
                                DisposeObject(innerPen);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The gradient brush is disposed last, even if painting throws, after all nested
                // paths and pens.
                if (brush != null)
                {
                    DisposeObject(brush);
                }
            }
        }

        /// <summary>
        /// Fills a small fixed-size triangle centered in rect that points in the given direction,
        /// using the caller's brush. The size does not scale with rect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void PaintArrow(object graphics, System.Drawing.Rectangle rect, System.Windows.Forms.ArrowDirection direction, object brush)
        {
            // Integer division puts the center on the left and upper pixel when a size is even: a
            // rect at 0,0 of size 10 by 7 gives center (5, 3).
            var center = new System.Drawing.Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            System.Drawing.Point[] points;
            // Left and Right share one vertical base 9 pixels tall (Y − 4 to Y + 4) and have their
            // tip 3 pixels away. Up and Down mirror this on the other axis.
            switch (direction)
            {
                case System.Windows.Forms.ArrowDirection.Left:
                    var left = new System.Drawing.Point[3];
                    // For Left the base is at X + 1 and the tip at X − 2, so the arrow points
                    // toward smaller X.
                    left[0] = new System.Drawing.Point(center.X + 1, center.Y - 4);
                    left[1] = new System.Drawing.Point(center.X + 1, center.Y + 4);
                    left[2] = new System.Drawing.Point(center.X - 2, center.Y);
                    points = left;
                    break;
                case System.Windows.Forms.ArrowDirection.Up:
                    var up = new System.Drawing.Point[3];
                    up[0] = new System.Drawing.Point(center.X - 4, center.Y + 1);
                    up[1] = new System.Drawing.Point(center.X + 4, center.Y + 1);
                    up[2] = new System.Drawing.Point(center.X, center.Y - 2);
                    points = up;
                    break;
                case System.Windows.Forms.ArrowDirection.Right:
                    var right = new System.Drawing.Point[3];
                    right[0] = new System.Drawing.Point(center.X - 2, center.Y - 4);
                    right[1] = new System.Drawing.Point(center.X - 2, center.Y + 4);
                    right[2] = new System.Drawing.Point(center.X + 1, center.Y);
                    points = right;
                    break;
                // Down and any other ArrowDirection value both land here and draw a downward
                // triangle with its tip at Y + 2.
                default:
                    var down = new System.Drawing.Point[3];
                    down[0] = new System.Drawing.Point(center.X - 4, center.Y - 1);
                    down[1] = new System.Drawing.Point(center.X + 4, center.Y - 1);
                    down[2] = new System.Drawing.Point(center.X, center.Y + 2);
                    points = down;
                    break;
            }

            // The polygon has three points, and the fill closes it back to the first one.
            FillPolygonWithBrush(graphics, brush, points);
        }

        /// <summary>
        /// Draws the whole image scaled into rect, turns opaque pure green pixels fully transparent
        /// and scales every pixel's alpha by opacity.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void DrawImageWithColorMatrix(object graphics, object image, System.Drawing.Rectangle rect, float opacity)
        {
            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                var colorMap = new System.Drawing.Imaging.ColorMap();
                // The remap matches only exactly ARGB (255, 0, 255, 0) and maps it to (0, 0, 0,
                // 0); other greens are kept as they are.
                SetColorMapOldColor(colorMap, MakeColor(255, 0, 255, 0));
                SetColorMapNewColor(colorMap, MakeColor(0, 0, 0, 0));
                // SetRemapTable takes an array, so the single mapping is wrapped in a one-element
                // table.
                var remapTable = new System.Drawing.Imaging.ColorMap[1];
                remapTable[0] = colorMap;
                SetRemapTable2(attributes, remapTable, System.Drawing.Imaging.ColorAdjustType.Bitmap);

                // An identity color matrix except for the alpha diagonal: red, green and blue pass
                // through, and alpha is multiplied by opacity.
                var matrixItems = new float[5][];
                matrixItems[0] = new float[5] { 1, 0, 0, 0, 0 };
                matrixItems[1] = new float[5] { 0, 1, 0, 0, 0 };
                matrixItems[2] = new float[5] { 0, 0, 1, 0, 0 };
                // For opacity 0.5, a pixel with alpha 255 is drawn at about 128; opacity 1 leaves
                // alpha unchanged and 0 hides the image.
                matrixItems[3] = new float[5] { 0, 0, 0, opacity, 0 };
                matrixItems[4] = new float[5] { 0, 0, 0, 0, 1 };
                var colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrixItems);
                SetColorMatrix3(attributes, colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

                // The source rectangle is the full image in pixels, so the whole bitmap is
                // stretched or shrunk to fit rect.
                DrawImageRegion(graphics, image, rect, 0, 0, GetImageWidth(image), GetImageHeight(image), System.Drawing.GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// Adds a signed offset to each ARGB channel of color and clamps each result to 0 through
        /// 255. Example: red 240 with offset +35 gives 275, which clamps to 255; alpha 200 with
        /// offset −300 gives −100, which MaxOf raises to 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Drawing.Color AdjustColorChannels(System.Drawing.Color color, int alpha, int red, int green, int blue)
        {
            int colorAlpha = color.A;
            int colorRed = color.R;
            int colorGreen = color.G;
            int colorBlue = color.B;

            // A sum above 255 takes the else branch; a sum of 255 or less is only floored at 0 by
            // MaxOf. Together they keep every channel valid for FromArgb.
            if (alpha + colorAlpha <= 255)
                alpha = MaxOf(0, alpha + colorAlpha);
            else
                alpha = 255;

            if (red + colorRed <= 255)
                red = MaxOf(0, red + colorRed);
            else
                red = 255;

            if (green + colorGreen <= 255)
                green = MaxOf(0, green + colorGreen);
            else
                green = 255;

            if (blue + colorBlue <= 255)
                blue = MaxOf(0, blue + colorBlue);
            else
                blue = 255;

            // All four channels are already in range here, so Color.FromArgb will not throw.
            return MakeColor(alpha, red, green, blue);
        }

        /// <summary>
        /// Adds nothing of its own: it passes the caller's radius on to PaintGlassGradientSkin,
        /// which supplies the 0.45 split.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PaintGradientSkinForward(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
        {
            PaintGlassGradientSkin(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Passes every argument unchanged to PaintGlassGradientCore.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PaintGlassGradientForward(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, 
            int radius, float basePosition, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
        {
            PaintGlassGradientCore(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, basePosition, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Returns Color.Transparent, used as both end colors when the gradient brush is built.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetTransparentColor()
        {
            return System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Delegates to AdjustColorChannels, so the same per-channel clamping applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Drawing.Color ShiftColor(System.Drawing.Color color, int alpha, int red, int green, int blue)
        {
            return AdjustColorChannels(color, alpha, red, green, blue);
        }

        /// <summary>
        /// The object arguments are cast to ColorBlend and float[]; any other type throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColorBlendPositions(object blend, object positions)
        {
            ((System.Drawing.Drawing2D.ColorBlend)blend).Positions = (float[])positions;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColorBlendColors(object blend, object colors)
        {
            ((System.Drawing.Drawing2D.ColorBlend)blend).Colors = (System.Drawing.Color[])colors;
        }

        /// <summary>
        /// Setting InterpolationColors makes the brush use the multi-stop blend instead of its two
        /// end colors.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetInterpolationColors(object brush, object blend)
        {
            ((System.Drawing.Drawing2D.LinearGradientBrush)brush).InterpolationColors = (System.Drawing.Drawing2D.ColorBlend)blend;
        }

        /// <summary>
        /// Returns the path from GraphicsPathHelper.CreatePath as object, so callers cast it back
        /// to GraphicsPath and own its disposal. Every call in this file passes correction as
        /// false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateRoundPath(System.Drawing.Rectangle rect, int radius, CCWin.SkinClass.RoundStyle style, bool correction)
        {
            return CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillGraphicsPath(object graphics, object brush, object path)
        {
            ((System.Drawing.Graphics)graphics).FillPath((System.Drawing.Brush)brush, (System.Drawing.Drawing2D.GraphicsPath)path);
        }

        /// <summary>
        /// Casts to IDisposable and calls Dispose; a null argument throws, so callers test for null
        /// first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object value)
        {
            ((System.IDisposable)value).Dispose();
        }

        /// <summary>
        /// Color.FromArgb throws ArgumentException if a component is outside 0 to 255, which is why
        /// AdjustColorChannels clamps before calling it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color MakeColor(int alpha, int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Converts with Rectangle's implicit conversion to RectangleF; integer values convert
        /// exactly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Drawing.RectangleF ToRectangleF(System.Drawing.Rectangle rect)
        {
            return (System.Drawing.RectangleF)rect;
        }

        /// <summary>
        /// Forwards to ControlPaintEx.DrawGlass on the cast Graphics with the two alpha values
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawGlassEffect(object graphics, System.Drawing.RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            CCWin.SkinControl.ControlPaintEx.DrawGlass((System.Drawing.Graphics)graphics, glassRect, alphaCenter, alphaSurround);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawPathWithPen(object graphics, object pen, object path)
        {
            ((System.Drawing.Graphics)graphics).DrawPath((System.Drawing.Pen)pen, (System.Drawing.Drawing2D.GraphicsPath)path);
        }

        /// <summary>
        /// Used both for the gradient fill and for the highlight rectangle in the square-cornered
        /// branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillRectangleWithBrush(object graphics, object brush, System.Drawing.Rectangle rect)
        {
            ((System.Drawing.Graphics)graphics).FillRectangle((System.Drawing.Brush)brush, rect);
        }

        /// <summary>
        /// GDI+ DrawRectangle outlines width + 1 by height + 1 pixels, which is what the one-pixel
        /// shrink at the start of the core method accounts for.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawRectangleWithPen(object graphics, object pen, System.Drawing.Rectangle rect)
        {
            ((System.Drawing.Graphics)graphics).DrawRectangle((System.Drawing.Pen)pen, rect);
        }

        /// <summary>
        /// The points object must be a Point[]; PaintArrow always passes three points.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillPolygonWithBrush(object graphics, object brush, object points)
        {
            ((System.Drawing.Graphics)graphics).FillPolygon((System.Drawing.Brush)brush, (System.Drawing.Point[])points);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColorMapOldColor(object colorMap, System.Drawing.Color color)
        {
            ((System.Drawing.Imaging.ColorMap)colorMap).OldColor = color;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColorMapNewColor(object colorMap, System.Drawing.Color color)
        {
            ((System.Drawing.Imaging.ColorMap)colorMap).NewColor = color;
        }

        /// <summary>
        /// The remap table is set for ColorAdjustType.Bitmap only, so it affects bitmap drawing
        /// through these attributes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRemapTable2(object attributes, object map, System.Drawing.Imaging.ColorAdjustType type)
        {
            ((System.Drawing.Imaging.ImageAttributes)attributes).SetRemapTable((System.Drawing.Imaging.ColorMap[])map, type);
        }

        /// <summary>
        /// Default flags mean the matrix applies to all colors; like the remap, it is limited to
        /// bitmap drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColorMatrix3(object attributes, object matrix, System.Drawing.Imaging.ColorMatrixFlag flags, System.Drawing.Imaging.ColorAdjustType type)
        {
            ((System.Drawing.Imaging.ImageAttributes)attributes).SetColorMatrix((System.Drawing.Imaging.ColorMatrix)matrix, flags, type);
        }

        /// <summary>
        /// Returns the image width in pixels, used as the full source width in DrawImageRegion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetImageWidth(object image)
        {
            return ((System.Drawing.Image)image).Width;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetImageHeight(object image)
        {
            return ((System.Drawing.Image)image).Height;
        }

        /// <summary>
        /// Draws the source rectangle (srcX, srcY, srcWidth, srcHeight, in srcUnit) scaled into
        /// destRect and applies the remap and color matrix from attributes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawImageRegion(object graphics, object image, System.Drawing.Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, System.Drawing.GraphicsUnit srcUnit, object attributes)
        {
            ((System.Drawing.Graphics)graphics).DrawImage((System.Drawing.Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, (System.Drawing.Imaging.ImageAttributes)attributes);
        }

        /// <summary>
        /// Used only as the lower clamp in AdjustColorChannels, so negative channel sums become 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MaxOf(int first, int second)
        {
            return System.Math.Max(first, second);
        }
    }
}
