/*
 * Paints a skinned track bar on top of TrackBarBase in one of three styles: a saturation gradient,
 * an opacity gradient over a zigzag grid, or user-supplied track and thumb images. OnPaint reads
 * the scroll state, then draws the track into _tackRect and the thumb into _scrollRect; it asks
 * the base class to lay out those rectangles first. BaseColor and HSL are two views of one colour,
 * and each setter updates the other. Any change that affects the saturation gradient rebuilds the
 * cached ColorBlend before repainting.
 */
namespace CCWin.SkinControl
{
    using CCWin;
    using CCWin.Imaging;
    using CCWin.SkinClass;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(TrackBar))]
    public partial class SkinTrackBar : TrackBarBase
    {
        /// <summary>
        /// Kept in step with _baseColor by both colour setters; ResetColorBlend reads its hue and
        /// luminance.
        /// </summary>
        private CCWin.Imaging.HSL _hsl;
        /// <summary>
        /// Created lazily and only filled while the style is Saturation; DrawSaturationTrack uses
        /// it as the gradient's interpolation colours.
        /// </summary>
        private ColorBlend _colorBlend;
        /// <summary>
        /// Translucent near-white line drawn one pixel inside the saturation track's outer border.
        /// </summary>
        private static readonly Color InnerBorderColor = Color.FromArgb(0xa0, 250, 250, 250);
        private Color _baseColor = Color.Red;
        private Image _bar;
        private Image _track;
        private HSLTrackBarStyle _barStyle;
        private Rectangle _backRectangle;

        [Category("Skin"), Description("非图片绘制时SkinTrackBar色调。"), DefaultValue(typeof(Color), "Red")]
        public Color BaseColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._baseColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The equality check skips the HSL conversion, blend rebuild and synchronous
                // repaint when the colour is unchanged.
                if (this._baseColor != value)
                {
                    this._baseColor = value;
                    this._hsl = (CCWin.Imaging.HSL) ColorConverterEx.ColorToHSL(this._baseColor);
                    this.ResetColorBlend();
                    this.Refresh();
                }
            }
        }

        [Description("滑块"), Category("Skin")]
        public Image Bar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._bar;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Compares references, so assigning a different Image with the same pixels still
                // repaints.
                if (this._bar != value)
                {
                    this._bar = value;
                    this.Invalidate();
                }
            }
        }

        [Category("Skin"), Description("滑块条")]
        public Image Track
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._track;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._track != value)
                {
                    this._track = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CCWin.Imaging.HSL HSL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._hsl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Mirror of the BaseColor setter: the HSL value is authoritative here and the RGB
                // colour is derived from it.
                if (this._hsl != value)
                {
                    this._hsl = value;
                    this._baseColor = ColorConverterEx.HSLToColor(this._hsl);
                    this.ResetColorBlend();
                    this.Refresh();
                }
            }
        }

        [Category("外观"), DefaultValue(typeof(TickStyle), "2"), Description("指示在 SkinTrackBar 上的哪些位置上显示刻度。")]
        public override System.Windows.Forms.TickStyle TickStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.TickStyle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Forwards to the base property unchanged; the override exists to carry the
                // designer attributes above.
                base.TickStyle = value;
            }
        }

        [Category("Skin"), Description("滑块的绘画模式。"), DefaultValue(typeof(HSLTrackBarStyle), "0")]
        public HSLTrackBarStyle BarStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._barStyle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._barStyle != value)
                {
                    this._barStyle = value;
                    // Switching into Saturation needs a fresh blend, because ResetColorBlend does
                    // nothing while any other style is active.
                    this.ResetColorBlend();
                    this.Invalidate();
                }
            }
        }

        [Description("滑块条九宫绘画区域"), Category("Skin"), DefaultValue(typeof(Rectangle), "5,5,5,5")]
        public Rectangle BackRectangle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._backRectangle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike the other setters there is no equality check, so every assignment
                // invalidates.
                this._backRectangle = value;
                this.Invalidate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            bool isHorizontal = base.Orientation == Orientation.Horizontal;
            // Runs before _tackRect and _scrollRect are read below, which the track and thumb
            // drawing depend on.
            base.CalculateRect();
            Color fillColor = Color.Empty;
            Color innerColor = Color.FromArgb(200, 0xff, 0xff, 0xff);
            // Thumb alpha depends on state: 160 pressed, 200 hover, 180 otherwise; the inner white
            // matches (160, the initial 200, or 180).
            switch (base.ScrollState)
            {
                case ControlState.Pressed:
                    fillColor = Color.FromArgb(160, this._baseColor);
                    innerColor = Color.FromArgb(160, 0xff, 0xff, 0xff);
                    break;

                case ControlState.Hover:
                    fillColor = Color.FromArgb(200, this._baseColor);
                    break;

                default:
                    fillColor = Color.FromArgb(180, this._baseColor);
                    innerColor = Color.FromArgb(180, 0xff, 0xff, 0xff);
                    break;
            }
            // The thumb gradient runs across the track, perpendicular to the track gradients,
            // which use 0 degrees when horizontal.
            float angle = isHorizontal ? 90f : 0f;
            SmoothingModeGraphics smoothGraphics = new SmoothingModeGraphics(graphics);
            graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            try
            {
                // Styles other than these three draw no track, only the colour thumb.
                switch (this._barStyle)
                {
                    case HSLTrackBarStyle.Saturation:
                        this.DrawSaturationTrack(graphics, this._tackRect, isHorizontal);
                        break;

                    case HSLTrackBarStyle.Opacity:
                        this.DrawOpacityTrack(graphics, this._tackRect, isHorizontal);
                        break;

                    case HSLTrackBarStyle.Img:
                        this.DrawTrackImage(graphics, this._tackRect, isHorizontal);
                        break;
                }
                if (this._barStyle == HSLTrackBarStyle.Img)
                {
                    this.DrawBarImage(graphics, this._scrollRect, base.Orientation, base.TickStyle);
                }
                else
                {
                    this.DrawColorBar(graphics, this._scrollRect, fillColor, innerColor, this._baseColor, angle, base.Orientation, base.TickStyle);
                }
            }
            finally
            {
                // Dispose is in finally so the smoothing wrapper is released even if a draw call
                // throws.
                if (smoothGraphics != null)
                {
                    smoothGraphics.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawBarImage(Graphics g, Rectangle r, Orientation orientation, TickStyle tick)
        {
            if (this.Bar != null)
            {
                // Works on a clone because RotateFlip changes the image in place, which would turn
                // the stored Bar again on every paint.
                using (Image bar = (Image) this.Bar.Clone())
                {
                    // Horizontal: ticks on top flip the image 180 degrees, otherwise it is used as
                    // is. Vertical: ticks on the left turn it 90 degrees, otherwise 270.
                    if (orientation == Orientation.Horizontal)
                    {
                        bar.RotateFlip((tick == TickStyle.TopLeft) ? RotateFlipType.Rotate180FlipNone : RotateFlipType.RotateNoneFlipNone);
                    }
                    else
                    {
                        bar.RotateFlip((tick == TickStyle.TopLeft) ? RotateFlipType.Rotate90FlipNone : RotateFlipType.Rotate270FlipNone);
                    }
                    g.DrawImage(bar, r);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawTrackImage(Graphics g, Rectangle r, bool isHorizontal)
        {
            if (this.Track != null)
            {
                // Cloned for the same reason as the thumb: the vertical rotation must not
                // accumulate on the stored Track image.
                Image img = (Image) this.Track.Clone();
                if (base.Orientation == Orientation.Vertical)
                {
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                // The stretch of the image over the track is delegated to ImageDrawRect, with
                // BackRectangle passed as its region argument.
                ImageDrawRect.DrawRect(g, (Bitmap) img, r, this.BackRectangle, 1, 1);
                img.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawSaturationTrack(Graphics g, Rectangle r, bool isHorizontal)
        {
            // With angle 0 the blend runs left to right; with 90 it runs top to bottom, so the
            // grey end sits at the left or top.
            float angle = isHorizontal ? 0f : 90f;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(r, 6, RoundStyle.All, true))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.Empty, Color.Empty, angle))
                {
                    // The Color.Empty endpoints given to the constructor are replaced by this
                    // multi-stop blend.
                    brush.InterpolationColors = this._colorBlend;
                    g.FillPath(brush, path);
                }
                using (Pen pen = new Pen(this._baseColor))
                {
                    g.DrawPath(pen, path);
                }
            }
            // Shrinking by one pixel puts the inner highlight just inside the base-colour outline
            // drawn above.
            r.Inflate(-1, -1);
            using (GraphicsPath path2 = GraphicsPathHelper.CreatePath(r, 6, RoundStyle.All, true))
            using (Pen pen2 = new Pen(InnerBorderColor))
            {
                g.DrawPath(pen2, path2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawOpacityTrack(Graphics g, Rectangle r, bool isHorizontal)
        {
            List<Point> pStart;
            // At 270 degrees the gradient points upward, so a vertical track is opaque at the
            // bottom and transparent at the top; a horizontal one fades left to right.
            float angle = isHorizontal ? 0f : 270f;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(r, 6, RoundStyle.All, true))
            {
                g.FillPath(Brushes.White, path);
                using (Pen pen = new Pen(this._baseColor))
                {
                    g.DrawPath(pen, path);
                }
            }
            r.Inflate(-1, -1);
            // The silver zigzag is drawn on the white fill and stays visible where the later
            // gradient turns transparent, showing the opacity level.
            pStart = this.GetGridPoints(r, 3, isHorizontal);
            g.DrawLines(Pens.Silver, pStart.ToArray());
            // Filled last so the base colour partly covers the zigzag near the opaque end.
            using (GraphicsPath path2 = GraphicsPathHelper.CreatePath(r, 6, RoundStyle.All, true))
            using (LinearGradientBrush brush = new LinearGradientBrush(r, this._baseColor, Color.Transparent, angle))
            {
                g.FillPath(brush, path2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Point> GetGridPoints(Rectangle r, int step, bool isHorizontal)
        {
            // Segment count along the track after a 2-pixel margin at each end, e.g. width 26 with
            // step 3 gives (26-4)/3 = 7 steps; a track narrower than 4 pixels gives zero or a
            // negative count and an empty list.
            int count = isHorizontal ? ((r.Width - 4) / step) : ((r.Height - 4) / step);
            List<Point> list = new List<Point>(count + 1);
            if (isHorizontal)
            {
                r.X += 2;
                // The 2-pixel inset at each end matches the margin used in count; one row comes
                // off the height because Bottom lies one past the last row.
                r.Width -= 4;
                r.Height -= 1;
                int i = 0;
                // Each pass adds a bottom point then, if a next step exists, a top point, so the
                // lines zigzag between the edges every step pixels; stepping by two keeps the pairs
                // aligned.
                while (i <= count)
                {
                    list.Add(new Point(r.X + (i * step), r.Bottom));
                    if ((i + 1) <= count)
                    {
                        list.Add(new Point(r.X + ((i + 1) * step), r.Y));
                    }
                    i += 2;
                }
                return list;
            }
            // Vertical mirror of the branch above: points alternate between the left and right
            // edges, stepping down the track.
            r.Y += 2;
            r.Height -= 4;
            r.Width -= 1;
            for (int i = 0; i <= count; i += 2)
            {
                list.Add(new Point(r.X, r.Y + (i * step)));
                if ((i + 1) <= count)
                {
                    list.Add(new Point(r.Right, r.Y + ((i + 1) * step)));
                }
            }
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetColorBlend()
        {
            // Only the saturation style uses the blend, so in other styles it may stay null or
            // hold colours from an older base colour.
            if (this._barStyle != HSLTrackBarStyle.Saturation)
            {
                return;
            }
            if (this._colorBlend == null)
            {
                this._colorBlend = new ColorBlend();
            }
            // Built on a copy so changing Saturation below leaves _hsl, and thus BaseColor,
            // untouched.
            CCWin.Imaging.HSL hsl = new CCWin.Imaging.HSL(this._hsl.Hue, this._hsl.Saturation, this._hsl.Luminance);
            // Stops run from saturation 0 (grey) at position 0, through 0.5, to full saturation at
            // position 1, all with the base hue and luminance.
            Color[] colors = new Color[3];
            hsl.Saturation = 1.0;
            colors[2] = ColorConverterEx.HSLToColor(hsl);
            hsl.Saturation = 0.5;
            colors[1] = ColorConverterEx.HSLToColor(hsl);
            hsl.Saturation = 0.0;
            colors[0] = ColorConverterEx.HSLToColor(hsl);
            this._colorBlend.Colors = colors;
            this._colorBlend.Positions = new float[] { 0f, 0.5f, 1f };
        }
    }
}
