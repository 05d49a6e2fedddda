/*
 * Builds a panel that wraps a borderless watermark text box docked to fill it, and draws a
 * state-dependent background bitmap behind that box plus an optional 20x20 icon at its right edge.
 * Most text-related properties forward straight to the inner box (SkinTxt), so the panel itself
 * holds only visual state. Mouse events from both the panel and the inner box feed one shared
 * mouseState (Normal, Hover, Pressed), and each change invalidates so OnPaint picks the matching
 * bitmap; a StopState other than NoStop is cast onto that state at paint time. The constructor
 * must create the inner box before ObtainEvent subscribes to its events. Setting Icon reserves 23
 * pixels of right padding, and when IconIsButton is true a left-button release inside the icon
 * rectangle raises IconClick.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using CCWin.SkinClass;
using System.Drawing.Design;
using CCWin.Properties;
using CCWin.SkinControl;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 带指定边框颜色的带水印文本框
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TextBox))]
    public class SkinTextBox : System.Windows.Forms.Panel
    {
        //是否已为图标预留内边距
        private bool iconPaddingApplied;
        //鼠标样式
        private Cursor cursor;
        //鼠标状态
        private ControlState mouseState;
        //图标鼠标状态
        private ControlState iconMouseState;
        //悬浮时背景框
        private Bitmap mouseBack;
        //正常状态时背景框
        private Bitmap normlBack;
        //按下时背景框
        private Bitmap downBack;
        //图标是否是按钮
        private bool iconIsButton;
        //图标
        private Image icon;
        //停止状态
        private StopStates stopState;
        /// <summary>
        /// Disposed in Dispose(bool) only when not null; nothing in this class assigns it.
        /// </summary>
        private IContainer components;
        //透明水印文本框
        private SkinWaterTextBox skinTxt;

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public SkinTextBox()
        {
            // Goes through the overridden Cursor property, which only stores the value in the
            // cursor field.
            Cursor = Cursors.IBeam;
            this.stopState = StopStates.NoStop;

            // Must run before ObtainEvent: SkinTxt stays null until InitializeComponent creates
            // it, and ObtainEvent subscribes to its events.
            InitializeComponent();
            Init();

            //获得此控件内部自定义事件（进入，离开，移动，按下）
            ObtainEvent();
            // Set after InitializeComponent so it replaces the Black that InitializeComponent
            // assigns.
            BackColor = Color.Transparent;
        }
        
        /// <summary>
        /// 设置初始化方法
        /// </summary>
        public void Init()
        {
            // UserPaint with double buffering lets OnPaint draw the skin bitmap without flicker,
            // and ResizeRedraw repaints the whole surface on resize so the stretched background
            // and the right-anchored icon follow the new size.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the changed styles to a window handle that may already exist.
            this.UpdateStyles();
        }

        /// <summary>
        /// 内部文本框是否具有焦点
        /// </summary>
        public override bool Focused
        {
            get
            {
                // Writes the inner box's focus state to the console on every read.
                Console.WriteLine("Focused" + " " + this.SkinTxt.Focused);
                // Reports the inner box's focus rather than the panel's, because OnEnter and
                // OnClick pass focus on to the inner box.
                return SkinTxt.Focused;
            }    
        }

        /// <summary>
        /// 设置焦点。
        /// </summary>
        public bool FocusNew()
        {
            Console.WriteLine("FocusNew");
            // Returns the bool from Control.Focus, which is true when the inner box received input
            // focus.
            return SkinTxt.Focus();
        }

        /// <summary>
        /// 选中文本
        /// </summary>
        public virtual string SelectedText
        {
            // Keeps no state of its own; the selection lives entirely in the inner box.
            get { return SkinTxt.SelectedText; }
            set { SkinTxt.SelectedText = value; }
        }

        /// <summary>
        /// 选中的光标位置
        /// </summary>
        public int SelectionStart
        {
            get { return SkinTxt.SelectionStart; }
            set { SkinTxt.SelectionStart = value; }
        }

        //获得此控件内部自定义事件（进入，离开，移动，按下）
        #region ObtainEvent
        /// <summary>
        /// 获得此控件内部自定义事件（进入，离开，移动，按下）
        /// </summary>
        private void ObtainEvent()
        {
            //初始化拿到内部自定义文本框的进入事件
            MouseEnter += new EventHandler(BaseText_MouseEnter);
          
            //初始化拿到内部自定义文本框的离开事件
            MouseLeave += new EventHandler(BaseText_MouseLeave);

            // The panel's and the inner box's enter and leave events share the same handlers, so
            // the hover look follows the pointer over the padding border and over the text area
            // alike.
            SkinTxt.MouseEnter += new EventHandler(BaseText_MouseEnter);
            SkinTxt.MouseLeave += new EventHandler(BaseText_MouseLeave);

            //初始化拿到内部自定义文本框的移动事件
            SkinTxt.MouseMove += new MouseEventHandler(BaseText_MouseMove);
            // Besides this subscription, the OnMouseMove override also runs for panel moves.
            // MouseDown is wired only for the inner box, because panel presses go through
            // OnMouseDown.
            MouseMove += new MouseEventHandler(BaseText_MouseMove);

            //初始化拿到内部自定义文本框的鼠标按下事件
            SkinTxt.MouseDown += new MouseEventHandler(BaseText_MouseDown);
        }
        
        #endregion

        #region 获得焦点
        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {   
        }

        #endregion

        #region 调用此控件内部水印文本框
        /// <summary>
        /// 调用此控件内部水印文本框
        /// </summary>
        protected void PositionTextBox()
        {
            // Keeps the extra right padding in step with the icon. The flag stops it being added
            // twice when Icon is swapped between two non-null images. Example: Padding.Right 5
            // becomes 28 when an icon is set and returns to 5 when it is cleared.
            if (icon != null)
            {
                if (iconPaddingApplied)
                    return;
                // 23 equals the 20-pixel icon width plus the 3-pixel gap that IconRect leaves at
                // the right edge, so the docked inner box stops short of the icon.
                this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right + 23, this.Padding.Bottom);
                iconPaddingApplied = true;
            }
            else if (iconPaddingApplied)
            {
                this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right - 23, this.Padding.Bottom);
                iconPaddingApplied = false;
            }
        }
        #endregion

        #region 带图标文本框的点击方法
        /// <summary>
        /// 带图标文本框的点击方法
        /// </summary>
        public event EventHandler IconClick;
        #endregion


        //调用文本框自定义按下方法
        #region CCLMouseDown
        /// <summary>
        /// 调用文本框自定义按下方法
        /// </summary>
        private void RaiseIconClick()
        {
            // With no subscribers the event field is null and nothing is raised.
            if (this.IconClick != null)
                this.IconClick(this, EventArgs.Empty);
        }
        #endregion


        //文本框一些属性
        #region 文本框一些属性


        /// <summary>
        /// 获取或设置文本框中输入的最大字符数。
        /// </summary>
        [Category("行为"), Description("指定可以在编辑控件中输入的最大字符数。")]
        public int MaxLength
        {
            // Like the properties that follow, this reads and writes the inner box directly, so
            // the value belongs to SkinTxt.
            get { return SkinTxt.MaxLength; }
            set { SkinTxt.MaxLength = value; }
        }

        /// <summary>
        /// 设置文本框是否可以跨行
        /// </summary>
        [Category("行为"), Description("控件编辑控件的文本是否能够跨越多行。")]
        public bool Multiline
        {
            // OnSizeChanged overwrites this on each resize, based on whether Height is above 28.
            get { return SkinTxt.Multiline; }
            set { SkinTxt.Multiline = value; }
        }

        /// <summary>
        /// 文本框以密码显示，默认系统形状*
        /// </summary>
        [Category("行为"), Description("指示将为单行编辑控件的密码输入显示的字符。")]
        public char IsPasswordChat
        {
            get { return SkinTxt.PasswordChar; }
            set { SkinTxt.PasswordChar = value; }
        }

        /// <summary>
        /// 是否是只读文本框
        /// </summary>
        [Category("行为"), Description("控制能否更改编辑控件中的文本。")]
        public bool ReadOnly
        {
            get { return SkinTxt.ReadOnly; }
            set { SkinTxt.ReadOnly = value; }
        }

        /// <summary>
        /// 文本框以密码显示，是否采用系统默认
        /// </summary>
        [Category("行为"), Description("指示编辑控件中的文本是否以默认的密码字符显示。")]
        public bool IsSystemPasswordChar
        {
            get { return SkinTxt.UseSystemPasswordChar; }
            set { SkinTxt.UseSystemPasswordChar = value; }
        }

        /// <summary>
        /// 文字自动换行
        /// </summary>
        [Category("行为"), Description("指示多行编辑控件是否自动换行。")]
        public bool WordWrap
        {
            get { return SkinTxt.WordWrap; }
            set { SkinTxt.WordWrap = value; }
        }

        /// <summary>
        /// 获取或设置用于常规文本的字体。
        /// </summary>
        [Category("外观"), Description("用于显示控件中文本的字体。")]
        public System.Drawing.Font Font
        {
            // Declared without override, so it hides the panel's Font. Code using a SkinTextBox
            // reference reaches the inner box, while code holding it as a Control gets the panel's
            // own font; ForeColor below behaves the same way.
            get { return SkinTxt.Font; }
            set { SkinTxt.Font = value; }
        }

        /// <summary>
        /// 获取或设置控件的文本颜色。
        /// </summary>
        [Category("外观"), Description("此组件的前景色，用于显示文本。")]
        public System.Drawing.Color ForeColor
        {
            get { return SkinTxt.ForeColor; }
            set { SkinTxt.ForeColor = value; }
        }

        /// <summary>
        /// 多行编辑文本框自行拆分文本行的文字
        /// </summary>
        [Category("外观"), Description("多行编辑中的文本行，作为字符串值的数组。")]
        public string[] Lines
        {
            get { return SkinTxt.Lines; }
            set { SkinTxt.Lines = value; }
        }

        /// <summary>
        /// 文本框中滚动条的状态
        /// </summary>
        [Category("外观"), Description("指示对于多行编辑控件，将为此控件显示哪些滚动条。")]
        public ScrollBars ScrollBars
        {
            get { return SkinTxt.ScrollBars; }
            set { SkinTxt.ScrollBars = value; }
        }

        /// <summary>
        /// 文本框中文本对齐方式
        /// </summary>
        [Category("外观"), Description("指示应该如何对齐编辑控件的文本。")]
        public HorizontalAlignment TextAlign
        {
            get { return SkinTxt.TextAlign; }
            set { SkinTxt.TextAlign = value; }
        }

        /// <summary>
        /// 文本框中的文字
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get {
                // Overrides Control.Text, so even base-typed callers and the designer see the
                // inner box's text.
                return SkinTxt.Text; 
            }
            set { SkinTxt.Text = value; }
        }

        /// <summary>
        /// 文本框中水印文本，当设置文本框内文本后无效
        /// </summary>
        [Category("Skin"), Description("水印文字")] //水印文本，有水印文本属性
        public string WaterText
        {
            get { return SkinTxt.WaterText; }
            set { SkinTxt.WaterText = value; }
        }

        /// <summary>
        /// 水印文本颜色，设置了水印文本才有效果
        /// </summary>
        [Category("Skin"), Description("水印颜色")] //水印颜色
        public Color WaterColor
        {
            get { return SkinTxt.WaterColor; }
            set { SkinTxt.WaterColor = value; }
        }

        /// <summary>
        /// 当前状态
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Skin"), Description("停止当前状态")] //停止当前状态
        public StopStates StopState
        {
            get
            {
                // Stored here and applied in OnPaint, which casts it to ControlState in place of
                // the mouse-driven state.
                return this.stopState;
            }
            set
            {
                this.stopState = value;
                // Repaints so the forced state shows right away.
                Invalidate();
            }
        }
      
        //文本框
        #region SkinTxt
        /// <summary>
        /// 文本框
        /// </summary>
        [Category("TextBox")]
        [Description("透明水印文本框。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SkinWaterTextBox SkinTxt
        {
            // The setter changes only which box the forwarding properties reach; the control added
            // to Controls and the handlers wired by ObtainEvent stay on the box
            // InitializeComponent created.
            get { return skinTxt; }
            set { skinTxt = value; }
        }
        #endregion

        /// <summary>
        /// 鼠标悬浮时背景框信息
        /// </summary>
        [Category("Skin"), Description("悬浮时背景框。")]
        public Bitmap MouseBack
        {
            get { return this.mouseBack; }
            set
            {
                // Repaints only when the reference changes. A null value makes OnPaint fall back
                // to a built-in resource image.
                if (mouseBack != value)
                {
                    mouseBack = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 文本框正常状态时背景框信息
        /// </summary>
        [Category("Skin"), Description("正常状态时背景框。")]
        public Bitmap NormlBack
        {
            get { return this.normlBack; }
            set
            {
                // Same pattern as MouseBack; with null, OnPaint draws the built-in normal image.
                if (normlBack != value)
                {
                    normlBack = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 鼠标按下时背景框信息
        /// </summary>
        [Category("Skin"), Description("按下时背景框。")]
        public Bitmap DownBack
        {
            get { return this.downBack; }
            set
            {
                // With null, OnPaint uses the hover image for the pressed state.
                if (downBack != value)
                {
                    downBack = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 文本款的图标
        /// </summary>
        [Category("Skin"), Description("文本框的图标")] //设置带图标文本框的图标
        public Image Icon
        {
            get { return this.icon; }
            set
            {
                if (icon != value)
                {
                    icon = value;
                    // Invalidates only the icon area; PositionTextBox then adjusts Padding, which
                    // lays out the docked inner box again.
                    this.Invalidate(IconRect);
                    PositionTextBox();
                }
            }
        }

        /// <summary>
        /// 文本框的图标是否可以点击
        /// </summary>
        [Category("Skin"), Description("文本框的图标是否是按钮")] //true代表按钮
        public bool IconIsButton
        {
            get { return this.iconIsButton; }
            // Only gates the hand cursor and the icon press and click handling; no repaint is
            // needed.
            set { this.iconIsButton = value; }
        }
        #endregion

        /// <summary>
        /// 设置鼠标移动文本框上的样式
        /// </summary>
        public override Cursor Cursor
        {
            get { return this.cursor; }
            // Only stores the value in the field; the base Cursor setter is not called.
            set { this.cursor = value; }
        }

        /// <summary>
        /// 鼠标状态
        /// </summary>
        public ControlState MouseState
        {
            get
            {
                return this.mouseState;
            }
            set
            {
                this.mouseState = value;
                // Invalidates on every set, even when the state is unchanged.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 带图标文本框的鼠标状态
        /// </summary>
        public ControlState IconMouseState
        {
            get
            {
                return this.iconMouseState;
            }
            set
            {
                this.iconMouseState = value;
                // Repaints so the 1-pixel pressed offset of the icon appears or disappears.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 文本框中图标框大小
        /// </summary>
        protected Rectangle IconRect
        {
            get
            {
                // Right-aligned 3 pixels from the edge and centred vertically. Example: Width 185,
                // Height 28 gives X = 162, Y = (28 - 20) / 2 = 4; with Height 29, integer division
                // also gives 4.
                Rectangle rectangle = new Rectangle(this.Width - 20 - 3, (this.Height - 20) / 2, 20, 20);
                return rectangle;
            }
        }

        /// <summary>
        /// 鼠标离开的时候
        /// </summary>
        protected void BaseText_MouseLeave(object sender, EventArgs e)
        {
            // Fires for both the panel and the inner box, so leaving either resets the look to
            // Normal.
            this.MouseState = ControlState.Normal;
            this.Invalidate();
        }

        /// <summary>
        /// 进入的时候
        /// </summary>
        private void BaseText_MouseEnter(object sender, EventArgs e)
        {
            this.MouseState = ControlState.Hover;
            this.Invalidate();
        }

        /// <summary>
        /// 移动的时候
        /// </summary>
        private void BaseText_MouseMove(object sender, MouseEventArgs e)
        {
            // While the inner box has focus, moving over the control keeps the Pressed look (down
            // image), so a focused box does not fall back to hover.
            if (!this.SkinTxt.Focused)
            {
                this.MouseState = ControlState.Hover;
            }
            else
            {
                this.MouseState = ControlState.Pressed;
            }
            // Only the state changes here; the MouseState setter already invalidates.
            return;
        }

        /// <summary>
        /// 获得焦点
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            // Passes focus on to the inner box, so tabbing onto the panel sends keystrokes to the
            // text box.
            SkinTxt.Focus();
            base.OnEnter(e);
        }

        /// <summary>
        /// 点击的时候
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // A click on the padding border around the text also puts the caret in the inner box.
            SkinTxt.Focus();
            base.OnClick(e);
        }

        /// <summary>
        /// 当文本框重置
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Heights up to 28 (the minimum size) give a single-line box and anything taller gives
            // a multiline one. Example: 28 becomes single line and 40 becomes multiline, replacing
            // whatever Multiline was set to before.
            if (Height <= 28)
            {
                this.SkinTxt.Multiline = false;
            }
            else { SkinTxt.Multiline = true; }
        }

        /// <summary>
        /// 设置文本框显示效果
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Caller-supplied bitmaps take priority; otherwise a resource image is fetched for
            // this paint only.
            Bitmap hoverImage = MouseBack ?? (Bitmap)Resources.BHH; //鼠标移动时背景图片
            Bitmap normalImage = NormlBack ?? (Bitmap)Resources.tdk;//正常状态时背景图片
            if (this.StopState != StopStates.NoStop)
            {
                // Writes the field rather than MouseState, whose setter invalidates and would
                // queue another paint from inside this one. The forced value stays in the field
                // until the next mouse event replaces it.
                this.mouseState = (ControlState)this.StopState;
            }
            // When DownBack is null, the pressed state reuses the hover image, whether that is
            // caller-supplied or the resource.
            Bitmap downImage = DownBack ?? hoverImage; //鼠标按下时背景图片
            // Pressed picks the down image, Hover the hover image, and any other state the normal
            // image.
            Bitmap currentImage = (this.mouseState == ControlState.Pressed) ? downImage : ((this.mouseState == ControlState.Hover) ? hoverImage : normalImage);//当前状态
            if (currentImage != null)
            {
                // Stretches the chosen bitmap over the whole client area through DrawHelper.
                DrawHelper.RendererBackground(graphics, this.ClientRectangle, currentImage, true);
            }
            // The built-in images are loaded anew for each paint, so they are released here.
            if (MouseBack == null)
                hoverImage.Dispose();
            // The same null tests that chose the fallbacks decide disposal, so bitmaps owned by
            // the caller are reused on later paints and never disposed here.
            if (NormlBack == null)
                normalImage.Dispose();

            //将按钮的显示图片添加上 在窗体显示
            if (Icon != null)
            {
                Rectangle rectangle = this.IconRect;
                // Shifts the icon 1 pixel right and down while it is pressed, for a pushed-in
                // look.
                if (this.iconMouseState == ControlState.Pressed)
                {
                    rectangle.X += 1;
                    rectangle.Y += 1;
                }
                // Scales the whole source image into the 20x20 rectangle, whatever its own size.
                graphics.DrawImage(this.icon, rectangle, 0, 0, this.icon.Width, this.icon.Height, GraphicsUnit.Pixel);
            }
        }
        
        /// <summary>
        /// 当鼠标进入控件时
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // base.OnMouseEnter raises MouseEnter, which BaseText_MouseEnter also handles, so the
            // state is set twice to the same value.
            this.MouseState = ControlState.Hover;
            this.Invalidate();
        }

        /// <summary>
        /// 当鼠标移动的时候
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Without an icon there is no clickable area, so the I-beam is kept everywhere on the
            // panel.
            if (Icon == null)
            {
                this.Cursor = Cursors.IBeam;
                return;
            }

            Rectangle iconRect = this.IconRect;
            // The hand cursor appears only when the icon acts as a button and the pointer is
            // inside IconRect.
            if (iconRect.Contains(e.Location) && iconIsButton)
                this.Cursor = Cursors.Hand;
            else
                this.Cursor = Cursors.IBeam;
        }

        /// <summary>
        /// 当按下鼠标的时候
        /// </summary>
        private void BaseText_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button gives the pressed look for presses inside the inner box.
            if (e.Button == MouseButtons.Left)
            {
                this.MouseState = ControlState.Pressed;
                Invalidate();
            }
        }

        /// <summary>
        /// 设置鼠标按下时的状态
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                Rectangle ccRect = this.IconRect;
                // The icon's pressed state needs all three conditions, but any left press on the
                // panel sets the control's Pressed look.
                if (Icon != null && iconIsButton && ccRect.Contains(e.Location))
                {
                    IconMouseState = ControlState.Pressed;
                }
                this.MouseState = ControlState.Pressed;
                Invalidate();
            }
        }

        /// <summary>
        /// 当鼠标抬起的时候
        /// 实现当鼠标按下并抬起之后触发图标点击事件
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Any button release resets the icon to Hover, even when the pointer has left the icon
            // rectangle.
            if (Icon != null && iconIsButton)
            {
                IconMouseState = ControlState.Hover;
                Rectangle ccRect = this.IconRect;
                // Only the release position is checked, so a left press started elsewhere on the
                // panel and released over the icon also raises IconClick.
                if (e.Button == MouseButtons.Left && ccRect.Contains(e.Location))
                {
                    RaiseIconClick();
                }
            }
        }

        /// <summary>
        /// 当鼠标离开控件的时候
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Fires only for the panel; leaving the inner box is handled by BaseText_MouseLeave.
            this.MouseState = ControlState.Normal;
            this.Invalidate();
        }

        //释放资源
        #region Dispose
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The inner box is a child in Controls, so base.Dispose disposes it along with the
            // panel.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        //文本框当前属性
        #region CCLInitializeComponent
        /// <summary>
        /// 文本框当前属性
        /// </summary>
        private void InitializeComponent()
        {
            this.skinTxt = new SkinWaterTextBox();//实例化透明文本框
            this.SuspendLayout();

            //文本框边框的类型
            this.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            //控件停靠填充父容器
            this.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            //为透明文本框设置字体
            this.SkinTxt.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            //透明文本框的位置
            this.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.SkinTxt.Name = "SkinTxt";
            this.SkinTxt.Size = new System.Drawing.Size(175, 18);//透明文本框的大小
            this.SkinTxt.TabIndex = 0;

            //水印颜色
            this.SkinTxt.WaterColor = Color.FromArgb(127, 127, 127);
            //水印文字
            this.SkinTxt.WaterText = "";

            this.BackColor = Color.Black;

            //文本框添入控件中
            this.Controls.Add(this.SkinTxt);

            this.Cursor = Cursors.IBeam;//游标显示种类
            this.Margin = new Padding(0);
            this.MinimumSize = new Size(28, 28);//最小形状
            //文本框名
            this.Name = "CLTextBox";
            this.Padding = new Padding(5);//内边距为5
            //大小
            this.Size = new Size(185,28);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
