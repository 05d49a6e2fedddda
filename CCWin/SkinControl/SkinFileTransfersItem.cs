/*
 * Draws a fixed-height WinForms item for one file transfer: an icon, a title, the file name, a
 * gradient progress bar with a percentage, the transferred and total size, an average speed, and
 * clickable text buttons whose set depends on Style. Properties store the transfer data and
 * colours and invalidate only the regions they affect, and OnPaint recomputes everything from
 * those fields on each repaint, placing each part with the fixed Get…Bounds rectangles. The mouse
 * handlers track hover and pressed state per button and raise the matching click event when the
 * button is released. Start resets the speed clock and runs a thread-pool timer whose ticks are
 * marshalled back to the UI thread to repaint the speed text. Drawing and event steps go through
 * small static helpers that cast their object arguments.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CCWin.SkinClass;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Threading;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Custom-painted control that adds no child controls. Its buttons are only rectangles,
    /// hit-tested in the mouse handlers and drawn in OnPaint.
    /// </summary>
    public class SkinFileTransfersItem : Control
    {
        #region 变量

        /// <summary>
        /// Backing field for Image. OnPaint draws the whole image as the source into the 32x32 icon
        /// rectangle, so images of any size are scaled to fit it.
        /// </summary>
        Image icon;
        /// <summary>
        /// 获取或设置控件中的文件图标。
        /// </summary>
        [DefaultValue(typeof(Icon), "null")]
        public Image Image
        {
            get
            { return this.icon; }
            set
            {
                this.icon = value;
                // Repaints the whole control, unlike the progress setters, which invalidate only
                // the bar and size areas.
                this.Invalidate();
            }
        }
        string fileName;
        /// <summary>
        /// 获取或设置当前传输的文件名称。
        /// </summary>
        [DefaultValue("")]
        public string FileName
        {
            get
            { return this.fileName; }
            set
            {
                this.fileName = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Total size and the divisor of the percentage. While it is zero, OnPaint skips the fill,
        /// the percentage, the size text and the speed text.
        /// </summary>
        long fileSize;
        /// <summary>
        /// 获取或设置当前传输的文件大小。
        /// </summary>
        [DefaultValue(0)]
        public long FileSize
        {
            get
            { return this.fileSize; }
            set
            {
                this.fileSize = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Amount transferred so far. The TotalTransfersSize setter caps it at fileSize, and it is
        /// the numerator of both the percentage and the average speed.
        /// </summary>
        long transfersSize;
        /// <summary>
        /// 获取或设置当前已传输大小。
        /// </summary>
        [DefaultValue(0)]
        public long TotalTransfersSize
        {
            get
            { return this.transfersSize; }
            set
            {
                // Equal values return early, so repeated reports of the same progress cause no
                // repaint.
                if (this.transfersSize != value)
                {
                    // The cap uses fileSize as it is at the time of assignment, so FileSize must
                    // be set before progress is reported. With FileSize 1000, assigning 1200
                    // stores 1000.
                    if (value > this.fileSize)
                    {
                        this.transfersSize = this.fileSize; //如果需要传输的大小大于文件大小 ，修改为文件大小
                    }
                    else
                        this.transfersSize = value;//如果需要传输的大小 修改为传输的大小
                    // Only the bar and the size text depend on this value, so only those two
                    // rectangles are invalidated. The speed text is refreshed by the timer through
                    // RefreshSpeed.
                    this.Invalidate(GetProgressBarBounds());
                    this.Invalidate(GetSizeBounds());
                }
            }
        }
        /// <summary>
        /// Chooses which buttons exist. Send and Receive show a single cancel button, and
        /// ReadyReceive shows save, save-to and refuse. Any other value draws no buttons and
        /// ignores mouse input.
        /// </summary>
        FileTransfersItemStyle style;
        /// <summary>
        /// 获取或设置控件的风格。
        /// </summary>
        [DefaultValue(typeof(FileTransfersItemStyle), "0")]
        public FileTransfersItemStyle Style
        {
            get
            { return this.style; }
            set
            {
                this.style = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Applies only to the outer background drawn in OnPaintBackground. The progress bar and
        /// the button highlights always use RoundStyle.All.
        /// </summary>
        private RoundStyle roundStyle = RoundStyle.All;
        /// <summary>
        /// 获取或设置样式。
        /// </summary>
        [DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            get { return roundStyle; }
            set
            {
                if (roundStyle != value)
                {
                    roundStyle = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Corner radius for the background and the button highlights. The progress track and fill
        /// always use 8, whatever this value is.
        /// </summary>
        int radius = 8;
        /// <summary>
        /// 获取或设置半径大小。
        /// </summary>
        [DefaultValue(8)]
        public int Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                if (this.radius != value)
                {
                    // Values below 4 are raised to 4, so setting 2 stores 4. The inequality test
                    // compares the raw value, so setting 2 while the radius is already 4 still
                    // stores 4 and repaints.
                    this.radius = value < 4 ? 4 : value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Fill of the background and of the highlight behind a hovered or pressed text button.
        /// DrawGradientPanel derives lighter gradient stops from it.
        /// </summary>
        Color baseColor = Color.FromArgb(191, 233, 255);
        /// <summary>
        /// 获取或背景色。
        /// </summary>
        [DefaultValue(typeof(Color), "191, 233, 255")]
        public Color BaseColor
        {
            get
            {
                return this.baseColor;
            }
            set
            {
                this.baseColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 获取或边框色。
        /// </summary>
        Color borderColor = Color.FromArgb(118, 208, 225);
        /// <summary>
        /// Outer border pen for the background and the button highlights. The progress bar uses its
        /// own border colour.
        /// </summary>
        [DefaultValue(typeof(Color), "118, 208, 225")]
        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 获取或进度条背景色。
        /// </summary>
        Color progressBarTrackColor = Color.Gainsboro;
        /// <summary>
        /// Track fill of the progress bar. The four progress colour setters invalidate only the bar
        /// rectangle, because nothing else uses these colours.
        /// </summary>
        [DefaultValue(typeof(Color), "Gainsboro")]
        public Color ProgressBarTrackColor
        {
            get
            {
                return this.progressBarTrackColor;
            }
            set
            {
                this.progressBarTrackColor = value;
                this.Invalidate(GetProgressBarBounds());
            }
        }
        /// <summary>
        /// 获取或进度条背色。
        /// </summary>
        Color progressBarBarColor = Color.FromArgb(191, 233, 255);
        /// <summary>
        /// Fill of the completed part. It is passed as both the back colour and the outer border
        /// colour of the fill, so the fill has no separate outline colour.
        /// </summary>
        [DefaultValue(typeof(Color), "191, 233, 255")]
        public Color ProgressBarBarColor
        {
            get
            {
                return this.progressBarBarColor;
            }
            set
            {
                this.progressBarBarColor = value;
                this.Invalidate(GetProgressBarBounds());
            }
        }
        /// <summary>
        /// 获取或设置进度条边框色。
        /// </summary>
        Color progressBarBorderColor = Color.FromArgb(118, 208, 225);
        /// <summary>
        /// Outer border of the track only. The fill's border comes from ProgressBarBarColor.
        /// </summary>
        [DefaultValue(typeof(Color), "118, 208, 225")]
        public Color ProgressBarBorderColor
        {
            get
            {
                return this.progressBarBorderColor;
            }
            set
            {
                this.progressBarBorderColor = value;
                this.Invalidate(GetProgressBarBounds());
            }
        }
        /// <summary>
        /// 获取或进度条文字色。
        /// </summary>
        Color progressBarTextColor = Color.FromArgb(0, 95, 147);
        /// <summary>
        /// Colour of the percentage text, which is drawn centred over the bar.
        /// </summary>
        [DefaultValue(typeof(Color), "0, 95, 147")]
        public Color ProgressBarTextColor
        {
            get
            {
                return this.progressBarTextColor;
            }
            set
            {
                this.progressBarTextColor = value;
                this.Invalidate(GetProgressBarBounds());
            }
        }
        /// <summary>
        /// Source of the button captions. The captions also set the button sizes, because the
        /// bounds methods measure them.
        /// </summary>
        IFileTransfersItemText fileTransfersItemText;
        /// <summary>
        /// 获取或设置控件中使用的文字信息。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFileTransfersItemText FileTransfersText
        {
            get
            {
                // Created lazily, so the getter never returns null. Assigning null makes the next
                // read create a new default provider.
                if (this.fileTransfersItemText == null)
                    fileTransfersItemText = new FileTransferText.FileTransferTextProvider();
                return this.fileTransfersItemText;
            }
            set
            {
                this.fileTransfersItemText = value;
                // Captions change the button widths and positions, so the whole control is
                // repainted.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Timer period in milliseconds, read by CreateTimer and Start. A change reaches a running
        /// timer only at the next Start call.
        /// </summary>
        int interval = 1000;
        [DefaultValue(1000)]
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        /// <summary>
        /// Reference point for the average speed. Until Start resets it, it holds the time the
        /// control was constructed.
        /// </summary>
        DateTime start = DateTime.Now;
        System.Threading.Timer timer;
        /// <summary>
        /// Creates the timer once and reuses it afterwards. A due time of Infinite keeps it idle
        /// until Start calls Change, so creating the timer alone never fires a callback.
        /// </summary>
        internal System.Threading.Timer CreateTimer()
        {
            if (timer == null)
                timer = new System.Threading.Timer(new TimerCallback(Timer_Callback), null, System.Threading.Timeout.Infinite, interval);
            return timer;
        }

        /// <summary>
        /// Visual state per button; Normal means no highlight is drawn. The cancel button is used
        /// in Send and Receive, and the other three in ReadyReceive.
        /// </summary>
        private ControlState cancelButtonState = ControlState.Normal;

        private ControlState refuseButtonState = ControlState.Normal;

        private ControlState saveToButtonState = ControlState.Normal;

        private ControlState saveButtonState = ControlState.Normal;

        /// <summary>
        /// Identity keys into the control's Events list. They are static, so every instance uses
        /// the same keys while keeping its own handlers.
        /// </summary>
        private static readonly object EventSaveButtonClick = new object();
        private static readonly object EventSaveToButtonClick = new object();
        private static readonly object EventRefuseButtonClick = new object();
        private static readonly object EventCancelButtonClick = new object();
        #endregion

        #region 布局

        /// <summary>
        /// Fixed layout built for the default 200x97 size. Parts to the right of the icon start at
        /// x 43, and widths follow Width; at Width 200 the title and file-name rows are 151 px
        /// wide.
        /// </summary>
        internal Rectangle GetIconBounds()
        {
            return new Rectangle(6, 6, 32, 32);
        }

        internal Rectangle GetTitleBounds()
        {
            return new Rectangle(43, 6, this.Width - 49, 16);
        }

        internal Rectangle GetFileNameBounds()
        {
            return new Rectangle(43, 22, this.Width - 49, 16);
        }

        /// <summary>
        /// Spans the control with 6 px margins, giving 188 px at Width 200. This width is what the
        /// percentage scales to size the fill.
        /// </summary>
        internal Rectangle GetProgressBarBounds()
        {
            return new Rectangle(6, 41, this.Width - 12, 16);
        }

        /// <summary>
        /// Speed and size share the row at y 60, each taking about half the width. At Width 200 the
        /// speed covers x 6 to 98 and the size covers x 100 to 194.
        /// </summary>
        internal Rectangle GetSpeedBounds()
        {
            return new Rectangle(6, 60, this.Width / 2 - 8, 16);
        }

        internal Rectangle GetSizeBounds()
        {
            return new Rectangle(this.Width / 2, 60, this.Width / 2 - 6, 16);
        }

        /// <summary>
        /// Button rectangles sit at y 79, are sized by measuring their caption in the control font,
        /// and are right-aligned 7 px from the edge. Refuse and cancel share this slot because no
        /// style shows both.
        /// </summary>
        internal Rectangle GetRefuseButtonBounds()
        {
            Size size = System.Windows.Forms.TextRenderer.MeasureText(this.FileTransfersText.RefuseReceive, this.Font);
            return new Rectangle(this.Width - size.Width - 7, 79, size.Width, size.Height);
        }

        internal Rectangle GetCancelButtonBounds()
        {
            Size size = System.Windows.Forms.TextRenderer.MeasureText(this.FileTransfersText.CancelTransfers, this.Font);
            return new Rectangle(this.Width - size.Width - 7, 79, size.Width, size.Height);
        }

        internal Rectangle GetSaveToButtonBounds()
        {
            Size size = System.Windows.Forms.TextRenderer.MeasureText(this.FileTransfersText.SaveTo, this.Font);
            // Placed 20 px left of the refuse button, so its position depends on the measured
            // width of the refuse caption.
            return new Rectangle(this.GetRefuseButtonBounds().X - size.Width - 20, 79, size.Width, size.Height);
        }

        internal Rectangle GetSaveButtonBounds()
        {
            Size size = System.Windows.Forms.TextRenderer.MeasureText(this.FileTransfersText.Save, this.Font);
            // Chained again, 20 px left of save-to. The three buttons form a right-aligned row
            // that shifts whenever a caption or the font changes.
            return new Rectangle(this.GetSaveToButtonBounds().X - size.Width - 20, 79, size.Width, size.Height);
        }

        /// <summary>
        /// SetStyles enables FixedHeight, and 97 is the height this layout is built for; the button
        /// row starts at y 79.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(200, 97); }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Hit-tests each visible button against the pointer and sets it to Hover or Normal. The
        /// setters repaint only on a change, so moving inside one button causes no repaints. A
        /// Pressed button becomes Hover on the next move over it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point point = e.Location;
            switch (this.style)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    Rectangle rectCancelButton = this.GetCancelButtonBounds();
                    if (rectCancelButton.Contains(point))
                    {
                        this.SetCancelButtonState(ControlState.Hover);
                    }
                    else
                    {
                        this.SetCancelButtonState(ControlState.Normal);
                    }
                    break;
                // Save, save-to and refuse are laid out 20 px apart, so at most one of these three
                // tests can succeed.
                case FileTransfersItemStyle.ReadyReceive:
                    Rectangle rectSave = this.GetSaveButtonBounds();
                    if (rectSave.Contains(point))
                    {
                        this.SetSaveButtonState(ControlState.Hover);
                    }
                    else
                    {
                        this.SetSaveButtonState(ControlState.Normal);
                    }
                    Rectangle rectSaveTo = this.GetSaveToButtonBounds();
                    if (rectSaveTo.Contains(point))
                    {
                        this.SetSaveToButtonState(ControlState.Hover);
                    }
                    else
                    {
                        this.SetSaveToButtonState(ControlState.Normal);
                    }
                    Rectangle rectrefuseButton = this.GetRefuseButtonBounds();
                    if (rectrefuseButton.Contains(point))
                    {
                        this.SetRefuseButtonState(ControlState.Hover);
                    }
                    else
                    {
                        this.SetRefuseButtonState(ControlState.Normal);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the left mouse button marks a button as Pressed. A press outside every button
        /// leaves all states unchanged.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                Point point = e.Location;
                switch (this.style)
                {
                    case FileTransfersItemStyle.Send:
                    case FileTransfersItemStyle.Receive:
                        Rectangle rectCancelButton = this.GetCancelButtonBounds();
                        if (rectCancelButton.Contains(point))
                        {
                            this.SetCancelButtonState(ControlState.Pressed);
                        }
                        break;
                    case FileTransfersItemStyle.ReadyReceive:
                        Rectangle rectSave = this.GetSaveButtonBounds();
                        if (rectSave.Contains(point))
                        {
                            this.SetSaveButtonState(ControlState.Pressed);
                        }
                        Rectangle rectSaveTo = this.GetSaveToButtonBounds();
                        if (rectSaveTo.Contains(point))
                        {
                            this.SetSaveToButtonState(ControlState.Pressed);
                        }
                        Rectangle rectRefuseButton = this.GetRefuseButtonBounds();
                        if (rectRefuseButton.Contains(point))
                        {
                            this.SetRefuseButtonState(ControlState.Pressed);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The release decides the click. Inside a button, that button returns to Hover and raises
        /// its event; outside, it returns to Normal. The Pressed state set in OnMouseDown is not
        /// consulted.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                Point point = e.Location;
                switch (this.style)
                {
                    case FileTransfersItemStyle.Send:
                    case FileTransfersItemStyle.Receive:
                        Rectangle rectCancelButton = this.GetCancelButtonBounds();
                        if (rectCancelButton.Contains(point))
                        {
                            this.SetCancelButtonState(ControlState.Hover);
                            // Hover is set before the event is raised, so the highlight repaint is
                            // requested before any handler runs.
                            this.OnCancelButtonClick(e);
                        }
                        else
                        {
                            this.SetCancelButtonState(ControlState.Normal);
                        }
                        break;
                    case FileTransfersItemStyle.ReadyReceive:
                        Rectangle rectSave = this.GetSaveButtonBounds();
                        if (rectSave.Contains(point))
                        {
                            this.SetSaveButtonState(ControlState.Hover);
                            this.OnSaveButtonClick(e);
                        }
                        else
                        {
                            this.SetSaveButtonState(ControlState.Normal);
                        }
                        Rectangle rectSaveTo = this.GetSaveToButtonBounds();
                        if (rectSaveTo.Contains(point))
                        {
                            this.SetSaveToButtonState(ControlState.Hover);
                            this.OnSaveToButtonClick(e);
                        }
                        else
                        {
                            this.SetSaveToButtonState(ControlState.Normal);
                        }
                        Rectangle rectRefuseButton = this.GetRefuseButtonBounds();
                        if (rectRefuseButton.Contains(point))
                        {
                            this.SetRefuseButtonState(ControlState.Hover);
                            this.OnRefuseButtonClick(e);
                        }
                        else
                        {
                            this.SetRefuseButtonState(ControlState.Normal);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Resets every button of the current style to Normal, because no further move events
        /// arrive once the pointer has left.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            switch (this.style)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    this.SetCancelButtonState(ControlState.Normal);
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    this.SetSaveButtonState(ControlState.Normal);
                    this.SetSaveToButtonState(ControlState.Normal);
                    this.SetRefuseButtonState(ControlState.Normal);//将控件状态设置正常；
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the speed reference to now and starts periodic ticks, the first one Interval ms
        /// later. Calling it again moves the reference forward, so later speeds divide the whole
        /// TotalTransfersSize by the shorter time since that call.
        /// </summary>
        public void Start()
        {
            this.start = SkinFileTransfersItem.GetNow();
            this.CreateTimer().Change(this.interval, this.interval);
        }

        /// <summary>
        /// Draws the content over the background that OnPaintBackground painted: the icon, the
        /// texts, the progress bar, then the buttons for the current style. All values are read
        /// from fields at paint time, so a partial invalidation repeats the same work clipped to
        /// its region.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            //画文件图标
            if (this.Image != null)
            {
                graphics.DrawImage(this.Image, this.GetIconBounds(),
                    new Rectangle(Point.Empty, this.Image.Size), GraphicsUnit.Pixel);
            }
            // The title and file name are single-line and cut with an ellipsis so they fit their
            // fixed 16 px rows.
            TextFormatFlags textFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            //画标题
            TextRenderer.DrawText(graphics, this.Text, this.Font,
                this.GetTitleBounds(), this.ForeColor, textFormatFlags);
            //画文件名
            TextRenderer.DrawText(graphics, this.FileName, this.Font,
                this.GetFileNameBounds(), this.ForeColor, textFormatFlags);
            //画进度条
            Rectangle rect = this.GetProgressBarBounds();
            // Semi-transparent white line drawn just inside the outer border of the track, the
            // fill and the button highlights.
            Color innerBorderColor = Color.FromArgb(200, 255, 255, 255);
            // The track is a bordered gradient panel without glass. The fill drawn on top of it
            // follows only when FileSize is non-zero.
            this.DrawGradientPanel(graphics, rect, this.progressBarTrackColor, this.progressBarBorderColor, innerBorderColor, RoundStyle.All, 8,
                0.45f, true, false, LinearGradientMode.Vertical);
            if (this.FileSize != 0)
            {
                // Example: 512 of 2048 gives 0.25, so the width is 188 × 0.25 = 47 at Width 200. A
                // complete transfer gives 188, which is capped at 186 so the fill stays inside the
                // 1 px track border.
                float percent = (float)this.TotalTransfersSize / (float)this.FileSize;
                int width = (int)(rect.Width * percent);
                width = Math.Min(width, rect.Width - 2);
                // Fills of 5 px or less are skipped, so at the very start of a transfer only the
                // track is shown.
                if (width > 5)
                {
                    // Inset 1 px on every side of the track, which makes the fill 14 px tall in
                    // the 16 px bar.
                    Rectangle barRect = new Rectangle(rect.X + 1, rect.Y + 1, width, rect.Height - 2); //获取进度条绘制大小
                    this.DrawGradientPanel(graphics, barRect, this.progressBarBarColor, this.progressBarBarColor, innerBorderColor, RoundStyle.All, 8,
                        0.45f, true, false, LinearGradientMode.Vertical);
                }
                //百分比文字
                TextRenderer.DrawText(graphics, percent.ToString((string)SkinFileTransfersItem.GetResourceString(6372)),
                    this.Font, rect, this.progressBarTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                //已传输
                string sizeText = (string)SkinFileTransfersItem.FormatString(SkinFileTransfersItem.GetResourceString(6384),
                    this.FormatFileSize(this.transfersSize), this.FormatFileSize(this.fileSize));
                // The size text is right-aligned in its half of the row. It is built just above
                // from a resource template and the FormatFileSize values of the transferred and
                // total sizes.
                TextRenderer.DrawText(graphics, sizeText, this.Font,
                    this.GetSizeBounds(), this.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                // The speed is drawn only after something has been transferred and never in design
                // mode.
                if (this.transfersSize != 0 && !this.DesignMode)
                {
                    //画时速
                    TextRenderer.DrawText(graphics, this.GetSpeed(), this.Font,
                        this.GetSpeedBounds(), this.ForeColor, TextFormatFlags.VerticalCenter);
                }
            }
            // Button captions are centred in their measured rectangles and kept to one line.
            textFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine;
            switch (this.style)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    //画取消按钮
                    if (this.GetCancelButtonState() != ControlState.Normal)
                    {
                        // The highlight is drawn 2 px larger than the caption rectangle, with
                        // glass. The state setter invalidates the same inflated rectangle, so the
                        // highlight is fully erased when the state returns to Normal.
                        Rectangle rectCancel = this.InflateBounds(this.GetCancelButtonBounds());
                        this.DrawGradientPanel(graphics, rectCancel, this.baseColor, this.borderColor, innerBorderColor, RoundStyle.All,
                            this.radius, 0.45f, true, true, LinearGradientMode.Vertical);
                    }
                    TextRenderer.DrawText(graphics, this.FileTransfersText.CancelTransfers, this.Font,
                        this.GetCancelButtonBounds(), this.ForeColor, textFormatFlags);
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    //画底部按钮
                    bool drawButton = false;
                    // Only one highlight rectangle is kept. If several buttons are not Normal,
                    // refuse wins over save-to and save-to wins over save, because each later
                    // check overwrites rectButton.
                    Rectangle rectButton = Rectangle.Empty;
                    if (this.GetSaveButtonState() != ControlState.Normal)
                    {
                        rectButton = this.InflateBounds(this.GetSaveButtonBounds());
                        drawButton = true;
                    }
                    if (this.GetSaveToButtonState() != ControlState.Normal)
                    {
                        rectButton = this.InflateBounds(this.GetSaveToButtonBounds());
                        drawButton = true;
                    }
                    if (this.GetRefuseButtonState() != ControlState.Normal)
                    {
                        rectButton = this.InflateBounds(this.GetRefuseButtonBounds());
                        drawButton = true;
                    }
                    if (drawButton)
                    {
                        this.DrawGradientPanel(graphics, rectButton, this.baseColor, this.borderColor, innerBorderColor, RoundStyle.All,
                            this.radius, 0.45f, true, true, LinearGradientMode.Vertical);
                    }
                    // Captions are drawn after the highlight so they appear on top of it.
                    TextRenderer.DrawText(graphics, this.FileTransfersText.RefuseReceive, this.Font,
                        this.GetRefuseButtonBounds(), this.ForeColor, textFormatFlags);
                    TextRenderer.DrawText(graphics, this.FileTransfersText.SaveTo, this.Font,
                        this.GetSaveToButtonBounds(), this.ForeColor, textFormatFlags);
                    TextRenderer.DrawText(graphics, this.FileTransfersText.Save, this.Font,
                        this.GetSaveButtonBounds(), this.ForeColor, textFormatFlags);
                    break;
            }
        }

        /// <summary>
        /// Fills the client area, shrunk by 1 px on each side, with the base gradient using
        /// RoundStyle and Radius. Unlike the button highlights, it draws no glass.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Graphics graphics = e.Graphics;
            Rectangle rect = this.ClientRectangle;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            rect.Inflate(-1, -1);
            this.DrawGradientPanel(graphics, rect, this.baseColor, this.borderColor, Color.FromArgb(200, 255, 255, 255), this.roundStyle,
              this.radius, 0.45f, true, false, LinearGradientMode.Vertical);
        }

        /// <summary>
        /// The timer is disposed only on explicit disposal. The text provider reference is dropped,
        /// so a later read of FileTransfersText would create a new default.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (this.timer != null)
                {
                    this.timer.Dispose();
                }
                this.fileTransfersItemText = null;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Applies the paint styles as soon as the control is constructed.
        /// </summary>
        public SkinFileTransfersItem()
        {
            this.SetStyles();
        }

        private ControlState GetCancelButtonState()
        {
            return this.cancelButtonState;
        }

        /// <summary>
        /// Repaints the inflated button area only when the state actually changes, so frequent
        /// mouse moves trigger no extra repaints.
        /// </summary>
        private void SetCancelButtonState(ControlState value)
        {
            if (this.cancelButtonState != value)
            {
                this.cancelButtonState = value;
                this.Invalidate(this.InflateBounds(this.GetCancelButtonBounds()));
            }
        }

        private ControlState GetSaveButtonState()
        {
            return this.saveButtonState;
        }

        private void SetSaveButtonState(ControlState value)
        {
            if (this.saveButtonState != value)
            {
                this.saveButtonState = value;
                this.Invalidate(this.InflateBounds(this.GetSaveButtonBounds()));
            }
        }

        private ControlState GetRefuseButtonState()
        {
            return this.refuseButtonState;
        }

        private void SetRefuseButtonState(ControlState value)
        {
            if (this.refuseButtonState != value)
            {
                this.refuseButtonState = value;
                this.Invalidate(this.InflateBounds(this.GetRefuseButtonBounds()));
            }
        }

        private ControlState GetSaveToButtonState()
        {
            return this.saveToButtonState;
        }

        private void SetSaveToButtonState(ControlState value)
        {
            if (this.saveToButtonState != value)
            {
                this.saveToButtonState = value;
                this.Invalidate(this.InflateBounds(this.GetSaveToButtonBounds()));
            }
        }

        /// <summary>
        /// Turning Opaque off keeps OnPaintBackground in use. UserPaint with AllPaintingInWmPaint
        /// and OptimizedDoubleBuffer paints the background and the content in one buffered
        /// WM_PAINT. ResizeRedraw is needed because every rectangle depends on Width. UpdateStyles
        /// applies the new style bits.
        /// </summary>
        private void SetStyles()
        {
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.FixedHeight | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Draws a rounded or square panel in layers: a four-stop gradient derived from backColor,
        /// a white overlay on the part before basePosition, an optional glass ellipse after it, and
        /// an optional double border. The background, track, fill and button highlights are all
        /// drawn with it.
        /// </summary>
        internal void DrawGradientPanel(Graphics graphics, Rectangle rect, Color backColor, Color outerBorderColor, Color innerBorderColor, RoundStyle style, int roundWidth,
         float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // With a border, rect shrinks by 1 px in width and height so the right and bottom
            // strokes of the 1 px pen stay inside the original bounds.
            if (drawBorder)
            {
                rect.Width -= 1;
            }
            if (drawBorder)
            {
                rect.Height -= 1;
            }
            // A zero or negative size, for example from a very narrow control, returns before any
            // GDI+ object is created.
            if (rect.Height <= 0)
            {
                return;
            }
            if (rect.Width <= 0)
            {
                return;
            }
            // The brush's two Transparent colours are placeholders; the InterpolationColors
            // assignment below replaces them.
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode);
            ColorBlend colorBlend = new ColorBlend();
            try
            {
                // Stops derived from backColor by GetColor, clamped at 255. For the default
                // BaseColor (191,233,255) they are (226,255,255), (204,241,255), the colour
                // itself, and (255,255,255).
                Color[] colors = new Color[]
                    {
                        this.GetColor(backColor, 0, 35, 24, 9),
                        this.GetColor(backColor, 0, 13, 8, 3),
                        backColor,
                        this.GetColor(backColor, 0, 68, 69, 54)
                    };
                // The four positions match the four colours and run from 0 to 1. With basePosition
                // 0.45 they are 0, 0.45, 0.5 and 1, so the colour changes sharply between 45% and
                // 50% of the height.
                SkinFileTransfersItem.SetPositions(colorBlend, new float[]
                    {
                        0f,
                        basePosition,
                        basePosition + 0.05f,
                        1f
                    });
                SkinFileTransfersItem.SetColors(colorBlend, colors);
                SkinFileTransfersItem.SetInterpolationColors(linearGradientBrush, colorBlend);
                if (style != RoundStyle.None)
                {
                    // Rounded outlines come from GraphicsPathHelper.CreatePath, and each path is
                    // disposed in finally right after use.
                    GraphicsPath graphicsPath = (GraphicsPath)SkinFileTransfersItem.CreateRoundPath(rect, roundWidth, style, false);
                    try
                    {
                        SkinFileTransfersItem.FillPath(graphics, linearGradientBrush, graphicsPath);
                    }
                    finally
                    {
                        if (graphicsPath != null)
                        {
                            SkinFileTransfersItem.DisposeObject(graphicsPath);
                        }
                    }
                    // For colours with alpha above 80, a white overlay with alpha 80 covers the
                    // first part of the gradient. For a 15 px tall rect and 0.45, that part is
                    // (int)6.75 = 6 px.
                    if (backColor.A > 80)
                    {
                        Rectangle rectTop = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            rectTop.Height = (int)((float)rectTop.Height * basePosition);
                        }
                        else
                        {
                            rectTop.Width = (int)((float)rect.Width * basePosition);
                        }
                        // The overlay path is built with RoundStyle.Top whatever style was passed.
                        graphicsPath = (GraphicsPath)SkinFileTransfersItem.CreateRoundPath(rectTop, roundWidth, RoundStyle.Top, false);
                        try
                        {
                            using (SolidBrush solidBrush = new SolidBrush(SkinFileTransfersItem.CreateColorArgb(80, 255, 255, 255)))
                            {
                                SkinFileTransfersItem.FillPath(graphics, solidBrush, graphicsPath);
                            }
                        }
                        finally
                        {
                            if (graphicsPath != null)
                            {
                                SkinFileTransfersItem.DisposeObject(graphicsPath);
                            }
                        }
                    }
                    // The glass ellipse starts at basePosition and is twice as tall as the
                    // remaining part, so its centre falls on the bottom edge. For a 15 px height
                    // it runs from 6.75 to 23.25, with its centre at 15.
                    if (drawGlass)
                    {
                        RectangleF glassRect = SkinFileTransfersItem.ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = (float)rect.Y + (float)rect.Height * basePosition;
                            glassRect.Height = ((float)rect.Height - (float)rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = (float)rect.X + (float)rect.Width * basePosition;
                            glassRect.Width = ((float)rect.Width - (float)rect.Width * basePosition) * 2f;
                        }
                        // Centre alpha 170, fading to fully transparent at the edge of the
                        // ellipse.
                        this.DrawGlass(graphics, glassRect, 170, 0);
                    }
                    // The outer border traces the shrunk rect. Then rect is inset 1 px more and
                    // traced again with innerBorderColor, which gives a light line just inside the
                    // outer one.
                    if (drawBorder)
                    {
                        graphicsPath = (GraphicsPath)SkinFileTransfersItem.CreateRoundPath(rect, roundWidth, style, false);
                        try
                        {
                            using (Pen pen = new Pen(outerBorderColor))
                            {
                                SkinFileTransfersItem.DrawPath(graphics, pen, graphicsPath);
                            }
                        }
                        finally
                        {
                            if (graphicsPath != null)
                            {
                                SkinFileTransfersItem.DisposeObject(graphicsPath);
                            }
                        }
                        rect.Inflate(-1, -1);
                        graphicsPath = (GraphicsPath)SkinFileTransfersItem.CreateRoundPath(rect, roundWidth, style, false);
                        try
                        {
                            using (Pen pen = new Pen(innerBorderColor))
                            {
                                SkinFileTransfersItem.DrawPath(graphics, pen, graphicsPath);
                            }
                        }
                        finally
                        {
                            if (graphicsPath != null)
                            {
                                SkinFileTransfersItem.DisposeObject(graphicsPath);
                            }
                        }
                    }
                }
                else
                {
                    // The square branch repeats the rounded steps with rectangles, but uses a
                    // stronger glass alpha of 200.
                    SkinFileTransfersItem.FillRectangle(graphics, linearGradientBrush, rect);
                    if (backColor.A > 80)
                    {
                        Rectangle rectTop = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            rectTop.Height = (int)((float)rectTop.Height * basePosition);
                        }
                        else
                        {
                            rectTop.Width = (int)((float)rect.Width * basePosition);
                        }
                        using (SolidBrush highlightBrush = new SolidBrush(SkinFileTransfersItem.CreateColorArgb(80, 255, 255, 255)))
                        {
                            SkinFileTransfersItem.FillRectangle(graphics, highlightBrush, rectTop);
                        }
                    }
                    if (drawGlass)
                    {
                        RectangleF rectF = SkinFileTransfersItem.ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            rectF.Y = (float)rect.Y + (float)rect.Height * basePosition;
                            rectF.Height = ((float)rect.Height - (float)rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            rectF.X = (float)rect.X + (float)rect.Width * basePosition;
                            rectF.Width = ((float)rect.Width - (float)rect.Width * basePosition) * 2f;
                        }
                        this.DrawGlass(graphics, rectF, 200, 0);
                    }
                    if (drawBorder)
                    {
                        using (Pen outerPen = new Pen(outerBorderColor))
                        {
                            SkinFileTransfersItem.DrawRectangle(graphics, outerPen, rect);
                        }
                        rect.Inflate(-1, -1);
                        using (Pen innerPen = new Pen(innerBorderColor))
                        {
                            SkinFileTransfersItem.DrawRectangle(graphics, innerPen, rect);
                        }
                    }
                }
            }
            finally
            {
                // Brush disposal sits in the outer finally, so it also runs if drawing throws.
                if (linearGradientBrush != null)
                {
                    SkinFileTransfersItem.DisposeObject(linearGradientBrush);
                }
            }
        }

        /// <summary>
        /// The glass is always white; only its alpha varies between callers.
        /// </summary>
        private void DrawGlass(Graphics graphics, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            this.DrawGlassEllipse(graphics, glassRect, SkinFileTransfersItem.GetWhite(), alphaCenter, alphaSurround);
        }

        /// <summary>
        /// Builds a radial gradient over an ellipse, from alphaCenter at the centre to
        /// alphaSurround at the edge, which gives a soft white spot.
        /// </summary>
        private void DrawGlassEllipse(Graphics graphics, RectangleF glassRect, Color glassColor, int alphaCenter, int alphaSurround)
        {
            using (GraphicsPath graphicsPath = new GraphicsPath())
            {
                SkinFileTransfersItem.AddEllipse(graphicsPath, glassRect);
                using (PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath))
                {
                    SkinFileTransfersItem.SetCenterColor(pathGradientBrush, SkinFileTransfersItem.CreateColorWithAlpha(alphaCenter, glassColor));
                    SkinFileTransfersItem.SetCenterPoint(pathGradientBrush, new PointF(glassRect.X + glassRect.Width / 2f, glassRect.Y + glassRect.Height / 2f));
                    SkinFileTransfersItem.SetSurroundColors(pathGradientBrush, new Color[]
                        {
                            SkinFileTransfersItem.CreateColorWithAlpha(alphaSurround, glassColor)
                        });
                    SkinFileTransfersItem.FillPath(graphics, pathGradientBrush, graphicsPath);
                }
            }
        }

        /// <summary>
        /// Adds signed offsets to each channel and clamps the result to 0..255. For example, R 250
        /// + 35 = 285 gives 255, and an offset of -300 on 100 gives 0.
        /// </summary>
        private Color GetColor(Color color, int a, int r, int g, int b)
        {
            int alpha = color.A + a > 255 ? 255 : Math.Max(color.A + a, 0);
            int red = color.R + r > 255 ? 255 : Math.Max(color.R + r, 0);
            int green = color.G + g > 255 ? 255 : Math.Max(color.G + g, 0);
            int blue = color.B + b > 255 ? 255 : Math.Max(color.B + b, 0);
            return SkinFileTransfersItem.CreateColorArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Picks one of three resource templates by magnitude: below 1024 the raw value, below
        /// 1048576 the value divided by 1024, otherwise the value divided by 1048576. All three
        /// bands use the same numeric format string. For example, 1536 falls in the middle band, so
        /// 1.5 is formatted.
        /// </summary>
        private string FormatFileSize(double size)
        {
            if (size < 1024.0)
                return (string)SkinFileTransfersItem.FormatString(SkinFileTransfersItem.GetResourceString(6402),
                    size.ToString((string)SkinFileTransfersItem.GetResourceString(6416)));
            if (size < 1048576.0)
                return (string)SkinFileTransfersItem.FormatString(SkinFileTransfersItem.GetResourceString(6426),
                    (size / 1024.0).ToString((string)SkinFileTransfersItem.GetResourceString(6416)));
            return (string)SkinFileTransfersItem.FormatString(SkinFileTransfersItem.GetResourceString(6442),
                (size / 1048576.0).ToString((string)SkinFileTransfersItem.GetResourceString(6416)));
        }

        /// <summary>
        /// Average rate since start, not the recent rate. If 2,097,152 have been transferred 4 s
        /// after Start, the result is 524,288 per second, which FormatFileSize renders as 512 in
        /// its middle band before it goes into the speed template.
        /// </summary>
        private string GetSpeed()
        {
            TimeSpan timeSpan = SkinFileTransfersItem.GetElapsedTime(SkinFileTransfersItem.GetNow(), this.start);
            double speed = (double)this.transfersSize / (double)timeSpan.TotalSeconds; //平均时速
            return (string)SkinFileTransfersItem.FormatString(SkinFileTransfersItem.GetResourceString(6458), FormatFileSize(speed));
        }

        /// <summary>
        /// Grows the rectangle by 2 px on each side, so (150,79,40,13) becomes (148,77,44,17). Both
        /// highlight drawing and invalidation use it, so the two always cover the same area.
        /// </summary>
        private Rectangle InflateBounds(Rectangle rect)
        {
            rect.Inflate(2, 2);
            return rect;
        }

        private void Timer_Callback(object sender)
        {
            // The threading timer fires on a thread-pool thread, so the repaint is posted to the
            // control's UI thread instead of touching the control here, once it has a window.
            if (this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(RefreshSpeed));
        }

        /// <summary>
        /// Runs on the UI thread. Invalidating the speed row makes OnPaint recompute the average
        /// with the current time, so the text changes even when no new progress arrives.
        /// </summary>
        private void RefreshSpeed()
        {
            this.Invalidate(this.GetSpeedBounds());
        }
        #endregion

        #region 事件方法
        /// <summary>
        /// 发生单击保存按钮时触发。
        /// </summary>
        public event EventHandler SaveButtonClick
        {
            // Handlers are kept in the control's Events list under EventSaveButtonClick rather
            // than in a delegate field; remove deletes the matching delegate from that entry.
            add
            {
                SkinFileTransfersItem.AddEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventSaveButtonClick, value);
            }
            remove
            {
                SkinFileTransfersItem.RemoveEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventSaveButtonClick, value);
            }
        }

        /// <summary>
        /// 发生单击另保存按钮时触发。
        /// </summary>
        public event EventHandler SaveToButtonClick
        {
            add
            {
                SkinFileTransfersItem.AddEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventSaveToButtonClick, value);
            }
            remove
            {
                SkinFileTransfersItem.RemoveEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventSaveToButtonClick, value);
            }
        }
        /// <summary>
        /// 发生单击拒绝按钮时触发。
        /// </summary>
        public event EventHandler RefuseButtonClick
        {
            add
            {
                SkinFileTransfersItem.AddEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventRefuseButtonClick, value);
            }
            remove
            {
                SkinFileTransfersItem.RemoveEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventRefuseButtonClick, value);
            }
        }
        /// <summary>
        /// 发生单击取消按钮时触发。
        /// </summary>
        public event EventHandler CancelButtonClick
        {
            add
            {
                SkinFileTransfersItem.AddEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventCancelButtonClick, value);
            }
            remove
            {
                SkinFileTransfersItem.RemoveEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventCancelButtonClick, value);
            }
        }

        /// <summary>
        /// 发生单击保存按钮时触发。
        /// </summary>
        protected virtual void OnSaveButtonClick(EventArgs e)
        {
            // Reads the combined delegate stored under the key. Null means there are no
            // subscribers, and nothing is raised.
            EventHandler eventHandler = SkinFileTransfersItem.GetEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventSaveButtonClick) as EventHandler;
            if (eventHandler != null)
            {
                SkinFileTransfersItem.InvokeHandler(eventHandler, this, e);
            }
        }

        /// <summary>
        /// 发生单击另保存按钮时触发。
        /// </summary>
        protected virtual void OnSaveToButtonClick(EventArgs e)
        {
            EventHandler eventHandler = SkinFileTransfersItem.GetEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventSaveToButtonClick) as EventHandler;
            if (eventHandler != null)
            {
                SkinFileTransfersItem.InvokeHandler(eventHandler, this, e);
            }
        }
        /// <summary>
        /// 发生单击拒绝按钮时触发。
        /// </summary>
        protected virtual void OnRefuseButtonClick(EventArgs e)
        {
            EventHandler eventHandler = SkinFileTransfersItem.GetEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventRefuseButtonClick) as EventHandler;
            if (eventHandler != null)
            {
                SkinFileTransfersItem.InvokeHandler(eventHandler, this, e);
            }
        }
        /// <summary>
        /// 发生单击取消按钮时触发。
        /// </summary>
        protected virtual void OnCancelButtonClick(EventArgs e)
        {
            EventHandler eventHandler = SkinFileTransfersItem.GetEventHandler(SkinFileTransfersItem.GetEventHandlerList(this), SkinFileTransfersItem.EventCancelButtonClick) as EventHandler;
            if (eventHandler != null)
            {
                SkinFileTransfersItem.InvokeHandler(eventHandler, this, e);
            }
        }
        #endregion

        #region 自动创建方法
        /// <summary>
        /// The static helpers below take object parameters and cast them to the real types, so a
        /// wrongly typed argument throws InvalidCastException at the cast.
        /// </summary>
        internal static object GetEventHandler(object handlerList, object key)
        {
            return ((EventHandlerList)handlerList)[key];
        }

        /// <summary>
        /// Calls the delegate synchronously on the caller's thread, which is the UI thread for
        /// clicks raised from OnMouseUp.
        /// </summary>
        internal static void InvokeHandler(object handler, object sender, object args)
        {
            ((EventHandler)handler)(sender, (EventArgs)args);
        }

        /// <summary>
        /// Plain subtraction; a begin later than end gives a negative TimeSpan.
        /// </summary>
        internal static TimeSpan GetElapsedTime(DateTime end, DateTime begin)
        {
            return end - begin;
        }

        /// <summary>
        /// Local time. The speed only uses the difference between two such readings.
        /// </summary>
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Returns the protected Events list of the given control, which must be a
        /// SkinFileTransfersItem.
        /// </summary>
        internal static object GetEventHandlerList(object control)
        {
            return ((SkinFileTransfersItem)control).Events;
        }

        internal static void AddEventHandler(object handlerList, object key, object handler)
        {
            ((EventHandlerList)handlerList).AddHandler(key, (Delegate)handler);
        }

        internal static void RemoveEventHandler(object handlerList, object key, object handler)
        {
            ((EventHandlerList)handlerList).RemoveHandler(key, (Delegate)handler);
        }

        /// <summary>
        /// Color.FromArgb throws ArgumentException for a component outside 0..255; GetColor clamps
        /// its values before calling this.
        /// </summary>
        internal static Color CreateColorArgb(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Looks up a string by integer id. Callers cast the result to string and use it as a
        /// format pattern.
        /// </summary>
        internal static object GetResourceString(int index)
        {
            return ResourceAccess.ResourceLoader.GetString(index);
        }

        /// <summary>
        /// Two-argument string.Format, used for the size row's transferred and total values.
        /// </summary>
        internal static object FormatString(object format, object arg0, object arg1)
        {
            return string.Format((string)format, arg0, arg1);
        }

        /// <summary>
        /// DrawGradientPanel sets four positions and four colours, so the counts match when the
        /// blend reaches the brush.
        /// </summary>
        internal static void SetPositions(object blend, object positions)
        {
            ((ColorBlend)blend).Positions = (float[])positions;
        }

        internal static void SetColors(object blend, object colors)
        {
            ((ColorBlend)blend).Colors = (Color[])colors;
        }

        /// <summary>
        /// Once InterpolationColors is assigned, the brush uses the multi-stop blend instead of its
        /// two start colours.
        /// </summary>
        internal static void SetInterpolationColors(object brush, object blend)
        {
            ((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)blend;
        }

        /// <summary>
        /// Passes through to GraphicsPathHelper.CreatePath. Callers pass false for the last
        /// argument and dispose the returned path.
        /// </summary>
        internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }

        internal static void FillPath(object graphics, object brush, object path)
        {
            ((Graphics)graphics).FillPath((Brush)brush, (GraphicsPath)path);
        }

        /// <summary>
        /// Casts to IDisposable and disposes; used for the gradient paths and the linear brush.
        /// </summary>
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// Converts to float coordinates so the glass ellipse can use fractional positions such as
        /// 6.75.
        /// </summary>
        internal static RectangleF ToRectangleF(Rectangle rect)
        {
            return (RectangleF)rect;
        }

        internal static void DrawPath(object graphics, object pen, object path)
        {
            ((Graphics)graphics).DrawPath((Pen)pen, (GraphicsPath)path);
        }

        internal static void FillRectangle(object graphics, object brush, Rectangle rect)
        {
            ((Graphics)graphics).FillRectangle((Brush)brush, rect);
        }

        internal static void DrawRectangle(object graphics, object pen, Rectangle rect)
        {
            ((Graphics)graphics).DrawRectangle((Pen)pen, rect);
        }

        internal static Color GetWhite()
        {
            return Color.White;
        }

        internal static void AddEllipse(object path, RectangleF rect)
        {
            ((GraphicsPath)path).AddEllipse(rect);
        }

        /// <summary>
        /// Keeps the RGB of color and replaces its alpha; for example, 170 with white gives a
        /// translucent white.
        /// </summary>
        internal static Color CreateColorWithAlpha(int alpha, Color color)
        {
            return Color.FromArgb(alpha, color);
        }

        internal static void SetCenterColor(object brush, Color color)
        {
            ((PathGradientBrush)brush).CenterColor = color;
        }

        /// <summary>
        /// DrawGlassEllipse places the centre at the middle of the ellipse's bounding rectangle.
        /// </summary>
        internal static void SetCenterPoint(object brush, PointF point)
        {
            ((PathGradientBrush)brush).CenterPoint = point;
        }

        /// <summary>
        /// A single surround colour is applied to every point of the path, so the whole ellipse
        /// edge fades to the same alpha.
        /// </summary>
        internal static void SetSurroundColors(object brush, object colors)
        {
            ((PathGradientBrush)brush).SurroundColors = (Color[])colors;
        }

        /// <summary>
        /// One-argument overload, used for the file-size and speed templates.
        /// </summary>
        internal static object FormatString(object format, object arg0)
        {
            return string.Format((string)format, arg0);
        }
        #endregion
    }
}
