/*
 * A skinned WinForms tab control that keeps appearance settings for tab headers and the close
 * button, and exposes events around closing a tab page. The constructor fills every field with a
 * default. It then applies control styles, fixes each tab header at 70x36 and makes the background
 * transparent before the skin is initialised. Most property setters store the value and repaint
 * the control so the next paint picks it up. Closing and closed handlers live in private delegate
 * fields updated without locks, while up/down button paint handlers live in the control's Events
 * list. The slide animator is created on first use.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using CCWin.SkinClass;
using TabControlDesigners;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Tab选项卡控件
    /// </summary>
    [Designer(typeof(SkinTabControlDesigner))]
    [ToolboxBitmap(typeof(TabControl))]
    public partial class SkinTabControl : TabControl
    {

        #region 属性变量

        private DisposableHolder scrollController;
        private Color pageBaseColor;
        private Color arrowBaseColor;
        private Color arrowBackColor;
        private Color hoverTabColor;
        private Color arrowBorderColor;
        private Color arrowColor;

        /// <summary>
        /// Tab图片和文字的位置
        /// </summary>
        private ePageImagePosition imagePosition;

        private ContentAlignment pageTextAlign;
        private int cornerRadius;

        /// <summary>
        /// 图片和文本之间的间隙
        /// </summary>
        private int imgTxtSpace;

        /// <summary>
        /// Key under which PaintUpDownButton handlers are stored in the inherited Events list; any
        /// code that raises that event must look up this same object.
        /// </summary>
        private static readonly object pageEventKey;

        /// <summary>
        /// 绘画的模式
        /// </summary>
        private DrawStyle drawType;

        /// <summary>
        /// 标签的项目是否自动拉伸
        /// </summary>
        private bool itemStretch;

        /// <summary>
        /// 图片的大小
        /// </summary>
        private Size imgSize;

        private bool pagePalace;
        private Rectangle closeButtonBounds;
        private bool animationStart;
        private Rectangle dropDownBounds;
        private bool isDragging;
        /// <summary>
        /// Backing delegates for TabePageClosed and TabePageClosing; null while nobody is
        /// subscribed, and replaced as a whole, never mutated, by the add and remove accessors.
        /// </summary>
        private ClosedTabePageHandler tabPageClosedHandler;
        private ClosingTabePageHandler tabPageClosingHandler;
        private SkinAnimator animator;
        private bool icoStateSwitch;

        /// <summary>
        /// 鼠标悬浮在上方时，图片和文本整体的偏移量
        /// </summary>
        private Point imgTxtOffset;

        private Rectangle closeRect;
        /// <summary>
        /// Backing field of PageCloseLeftToRight; starts true in the constructor.
        /// </summary>
        private bool pageCloseLeftToRight;
        /// <summary>
        /// Backing field of the public PageCloseVisble property, despite its name.
        /// </summary>
        private bool hoverActive;
        private Image pageCloseHoverImage;
        private Image pageCloseNormalImage;
        private Image headBack;
        private bool headPalace;
        private Rectangle headBackRectangle;
        private Image pageArrowHover;
        private Image pageArrowDown;
        private bool hasCustomIcon;
        private bool isFocused;
        private Rectangle pageArrowRectangle;
        private Color pageNormalTxtColor;
        private Color pageHoverTxtColor;
        private Color pageDownTxtColor;
        private Image pageNormal;
        private Image pageHover;
        private Image pageDown;
        private Rectangle lastCloseRect;
        /// <summary>
        /// Both indexes start at -1 in the constructor, a value that never matches a real
        /// zero-based tab index.
        /// </summary>
        private int hoveredIndex;
        private int activeIndex;
        private Point mouseLocation;

        /// <summary>
        /// 初始化一个SkinTabControl实例
        /// </summary>
        public SkinTabControl()
        {
            this.pageBaseColor = Color.FromArgb(166, 222, 255);
            this.arrowBaseColor = Color.FromArgb(166, 222, 255);
            this.arrowBackColor = Color.Transparent;
            this.hoverTabColor = Color.FromArgb(23, 169, 254);
            this.arrowBorderColor = Color.FromArgb(23, 169, 254);
            this.arrowColor = Color.FromArgb(0, 79, 125);
            this.pageTextAlign = ContentAlignment.MiddleCenter;
            this.cornerRadius = 6;
            this.imgTxtSpace = 4;
            this.drawType = DrawStyle.Img;
            this.imgSize = new Size(20, 20);
            this.closeButtonBounds = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.dropDownBounds = System.Drawing.Rectangle.Empty;
            this.imgTxtOffset = new Point(0, 0);
            // Default close-button rectangle: 12x12 placed at (2,2); CloseRect replaces it and
            // repaints.
            this.closeRect = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.pageCloseLeftToRight = true;

            // Default close-button and tab images come from resource accessors; the two
            // close-button images can be swapped later through PageCloseHover and PageCloseNormal.
            this.pageCloseHoverImage = (Image)GetBackgroundResource();
            this.pageCloseNormalImage = (Image)GetHeaderResource();
            this.headBackRectangle = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.pageArrowHover = (Image)GetCloseResource();
            this.pageArrowDown = (Image)GetArrowResource();
            this.hasCustomIcon = true;
            this.pageArrowRectangle = new Rectangle(4, 4, 4, 4);
            this.pageNormalTxtColor = Color.Black;
            this.pageHoverTxtColor = Color.Black;
            this.pageDownTxtColor = Color.Black;
            this.pageHover = (Image)GetIconResource();
            this.pageDown = (Image)GetPanelResource();

            hoveredIndex = -1;
            activeIndex = -1;

            // Styles are configured before BackColor is set below, because Control throws
            // ArgumentException for a transparent BackColor unless the
            // SupportsTransparentBackColor style is already on.
            this.ConfigureControlStyles();
            base.ItemSize = new Size(70, 36);
            // With Fixed size mode every tab header takes exactly ItemSize (70x36 here), whatever
            // its text length.
            base.SizeMode = TabSizeMode.Fixed;
            this.BackColor = Color.Transparent;
            this.InitializeSkin();
        }

        /// <summary>
        /// 标签页关闭之后
        /// </summary>
        [Category("关闭操作")]
        [Description("TabPage容器关闭后。")]
        public event ClosedTabePageHandler TabePageClosed
        {
            // Lock-free add: read the current delegate, build a combined copy, and publish it only
            // if the field still holds what was read. Example: this thread reads null, another
            // thread stores h1 first; CompareExchange then returns h1, which differs from null, so
            // the loop retries and combines h1 with value instead of losing h1.
            add
            {
                ClosedTabePageHandler handler;
                ClosedTabePageHandler closedTabePage = tabPageClosedHandler;
                do
                {
                    handler = closedTabePage;
                    ClosedTabePageHandler handler3 = (ClosedTabePageHandler)Delegate.Combine(handler, value);
                    closedTabePage = Interlocked.CompareExchange<ClosedTabePageHandler>(ref tabPageClosedHandler, handler3, handler);
                }
                while (closedTabePage != handler);
            }
            // Same retry loop for removal; Delegate.Remove returns the list unchanged if value is
            // not subscribed, and null once the last handler goes, which OnTabePageClosed treats
            // as no subscribers.
            remove
            {
                ClosedTabePageHandler handler;
                ClosedTabePageHandler closedTabePage = tabPageClosedHandler;
                do
                {
                    handler = closedTabePage;
                    ClosedTabePageHandler handler3 = (ClosedTabePageHandler)Delegate.Remove(handler, value);
                    closedTabePage = Interlocked.CompareExchange<ClosedTabePageHandler>(ref tabPageClosedHandler, handler3, handler);
                }
                while (closedTabePage != handler);
            }
        }

        /// <summary>
        /// 标签页关闭之前
        /// </summary>
        [Description("TabPage容器关闭前。")]
        [Category("关闭操作")]
        public event ClosingTabePageHandler TabePageClosing
        {
            // Same compare-and-swap add loop as TabePageClosed, applied to the closing handler
            // field.
            add
            {
                ClosingTabePageHandler handler;
                ClosingTabePageHandler closingTabePage = tabPageClosingHandler;
                do
                {
                    handler = closingTabePage;
                    ClosingTabePageHandler handler3 = (ClosingTabePageHandler)Delegate.Combine(handler, value);
                    closingTabePage = Interlocked.CompareExchange<ClosingTabePageHandler>(ref tabPageClosingHandler, handler3, handler);
                }
                while (closingTabePage != handler);
            }
            // Same compare-and-swap removal loop; a handler that was never added leaves the field
            // as it was.
            remove
            {
                ClosingTabePageHandler handler;
                ClosingTabePageHandler closingTabePage = tabPageClosingHandler;
                do
                {
                    handler = closingTabePage;
                    ClosingTabePageHandler handler3 = (ClosingTabePageHandler)Delegate.Remove(handler, value);
                    closingTabePage = Interlocked.CompareExchange<ClosingTabePageHandler>(ref tabPageClosingHandler, handler3, handler);
                }
                while (closingTabePage != handler);
            }
        }

        /// <summary>
        /// 标签页关闭
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTabePageClosed(TabPageEventArgs e)
        {
            // Does nothing without subscribers; otherwise every subscribed handler runs in order
            // with this control as sender.
            if (this.tabPageClosedHandler != null)
            {
                this.tabPageClosedHandler(this, e);
            }
        }

        /// <summary>
        /// 关闭标签前
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTabePageClosing(TabPageEventArgs e)
        {
            // Raised before a page is closed, so handlers see the page while it is still in the
            // collection and can inspect or change e.
            if (this.tabPageClosingHandler != null)
            {
                this.tabPageClosingHandler(this, e);
            }
        }

        /// <summary>
        /// 上下切换按钮绘画前处理事件
        /// </summary>
        public event UpDownButtonPaintEventHandler PaintUpDownButton
        {
            add
            {
                // Stored through the inherited EventHandlerList rather than a field, so this event
                // costs no storage until someone subscribes.
                this.Events.AddHandler(pageEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(pageEventKey, value);
            }
        }

        /// <summary>
        /// 页面集合
        /// </summary>
        public TabControl.TabPageCollection TabPages
        {
            get
            {
                // Returns the base collection itself, so adding or removing pages through it
                // changes the control's real pages.
                return base.TabPages;
            }
        }


        #endregion 属性变量


        #region 动画

        /// <summary>
        /// Lazily builds a horizontal-slide animator with a time coefficient of 2 that animates
        /// whole frames, not only changed regions. Later calls return the same instance.
        /// </summary>
        private SkinAnimator GetAnimator()
        {
            if (animator == null)
            {
                animator = new SkinAnimator();
                animator.AnimationType = AnimationType.HorizSlide;
                animator.DefaultAnimation.TimeCoeff = 2f;
                animator.DefaultAnimation.AnimateOnlyDifferences = false;
            }
            return animator;
        }

        /// <summary>
        /// Replaces the animator outright; the defaults in GetAnimator are not applied to it, and
        /// assigning null makes the next GetAnimator call build a fresh default one.
        /// </summary>
        private void SetAnimator(SkinAnimator value)
        {
            animator = value;
        }

        #endregion 动画


        #region 属性

        /// <summary>
        /// 设置控件是否开启图标三效状态
        /// </summary>
        [Category("Skin")]
        [DefaultValue(false)]
        [Description("是否开启Tab图标三效状态切换")]
        public bool IcoStateSwitch
        {
            get
            {
                return icoStateSwitch;
            }
            set
            {
                // Only stores the flag and repaints; whether icons switch per state is decided at
                // paint time.
                icoStateSwitch = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 鼠标悬浮与点击效果滑动间隔时间(单位：MS)
        /// </summary>
        [Category("Skin"), DefaultValue(10), Description("帧之间时间间隔（MS）")]
        public int Interval
        {
            get
            {
                // Reading Interval is enough to create the animator if it does not exist yet.
                return this.GetAnimator().Interval;
            }
            set
            {
                // Assigns only on a real change; unlike most setters here, no repaint follows,
                // because the interval only affects later animations.
                if (this.GetAnimator().Interval != value)
                {
                    this.GetAnimator().Interval = value;
                }
            }
        }

        /// <summary>
        /// 图标与文字整体的偏移量
        /// </summary>
        [Category("Page"), Description("Page图标文本整体偏移。")]
        public Point ImgTxtOffset
        {
            get
            {
                return imgTxtOffset;
            }
            set
            {
                // No equality check, so assigning the same point still triggers a repaint.
                imgTxtOffset = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 关闭图标的位置
        /// </summary>
        [Category("PageClose"), Description("Page关闭按钮的位置及大小。")]
        public System.Drawing.Rectangle CloseRect
        {
            get
            {
                return closeRect;
            }
            set
            {
                closeRect = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 是否关闭标签页按钮显示在右边
        /// </summary>
        [DefaultValue(typeof(bool), "true")]
        [Category("PageClose"), Description("Page关闭按钮位置是否在右。")]
        public bool PageCloseLeftToRight
        {
            get
            {
                return pageCloseLeftToRight;
            }
            set
            {
                // Repaints only when the value actually changes.
                if (pageCloseLeftToRight != value)
                {
                    pageCloseLeftToRight = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 是否开启关闭按钮
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        [Category("PageClose"), Description("Page是否开启关闭按钮")]
        public bool PageCloseVisble
        {
            get
            {
                return hoverActive;
            }
            set
            {
                // Toggles close-button display through hoverActive and repaints only on change.
                if (hoverActive != value)
                {
                    hoverActive = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 关闭图标的悬浮图标
        /// </summary>
        [Category("PageClose"), Description("Page关闭按钮悬浮时图像")]
        public Image PageCloseHover
        {
            get
            {                
                return pageCloseHoverImage;
            }
            set
            {
                pageCloseHoverImage = value;
                // Invalidate(true) also invalidates child controls such as the tab pages, unlike
                // the plain Invalidate used by most other setters.
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// 关闭的默认图标
        /// </summary>
        [Category("PageClose"), Description("Page关闭按钮默认图像")]
        public Image PageCloseNormal
        {
            get
            {
                return pageCloseNormalImage;
            }
            set
            {
                pageCloseNormalImage = value;
                this.Invalidate(true);
            }
        }
        /// <summary>
        /// 图标和文本之间的间隙
        /// </summary>
        [Category("Page"), DefaultValue(typeof(int), "4")]
        [Description("选项卡文本与图标之间的间隙")]
        public int ImgTxtSpace
        {
            get
            {
                return imgTxtSpace;
            }
            set
            {
                // No range check: zero or negative gaps are stored as given.
                imgTxtSpace = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 选项卡标签的绘画模式
        /// </summary>
        [Category("Page")]
        [Description("选项卡标签的绘画模式")]
        [DefaultValue(typeof(DrawStyle), "1")]
        public DrawStyle DrawType
        {
            get
            {
                return drawType;
            }
            set
            {
                // Compared first so setting the current style causes no repaint.
                if (drawType != value)
                {
                    drawType = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 选项卡标签大小是否可以自动拉伸
        /// </summary>
        [Category("Page")]
        [Description("选项卡标签大小是否可以自动拉伸")]
        [DefaultValue(typeof(bool), "false")]
        public bool ItemStretch
        {
            get
            {
                return itemStretch;
            }
            set
            {
                // Accepted when tabs run along the top or bottom, or when stretching is already
                // on, so it can always be switched off. Example: Alignment Left, ItemStretch
                // false, set true → the message box appears and the value stays false; with
                // ItemStretch already true, setting false succeeds.
                if (this.Alignment == TabAlignment.Top || this.Alignment == TabAlignment.Bottom || this.ItemStretch)
                {
                    itemStretch = value;
                    this.Invalidate();
                    return;
                }
                // The rejection path shows a modal message box, at design time as well as at run
                // time, and leaves itemStretch unchanged.
                System.Windows.Forms.MessageBox.Show("布局方式不支持自动拉伸！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 图标的大小
        /// </summary>
        [Category("Page")]
        [Description("选项卡上图标的大小")]
        [DefaultValue(typeof(Size), "20,20")]
        public Size ImgSize
        {
            get
            {
                return imgSize;
            }
            set
            {
                // Size compares by width and height, so assigning an equal size neither stores nor
                // repaints.
                if (this.imgSize != value)
                {
                    imgSize = value;
                    this.Invalidate();
                }
            }
        }
        #endregion 属性

    }
}
