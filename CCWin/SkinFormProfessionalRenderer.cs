/*
 * Paints a custom window frame: the window region, the caption background, icon and title, a
 * two-line border, and the minimize, maximize/restore, close and extra system buttons. The
 * protected OnRender overrides take the Graphics, clip rectangle and form from their event args,
 * read the form's settings and pass them to private helpers. Fallback colours come from one lazily
 * created SkinFormColorTable that every painting path reads. Each button helper picks a bitmap and
 * a colour from the button state. If the bitmap exists it is stretched over the button; otherwise
 * a gradient background is filled and a white glyph path, built around the button centre, is drawn
 * over it.
 */
using System.Windows.Forms;
using System.Drawing;
using CCWin.SkinClass;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CCWin
{
    /// <summary>
    /// 窗体渲染器 专属替身
    /// </summary>
    public class SkinFormProfessionalRenderer : SkinFormRenderer
    {
        /// <summary>
        /// Stays null until ColorTable is first read.
        /// </summary>
        private SkinFormColorTable colorTable;

        public SkinFormProfessionalRenderer()
            : base()
        {
        }

        public SkinFormColorTable ColorTable
        {
            get
            {
                // Created on first access, and the same instance is returned afterwards, so colour
                // changes made through it last across later paints.
                if (colorTable == null)
                    colorTable = new SkinFormColorTable();
                return colorTable;
            }
        }

        public override Region CreateRegion(TalteNiaMain form)
        {
            // The region starts at (0,0) with the form's full size, so it is shaped in the form's
            // own coordinates using the form's Radius and RoundStyle.
            Rectangle rect = new Rectangle(Point.Empty, form.Size);
            int radius=form.Radius;
            CCWin.SkinClass.RoundStyle style=form.RoundStyle;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            {
                return new Region(path);
            }
        }

        public override void InitSkinForm(TalteNiaMain form)
        {
            // The TitleSuitColor branch of the caption painter later reads this BackColor to
            // choose a contrasting title colour.
            form.BackColor = this.ColorTable.Back;
        }
        protected override void OnRenderSkinFormCaption(SkinFormCaptionRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            TalteNiaMain form = e.SkinForm;
            Rectangle iconRect = form.IconRect;
            // The title area starts 3 px right of the icon. Its width drops the button strip and
            // ControlBoxOffset.X, and its height is the clip height minus BorderPadding.Left.
            // Example: icon right 20, form width 400, buttons 90, offset 5 gives x 23 and width
            // 400-23-90-5 = 282.
            Rectangle rectText = new Rectangle(iconRect.Right + 3, form.BorderPadding.Top, form.Width - (iconRect.Right + 3) - form.AllButtonWidth(true) - form.ControlBoxOffset.X, rect.Height - form.BorderPadding.Left);
            using (CCWin.SkinControl.SmoothingModeGraphics aag = new CCWin.SkinControl.SmoothingModeGraphics(g))
            {
                // The background is painted first so the icon and text land on top of it.
                RenderCaptionBackground(g, rect, e.Active, form);
                if (form.ShowDrawIcon && form.Icon != null)
                {
                    DrawCaptionIcon(g, iconRect, form.Icon);
                }
                // Null or empty text skips the whole text step, including the TitleSuitColor
                // colour change below.
                if (!string.IsNullOrEmpty(form.Text))
                {
                    Color effectBack = form.EffectBack;
                    Color _TextColor = form.TitleColor;
                    // TitleSuitColor replaces both TitleColor and EffectBack with a black/white
                    // pair picked from the form's BackColor. It also writes form.ForeColor as a
                    // side effect of painting.
                    if (form.TitleSuitColor)
                    {
                        if (SkinTools.ColorSlantsDarkOrBright(form.BackColor))
                        {
                            form.ForeColor = _TextColor = Color.White;
                            effectBack = Color.Black;
                        }
                        else
                        {
                            form.ForeColor = _TextColor = Color.Black;
                            effectBack = Color.White;
                        }
                    }
                    DrawCaptionText(g, rectText, form.Text, form.CaptionFont, form.EffectCaption, effectBack, form.EffectWidth, _TextColor, form.TitleOffset, form.TitleCenter);
                }
            }
        }
        protected override void OnRenderSkinFormBorder(SkinFormBorderRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            TalteNiaMain form = e.SkinForm;
            using (CCWin.SkinControl.SmoothingModeGraphics aag = new CCWin.SkinControl.SmoothingModeGraphics(g))
                RenderSkinFormBorder(g, rect, form.RoundStyle, form.Radius, form);
        }
        protected override void OnRenderSkinFormControlBox(SkinFormControlBoxRenderEventArgs e)
        {
            TalteNiaMain form = e.Form;
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            ControlBoxState state = e.ControlBoxtate;
            CmSysButton cmButton = e.CmSysButton;
            bool isActive = e.Active;
            // Both flags need ControlBox as well. They control only the corner rounding of the
            // maximize and close buttons.
            bool minimizeBox = form.ControlBox && form.MinimizeBox;
            bool maximizeBox = form.ControlBox && form.MaximizeBox;
            ControlBoxStyle style = e.ControlBoxStyle;
            // Any other ControlBoxStyle value paints nothing.
            switch (style)
            {
                case ControlBoxStyle.Minimize:
                    RenderCmMinButton(g, rect, state, isActive, form);
                    break;
                case ControlBoxStyle.Maximize:
                    // The maximized state decides whether restore or maximize images and glyphs
                    // are used.
                    RenderCmMaxButton(g, rect, state, isActive, minimizeBox, form.WindowState == FormWindowState.Maximized, form);
                    break;
                case ControlBoxStyle.Close:
                    RenderCmCloseButton(g, rect, state, isActive, minimizeBox, maximizeBox, form);
                    break;
                case ControlBoxStyle.CmSysBottom:
                    RenderCmSysBottomButton(g, rect, state, isActive, form, cmButton);
                    break;
            }
        }
        #region private
        private void RenderCaptionBackground(Graphics g, Rectangle rect, bool active, TalteNiaMain form)
        {
            Color fcolor;
            // The active state chooses between the two colour-table caption colours. These are
            // used only when the form's own gradient is not in effect.
            if (active)
                fcolor = this.ColorTable.CaptionActive;
            else
                fcolor = this.ColorTable.CaptionDeactive;
            // The form's own caption colours, when set, are painted top to bottom instead.
            if (form.CaptionBackColorTop != Color.Transparent && form.CaptionBackColorBottom != Color.Transparent)
            {
                // Both caption colours must be non-Transparent; if either is Transparent, drawing
                // falls through to the colour-table background.
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, form.CaptionBackColorTop, form.CaptionBackColorBottom, LinearGradientMode.Vertical))
                    g.FillRectangle(brush, rect);
                return;
            }
            // The colour-table background uses no rounding, radius 0, and the form's border and
            // inner border colours.
            RenderHelper.RenderBackgroundInternal(g, rect, fcolor,
             form.BorderColor, form.InnerBorderColor, RoundStyle.None, 0, 0.25F, false, false, LinearGradientMode.Vertical);
        }
        private void DrawCaptionIcon(Graphics g, Rectangle iconRect, Icon icon)
        {
            // This interpolation mode is set on the shared Graphics and stays set for whatever is
            // drawn with g after this call.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawIcon(icon, iconRect);
        }
        /// <summary>
        /// Handles only EffectTitle (glow image) and Title (plain text); any other TitleType draws
        /// no text.
        /// </summary>
        private void DrawCaptionText(Graphics g, Rectangle rectText, string text, Font font, TitleType type, Color effectBack, int effectWidth, Color textColor, Point offset, bool center)
        {
            //发光字效果
            if (type == TitleType.EffectTitle)
            {
                // Only the measured height is used. The glow image is as wide as the title area
                // and as tall as one line of text.
                Size size = TextRenderer.MeasureText(text, font);
                Image img = SkinTools.ImageLightEffect(text, font, textColor, effectBack, effectWidth, new Rectangle(0, 0, rectText.Width, size.Height), true);
                int x = 0;
                if (center)
                {
                    // Centres the glow image inside the title area. Example: width 282 and image
                    // 200 gives x = 41. An image wider than the area gives a negative value, which
                    // is clamped to 0 so the image is left-aligned.
                    x = (rectText.Width - img.Width) / 2;

                    if (x < 0) x = 0;
                }
                // The image is shifted up and left by half the effect width so the glow halo
                // surrounds the text's position. Integer division applies: effectWidth 5 moves it
                // by 2.
                g.DrawImage(img, rectText.X - effectWidth / 2 + offset.X + x, rectText.Y - effectWidth / 2 + offset.Y);
                // A new glow image is rendered and disposed on every paint.
                img.Dispose();
                return;
            }
            if (type == TitleType.Title)
            {
                // rectText is a value copy, so the offset does not change the caller's rectangle.
                rectText.X = rectText.X + offset.X;
                rectText.Y = rectText.Y + offset.Y;
                // Draws a single line, centred vertically, with an ellipsis when the text is too
                // long, and centred horizontally only when center is set.
                TextRenderer.DrawText(g, text, font, rectText, textColor, TextFormatFlags.VerticalCenter | (center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left) | TextFormatFlags.SingleLine | TextFormatFlags.WordEllipsis);
            }
        }
        private void RenderSkinFormBorder(Graphics g, Rectangle rect, RoundStyle style, int radius, TalteNiaMain form)
        {
            // Shrinks the size by one so a 1 px pen on the right and bottom edges stays inside the
            // bounds.
            rect.Width -= 1;
            rect.Height -= 1;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            {
                using (Pen p = new Pen(form.BorderColor))
                    g.DrawPath(p, path);
            }
            // The inner border runs one pixel inside the outer one. Example: for a 400x300 form
            // the outer path is 399x299 at (0,0) and the inner is 397x297 at (1,1).
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            {
                using (Pen p = new Pen(form.InnerBorderColor))
                    g.DrawPath(p, path);
            }
        }
        private void RenderCmSysBottomButton(Graphics g, Rectangle r, ControlBoxState state, bool isActive, TalteNiaMain form, CmSysButton button)
        {
            Bitmap im;
            Color fcolor;
            // The pressed check reads the button's own BoxState instead of the state argument;
            // hover and normal still use the argument.
            if (button.BoxState == ControlBoxState.Pressed)
            {
                im = (Bitmap)button.SysButtonDown;
                fcolor = this.ColorTable.ControlBoxPressed;
            }
            else if (state == ControlBoxState.Hover)
            {
                im = (Bitmap)button.SysButtonMouse;
                fcolor = this.ColorTable.ControlBoxHover;
            }
            else
            {
                im = (Bitmap)button.SysButtonNorml;
                fcolor = isActive ? this.ColorTable.ControlBoxActive : this.ColorTable.ControlBoxDeactive;
            }
            // A supplied image replaces all drawn chrome and is stretched to the button rectangle.
            if (im != null)
            {
                g.DrawImage(im, r);
                return;
            }
            using (CCWin.SkinControl.SmoothingModeGraphics aag = new CCWin.SkinControl.SmoothingModeGraphics(g))
            {

                // Without an image this button gets a flat fill rounded at the bottom-left with
                // radius 6, plus a border-colour line along its top edge. No glyph is drawn.
                RenderHelper.RenderBackgroundInternal(g, r, fcolor, fcolor, this.ColorTable.ControlBoxInnerBorder, RoundStyle.BottomLeft, 6, 0.38F, true, false, LinearGradientMode.Vertical);

                using (Pen p = new Pen(form.BorderColor))
                    g.DrawLine(p, r.X, r.Y, r.Right, r.Y);
            }
        }
        private void RenderCmMinButton(Graphics g, Rectangle r, ControlBoxState state, bool isActive, TalteNiaMain form)
        {
            Bitmap im;

            Color fcolor;

            // Pressed and hover use the shared control-box colours; the normal state depends on
            // whether the form is active.
            if (state == ControlBoxState.Pressed)
            {
                im = (Bitmap)form.MiniDownBack;
                fcolor = this.ColorTable.ControlBoxPressed;
            }
            else if (state == ControlBoxState.Hover)
            {
                im = (Bitmap)form.MiniMouseBack;
                fcolor = this.ColorTable.ControlBoxHover;
            }
            else
            {
                im = (Bitmap)form.MiniNormlBack;
                fcolor = isActive ? this.ColorTable.ControlBoxActive : this.ColorTable.ControlBoxDeactive;
            }
            if (im != null)
            {
                g.DrawImage(im, r);
                return;
            }
            using (CCWin.SkinControl.SmoothingModeGraphics aag = new CCWin.SkinControl.SmoothingModeGraphics(g))
            {
                // Same background as the fallback system button, followed by a white bar glyph
                // outlined in the fill colour.
                RenderHelper.RenderBackgroundInternal(g, r, fcolor, fcolor, this.ColorTable.ControlBoxInnerBorder, RoundStyle.BottomLeft, 6, 0.38F, true, false, LinearGradientMode.Vertical);

                using (GraphicsPath gp = GetCmMinButtonPath(r))
                {
                    g.FillPath(Brushes.White, gp);
                    using (Pen p = new Pen(fcolor))
                        g.DrawPath(p, gp);
                }
            }
        }
        private void RenderCmMaxButton(Graphics g, Rectangle r, ControlBoxState state, bool isActive, bool minimizeBox, bool isMax, TalteNiaMain form)
        {
            Bitmap im;
            Color fcolor;

            if (state == ControlBoxState.Pressed)
            {
                // Each state has separate restore and maximize images, chosen by isMax.
                im = isMax ? (Bitmap)form.RestoreDownBack : (Bitmap)form.MaxDownBack;
                fcolor = this.ColorTable.ControlBoxPressed;
            }
            else if (state == ControlBoxState.Hover)
            {
                im = isMax ? (Bitmap)form.RestoreMouseBack : (Bitmap)form.MaxMouseBack;
                fcolor = this.ColorTable.ControlBoxHover;
            }
            else
            {
                im = isMax ? (Bitmap)form.RestoreNormlBack : (Bitmap)form.MaxNormlBack;
                fcolor = isActive ? this.ColorTable.ControlBoxActive : this.ColorTable.ControlBoxDeactive;
            }
            if (im != null)
            {
                g.DrawImage(im, r);
                return;
            }
            // The bottom-left corner is rounded only when there is no minimize button.
            RoundStyle roundStyle = minimizeBox ? RoundStyle.None : RoundStyle.BottomLeft;
            using (CCWin.SkinControl.SmoothingModeGraphics aag = new CCWin.SkinControl.SmoothingModeGraphics(g))
            {
                RenderHelper.RenderBackgroundInternal(g, r, fcolor, fcolor, this.ColorTable.ControlBoxInnerBorder, roundStyle, 6, 0.38F, true, false, LinearGradientMode.Vertical);

                using (GraphicsPath gp = GetButtonPath(r, isMax))
                {
                    g.FillPath(Brushes.White, gp);
                    using (Pen p = new Pen(fcolor))
                        g.DrawPath(p, gp);
                }
            }
        }
        private void RenderCmCloseButton(Graphics g, Rectangle r, ControlBoxState state, bool isActive, bool minimizeBox, bool maximizeBox, TalteNiaMain form)
        {
            Bitmap im;
            Color fcolor;

            if (state == ControlBoxState.Pressed)
            {
                im = (Bitmap)form.CloseDownBack;
                // The close button uses its own pressed and hover colours; its normal state shares
                // the common active/inactive colours.
                fcolor = this.ColorTable.ControlCloseBoxPressed;
            }
            else if (state == ControlBoxState.Hover)
            {
                im = (Bitmap)form.CloseMouseBack;
                fcolor = this.ColorTable.ControlCloseBoxHover;
            }
            else
            {
                im = (Bitmap)form.CloseNormlBack;
                fcolor = isActive ? this.ColorTable.ControlBoxActive : this.ColorTable.ControlBoxDeactive;
            }
            if (im != null)
            {
                g.DrawImage(im, r);
                return;
            }
            // Only the bottom-right corner is rounded when a minimize or maximize button exists;
            // otherwise both bottom corners are rounded.
            RoundStyle roundStyle = (minimizeBox || maximizeBox) ? RoundStyle.BottomRight : RoundStyle.Bottom;
            using (CCWin.SkinControl.SmoothingModeGraphics aag = new CCWin.SkinControl.SmoothingModeGraphics(g))
            {

                RenderHelper.RenderBackgroundInternal(g, r, fcolor, fcolor, this.ColorTable.ControlBoxInnerBorder, roundStyle, 6, 0.38F, true, false, LinearGradientMode.Vertical);

                using (GraphicsPath gp = GetCmCloseButtonPath(r))//空间处理路径
                {
                    g.FillPath(Brushes.White, gp);
                    using (Pen p = new Pen(fcolor))
                        g.DrawPath(p, gp);
                }
            }
        }
        /// <summary>
        /// 获取关闭按钮图标的路径
        /// </summary>
        private GraphicsPath GetCmCloseButtonPath(Rectangle r)
        {
            // The glyph is a closed 12-point outline of an X, spanning 12 px wide and 8 px high
            // around the button centre. For r = (0,0,30,20) the centre is (15,10), so the outline
            // covers x 9..21 and y 6..14.
            PointF p = new PointF(r.X + r.Width / 2f, r.Y + r.Height / 2f);
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(p.X + 2, p.Y - 4, p.X, p.Y - 2);
            gp.AddLine(p.X, p.Y - 2, p.X - 2, p.Y - 4);
            gp.AddLine(p.X - 2, p.Y - 4, p.X - 6, p.Y - 4);
            gp.AddLine(p.X - 6, p.Y - 4, p.X - 2, p.Y);
            gp.AddLine(p.X - 2, p.Y, p.X - 6, p.Y + 4);
            gp.AddLine(p.X - 6, p.Y + 4, p.X - 2, p.Y + 4);
            gp.AddLine(p.X - 2, p.Y + 4, p.X, p.Y + 2);

            gp.AddLine(p.X, p.Y + 2, p.X + 2, p.Y + 4);
            gp.AddLine(p.X + 2, p.Y + 4, p.X + 6, p.Y + 4);
            gp.AddLine(p.X + 6, p.Y + 4, p.X + 2, p.Y);
            gp.AddLine(p.X + 2, p.Y, p.X + 6, p.Y - 4);
            gp.AddLine(p.X + 6, p.Y - 4, p.X + 2, p.Y - 4);
            gp.CloseFigure();
            return gp;
        }
        private GraphicsPath GetCmMinButtonPath(Rectangle r)
        {
            PointF p = new PointF(r.X + r.Width / 2f, r.Y + r.Height / 2f);
            GraphicsPath gp = new GraphicsPath();
            // A 12x3 bar placed just below the button centre.
            gp.AddRectangle(new RectangleF(p.X - 6, p.Y + 1, 12, 3));
            return gp;
        }
        private GraphicsPath GetButtonPath(Rectangle r, bool flag)
        {
            PointF p = new PointF(r.X + r.Width / 2f, r.Y + r.Height / 2f);
            GraphicsPath gp = new GraphicsPath();
            // Both glyphs rely on the path's default alternate fill mode. Each inner figure
            // overlapping an outer one is left unfilled, so FillPath produces outlined shapes
            // instead of solid blocks.
            if (flag)
            {
                //只生成还原路径
                gp.AddLine(p.X - 3, p.Y - 3, p.X - 6, p.Y - 3);
                gp.AddLine(p.X - 6, p.Y - 3, p.X - 6, p.Y + 5);
                gp.AddLine(p.X - 6, p.Y + 5, p.X + 3, p.Y + 5);
                gp.AddLine(p.X + 3, p.Y + 5, p.X + 3, p.Y + 1);
                gp.AddLine(p.X + 3, p.Y + 1, p.X + 6, p.Y + 1);
                gp.AddLine(p.X + 6, p.Y + 1, p.X + 6, p.Y - 6);
                gp.AddLine(p.X + 6, p.Y - 6, p.X - 3, p.Y - 6);
                gp.CloseFigure();

                // This rectangle sits inside the front window and is cut out as its hole. The
                // figure that follows, also cut out, makes the back window's frame look hollow.
                gp.AddRectangle(new RectangleF(p.X - 4, p.Y, 5, 3));
                gp.AddLine(p.X - 1, p.Y - 4, p.X + 4, p.Y - 4);
                gp.AddLine(p.X + 4, p.Y - 4, p.X + 4, p.Y - 1);
                gp.AddLine(p.X + 4, p.Y - 1, p.X + 3, p.Y - 1);
                gp.AddLine(p.X + 3, p.Y - 1, p.X + 3, p.Y - 3);
                gp.AddLine(p.X + 3, p.Y - 3, p.X - 1, p.Y - 3);
                gp.CloseFigure();
            }
            else
            {
                //只生成最大化路径
                gp.AddRectangle(new RectangleF(p.X - 6, p.Y - 4, 12, 8));
                gp.AddRectangle(new RectangleF(p.X - 3, p.Y - 1, 6, 3));
            }

            return gp;

        }
        /// <summary>
        /// 按透明度生成图像绘制属性
        /// </summary>
        public ImageAttributes Trank(Bitmap btm,int Alphas)
        {
           
            Bitmap flag = (Bitmap)btm.Clone();
            Graphics g = Graphics.FromImage(flag);
            g.Dispose();
            flag.Dispose();
            // Alphas is read as a percentage. For example, 50 gives 0.5, and values above 100 give
            // a factor greater than 1.
            float alpha = Alphas / 100f;
            // An identity colour matrix except the alpha-to-alpha entry, so only the alpha channel
            // is scaled. For example, a pixel with alpha 200 at factor 0.5 is drawn with alpha
            // 100.
            float[][] FArray = new float[5][] { new float[5] { 1, 0, 0, 0, 0 }, new float[5] { 0, 1, 0, 0, 0 }, new float[5] { 0, 0, 1, 0, 0 }, new float[5] { 0, 0, 0, alpha, 0 }, new float[5] { 0, 0, 0, 0, 1 } };
            ColorMatrix m = new ColorMatrix(FArray);
            ImageAttributes attributes = new ImageAttributes();
            // The matrix applies only when bitmaps are drawn with these attributes. The caller
            // receives a new ImageAttributes, which is disposable.
            attributes.SetColorMatrix(m, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            return attributes;
        }
        #endregion
    }

}
