/*
 * A skinned month calendar that shows a month as a grid of day labels, with arrows in its header
 * that move the month by one month or one year and call OperationTime with the new year and month.
 * The weekday header and the 42 day cells are built in code by setarraylabelstyle, after
 * InitializeComponent has created the fixed header labels, today button and bottom status line.
 * Hovering a day cell highlights it and shows its weekday and date in lblTime. Clicking a cell or
 * the today button writes a year-month-day string into the owning SkinDateTimePicker and closes
 * its drop-down, but only when a picker was given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(System.Windows.Forms.MonthCalendar))]
    public partial class SkinMonthCalendar : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Parameterless constructor: it sets the double-buffer and transparency styles and starts
        /// at a fixed month rather than today. SkinTimerPicker stays null, so clicking a day or the
        /// today button does nothing.
        /// </summary>
        public SkinMonthCalendar()
        {
            InitializeComponent();
            // ResizeRedraw repaints the whole control on any resize, and UpdateStyles applies
            // these flags before the first paint.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();
            BackColor = Color.Transparent;
            // This needs btn_today, so it must come after InitializeComponent has created it.
            this.btn_today.BackgroundImage = Properties.Resources._1;
            this.BackgroundImage = back;
            setarraylabelstyle();
             // TimerYear is set to day 1 of its month. AddMonths and AddYears in the navigation
             // handlers therefore never have to clamp the day.
             TimerYear = new DateTime(2010,2,1);
             OperationTime(2010, 2);
        }
        /// <summary>
        /// Constructor used with a picker: it makes no SetStyle calls, opens on today's month and
        /// fills the bottom line with today's date.
        /// </summary>
        public SkinMonthCalendar(SkinDateTimePicker AlPicker)
        {
            InitializeComponent();
            BackColor = Color.Transparent;
            this.SkinTimerPicker = AlPicker;
            this.btn_today.BackgroundImage = Properties.Resources._1;
            this.BackgroundImage = back;
            this.TimerYear = DateTime.Today;
            setarraylabelstyle();
            OperationTime(TimerYear.Year, TimerYear.Month);
            // DayOfWeek puts Sunday at 0, which matches week[0]. Month and day are written without
            // zero padding, so March gives "-3-".
            lblTime.Text = week[(int)DateTime.Today.DayOfWeek] + " " + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
        }

        /// <summary>
        /// Field initialisers run before either constructor body, so back is already loaded when it
        /// is assigned as BackgroundImage.
        /// </summary>
        Bitmap back = (Bitmap)Properties.Resources.MonthCalendarBack;
        string[] week = new string[] { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };
        /// <summary>
        /// 42 entries, matching the six rows of seven day cells.
        /// </summary>
        private DateTime[] dateArray = new DateTime[42];
        public SkinDateTimePicker SkinTimerPicker;
        /// <summary>
        /// The month now shown: the navigation handlers shift it and pass only its year and month
        /// on.
        /// </summary>
        private DateTime TimerYear;

        private DateTime BeginDate { get; set; }
        private DateTime EndDate { get; set; }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTime;
        private SkinButton btn_today;
        private System.Windows.Forms.Label lblUpYear;
        private System.Windows.Forms.Label lblDowmYear;
        private System.Windows.Forms.Label lblDowmMonth;
        private System.Windows.Forms.Label lblUpMonth;
        private System.Windows.Forms.Label lblYear;

        /// <summary>
        /// Weekday labels sit on a 25-pixel pitch at y=25, and the day cells sit below them in 6
        /// rows on an 18-pixel pitch.
        /// </summary>
        private void setarraylabelstyle()
        {
            SkinLabel[] LabelWeek = new SkinLabel[7];
            string[] weekname = new string[7];
            weekname[0] = "日";
            weekname[1] = "一";
            weekname[2] = "二";
            weekname[3] = "三";
            weekname[4] = "四";
            weekname[5] = "五";
            weekname[6] = "六";
            for (int x = 0; x <= 6; x++)
            {
                LabelWeek[x] = new SkinLabel();
                LabelWeek[x].Location = new Point(3 + x * 25, 25);
                LabelWeek[x].Width = 20;
                LabelWeek[x].Height = 16;
                LabelWeek[x].Text = weekname[x];
                LabelWeek[x].ArtTextStyle = ArtTextStyle.None;
                LabelWeek[x].ForeColor = Color.FromArgb(44, 74, 137);
                LabelWeek[x].Font = new Font(CCWin.SkinControl.FontColors.DefaultFontName, 9.5f);
            }
            // Sunday (index 0) and Saturday (index 6) share one colour, set apart from weekdays.
            LabelWeek[0].ForeColor = LabelWeek[6].ForeColor = Color.FromArgb(255, 128, 128);
            this.Controls.AddRange(LabelWeek);
            SkinLabel[] LabelDay = new SkinLabel[42];
            for (int i = 0; i < 6; i++)
            {
                // rem is the row's top edge: row 0 is at 47 and row 5 at 47+5*18=137, which leaves
                // room for lblTime at 157.
                int rem = 47 + i * 18;
                for (int j = 0; j < 7; j++)
                {
                    LabelDay[i * 7 + j] = new SkinLabel();
                    LabelDay[i * 7 + j].Width = 23;
                    LabelDay[i * 7 + j].Height = 14;
                    // Names run from SkinLabel0 to SkinLabel41 in row-major order, so a cell can
                    // be fetched by name through FindtheControl. For example, cell 9 is row 1,
                    // column 2, placed at (1+2*25, 47+18) = (51, 65).
                    LabelDay[i * 7 + j].Name = "SkinLabel" + (i * 7 + j).ToString();
                    LabelDay[i * 7 + j].Location = new Point(1 + j * 25, rem);
                    LabelDay[i * 7 + j].ArtTextStyle = ArtTextStyle.None;
                    LabelDay[i * 7 + j].TextAlign = ContentAlignment.MiddleRight;
                    LabelDay[i * 7 + j].Font = new Font(CCWin.SkinControl.FontColors.DefaultFontName, 8f);

                }
            }
            this.Controls.AddRange(LabelDay);
           
        }
       
        /// <summary>
        /// Depth-first, pre-order search that checks p_Control itself before its descendants. It
        /// returns the first control whose Name matches, or null when none does.
        /// </summary>
        public static Control FindControl(Control p_Control, string p_ControlName)
        {
            if (p_Control.Name == p_ControlName)
            {
                return p_Control;
            }
            for (int i = 0; i < p_Control.Controls.Count; i++)
            {
                Control g = (Control)FindControl(p_Control.Controls[i], p_ControlName);
                if (g != null)
                    return g;
            }
            return null;
        }
        /// <summary>
        /// Only direct children are searched. The ControlCollection string indexer matches Name
        /// without regard to case and returns null when nothing matches.
        /// </summary>
        private Control FindtheControl(string name)
        {
            return this.Controls[name];
        }
        /// <summary>
        /// The date comes from the cell's Tag; a cell whose Tag is null shows today's date instead.
        /// </summary>
        private void LableDay_MouseEnter(object sender, EventArgs e)
        {
            SkinLabel lb = (SkinLabel)sender;
            lb.BackColor = Color.FromArgb(168, 219, 255);
            if (lb.Tag != null)
            {
                DateTime dt = Convert.ToDateTime(lb.Tag);
                string a = week[(int)dt.DayOfWeek] + " " + dt.Year + "-" + dt.Month + "-" + dt.Day;
                lblTime.Text = a;
            }
            else
            {
                lblTime.Text =week[(int)DateTime.Today.DayOfWeek] + " " +DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
            }
        }
        private void LableDay_MouseLeave(object sender, EventArgs e)
        {
            SkinLabel lb = (SkinLabel)sender;
            lb.BackColor = Color.Transparent;
        }
        /// <summary>
        /// Convert.ToDateTime on a null Tag returns DateTime.MinValue, which would give "1-1-1".
        /// </summary>
        private void LableDay_MouseClick(object sender, MouseEventArgs e)
        {
            SkinLabel lb = (SkinLabel)sender;
            if (this.SkinTimerPicker != null)
            {
                // The result is the cell's own date (its Tag), so a grey cell of the neighbouring
                // month gives that month's day: 2026-11-29 gives "2026-11-29".
                DateTime day = Convert.ToDateTime(lb.Tag);
                string data = day.Year.ToString() + "-" + day.Month.ToString() + "-" + day.Day.ToString();
                // The text is set before the drop-down is closed.
                SkinTimerPicker.text = data;
                SkinTimerPicker.SkinDropDownClose();
            }
        }

        private void btn_today_MouseClick(object sender, EventArgs e)
        {
            if (this.SkinTimerPicker != null)
            {
                // Same unpadded year-month-day format as a day-cell click, but always for today.
                SkinTimerPicker.text = DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
                SkinTimerPicker.SkinDropDownClose();
            }
        }

        private void btn_today_MouseEnter(object sender, EventArgs e)
        {
            lblTime.Text = "Today";
        }

        private void btn_today_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the button clears the line rather than restoring the last hovered date.
            lblTime.Text = "";
        }

        /// <summary>
        /// Only the designer container is disposed here; child controls are disposed by the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinMonthCalendar));
            this.lblTime = new System.Windows.Forms.Label();
            this.lblUpYear = new System.Windows.Forms.Label();
            this.lblDowmYear = new System.Windows.Forms.Label();
            this.lblDowmMonth = new System.Windows.Forms.Label();
            this.lblUpMonth = new System.Windows.Forms.Label();
            this.lblYear = new System.Windows.Forms.Label();
            this.btn_today = new CCWin.SkinControl.SkinButton();
            this.SuspendLayout();
            //
            // lblTime
            //
            this.lblTime.Font = new System.Drawing.Font(CCWin.SkinControl.FontColors.DefaultFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTime.Location = new System.Drawing.Point(0, 157);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(180, 18);
            this.lblTime.TabIndex = 0;
            this.lblTime.Text = "skinLabel1";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lblUpYear
            //
            this.lblUpYear.AutoSize = true;
            this.lblUpYear.Font = new System.Drawing.Font(CCWin.SkinControl.FontColors.DefaultFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUpYear.Location = new System.Drawing.Point(44, 4);
            this.lblUpYear.Name = "lblUpYear";
            this.lblUpYear.Size = new System.Drawing.Size(59, 12);
            this.lblUpYear.TabIndex = 2;
            this.lblUpYear.Text = "SkinLabel2";
            //
            // lblDowmYear
            //
            this.lblDowmYear.BackColor = System.Drawing.Color.Transparent;
            this.lblDowmYear.Image = CCWin.Properties.Resources.dd;
            this.lblDowmYear.Location = new System.Drawing.Point(5, 5);
            this.lblDowmYear.Name ="lblDowmYear";
            this.lblDowmYear.Size = new System.Drawing.Size(13, 13);
            this.lblDowmYear.TabIndex = 3;
            this.lblDowmYear.Click += new System.EventHandler(this.lbl_year_up_MouseClick);
            this.lblDowmYear.MouseEnter += new System.EventHandler(this.lbl_year_up_MouseEnter);
            this.lblDowmYear.MouseLeave += new System.EventHandler(this.lbl_year_up_MouseLeave);
            //
            // lblDowmMonth
            //
            this.lblDowmMonth.BackColor = System.Drawing.Color.Transparent;
            this.lblDowmMonth.Image = CCWin.Properties.Resources.aa;
            this.lblDowmMonth.Location = new System.Drawing.Point(23, 5);
            this.lblDowmMonth.Name = "lblDowmMonth";
            this.lblDowmMonth.Size = new System.Drawing.Size(13, 13);
            this.lblDowmMonth.TabIndex = 4;
            this.lblDowmMonth.Click += new System.EventHandler(this.lbl_month_up_MouseClick);
            this.lblDowmMonth.MouseEnter += new System.EventHandler(this.lbl_month_up_MouseEnter);
            this.lblDowmMonth.MouseLeave += new System.EventHandler(this.lbl_month_up_MouseLeave);
            //
            // lblUpMonth
            //
            this.lblUpMonth.BackColor = System.Drawing.Color.Transparent;
            this.lblUpMonth.Image =CCWin.Properties.Resources.bb;
            this.lblUpMonth.Location = new System.Drawing.Point(124, 5);
            this.lblUpMonth.Name = "lblUpMonth";
            this.lblUpMonth.Size = new System.Drawing.Size(13, 13);
            this.lblUpMonth.TabIndex = 5;
            this.lblUpMonth.Click += new System.EventHandler(this.lbl_month_down_MouseClick);
            this.lblUpMonth.MouseEnter += new System.EventHandler(this.lbl_month_down_MouseEnter);
            this.lblUpMonth.MouseLeave += new System.EventHandler(this.lbl_month_down_MouseLeave);
            //  
            // lblYear
            //
            this.lblYear.BackColor = System.Drawing.Color.Transparent;
            this.lblYear.Image = CCWin.Properties.Resources.cc;
            this.lblYear.Location = new System.Drawing.Point(141, 5);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(13, 13);
            this.lblYear.TabIndex = 6;
            this.lblYear.Click += new System.EventHandler(this.lbl_year_down_MouseClick);
            this.lblYear.MouseEnter += new System.EventHandler(this.lbl_year_down_MouseEnter);
            this.lblYear.MouseLeave += new System.EventHandler(this.lbl_year_down_MouseLeave);
            //
            // btn_today
            //
            this.btn_today.BackColor = System.Drawing.Color.Transparent;
            this.btn_today.CheckedImage = null;
            this.btn_today.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_today.DownBack = ((System.Drawing.Image)(resources.GetObject("btn_today.DownBack")));
            this.btn_today.DrawType = DrawStyle.Img;
            this.btn_today.IsChecked = false;
            this.btn_today.Location = new System.Drawing.Point(159, 3);
            this.btn_today.MouseBack = ((System.Drawing.Image)(resources.GetObject("btn_today.MouseBack")));
            this.btn_today.Name = "btn_today";
            this.btn_today.NormlBack = ((System.Drawing.Image)(resources.GetObject("btn_today.NormlBack")));
            this.btn_today.Size = new System.Drawing.Size(16, 16);
            this.btn_today.TabIndex = 1;
            this.btn_today.UseVisualStyleBackColor = true;
            this.btn_today.Click += new System.EventHandler(this.btn_today_MouseClick);
            this.btn_today.MouseEnter += new System.EventHandler(this.btn_today_MouseEnter);
            this.btn_today.MouseLeave += new System.EventHandler(this.btn_today_MouseLeave);
            //
            // MonthCalendar
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.lblUpMonth);
            this.Controls.Add(this.lblDowmMonth);
            this.Controls.Add(this.lblDowmYear);
            this.Controls.Add(this.lblUpYear);
            this.Controls.Add(this.btn_today);
            this.Controls.Add(this.lblTime);
            this.Name = "MonthCalendar";
            this.Size = new System.Drawing.Size(180, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //上一年
        private void lbl_year_up_MouseClick(object sender, EventArgs e)
        {
            // lblDowmYear is wired to this handler. AddYears on 29 February clamps to the 28th in
            // a non-leap year.
            TimerYear = TimerYear.AddYears(-1);
            OperationTime(TimerYear.Year, TimerYear.Month);
        }
        //上一月
        private void lbl_month_up_MouseClick(object sender, EventArgs e)
        {
            // lblDowmMonth is wired here. Going back from January moves to December of the
            // previous year, e.g. year 5, month 1 becomes year 4, month 12.
            TimerYear =TimerYear.AddMonths(-1);
            OperationTime(TimerYear.Year, TimerYear.Month); 
        }
        //下一月
        private void lbl_month_down_MouseClick(object sender, EventArgs e)
        {
            // Wired to lblUpMonth; moving forward from December rolls over into January of the
            // next year.
            TimerYear =TimerYear.AddMonths(1);
            OperationTime(TimerYear.Year, TimerYear.Month);
        }
        //下一年
        private void lbl_year_down_MouseClick(object sender, EventArgs e)
        {
            // Wired to lblYear.
            TimerYear = TimerYear.AddYears(1);
            OperationTime(TimerYear.Year, TimerYear.Month);
        }
        #region 相应的鼠标事件
        /// <summary>
        /// The hover colour is the same blue as the day cells, and each Leave handler resets it to
        /// Transparent.
        /// </summary>
        private void lbl_year_up_MouseEnter(object sender, EventArgs e)
        {
            this.lblDowmYear.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lbl_year_up_MouseLeave(object sender, EventArgs e)
        {
            this.lblDowmYear.BackColor = Color.Transparent;
        }

        private void lbl_month_up_MouseEnter(object sender, EventArgs e)
        {
            this.lblDowmMonth.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lbl_month_up_MouseLeave(object sender, EventArgs e)
        {
            this.lblDowmMonth.BackColor =Color.Transparent;
        }

        private void lbl_month_down_MouseEnter(object sender, EventArgs e)
        {
            this.lblUpMonth.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lbl_month_down_MouseLeave(object sender, EventArgs e)
        {
            this.lblUpMonth.BackColor = Color.Transparent;
        }

        private void lbl_year_down_MouseEnter(object sender, EventArgs e)
        {
            this.lblYear.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lbl_year_down_MouseLeave(object sender, EventArgs e)
        {
            this.lblYear.BackColor = Color.Transparent;
        }
        #endregion
    }
}
