/*
 * A borderless layered window that sits behind a main form (skinMain) and draws a shadow around it
 * with UpdateLayeredWindow. The constructor places it ShadowWidth pixels outside skinMain on every
 * side, subscribes to skinMain's location, size and visibility events, and renders once through
 * SetBits. SetBits picks one of three renderings (stretching skinMain.ShadowPalace, a straight
 * outline from GetShadowBitmap, or gradient edges and corners from DrawShadow) and pushes the
 * bitmap to the window through a memory DC. DrawShadow rewrites the first entries of ShadowColors
 * and CornerColors before DrawShadowEdges and DrawCorners read them. GDI bitmap handles are
 * tracked in bitmapHandles and passed to CommonHelperJia.DisposeObject when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Const;
namespace CCWin
{
    public class TalteNiaForm : Form
    {
        /// <summary>
        /// The form being shadowed. All geometry, colors and shadow options are read from it, and
        /// its events drive every later reposition and repaint.
        /// </summary>
        private TalteNiaMain skinMain;
        /// <summary>
        /// Index 0 is the inner, visible end of each edge gradient and index 1 the outer,
        /// transparent end. DrawShadow overwrites index 0 with alpha 60 of skinMain.ShadowColor on
        /// every draw, so a caller's value there does not last.
        /// </summary>
        public Color[] ShadowColors = new Color[]{
                Color.FromArgb(60, Color.Black), 
                Color.Transparent
        };
        /// <summary>
        /// Index 0 is the color at each corner gradient's center point, and DrawShadow overwrites
        /// it with an alpha chosen from ShadowWidth. Index 1 is the color at the corner path's
        /// boundary.
        /// </summary>
        public Color[] CornerColors = new Color[]{
                Color.FromArgb(155, Color.Black), 
                Color.Transparent
        };
        /// <summary>
        /// Holds GDI bitmap handles from CommonHelperJia.GetBitMapInptr. SetBits removes each
        /// handle it deletes, and whatever is left is passed to DisposeObject on disposal.
        /// </summary>
        private List<IntPtr> bitmapHandles = new List<IntPtr>();
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TalteNiaForm(TalteNiaMain main)
        {
            // skinMain must be assigned before InitShadowForm runs, because it reads skinMain
            // throughout.
            skinMain = main;
            InitializeComponent();
            SetStyles();
            // Runs after InitializeComponent, so its TopMost and border settings override the ones
            // set there. It also touches Handle, which creates the window with the layered style
            // from CreateParams.
            InitShadowForm();
            // Disposal, including the Dispose call in OnClosed, reaches TalteNiaForm_Disposed
            // through this handler, which frees the remaining bitmap handles.
            this.Disposed += new EventHandler(TalteNiaForm_Disposed);
        }

        /// <summary>
        /// 设置父窗体
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitShadowForm()
        {
            // After these two lines both forms have the same TopMost value. BringToFront then
            // raises the main form above this shadow window.
            this.TopMost = skinMain.TopMost;
            skinMain.TopMost = this.TopMost;
            skinMain.BringToFront();
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            // Example: main form at (100, 80) with ShadowWidth 10 puts the shadow at (90, 70), and
            // it is 20 pixels wider and taller than the main form.
            this.Location = new Point(skinMain.Left - skinMain.ShadowWidth, skinMain.Top - skinMain.ShadowWidth);
            this.Icon = skinMain.Icon;
            this.ShowIcon = skinMain.ShowIcon;
            this.Width = skinMain.Width + skinMain.ShadowWidth * 2;
            this.Height = skinMain.Height + skinMain.ShadowWidth * 2;
            skinMain.LocationChanged += new EventHandler(Main_LocationChanged);
            skinMain.SizeChanged += new EventHandler(Main_SizeChanged);
            skinMain.VisibleChanged += new EventHandler(Main_VisibleChanged);
            // SetBits sets size and location again and then paints the first frame.
            this.SetBits();
            // Called after SetBits, so the first frame is painted before mouse input starts
            // passing through.
            SetClickThrough();
        }

        /// <summary>
        /// 重写后才能出来效果
        /// </summary>
        protected override CreateParams CreateParams
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Layered windows have to be created with WS_EX_LAYERED for UpdateLayeredWindow in
                // SetBits to work.
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle = createParams.ExStyle | 0x80000;//WS_EX_LAYERED
                return createParams;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetStyles()
        {
            // The window's content comes only from UpdateLayeredWindow. These styles only affect
            // normal WinForms painting.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// 当父窗体位置改变，改变自己的位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_LocationChanged(object sender, EventArgs e)
        {
            // Only the position changes. The bitmap depends on size alone, so moving the window
            // needs no repaint.
            this.Location = new Point(skinMain.Left - skinMain.ShadowWidth, skinMain.Top - skinMain.ShadowWidth); 
        }
        /// <summary>
        /// 当父窗体尺寸改变，改变自己的尺寸
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_SizeChanged(object sender, EventArgs e)
        {
            // Shadow size and geometry follow the main form's size, so SetBits resizes,
            // repositions and redraws.
            this.SetBits();
        }

        /// <summary>
        /// 父窗体显示状态改变时，同步阴影窗体的显示状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Main_VisibleChanged(object sender, EventArgs e)
        {
            // When skinMain.Shadow is false, this handler leaves the shadow's visibility as it is.
            if (skinMain.Shadow)
                this.Visible = skinMain.Visible;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnClosed(EventArgs e)
        {
            // The base call raises Closed before Dispose, which then raises Disposed and frees the
            // bitmap handles.
            base.OnClosed(e);
            //阴影窗体关闭后进行销毁
            this.Dispose();
        }
        /// <summary>
        /// 设置窗体为分层且鼠标穿透
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetClickThrough()
        {
            // The extended style becomes exactly these two flags. WS_EX_TRANSPARENT passes mouse
            // input through to the windows below.
            NativeMethods.GetWindowLong(this.Handle, -20);//GWL_EXSTYLE
            NativeMethods.SetWindowLong(this.Handle, -20, 0x80020);//WS_EX_LAYERED | WS_EX_TRANSPARENT
        }

        /// <summary>
        ///  绘制阴影
        /// </summary>
        /// <param name="g"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawShadow(Graphics g)
        {
            // Edge gradients use the main form's shadow color at a fixed alpha of 60.
            ShadowColors[0] = Color.FromArgb(60, skinMain.ShadowColor);

            int shadowWidth = skinMain.ShadowWidth;
            // The corner center alpha depends on the width band. For example, ShadowWidth 20 falls
            // in the >15 band and gets 140, ShadowWidth 60 gets 135, and ShadowWidth 4 or less
            // gets 180.
            if (shadowWidth > 100)
            {
                CornerColors[0] = Color.FromArgb(180, skinMain.ShadowColor);
            }
            else if (shadowWidth > 50)
            {
                CornerColors[0] = Color.FromArgb(135, skinMain.ShadowColor);
            }
            else if (shadowWidth > 15)
            {
                CornerColors[0] = Color.FromArgb(140, skinMain.ShadowColor);
            }
            else if (shadowWidth > 4)
                CornerColors[0] = Color.FromArgb(155, skinMain.ShadowColor);
            else
                CornerColors[0] = Color.FromArgb(180, skinMain.ShadowColor);

            //构建点
            Size corSize = new Size(skinMain.ShadowWidth + skinMain.Radius, skinMain.ShadowWidth + skinMain.Radius);
            // Each side strip leaves room for a corner at each end. Example: height 300,
            // ShadowWidth 10 and Radius 5 give corSize 15×15, so leftSize is 10×270.
            Size leftSize = new Size(skinMain.ShadowWidth, this.Size.Height - corSize.Height * 2);
            // Same for top and bottom: width minus two corner widths, ShadowWidth tall.
            Size topSize = new Size(this.Size.Width - corSize.Width * 2, skinMain.ShadowWidth);
            // Edges are filled first and the corners are drawn after them.
            DrawShadowEdges(g, corSize, topSize, leftSize);
            DrawCorners(g, corSize);
        }

        /// <summary>
        /// 绘制阴影时，绘制一次圆角
        /// </summary>
        /// <param name="g"></param>
        /// <param name="cornerSize"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawCorners(Graphics g, Size cornerSize)
        {
            // The switch picks corner geometry from n. Any value other than 1, 3 or 7 goes to the
            // default branch, which is how 9 is handled.
            Action<int> action = new Action<int>((n) =>
            {
                float[] floats;
                using (GraphicsPath path = new GraphicsPath())
                {
                    // AddArc takes an ellipse's bounding box, so the box is twice the corner size.
                    // Example: cornerSize 15 gives a 30×30 box, and its quarter arc has radius 15.
                    Size corSize = new Size(cornerSize.Width * 2, cornerSize.Height * 2);
                    // Bounding box of the inner arc that traces the main form's rounded corner,
                    // Radius×2 on each side.
                    Size corSize1 = new Size((this.skinMain.Radius) * 2, (this.skinMain.Radius) * 2);
                    Point point, point1;
                    Point p3, p4;
                    PointF pointF;
                    float angle;
                    Rectangle rectangle, rectangle1;
                    //根据n设置圆角路径
                    switch (n)
                    {
                        //左上角
                        case 1:
                            point = new Point(0, 0);
                            angle = 180;
                            // Gradient center for this corner, derived from the two box sizes. It
                            // is where CornerColors[0] is strongest.
                            pointF = new PointF(corSize.Width - corSize1.Width * 0.5F, corSize.Height - corSize1.Height * 0.5F);
                            p3 = new Point(cornerSize.Width, skinMain.ShadowWidth);
                            p4 = new Point(skinMain.ShadowWidth, cornerSize.Height);
                            break;

                        //右上角
                        case 3:
                            point = new Point(this.Width - corSize.Width, 0);
                            angle = 270;
                            pointF = new PointF(point.X + corSize1.Width * 0.5F, corSize.Height - corSize1.Height * 0.5F);
                            p3 = new Point(this.Width - skinMain.ShadowWidth, cornerSize.Height);
                            p4 = new Point(this.Width - cornerSize.Width, skinMain.ShadowWidth);
                            break;

                        //左下角
                        case 7:
                            point = new Point(0, this.Height - corSize.Height);
                            angle = 90;
                            pointF = new PointF(corSize.Width - corSize1.Width * 0.5F, point.Y + corSize1.Height * 0.5F);
                            p3 = new Point(skinMain.ShadowWidth, this.Height - cornerSize.Height);
                            p4 = new Point(cornerSize.Width, this.Height - skinMain.ShadowWidth);
                            break;

                        //右下角
                        default:
                            point = new Point(this.Width - corSize.Width, this.Height - corSize.Height);
                            angle = 0;
                            pointF = new PointF(point.X + corSize1.Width * 0.5F, point.Y + corSize1.Height * 0.5F);
                            p3 = new Point(this.Width - cornerSize.Width, this.Height - skinMain.ShadowWidth);
                            p4 = new Point(this.Width - skinMain.ShadowWidth, this.Height - cornerSize.Height);
                            break;
                    }
                    //矩形区域
                    rectangle = new Rectangle(point, corSize);
                    // Centers the inner box in the outer one. Example: outer 30×30 at (0,0) and
                    // inner 10×10 give point1 (10,10), so both arcs share the center (15,15).
                    point1 = new Point(point.X + (corSize.Width - corSize1.Width) / 2, point.Y + (corSize.Height - corSize1.Height) / 2);
                    rectangle1 = new Rectangle(point1, corSize1);

                    //添加圆形区域到path
                    path.AddArc(rectangle, angle, 90);

                    //圆角半径大于3时，使用柔和效果
                    if (this.skinMain.Radius > 3)
                        path.AddArc(rectangle1, angle + 90, -90);
                    else
                        path.AddLine(p3, p4);

                    //设置阴影区域属性
                    using (System.Drawing.Drawing2D.PathGradientBrush pgb = new PathGradientBrush(path))
                    {
                        // For a PathGradientBrush, blend position 0 is the path boundary and 1 is
                        // CenterPoint. The corner therefore fades from CornerColors[0] at the
                        // center to transparent at the edge.
                        Color[] colors = new Color[] { CornerColors[1], CornerColors[0] };
                        floats = new float[] { 0.0F, 1.0F };

                        System.Drawing.Drawing2D.ColorBlend closeColorBlend = new ColorBlend();
                        closeColorBlend.Colors = colors;
                        closeColorBlend.Positions = floats;
                        pgb.InterpolationColors = closeColorBlend;
                        // CenterPoint moves the point where position 1 of the blend applies.
                        pgb.CenterPoint = pointF;
                        g.FillPath(pgb, path);
                    }
                }
            });

            // Draws top-left, top-right, bottom-left and then the default branch for bottom-right.
            action(1);
            action(3);
            action(7);
            action(9);
        }
        /// <summary>
        /// 绘制阴影四边
        /// </summary>
        /// <param name="g"></param>
        /// <param name="comcorSize"></param>
        /// <param name="topSize"></param>
        /// <param name="leftSize"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawShadowEdges(Graphics g, Size comcorSize, Size topSize, Size leftSize)
        {
            Rectangle topRect, leftRect, rightRect, bottomRect;
            // Top and bottom strips start after one corner width. The side strips use
            // comcorSize.Width as their Y offset, which equals the height because the corner size
            // is square.
            topRect = new Rectangle(new Point(comcorSize.Width, 0), topSize);
            leftRect = new Rectangle(new Point(0, comcorSize.Width), leftSize);
            rightRect = new Rectangle(new Point(this.Size.Width - skinMain.ShadowWidth, comcorSize.Width), leftSize);
            bottomRect = new Rectangle(new Point(comcorSize.Width, this.Size.Height - skinMain.ShadowWidth), topSize);

            // Top and left gradients go from transparent at the outer edge to ShadowColors[0] next
            // to the form. Right and bottom run the other way, so all four strips darken toward
            // the main form.
            using (LinearGradientBrush topgpbrush = new LinearGradientBrush(topRect, ShadowColors[1], ShadowColors[0], LinearGradientMode.Vertical),
                leftgpbrush = new LinearGradientBrush(leftRect, ShadowColors[1], ShadowColors[0], LinearGradientMode.Horizontal),
                rightgpbrush = new LinearGradientBrush(rightRect, ShadowColors[0], ShadowColors[1], LinearGradientMode.Horizontal),
                bottomgpbrush = new LinearGradientBrush(bottomRect, ShadowColors[0], ShadowColors[1], LinearGradientMode.Vertical))
            {
                g.FillRectangle(topgpbrush, topRect);
                g.FillRectangle(leftgpbrush, leftRect);
                g.FillRectangle(rightgpbrush, rightRect);
                g.FillRectangle(bottomgpbrush, bottomRect);
            }
        }
        /// <summary>
        /// 获取阴影图片
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Bitmap GetShadowBitmap()
        {
            // The bitmap matches the client area, so it covers the whole shadow window starting at
            // the origin.
            return (Bitmap)DrawShadowImage(skinMain.ShadowColor, new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height));
        }

        /// <summary>
        ///   根据颜色绘制图片 柔化效果
        /// </summary>
        /// <param name="color"></param>
        /// <param name="cordelRect"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Drawing.Image DrawShadowImage(Color color, Rectangle cordelRect)
        {
            Rectangle bmpRect, r1;
            Bitmap bmp;
            Graphics graphics;
            bmpRect = cordelRect;
            // A rectangle one pixel larger than the main form, since the form sits ShadowWidth
            // pixels in from the bitmap's edge. It draws the outline ring around it.
            r1 = new Rectangle(skinMain.ShadowWidth - 1, skinMain.ShadowWidth - 1, skinMain.Width + 1, skinMain.Height + 1);
            // Format32bppArgb keeps per-pixel alpha, which SetBits checks before handing the
            // bitmap to UpdateLayeredWindow.
            bmp = new Bitmap(bmpRect.Width, bmpRect.Height, PixelFormat.Format32bppArgb);
            graphics = Graphics.FromImage(bmp);
            using (Pen pen = new Pen(Color.FromArgb(30, color)))
            {
                // The pen is centered on the bitmap's border, so about half its width falls
                // inside. Example: ShadowWidth 10 gives a pen width of 18 and about 9 visible
                // pixels on each side.
                pen.Width = skinMain.ShadowWidth * 2 - 2;//阴影直径
                graphics.DrawRectangle(pen, bmpRect);
            }
            using (Pen linePen = new Pen(Color.FromArgb(60, color)))
            {
                graphics.DrawRectangle(linePen, r1);
            }
            // The Graphics is released here. The bitmap itself is returned to the caller, who must
            // dispose it.
            graphics.Flush();
            graphics.Dispose();
            return bmp;
        }
        /// <summary>
        /// 设置窗体特效
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetBits()
        {
            //窗体已释放或没有句柄时不进行绘制
            if (this.IsDisposed || this.Handle == IntPtr.Zero)
                return;
            // Geometry is synced from skinMain on every call, so callers such as Main_SizeChanged
            // need no separate resize.
            this.Width = this.skinMain.Width + this.skinMain.ShadowWidth * 2;
            this.Height = this.skinMain.Height + this.skinMain.ShadowWidth * 2;
            this.Location = new Point(skinMain.Left - skinMain.ShadowWidth, skinMain.Top - skinMain.ShadowWidth);
            // A new Bitmap defaults to 32bpp ARGB and starts fully transparent. A maximized,
            // shadowless or MDI-child main form therefore gets an invisible window.
            Bitmap bit = new Bitmap(this.Width, this.Height);
            // canvas keeps the first bitmap so it can still be disposed if the straight-shadow
            // branch replaces bit.
            Bitmap canvas = bit;
            Graphics g = Graphics.FromImage(bit);
            //抗锯齿
            g.SmoothingMode = SmoothingMode.HighQuality;
            //高像素渲染
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            //最大化、不显示阴影或MDI子窗体时不绘制阴影
            if (this.skinMain.WindowState != FormWindowState.Maximized && this.skinMain.Shadow && !this.skinMain.IsMdiChild)
            {
                //是否有背景图片
                if (this.skinMain.ShadowPalace != null)
                {
                    // The ShadowRectangle value is converted with FromLTRB before it is passed to
                    // ImageDrawRect.DrawRect along with ShadowPalace.
                    Rectangle cordelRect = this.skinMain.ShadowRectangle;
                    //对图片进行拉伸处理
                    ImageDrawRect.DrawRect(g, (Bitmap)this.skinMain.ShadowPalace,
                        this.ClientRectangle,
                        Rectangle.FromLTRB(cordelRect.X, cordelRect.Y, cordelRect.Width, cordelRect.Height),
                        1, 1);
                }
                else if (this.skinMain.IsShadowStraight)
                {
                    // bit now refers to a separate bitmap. Anything drawn through g stays on
                    // canvas and is discarded.
                    bit = GetShadowBitmap();
                }
                else
                {
                    DrawShadow(g);
                }
            }
            // g is released before canvas is disposed, because g draws onto canvas.
            g.Dispose();
            // If bit is still canvas, nothing is disposed here. bit is disposed in the finally
            // block in either case.
            if (bit != canvas)
                canvas.Dispose();
            //加载图片 取像素类型
            PixelFormat pFormat = bit.PixelFormat;
            //取像素高低位标识
            if (!Image.IsCanonicalPixelFormat(pFormat) || !Image.IsAlphaPixelFormat(pFormat))
                throw new ApplicationException(
                ResourceAccess.ResourceLoader.GetString(0));
            // bitmapOld stays Zero until SelectObject succeeds. The cleanup only restores it when
            // a GDI bitmap was created.
            IntPtr bitmapOld = IntPtr.Zero;
            // GetDC with a null window returns the screen DC, which is the destination DC for
            // UpdateLayeredWindow.
            IntPtr screenDc = CCWin.Win32.NativeMethods.GetDC(IntPtr.Zero);
            IntPtr bitmap = IntPtr.Zero;
            IntPtr memDc = CCWin.Win32.NativeMethods.CreateCompatibleDC(screenDc);
            try
            {
                //指定窗体绘制位置
                CCWin.Win32.NativeMethods.Point topPos = new CCWin.Win32.NativeMethods.Point(this.Left, this.Top);
                //项目
                CCWin.Win32.NativeMethods.Size size = new CCWin.Win32.NativeMethods.Size(this.Width, this.Height);
                // The blend settings control how the bitmap's alpha combines with the screen
                // behind the window.
                CCWin.Win32.NativeMethods.BLENDFUNCTION blend = new CCWin.Win32.NativeMethods.BLENDFUNCTION();
                //原点
                CCWin.Win32.NativeMethods.Point pointSource = new CCWin.Win32.NativeMethods.Point(0, 0);
                //加载图片
                bitmap = CommonHelperJia.GetBitMapInptr(bit, Color.FromArgb(0), bitmapHandles);
                //重新选择模型设备
                bitmapOld = CCWin.Win32.NativeMethods.SelectObject(memDc, bitmap);
                //指定透明通道
                blend.BlendOp = CCWin.Win32.Const.BLENDOP.AC_SRC_OVER;
                //定义透明度
                blend.SourceConstantAlpha = byte.Parse(ResourceAccess.ResourceLoader.GetString(504));
                //定义通道种类
                blend.AlphaFormat = CCWin.Win32.Const.AlphaFormat.AC_SRC_ALPHA;
                // With AC_SRC_ALPHA, each pixel's own alpha is used and then scaled by
                // SourceConstantAlpha.
                blend.BlendFlags = 0;
                //绘制窗体
                CCWin.Win32.NativeMethods.UpdateLayeredWindow(this.Handle, screenDc, ref topPos, ref size, memDc, ref pointSource, 0, ref blend, 2);
            }
            finally
            {
                // A GDI bitmap cannot be deleted while it is selected into a DC, so the previous
                // object is selected back into memDc first. The screen DC is released and the
                // memory DC deleted even if drawing throws. The deleted handle leaves the list, so
                // disposal does not delete it again.
                if (bitmap != IntPtr.Zero)
                {
                    CCWin.Win32.NativeMethods.SelectObject(memDc, bitmapOld);
                    CCWin.Win32.NativeMethods.DeleteObject(bitmap);
                    bitmapHandles.Remove(bitmap);
                }
                CCWin.Win32.NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
                CCWin.Win32.NativeMethods.DeleteDC(memDc);
                // The managed bitmap is released on every call, whether or not the update
                // succeeded.
                bit.Dispose();
            }
        }

        /// <summary>
        /// 重写释放
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on explicit disposal, not during finalization.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            // The base call raises Disposed, which runs TalteNiaForm_Disposed.
            base.Dispose(disposing);
        }


        /// <summary>
        /// 初始化表单样式
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(259, 271);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = ResourceAccess.ResourceLoader.GetString(514);
            this.Text = ResourceAccess.ResourceLoader.GetString(44);
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TalteNiaForm_Disposed(object sender, EventArgs e)
        {
            // Frees any handles still in the list. Handles that SetBits deleted were already
            // removed, so they are not handed over again.
            CommonHelperJia.DisposeObject(bitmapHandles);
        }

        /// <summary>
        /// 窗体辅助方法
        /// </summary>
        public class CommonClass
        {
            /// <summary>
            /// 为窗体添加系统菜单和最小化样式，使任务栏菜单可用
            /// </summary>
            /// <param name="form"></param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static void SetTaskMenu(Form form)
            {
                // Reads the current window style, so the flags below are added to it rather than
                // replacing it.
                int style = CCWin.Win32.NativeMethods.GetWindowLong(new System.Runtime.InteropServices.HandleRef(form, form.Handle), -16);//GWL_STYLE
                // The handle is wrapped in HandleRef so the form is not collected while the native
                // calls run.
                CCWin.Win32.NativeMethods.SetWindowLong(new System.Runtime.InteropServices.HandleRef(form, form.Handle), -16, style | 0x80000 | 0x20000);//WS_SYSMENU | WS_MINIMIZEBOX
            }

            /// <summary>
            /// 构造函数
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CommonClass()
            {
            }
        }

    }
}
