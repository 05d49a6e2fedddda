/*
 * Shows a borderless, topmost window over the primary screen whose imageProcessBox holds an image
 * built at load by CaptureScreenImage from the two capture flags. Loading sets up the toolbar,
 * installs the mouse hook and starts a 500 ms timer. While the form is disabled, hook events move
 * the info point and call FindWindowUnderCursor. A left or right press enables the form, and a
 * right release with nothing drawn cancels. Presses inside the selection either place the text box
 * or start a drag confined to the selection. DisposeBitmaps frees the working images but keeps
 * captureBitmap after an OK result, so BmpLayerCurrent can return it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 截图窗体
    /// </summary>
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Set only by the RichTextBox constructor, so it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private RichTextBox infoTextBox;
        //开启截取鼠标功能
        private bool captureCursorEnabled;
        //图片来自剪贴板
        private bool fromClipBoard;
        //鼠标钩子
        private MouseHook mouseHook;
        //保存有历史的图形
        private List<Bitmap> capturedBitmaps;
        //准备切换拖动
        private bool isDragging;
        //记录点击的坐标值
        private Point dragOrigin;
        private Point anchorPoint;
        /// <summary>
        /// Result picture exposed through BmpLayerCurrent; DisposeBitmaps leaves it alive when
        /// DialogResult is OK.
        /// </summary>
        private Bitmap captureBitmap;
        private Bitmap cursorBitmap;

        #region 窗口加载
        /// <summary>
        /// 截屏
        /// </summary>
        public FrmCapture()
        {
            InitializeComponent();
            //去除标题栏
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            // Together with the origin location above, this makes the form cover exactly the
            // primary screen's bounds, for example 1920 by 1080 at (0, 0).
            this.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();
            //关闭窗体
            this.FormClosing += new FormClosingEventHandler(OnClosingUnhookMouse);
            this.imageProcessBox.MouseLeave += new EventHandler(OnLoadResetCursor);
            this.capturedBitmaps = new List<Bitmap>();
        }

        /// <summary>
        /// 截取全屏
        /// </summary>
        public FrmCapture(RichTextBox RCTxt)
        {
            InitializeComponent();
            this.infoTextBox = RCTxt;
            //去除标题栏
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();
            this.FormClosing += new FormClosingEventHandler(OnClosingReleaseHook);
            this.imageProcessBox.MouseLeave += new EventHandler(OnShownResetCursor);
            this.capturedBitmaps = new List<Bitmap>();
        }
        #endregion 窗口加载

        /// <summary>
        /// Releases every bitmap the form owns, plus imageProcessBox, so the pass-through
        /// properties below must not be used after this runs.
        /// </summary>
        private void DisposeBitmaps()
        {
            // A finished capture keeps its picture for the caller (BmpLayerCurrent).
            if (captureBitmap != null && DialogResult != DialogResult.OK)
            {
                captureBitmap.Dispose();
            }
            if (cursorBitmap != null)
            {
                cursorBitmap.Dispose();
            }
            // Clearing after disposing keeps the list from holding disposed bitmaps if this runs
            // again.
            capturedBitmaps.ForEach(bitmap => bitmap.Dispose());
            capturedBitmaps.Clear();
            imageProcessBox.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Read only in HandleLoad, so it must be set before the form loads to affect the captured
        /// image.
        /// </summary>
        public bool IsCaptureCursor
        {
            get { return captureCursorEnabled; }
            set { captureCursorEnabled = value; }
        }

        /// <summary>
        /// Like IsCaptureCursor, it only matters if set before loading, because HandleLoad passes
        /// it to CaptureScreenImage.
        /// </summary>
        public bool IsFromClipBoard
        {
            get { return fromClipBoard; }
            set { fromClipBoard = value; }
        }

        public bool ImgProcessBoxIsShowInfo
        {
            get { return imageProcessBox.IsShowInfo; }
            set { imageProcessBox.IsShowInfo = value; }
        }

        public Color ImgProcessBoxDotColor
        {
            get { return imageProcessBox.DotColor; }
            set { imageProcessBox.DotColor = value; }
        }

        public Color ImgProcessBoxLineColor
        {
            get { return imageProcessBox.LineColor; }
            set { imageProcessBox.LineColor = value; }
        }

        #region 工具栏创建

        private void InitializeControls()
        {
            this.mainPanel.Visible = false;
            this.colorPanel.Visible = false;
            this.mainPanel.BackColor = Color.White;
            this.colorPanel.BackColor = Color.White;
            // Sizes the panel to enclose textButton with a 3-pixel margin to the right and below.
            this.mainPanel.Height = this.textButton.Bottom + 3;
            this.mainPanel.Width = this.textButton.Right + 3;
            this.colorPanel.Height = this.colorBox.Height;
            this.mainPanel.Paint += new PaintEventHandler(PaintPreviewBorder);
            this.colorPanel.Paint += new PaintEventHandler(PaintOverlayBorder);
            this.btnEllipse.Click += new EventHandler(ToolButtonClick);
            this.btnRectangle.Click += new EventHandler(ToolButtonClick);
            this.btnArrow.Click += new EventHandler(ToolButtonClick);
            this.arrowButton.Click += new EventHandler(ToolButtonClick);
            this.printButton.Click += new EventHandler(ToolButtonClick);
            this.copyButton.Click += new EventHandler(HandleCancelClick);
            //创建文本框
            this.inputTextBox.BorderStyle = BorderStyle.None;
            this.inputTextBox.Visible = false;
            this.inputTextBox.ForeColor = Color.Red;
            this.colorBox.ColorChanged += new ColorBox.ColorChangedHandler(HandleColorChanged);
        }

        #endregion

        public Bitmap BmpLayerCurrent
        {
            get { return captureBitmap; }
            set { captureBitmap = value; }
        }

        #region 主窗口加载
        // 窗体加载
        private void HandleLoad(object sender, EventArgs e)
        {
            InitializeControls();
            // The base image is taken before the hook is installed and before the timer starts.
            this.imageProcessBox.BaseImage = CaptureScreenImage(captureCursorEnabled, fromClipBoard);
            this.mouseHook.SetHook();
            this.mouseHook.MHookEvent += new MouseHook.MHookEventHandler(OnMouseHookEvent);
            this.imageProcessBox.IsDrawOperationDot = false;
            this.Invoke(new MethodInvoker(DisableCapture));
            this.cursorTimer.Interval = 500;
            this.cursorTimer.Enabled = true;
            FindWindowUnderCursor();
        }
        #endregion 主窗口加载

        /// <summary>
        /// The order of checks matters. The first check updates the info point while still
        /// disabled. A press then enables the form. The last check therefore skips
        /// FindWindowUnderCursor on the press event itself.
        /// </summary>
        private void OnMouseHookEvent(object sender, MHookEventArgs e)
        {
            if (!this.Enabled)
            {
                this.imageProcessBox.SetInfoPoint(Cursor.Position.X, Cursor.Position.Y);
            }
            if (e.MButton == ButtonStatus.LeftDown || e.MButton == ButtonStatus.RightDown)
            {
                this.Enabled = true;
                this.imageProcessBox.IsDrawOperationDot = true;
            }
            if (e.MButton == ButtonStatus.RightUp && !this.imageProcessBox.IsDrawed)
            {
                // CancelCapture runs through Invoke, on the thread that owns the form.
                this.Invoke(new MethodInvoker(CancelCapture));
            }
            if (!this.Enabled)
            {
                FindWindowUnderCursor();
            }
        }

        private void ToolButtonClick(object sender, EventArgs e)
        {
            // Ties the colour panel's visibility to the clicked tool's selected state, so
            // deselecting a tool hides it; LayoutToolBar then repositions the panels.
            this.colorPanel.Visible = ((ToolButton)sender).IsSelected;
            LayoutToolBar();
        }

        private void OnImageMouse(object sender, MouseEventArgs e)
        {
            // Any cursor other than move or default, such as a resize cursor, hides the toolbar
            // panel while the selection is adjusted.
            if (this.imageProcessBox.Cursor != Cursors.SizeAll && this.imageProcessBox.Cursor != Cursors.Default)
            {
                this.mainPanel.Visible = false;
            }
            if (e.Button == MouseButtons.Left && this.imageProcessBox.IsDrawed && AnyButtonEnabled())
            {
                Rectangle selected = this.imageProcessBox.SelectedRectangle;
                if (selected.Contains(e.Location))
                {
                    // In text mode the text box is placed at the click point and the method
                    // returns early, so dragOrigin keeps its previous value.
                    if (this.printButton.IsSelected)
                    {
                        this.inputTextBox.Location = e.Location;
                        UpdateFontSize(this, EventArgs.Empty);
                        this.inputTextBox.Visible = true;
                        this.inputTextBox.Focus();
                        return;
                    }
                    this.isDragging = true;
                    // Confines the pointer to the selection for the duration of the drag.
                    Cursor.Clip = this.imageProcessBox.SelectedRectangle;
                }
            }
            // Recorded on every press that reaches here, including presses outside the selection,
            // for later drag arithmetic.
            this.dragOrigin = e.Location;
        }
    }
}
