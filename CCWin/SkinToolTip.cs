/*
 * Draws a ToolTip itself as a vertical two-colour gradient box with a border, an optional icon or
 * image, a bold title and the tip text, all faded by one Opacity value. Both constructors set the
 * colours, font and icon size and then call InitialPaint, which turns on owner drawing and hooks
 * the Popup and Draw events. When Opacity is below 1, ToolTipPopup first copies the desktop pixels
 * under the tip window into imgdesk, and ToolTipDraw later copies them back before painting
 * translucent colours over them. The window handle both steps need is read from the base ToolTip
 * through reflection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

namespace CCWin
{
    /// <summary>
    /// 美化ToolTip控件
    /// </summary>
    [ToolboxBitmap(typeof(ToolTip))]
    public class SkinToolTip : ToolTip
    {
        /// <summary>
        /// Holds the desktop pixels captured under the tip window by CaptureDesktop; ToolTipDraw
        /// copies from its Hdc when Opacity is below 1, and it is disposed and replaced on each
        /// capture and on Dispose.
        /// </summary>
        private CCWin.SkinClass.ImageDc imgdesk = null;

        /// <summary>
        /// Custom picture drawn in the icon slot; when set it takes the place of the system icon
        /// chosen by ToolTipIcon.
        /// </summary>
        private Image image = null;

        #region 属性设置
        /// <summary>
        /// 构造美化ToolTip控件实例
        /// </summary>
        public SkinToolTip()
        {
            // Opacity is set through the property, so its 0 to 1 range check applies here too.
            this.Opacity = 1;

            // The icon slot size comes from the system small icon size rather than a fixed 16 by
            // 16.
            this.iconSize = System.Windows.Forms.SystemInformation.SmallIconSize;

            this.Border = Color.FromArgb(204, 153, 51);

            this.BackColor2 = Color.FromArgb(255, 180, 105);

            this.TitleFore = Color.Brown;

            this.TipFore = Color.Chocolate;

            this.titleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);

            // InitialPaint is what makes these settings visible, since without OwnerDraw and the
            // Draw handler the base ToolTip paints itself and ignores them.
            this.InitialPaint();
        }


        /// <summary>
        /// 构造美化ToolTip控件实例
        /// </summary>
        /// <param name="cont"></param>
        public SkinToolTip(IContainer cont)
            : base(cont)
        {
            // Same setup as the parameterless constructor, with the tooltip also registered in the
            // given container.
            this.Opacity = 1;

            this.iconSize = System.Windows.Forms.SystemInformation.SmallIconSize;

            this.Border = Color.FromArgb(204, 153, 51);

            this.BackColor2 = Color.FromArgb(255, 180, 105);

            this.TitleFore = Color.Brown;

            this.TipFore = Color.Chocolate;

            this.titleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);

            this.InitialPaint();
        }

        /// <summary>
        /// 获取或设置边框色
        /// </summary>
        [Category("Skin")]
        [Description("边框颜色。")]
        [DefaultValue(typeof(Color), "204, 153, 51")]
        public Color Border { get; set; }

        /// <summary>
        /// 获取或设置前景色
        /// </summary>
        [Browsable(false)]
        public Color ForeColor
        {
            // Passes straight through to the base; drawing never reads it, since text colours come
            // from TitleFore and TipFore.
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// 获取或设置渐变背景色1
        /// </summary>
        [Category("Skin")]
        [Description("渐变背景色1。")]
        public Color BackColor
        {
            // Top colour of the vertical gradient that ToolTipDraw fills; BackColor2 is the bottom
            // colour.
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// 获取或设置渐变背景色2
        /// </summary>
        [Category("Skin")]
        [Description("渐变背景色2。")]
        [DefaultValue(typeof(Color), "255, 180, 105")]
        public Color BackColor2 { get; set; }

        /// <summary>
        /// 获取或设置标题字体色
        /// </summary>
        [Category("Skin")]
        [Description("标题字体色。")]
        [DefaultValue(typeof(Color), "Brown")]
        public Color TitleFore { get; set; }

        /// <summary>
        /// 获取或设置提示字体色
        /// </summary>
        [Category("Skin")]
        [Description("提示字体色。")]
        [DefaultValue(typeof(Color), "Chocolate")]
        public Color TipFore { get; set; }

        /// <summary>
        /// Font for the title line; when replaced or on Dispose it is disposed unless it is a
        /// system font.
        /// </summary>
        private Font titleFont;
        /// <summary>
        /// 获取或设置标题字体
        /// </summary>
        [DefaultValue(typeof(Font), "宋体, 9pt, style=Bold")]
        private Font TitleFont
        {
            get { return this.titleFont; }
            set
            {
                if (this.titleFont == null)
                {
                    throw new ArgumentNullException();
                }
                // The old font is disposed before the new one is stored, except a system font,
                // which is left undisposed.
                if (!this.titleFont.IsSystemFont)
                {
                    this.titleFont.Dispose();
                }
                this.titleFont = value;
            }
        }

        //获取或设置显示ICon图标模式
        [Description("ICon图标模式。"), Category("Skin")]
        public new ToolTipIcon ToolTipIcon
        {
            get
            {
                return base.ToolTipIcon;
            }
            set
            {
                // While a custom Image is set, the base icon is held at Info whatever value is
                // asked for, because ToolTipDraw only reserves the icon slot when the base icon is
                // not None; the requested value is dropped, not remembered.
                if (this.image == null)
                {
                    base.ToolTipIcon = value;
                }
                else
                {
                    base.ToolTipIcon = ToolTipIcon.Info;
                }
            }
        }

        //获取或设置ICon图标
        [Category("Skin")]
        [DefaultValue(null)]
        [Description("ICon图标。")]
        public Image Image
        {
            get { return this.image; }
            set
            {
                // Setting an image switches the base icon to Info so ToolTipDraw reserves the icon
                // slot; clearing it switches to None, which also drops any system icon chosen
                // earlier.
                this.image = value;
                if (this.image == null)
                {
                    base.ToolTipIcon = ToolTipIcon.None;
                }
                else
                {
                    base.ToolTipIcon = ToolTipIcon.Info;
                }
            }
        }

        /// <summary>
        /// Width and height of the icon slot in ToolTipDraw.
        /// </summary>
        private Size iconSize;
        ///获取或设置显示图标推荐大小
        [DefaultValue(typeof(Size), "16, 16")]
        private Size IconSize
        {
            get { return this.iconSize; }
            set
            {
                if (this.iconSize != value)
                {
                    this.iconSize = value;
                    // Each side is capped at 32 separately, e.g. 48 by 20 becomes 32 by 20.
                    if (this.iconSize.Width > 32)
                        this.iconSize.Width = 32;
                    if (this.iconSize.Height > 32)
                        this.iconSize.Height = 32;
                }
            }
        }

        /// <summary>
        /// Alpha factor from 0 to 1 applied to the colours and image that ToolTipDraw paints.
        /// </summary>
        private double opacity = 1;
        /// <summary> 不透明度 </summary>
        [DefaultValue((double)1)]
        [Category("Skin")]
        [TypeConverter(typeof(OpacityConverter))]
        [Description("透明度。")]
        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                // Accepts 0 and 1 themselves; a value outside that closed range throws and leaves
                // the old value in place.
                if (!(value < 0) && !(value > 1))
                {
                    this.opacity = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }
        }
        #endregion
        #region 重载Property
        /// <summary>
        /// 获取控件句柄
        /// </summary>
        protected IntPtr Handle
        {
            get
            {
                // In the designer zero is returned, so both the desktop capture and the desktop
                // copy in ToolTipDraw are skipped.
                if (this.DesignMode)
                {
                    return IntPtr.Zero;
                }

                Type t = typeof(ToolTip);

                // ToolTip keeps its window handle non-public, so it is looked up by name on
                // ToolTip itself rather than on the runtime type.
                PropertyInfo pi = t.GetProperty("Handle", BindingFlags.NonPublic | BindingFlags.Instance);

                // Zero until the tip window exists; callers treat zero as no window.
                return (IntPtr)pi.GetValue(this, null);
            }
        }
        #endregion
        #region 重载Method

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">释放标记</param>
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then the captured desktop copy and the title font are
            // released; the image is only dropped, not disposed.
            base.Dispose(disposing);
            if (disposing)
            {
                if (imgdesk != null)
                {
                    this.imgdesk.Dispose();

                    this.imgdesk = null;
                }
                if (titleFont != null)
                {
                    if (!titleFont.IsSystemFont)
                    {
                        titleFont.Dispose();
                    }
                    titleFont = null;
                }
                this.image = null;
            }
        }

        #endregion

        #region 自定义函数
        /// <summary>
        /// 初始化ToolTip控件重画
        /// </summary>
        private void InitialPaint()
        {
            // Without OwnerDraw the Draw event does not fire and the base paints the default tip.
            this.OwnerDraw = true;

            // Delays are in milliseconds: half a second before the first show and 0.8 s between
            // tips.
            this.ReshowDelay = 800;

            this.InitialDelay = 500;

            this.Draw += this.ToolTipDraw;

            // Popup fires before Draw for each showing, which lets the desktop be captured before
            // the tip paints over it.
            this.Popup += this.ToolTipPopup;
        }

        /// <summary>
        /// 弹出提示控件时发生
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">事件</param>
        private void ToolTipPopup(object sender, PopupEventArgs e)
        {
            // A fully opaque tip covers whatever lies behind it, so the capture is skipped at
            // Opacity 1.
            if (this.Opacity < 1)
            {
                this.CaptureDesktop();
            }
        }

        /// <summary>
        /// 提示控件绘图时发生
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">事件</param>
        private void ToolTipDraw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Rectangle rect = e.Bounds;

            // Alpha for all colours, truncated by the cast: Opacity 0.5 gives 127, 1 gives 255.
            int tmp = (int)(this.opacity * 255);

            // top is the left inset of the icon and title, y the height of the title band, dx the
            // side margin of the text and dy its top offset, which grows from 3 to 20 once an icon
            // or title takes the first band.
            int top = 5, y = 20, dx = 5, dy = 3;

            Color cor1, cor2, cor3;

            LinearGradientBrush LGBrush;

            Rectangle rtIcon = Rectangle.Empty;

            Rectangle rtTitle = Rectangle.Empty;

            Rectangle rtText = Rectangle.Empty;

            Image img = null;

            // Set only when img was made here from a system icon, so only that bitmap is disposed
            // after drawing and the Image property's picture is left alone.
            bool bmpCreate = false;

            Icon icon;

            // The captured desktop is laid down first so the translucent gradient below blends
            // with what was behind the window.
            if (this.Handle != IntPtr.Zero && this.opacity < 1)
            {
                //绘制桌面背景
                IntPtr ptrHdc = g.GetHdc();

                CCWin.Win32.NativeMethods.BitBlt(ptrHdc, 0, 0, rect.Width, rect.Height, this.imgdesk.Hdc, 0, 0, 13369376);

                g.ReleaseHdc(ptrHdc);
            }

            //计算背景色
            cor1 = Color.FromArgb(tmp, this.BackColor);

            cor2 = Color.FromArgb(tmp, this.BackColor2);

            cor3 = Color.FromArgb(tmp, this.Border);

            // Vertical gradient from BackColor at the top to BackColor2 at the bottom, both at the
            // same alpha.
            LGBrush = new LinearGradientBrush(rect, cor1, cor2, LinearGradientMode.Vertical);
            try
            {
                //填充背景色
                g.FillRectangle(LGBrush, rect);
            }
            finally
            {
                if (LGBrush != null)
                {
                    LGBrush.Dispose();
                }
            }

            //绘制边框
            ControlPaint.DrawBorder(g, rect, cor3, ButtonBorderStyle.Solid);

            if (this.ToolTipIcon != ToolTipIcon.None)
            {
                dy = y;

                // Icon slot inside the 20-pixel title band: a 16 by 16 icon sits at X+5, Y+4;
                // larger icons shift left by half their extra width and are centred vertically,
                // e.g. 24 by 24 gives X+1, Y+0.
                rtIcon = new Rectangle(rect.X + top - (this.IconSize.Width - 16) / 2, rect.Y + (y - this.iconSize.Height) / 2 + 2, this.iconSize.Width, this.iconSize.Height);

                img = this.image;

                // No custom image: fall back to the system icon matching ToolTipIcon, converted to
                // a bitmap that this method owns.
                if (img == null)
                {
                    icon = this.GetIcon();

                    if (icon != null)
                    {
                        img = icon.ToBitmap();

                        bmpCreate = true;
                    }
                }

                if (img != null)
                {
                    using (SkinClass.InterpolationModeGraphics inmod = new SkinClass.InterpolationModeGraphics(g))
                    {
                        // Below full opacity a DrawImage overload taking the opacity is used; at
                        // full opacity the whole source image is scaled into the slot in pixel
                        // units.
                        if (this.opacity < 1)
                        {
                            g.DrawImage(img, rtIcon, (float)this.opacity);
                        }
                        else
                        {
                            g.DrawImage(img, rtIcon, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                        }
                    }

                    if (bmpCreate)
                    {
                        img.Dispose();
                    }
                }
            }

            StringFormat drawFormat = new StringFormat();

            drawFormat.LineAlignment = StringAlignment.Center;

            if (!string.IsNullOrEmpty(this.ToolTipTitle))
            {
                dy = y;

                // The title starts 3 pixels right of the icon, or at the inset of 5 when there is
                // no icon, and fills the 20-pixel band to the right edge, centred vertically.
                int tx = rtIcon.IsEmpty ? top : rtIcon.Right + 3;

                rtTitle = new Rectangle(tx, rect.Y + 2, rect.Width - tx, y);

                Color colCurrent = Color.FromArgb(tmp, this.TitleFore);

                using (Brush brushCurrent = new SolidBrush(colCurrent))
                {
                    //绘制标题
                    g.DrawString(this.ToolTipTitle, this.TitleFont, brushCurrent, rtTitle, drawFormat);
                }
            }

            if (!string.IsNullOrEmpty(e.ToolTipText))
            {
                // The tip text starts right of the icon when there is one, else at the side
                // margin, and begins dy pixels down, below the title band if an icon or title was
                // drawn.
                int textX = rtIcon.IsEmpty ? rect.X + dx : rtIcon.Right + 3;

                rtText = new Rectangle(textX, rect.Y + dy, rect.Width - dx * 2, rect.Height - dy);

                // The text uses GenericTypographic instead of the vertical centring used for the
                // title, so it starts at the top of its box.
                drawFormat.Dispose();
                drawFormat = StringFormat.GenericTypographic;

                Color colCurrent1 = Color.FromArgb(tmp, this.TipFore);

                using (Brush brushCurrent = new SolidBrush(colCurrent1))
                {
                    //绘制提示
                    g.DrawString(e.ToolTipText, e.Font, brushCurrent, rtText, drawFormat);
                }
            }
            else
            {
                // With no tip text the format is still released here.
                drawFormat.Dispose();
            }
        }

        /// <summary>
        /// 截取提示控件后方的桌面图像
        /// </summary>
        private void CaptureDesktop()
        {
            // Without a live window there is nothing to measure or capture, and imgdesk keeps any
            // earlier copy.
            IntPtr hWnd = this.Handle;

            if (hWnd == IntPtr.Zero) { return; }

            CCWin.Win32.Struct.RECT rt = new CCWin.Win32.Struct.RECT();

            CCWin.Win32.NativeMethods.GetWindowRect(hWnd, ref rt);

            // Window size from its screen rectangle, e.g. left 100 and right 260 give a width of
            // 160.
            Size sz = new Size(rt.Right - rt.Left, rt.Bottom - rt.Top);

            // Any previous capture is released before a new buffer of the current window size
            // replaces it.
            if (this.imgdesk != null)
            {
                this.imgdesk.Dispose();
            }

            this.imgdesk = new SkinClass.ImageDc(sz.Width, sz.Height);

            IntPtr hdesk = CCWin.Win32.NativeMethods.GetDesktopWindow();

            IntPtr hdc = CCWin.Win32.NativeMethods.GetDC(hdesk);

            // Copies the screen area at the window's screen position into the buffer's origin, so
            // buffer pixel 0,0 matches the window's top-left corner, which is where ToolTipDraw
            // copies it back.
            CCWin.Win32.NativeMethods.BitBlt(this.imgdesk.Hdc, 0, 0, sz.Width, sz.Height, hdc, rt.Left, rt.Top, 13369376);

            // The desktop DC is released right after the copy; the buffer keeps its own copy of
            // the pixels.
            CCWin.Win32.NativeMethods.ReleaseDC(hdesk, hdc);
        }

        /// <summary>
        /// 获取ToolTip图标类型
        /// </summary>
        /// <returns></returns>
        private Icon GetIcon()
        {
            // Maps the base icon kind to a system icon; None and any other value give null, in
            // which case ToolTipDraw draws nothing in the slot.
            switch (this.ToolTipIcon)
            {
                case ToolTipIcon.Info:
                    return SystemIcons.Information;

                case ToolTipIcon.Warning:
                    return SystemIcons.Warning;

                case ToolTipIcon.Error:
                    return SystemIcons.Error;

                default:
                    return null;
            }
        }
        #endregion
    }
}
