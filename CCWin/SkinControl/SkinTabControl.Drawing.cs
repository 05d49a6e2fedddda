/*
 * Painting helpers for the skinned tab control: caption text flags, a small arrow glyph, gradient
 * fills for plain rectangles and tab shapes, and a three-slice image stretch. PaintGradientFill
 * and PaintTabBackground build the same four-stop color blend and translucent top highlight. The
 * first fills a rectangle; the second fills the outline from CreateTabBorderPath and then strokes
 * an inner white line and an outer border. DrawGradientArrow layers DrawArrow over a
 * PaintGradientFill background. Every pen, brush and path created here is released in a finally
 * block, so an exception while drawing does not leak GDI+ handles.
 */
namespace CCWin.SkinControl
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;

    public partial class SkinTabControl : TabControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.isDragging = false;
            InvalidateRegion(this, this.dropDownBounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextFormatFlags GetTextFormatFlags(ContentAlignment alignment, bool rightToleft, TabPage page)
        {
            // SingleLine and WordBreak are the base for every result except the image case below.
            // With no alignment bits added, TopLeft or any value the switch does not list stays
            // top-left.
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;
            if (rightToleft)
            {
                // Right-to-left adds right alignment before the switch runs. Alignment bits from
                // the switch are ORed on top of it.
                flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Right;
                    break;

                case ContentAlignment.MiddleLeft:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;

                case ContentAlignment.MiddleCenter:
                    flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;

                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;

                case ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Bottom;
                    break;

                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
            }
            Image image = null;
            // The image index wins over the image key. The key is only consulted when the index is
            // -1, and no image is looked up without an image list.
            if (GetTabImageList(this) != null)
            {
                if (GetTabImageIndex(page) != -1)
                {
                    image = (Image) GetImageByIndex(GetImageListImages(GetTabImageList(this)), GetTabImageIndex(page));
                }
                else if (GetTabImageKey(page) != null)
                {
                    image = (Image) GetImageByKey(GetImageListImages(GetTabImageList(this)), GetTabImageKey(page));
                }
            }
            if (((this.PageImagePosition == ePageImagePosition.Left) || (this.PageImagePosition == ePageImagePosition.Right)) && (image != null))
            {
                // A side image replaces every computed flag, including alignment and
                // right-to-left, with Default. For example, MiddleCenter on a page with an image
                // and PageImagePosition Left returns Default, not HorizontalCenter|VerticalCenter.
                flags = TextFormatFlags.Default;
            }
            return flags;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawImageEdges(Graphics graphics, Image image, Rectangle bounds)
        {
            // Three slices keep a 5-pixel edge from both sides of the image unstretched and
            // stretch only the middle. For bounds 100 wide and an image 20 wide, source 0–5 maps
            // to 5 pixels, source 5–15 maps to 90 pixels, and source 15–20 maps to the last 5. The
            // middle widths are only positive when both bounds and image are wider than 10 pixels.
            DrawImageScaled(graphics, image, new Rectangle(bounds.X, bounds.Y, 5, bounds.Height), 0, 0, 5, GetImageHeight(image), GraphicsUnit.Pixel);
            DrawImageScaled(graphics, image, new Rectangle(bounds.X + 5, bounds.Y, bounds.Width - 10, bounds.Height), 5, 0, GetImageWidth(image) - 10, GetImageHeight(image), GraphicsUnit.Pixel);
            DrawImageScaled(graphics, image, new Rectangle((bounds.X + bounds.Width) - 5, bounds.Y, 5, bounds.Height), GetImageWidth(image) - 5, 0, 5, GetImageHeight(image), GraphicsUnit.Pixel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawArrow(Graphics graphics, Rectangle bounds, ArrowDirection direction, Brush brush)
        {
            // The center uses integer division. For bounds (0,0,16,16) it is (8,8), so an Up arrow
            // becomes the triangle (5,9), (11,9), (8,7).
            Point point = new Point(bounds.Left + (bounds.Width / 2), bounds.Top + (bounds.Height / 2));
            Point[] points;
            switch (direction)
            {
                case ArrowDirection.Up:
                    points = new Point[] { new Point(point.X - 3, point.Y + 1), new Point(point.X + 3, point.Y + 1), new Point(point.X, point.Y - 1) };
                    break;

                case ArrowDirection.Left:
                    // Left and right arrows are 8 pixels tall and 3 wide, with the tip on the
                    // pointing side. Up and down arrows are 6 wide and 2 tall.
                    points = new Point[] { new Point(point.X + 1, point.Y - 4), new Point(point.X + 1, point.Y + 4), new Point(point.X - 2, point.Y) };
                    break;

                case ArrowDirection.Right:
                    points = new Point[] { new Point(point.X - 1, point.Y - 4), new Point(point.X - 1, point.Y + 4), new Point(point.X + 2, point.Y) };
                    break;

                default:
                    // Down and any other direction fall here. This shape is the Up triangle
                    // mirrored, with its tip below the center.
                    points = new Point[] { new Point(point.X - 3, point.Y - 1), new Point(point.X + 3, point.Y - 1), new Point(point.X, point.Y + 1) };
                    break;
            }
            FillPolygonShape(graphics, brush, points);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawGradientArrow(Graphics graphics, Rectangle bounds, Color baseColor, Color borderColor, Color arrowColor, ArrowDirection direction)
        {
            // The background always uses a 0.45 blend position and draws its border before the
            // arrow is painted on top.
            this.PaintGradientFill(graphics, bounds, baseColor, borderColor, 0.45f, true, LinearGradientMode.Vertical);
            SolidBrush brush = new SolidBrush(arrowColor);
            try
            {
                this.DrawArrow(graphics, bounds, direction, brush);
            }
            finally
            {
                if (brush != null)
                {
                    DisposeObject(brush);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PaintGradientFill(Graphics graphics, Rectangle bounds, Color baseColor, Color borderColor, float basePosition, bool drawBorder, LinearGradientMode mode)
        {
            // The two transparent colors are placeholders; the ColorBlend set below replaces them.
            // A bounds with zero width or height makes the LinearGradientBrush constructor throw
            // before anything is drawn.
            LinearGradientBrush brush = new LinearGradientBrush(bounds, GetTransparentColor(), GetTransparentColor(), mode);
            try
            {
                Color[] colors = new Color[4];
                colors[0] = AdjustColor(baseColor, 0, 35, 24, 9);
                colors[1] = AdjustColor(baseColor, 0, 13, 8, 3);
                colors[2] = baseColor;
                colors[3] = AdjustColor(baseColor, 0, 68, 69, 54);
                ColorBlend blend = new ColorBlend();
                // Four positions pair with the four colors. With basePosition 0.45 the stops are
                // 0, 0.45, 0.5 and 1, so baseColor itself sits at 0.5. The stops only increase
                // while basePosition stays at or below 0.95.
                SetBlendPositions(blend, new float[] { 0f, basePosition, basePosition + 0.05f, 1f });
                SetBlendColors(blend, colors);
                SetGradientInterpolation(brush, blend);
                FillRectangleWithBrush(graphics, brush, bounds);
            }
            finally
            {
                if (brush != null)
                {
                    DisposeObject(brush);
                }
            }
            // The translucent white highlight (alpha 80) is only laid over colors more opaque than
            // alpha 80. It covers the leading basePosition share along the gradient direction. For
            // example, height 30 with 0.45 gives 13 rows, because 13.5 is truncated.
            if (baseColor.A > 80)
            {
                Rectangle rectangle = bounds;
                if (mode == LinearGradientMode.Vertical)
                {
                    rectangle.Height = (int) (rectangle.Height * basePosition);
                }
                else
                {
                    rectangle.Width = (int) (bounds.Width * basePosition);
                }
                SolidBrush highlightBrush = new SolidBrush(CreateColorFromArgb(80, 0xff, 0xff, 0xff));
                try
                {
                    FillRectangleWithBrush(graphics, highlightBrush, rectangle);
                }
                finally
                {
                    if (highlightBrush != null)
                    {
                        DisposeObject(highlightBrush);
                    }
                }
            }
            // The border is stroked last so the gradient and highlight do not cover it.
            if (drawBorder)
            {
                Pen pen = new Pen(borderColor);
                try
                {
                    DrawRectangleOutline(graphics, pen, bounds);
                }
                finally
                {
                    if (pen != null)
                    {
                        DisposeObject(pen);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PaintTabBackground(Graphics graphics, Rectangle bounds, Color baseColor, Color borderColor, float basePosition, LinearGradientMode mode)
        {
            // The outer path is used for the fill and again for the final border, so it is
            // disposed only in the outermost finally.
            GraphicsPath path = CreateTabBorderPath(bounds);
            try
            {
                LinearGradientBrush brush = new LinearGradientBrush(bounds, GetTransparentColor(), GetTransparentColor(), mode);
                try
                {
                    Color[] colors = new Color[4];
                    colors[0] = AdjustColor(baseColor, 0, 35, 24, 9);
                    colors[1] = AdjustColor(baseColor, 0, 13, 8, 3);
                    colors[2] = baseColor;
                    colors[3] = AdjustColor(baseColor, 0, 68, 69, 54);
                    ColorBlend blend = new ColorBlend();
                    SetBlendPositions(blend, new float[] { 0f, basePosition, basePosition + 0.05f, 1f });
                    SetBlendColors(blend, colors);
                    SetGradientInterpolation(brush, blend);
                    // Unlike PaintGradientFill, the gradient is clipped to the tab outline,
                    // although the highlight below still fills a plain rectangle.
                    FillGraphicsPath(graphics, brush, path);
                }
                finally
                {
                    if (brush != null)
                    {
                        DisposeObject(brush);
                    }
                }
                if (baseColor.A > 80)
                {
                    // The copy is taken before bounds is inflated, so the highlight uses the full
                    // tab bounds.
                    Rectangle rectangle = bounds;
                    if (mode == LinearGradientMode.Vertical)
                    {
                        rectangle.Height = (int) (rectangle.Height * basePosition);
                    }
                    else
                    {
                        rectangle.Width = (int) (bounds.Width * basePosition);
                    }
                    SolidBrush highlightBrush = new SolidBrush(CreateColorFromArgb(80, 0xff, 0xff, 0xff));
                    try
                    {
                        FillRectangleWithBrush(graphics, highlightBrush, rectangle);
                    }
                    finally
                    {
                        if (highlightBrush != null)
                        {
                            DisposeObject(highlightBrush);
                        }
                    }
                }
                // Rectangle is a struct, so shrinking it by one pixel on each side changes only
                // this local copy. The inner white line therefore runs just inside the border.
                bounds.Inflate(-1, -1);
                GraphicsPath innerPath = CreateTabBorderPath(bounds);
                try
                {
                    Pen pen = new Pen(ColorFromRgb(0xff, 0xff, 0xff));
                    try
                    {
                        // Multiline tabs get a closed inner outline. Single-line tabs stroke the
                        // path points as an open polyline, which leaves the segment from the last
                        // point back to the first undrawn.
                        if (IsMultiline(this))
                        {
                            DrawGraphicsPath(graphics, pen, innerPath);
                        }
                        else
                        {
                            DrawPolyline(graphics, pen, GetPathPoints(innerPath));
                        }
                    }
                    finally
                    {
                        if (pen != null)
                        {
                            DisposeObject(pen);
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
                // The border is drawn after the inner white line so it stays on top.
                Pen borderPen = new Pen(borderColor);
                try
                {
                    // Multiline tabs stroke the closed path and then the polyline as well.
                    // Single-line tabs get only the open polyline.
                    if (IsMultiline(this))
                    {
                        DrawGraphicsPath(graphics, borderPen, path);
                    }
                    DrawPolyline(graphics, borderPen, GetPathPoints(path));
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
                if (path != null)
                {
                    DisposeObject(path);
                }
            }
        }
    }
}
