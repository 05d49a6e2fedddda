/*
 * Implements a windowless scroll bar built from three child WLButton objects: a top/left button, a
 * bottom/right button and a draggable thumb. Each layout rectangle is computed on demand from
 * CtlLeft, CtlTop, CtlSize and the theme's spacing values. _pointAndValuePresenter maps thumb
 * positions to values and back. A mouse press is classified by GetWhereIsMouse and leads either to
 * drag mode or to click mode. In click mode the Value changes once at once, and then a timer
 * repeats the change while the button stays down. Each change to Value goes through the clamping
 * setter, which repositions the thumb and raises ValueChanged. Size, location and theme changes
 * call UpdateButtonsBounds, which recomputes child bounds and the position-to-value counts.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Imaging;


namespace CCWin.SkinControl
{
    public partial class WLScrollBar : WLContainerBase
    {
        #region 定义一些成员和事件

        /// <summary>
        /// 点位与码值之间的换算对象
        /// </summary>
        private CutePointAndValuePresenter _pointAndValuePresenter;

        /// <summary>
        /// ValueChanged事件的关联数据对象
        /// </summary>
        private static readonly object EvenetValueChanged = new object();
        /// <summary>
        /// 事件的关联数据对象
        /// </summary>
        public event System.EventHandler ValueChanged
        {
            // Handlers live in the inherited Events list under the static EvenetValueChanged key,
            // and OnValueChanged reads them back from there.
            add { Events.AddHandler(EvenetValueChanged, value); }
            remove { Events.RemoveHandler(EvenetValueChanged, value); }
        }

        /// <summary>
        /// 中间滑块是否可用 空间足够并且控件可用
        /// </summary>
        private bool IsPureWLScrollBarModel
        {
            get
            {
                // True only when the track is longer than 10 pixels and the control is enabled. It
                // decides whether the thumb is shown and whether it can be hit-tested as a drag
                // target.
                return CanShowMiddleButton() && this.Enabled;
            }
        }

        /// <summary>
        /// 两边的按钮是否显示
        /// </summary>
        private bool IsSideButtonsVisible
        {
            get
            {
                // Reads XTheme, so the first access creates the default theme.
                return XTheme.ShowSideButtons;
            }
        }

        /// <summary>
        /// where_is_mouse_move 表示正在拖动中间滑块
        /// where_is_mouse_click 表示在按钮或者空白区按下了鼠标
        /// </summary>
        private bool where_is_mouse_move = false;
        /// <summary>
        /// These are the two press modes. MouseDownProcess sets one of them, OnMouseUp clears both,
        /// and OnMouseMove checks them to decide between tracking the pointer and dragging.
        /// </summary>
        private bool where_is_mouse_click = false;

        /// <summary>
        /// 这个枚举代表了是什么按钮被按下了
        /// </summary>
        private enum HitArea
        {
            /// <summary>
            /// Returned by GetWhereIsMouse when the point lies in none of the five regions; a press
            /// there is ignored.
            /// </summary>
            None = 0,
            /// <summary>
            /// AddBtnPart is the top (vertical) or left (horizontal) button, and a click on it
            /// lowers Value by SmallChange.
            /// </summary>
            AddBtnPart = 1,
            /// <summary>
            /// SubBtnPart is the bottom or right button, and a click on it raises Value by
            /// SmallChange.
            /// </summary>
            SubBtnPart = 2,
            MiddleBtnPart = 3,
            /// <summary>
            /// BasicBlankPart is the track before the thumb (lowers Value by LargeChange);
            /// ExtraSpacePart is the track after it (raises Value by LargeChange).
            /// </summary>
            BasicBlankPart = 4,
            ExtraSpacePart = 5
        };

        /// <summary>
        /// 这个枚举代表了是什么按钮被按下了
        /// </summary>
        private HitArea WhereIsMouse;

        /// <summary>
        /// Last pointer location while in click mode. The repeat timer hit-tests it to check that
        /// the pointer is still over the region that was pressed.
        /// </summary>
        private System.Drawing.Point PreMovePoint = new Point(0, 0);

        /// <summary>
        /// Last pointer location while dragging the thumb. Each move is measured as an offset from
        /// this point.
        /// </summary>
        private System.Drawing.Point CurrentMovePoint = new Point(0, 0);

        /// <summary>
        /// 定时器用于长按计数用的
        /// </summary>
        private System.Windows.Forms.Timer MouseDownWatchTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// UpBtn is drawn at AddBtnBoundsRectangle and DownBtn at SubBtnBoundsRectangle. SpaceBtn
        /// is the thumb, placed at GetMiddleButtonBoundsRectangle.
        /// </summary>
        private WLButton UpBtn, DownBtn, SpaceBtn;

        #endregion

        #region 定义一些私有变量

        /// <summary>
        /// 中间滑块当前所在的位置
        /// </summary>
        private int _middleButtonCurrentPositionDot;

        /// <summary>
        /// 主对象的主题
        /// </summary>
        private SkinScrollBarThemeBase xtheme = null;

        /// <summary>
        /// 这个指定了滚动条的码值
        /// </summary>
        private int _Value;
        /// <summary>
        /// 滚动条的最小值
        /// </summary>
        private int _Minimum;
        /// <summary>
        /// 滚动条的最大值
        /// </summary>
        private int _Maximum;
        /// <summary>
        /// 按下按钮的时候滚动条会滚动这个值的大小 公倍比滚动的时候会影响他
        /// </summary>
        private int _SmallChange;
        /// <summary>
        /// 按下间隙的时候滚动条会滚动这个值的大小
        /// </summary>
        private int _LargeChange;
        /// <summary>
        /// 指定了中间按住的长度相对于最大长度的比值百分比 默认是40%
        /// </summary>
        private int _MiddleButtonLengthPercentage = 40;

        /// <summary>
        /// 指定是什么方向的滚动条  横向或者纵向
        /// </summary>
        private System.Windows.Forms.Orientation _BarOrientation;

        #endregion

        #region 公共属性

        /// <summary>
        /// 是否绘制中间的分割线
        /// </summary>
        public bool IsDrawMiddleBorder
        {
            get
            {
                // Besides storing the flag, the setter passes it to the thumb's IsDrawBorder and
                // repaints the thumb.
                return _isDrawMiddleBorder;
            }
            set
            {
                this._isDrawMiddleBorder = value;
                this.SpaceBtn.IsDrawBorder = value;
                this.SpaceBtn.Invalidate();
            }
        }

        private bool _isDrawMiddleBorder = false;

        /// <summary>
        /// 得到当前滚动条的主题信息
        /// </summary>
        public SkinScrollBarThemeBase XTheme
        {
            get
            {
                // The field is assigned before ApplyTheme runs. ApplyTheme reads XTheme again, and
                // because the field is no longer null it does not create a second theme.
                if (xtheme == null)
                {
                    xtheme = new SkinScrollBarThemeBase();
                    ApplyTheme();
                }
                return xtheme;
            }
        }

        /// <summary>
        /// 指定滚动条的方向
        /// </summary>
        public System.Windows.Forms.Orientation BarOrientation
        {
            get
            {
                return _BarOrientation;
            }
        }

        /// <summary>
        /// 滚动条的值
        /// </summary>
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected. For example, with Minimum
                // 0 and Maximum 100, setting 150 stores 100.
                if (value > Maximum)
                {
                    value = Maximum;
                }
                if (value < Minimum)
                {
                    value = Minimum;
                }
                // Compared after clamping, so a value past the limit already reached changes
                // nothing.
                if (_Value == value) return;
                // The thumb is moved before handlers run, so a ValueChanged handler sees the thumb
                // already at the new value.
                _Value = value;
                
                //计算滑块的位置
                CalculateTheSuitablePosition();

                // Raised only on a real change, after clamping. This covers drags, clicks, the
                // timer and direct assignment alike.
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 滚动条最小值
        /// </summary>
        public int Minimum
        {
            get
            {
                return _Minimum;
            }
            set
            {
                // A new Minimum above the current Maximum also raises Maximum to the same value,
                // so the range never inverts. Example: range 0..10 with Minimum set to 20 makes
                // Maximum 20.
                if (_Minimum == value) return;
                if (value > _Maximum)
                {
                    _Maximum = value;
                }
                //如果现在的Value比较小的话 会出现问题
                if (Value < value)
                {
                    // Value is pulled up while the old Minimum is still stored. The setter clamps
                    // against the possibly raised Maximum, so with the 20 example Value becomes
                    // 20.
                    Value = value;
                }
                // The value count changes with the range, so the presenter is updated and the
                // thumb snapped afterwards.
                _Minimum = value;

                //计算滑块的位置
                UpdatePointAndValueCount();
            }
        }

        /// <summary>
        /// 滚动条最大值
        /// </summary>
        public int Maximum
        {
            get
            {
                return _Maximum;
            }
            set
            {
                if (_Maximum == value)
                {
                    return;
                }

                // Mirror of Minimum: a new Maximum below Minimum lowers Minimum as well.
                if (value < _Minimum)
                {
                    _Minimum = value;
                }
                // Value is pulled down before _Maximum is stored, through the clamping setter.
                if (Value > value) Value = value;
                _Maximum = value;

                //计算滑块的位置
                UpdatePointAndValueCount();
            }
        }

        /// <summary>
        /// 小改变量
        /// </summary>
        public int SmallChange
        {
            get
            {
                return _SmallChange;
            }
            set
            {
                // Values below 1 become 1, so a button click or a timer tick always moves Value by
                // at least one unit unless it is already at a limit.
                _SmallChange = value < 1 ? 1 : value;
            }
        }

        /// <summary>
        /// 较大改变量
        /// </summary>
        public int LargeChange
        {
            get
            {
                return _LargeChange;
            }
            set
            {
                // Also floored at 1, for the same reason as SmallChange.
                _LargeChange = value < 1 ? 1 : value;
            }
        }

        /// <summary>
        /// 中间滑块的长度百分比
        /// </summary>
        public int MiddleButtonLengthPercentage
        {
            get
            {
                return _MiddleButtonLengthPercentage;
            }
            set
            {
                if (_MiddleButtonLengthPercentage == value)
                {
                    return;
                }
                // Kept within 1..99. MiddleButtonLength also forces the thumb to leave at least 10
                // pixels of travel.
                if (value > 99)
                {
                    _MiddleButtonLengthPercentage = 99;
                }
                else if (value < 1)
                {
                    _MiddleButtonLengthPercentage = 1;
                }
                else
                {
                    _MiddleButtonLengthPercentage = value;
                }
                // The thumb length changes the number of positions it can stop at, so the counts
                // are recomputed before the thumb bounds are applied.
                UpdatePointAndValueCount();
                SpaceBtn.Bounds = GetMiddleButtonBoundsRectangle;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 设置新的主题
        /// </summary>
        /// <param name="xtheme"></param>
        public void SetNewTheme(SkinScrollBarThemeBase xtheme)
        {
            // A null theme is refused with ArgumentNullException. The message text is loaded from
            // the resource table.
            if (xtheme == null)
            {
                throw new ArgumentNullException((string)ResourceAccess.ResourceLoader.GetString(14808));
            }
            this.xtheme = xtheme;
            ApplyTheme();
            Invalidate();
        }

        /// <summary>
        /// 在当前值的基础上增加一个量 结果限制在最小值和最大值之间
        /// </summary>
        /// <param name="amount"></param>
        public void ValueAdd(int amount)
        {
            // The sum is clamped here, and the Value setter clamps again. A step past a limit
            // therefore lands on the limit; for example, Value 98 with +5 and Maximum 100 gives
            // 100.
            int newValue = Value;
            newValue += amount;
            if (newValue < Minimum)
            {
                newValue = Minimum;
            }
            if (newValue > Maximum)
            {
                newValue = Maximum;
            }
            Value = newValue;
        }

        public void SmallAdd()
        {
            // Moves toward Maximum, matching a click on the bottom or right button.
            ValueAdd(SmallChange);
        }

        public void SmallSub()
        {
            // Moves toward Minimum, matching a click on the top or left button.
            ValueAdd(-SmallChange);
        }

        public void LargeAdd()
        {
            ValueAdd(LargeChange);
        }

        public void LargeSub()
        {
            ValueAdd(-LargeChange);
        }

        #endregion

        #region 封装的一些短属性和方法

        /// <summary>
        /// 中间滑块可以移动的轨道总长度
        /// </summary>
        private int MiddleButtonTrackLength
        {
            get
            {
                // Both side buttons count only when they are shown.
                int sideLength = XTheme.ShowSideButtons ? XTheme.SideButtonLength * 2 : 0;
                // Track length = available length − 2×padding − 2×side buttons − 2×outer space.
                // Example: height 200, padding 1, side buttons 16, space 2 gives 200−2−32−4 = 162.
                return AvailableLength - XTheme.InnerPaddingWidth * 2 - sideLength - XTheme.MiddleButtonOutterSpace1 * 2;
            }
        }

        /// <summary>
        /// 中间滑块可以停留的点位个数
        /// </summary>
        private int MiddleButtonMovableLength
        {
            get
            {
                // Number of distinct top or left pixels the thumb can take. Example: track 162 and
                // thumb 64 gives 99 positions.
                return MiddleButtonTrackLength - MiddleButtonLength + 1;
            }
        }

        /// <summary>
        /// 中间滑块的长度
        /// </summary>
        protected int MiddleButtonLength
        {
            get
            {
                // The percentage of the track, truncated: 40% of 162 is 64.8, which gives 64.
                int length = (int)((float)MiddleButtonTrackLength * (float)MiddleButtonLengthPercentage / 100f);
                // Shrinks the thumb so at least 10 pixels of travel remain. The final Math.Max
                // then enforces a 10-pixel minimum length. Example: track 15 gives 6, which
                // becomes 15−10 = 5 and then 10.
                if (MiddleButtonTrackLength - length < 10)
                {
                    length = MiddleButtonTrackLength - 10;
                }
                return Math.Max(10, length);
            }
        }

        /// <summary>
        /// 中间滑块最大可以到达的位置
        /// </summary>
        protected int MiddleButtonMaxPositionDot
        {
            get
            {
                // Last allowed thumb position. Example: start 19 and 99 positions give 117; the
                // thumb then ends at 117+64 = 181, just before the bottom spacing and button.
                return MiddleButtonStartPositionDot + MiddleButtonMovableLength - 1;
            }
        }

        /// <summary>
        /// 中间滑块当前的位置
        /// </summary>
        protected int MiddleButtonCurrentPositionDot
        {
            get
            {
                return _middleButtonCurrentPositionDot;
            }
            set
            {
                // The equality test is on the raw value. Anything else is clamped into [start,
                // max] before it is stored and the thumb bounds are moved.
                if (_middleButtonCurrentPositionDot == value)
                {
                    return;
                }
                if (value > MiddleButtonMaxPositionDot)
                {
                    _middleButtonCurrentPositionDot = MiddleButtonMaxPositionDot;
                }
                else if (value < MiddleButtonStartPositionDot)
                {
                    _middleButtonCurrentPositionDot = MiddleButtonStartPositionDot;
                }
                else
                {
                    _middleButtonCurrentPositionDot = value;
                }
                // The child button is moved at once, so its bounds follow every position change,
                // including those from dragging.
                SpaceBtn.Bounds = GetMiddleButtonBoundsRectangle;
                Invalidate();
            }
        }

        /// <summary>
        /// 滚动方向上的可用长度
        /// </summary>
        private int AvailableLength
        {
            get
            {
                // Length along the scrolling axis: height for vertical bars, width for horizontal
                // ones.
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    return CtlSize.Height;
                }
                return CtlSize.Width;
            }
        }

        /// <summary>
        /// 中间滑块开始的位置
        /// </summary>
        private int MiddleButtonStartPositionDot
        {
            get
            {
                // Only one side button lies before the track.
                int sideLength = XTheme.ShowSideButtons ? XTheme.SideButtonLength : 0;
                int start = BarOrientation == System.Windows.Forms.Orientation.Horizontal ? CtlLeft : CtlTop;
                // This is an absolute coordinate, not an index. Example: CtlTop 0, padding 1,
                // button 16, space 2 gives 19. Position indexes passed to the presenter are
                // measured from here.
                return start + XTheme.InnerPaddingWidth + sideLength + XTheme.MiddleButtonOutterSpace1;
            }
        }

        /// <summary>
        /// 上(左)边按钮的位置
        /// </summary>
        private Rectangle AddBtnBoundsRectangle
        {
            get
            {
                int width, height, length;
                // With side buttons hidden the rectangle has zero size, so Contains never matches
                // it and hit-testing falls through to the track.
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    if (!XTheme.ShowSideButtons)
                    {
                        width = height = 0;
                    }
                    else
                    {
                        width = CtlSize.Width - XTheme.InnerPaddingWidth * 2;
                        height = XTheme.SideButtonLength;
                        // When the padded length cannot fit two full buttons, each gets half of
                        // it. Example: height 20, padding 1, button 16 gives 18 < 32, so each
                        // button is 9 tall.
                        length = AvailableLength - XTheme.InnerPaddingWidth * 2;
                        if (length < 0)
                        {
                            length = 0;
                        }
                        if (length < XTheme.SideButtonLength * 2)
                        {
                            height = length / 2;
                        }
                    }
                }
                else
                {
                    if (!XTheme.ShowSideButtons)
                    {
                        width = height = 0;
                    }
                    else
                    {
                        height = CtlSize.Height - XTheme.InnerPaddingWidth * 2;
                        width = XTheme.SideButtonLength;
                        length = AvailableLength - XTheme.InnerPaddingWidth * 2;
                        if (length < 0)
                        {
                            length = 0;
                        }
                        if (length < XTheme.SideButtonLength * 2)
                        {
                            width = length / 2;
                        }
                    }
                }
                // The top or left button sits at the padded origin for both orientations; only its
                // size depends on orientation.
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, CtlTop + XTheme.InnerPaddingWidth, width, height);
            }
        }

        /// <summary>
        /// 下(右)边按钮的位置
        /// </summary>
        private Rectangle SubBtnBoundsRectangle
        {
            get
            {
                // The far button reuses the near button's size, so both shrink together when space
                // is short.
                Rectangle addRect = AddBtnBoundsRectangle;
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    // Anchored to the bottom edge, inset by padding.
                    return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, Bounds.Bottom - XTheme.InnerPaddingWidth - addRect.Height, addRect.Width, addRect.Height);
                }
                return new Rectangle(Bounds.Right - XTheme.InnerPaddingWidth - addRect.Width, CtlTop + XTheme.InnerPaddingWidth, addRect.Width, addRect.Height);
            }
        }

        /// <summary>
        /// 中间滑块的位置
        /// </summary>
        private Rectangle GetMiddleButtonBoundsRectangle
        {
            get
            {
                // The cross-axis is inset by padding plus MiddleButtonOutterSpace2 on both sides.
                // Along the axis, the rectangle starts at the current position and spans
                // MiddleButtonLength.
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2, MiddleButtonCurrentPositionDot,
                        CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2, MiddleButtonLength);
                }
                return new Rectangle(MiddleButtonCurrentPositionDot, CtlTop + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2,
                    MiddleButtonLength, CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2);
            }
        }

        /// <summary>
        /// 中间滑块之前的空白区域
        /// </summary>
        private Rectangle GetBasicBlankBoundsRectangle
        {
            get
            {
                // Runs from the track start to the thumb's near edge. Its length is zero when the
                // thumb is at the start.
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, MiddleButtonStartPositionDot,
                        CtlSize.Width - XTheme.InnerPaddingWidth * 2, MiddleButtonCurrentPositionDot - MiddleButtonStartPositionDot);
                }
                return new Rectangle(MiddleButtonStartPositionDot, CtlTop + XTheme.InnerPaddingWidth,
                    MiddleButtonCurrentPositionDot - MiddleButtonStartPositionDot, CtlSize.Height - XTheme.InnerPaddingWidth * 2);
            }
        }

        /// <summary>
        /// 中间滑块之后的空白区域
        /// </summary>
        private Rectangle GetExtraSpaceBoundsRectangle
        {
            get
            {
                int left, top, width, height;
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    left = CtlLeft + XTheme.InnerPaddingWidth;
                    // Starts where the thumb ends and stops MiddleButtonOutterSpace1 before the
                    // far button.
                    top = GetMiddleButtonBoundsRectangle.Bottom;
                    width = CtlSize.Width - XTheme.InnerPaddingWidth * 2;
                    height = SubBtnBoundsRectangle.Top - top - XTheme.MiddleButtonOutterSpace1;
                    // With side buttons hidden the far button has zero size, and the region is
                    // extended by SideButtonLength.
                    if (!XTheme.ShowSideButtons)
                    {
                        height += XTheme.SideButtonLength;
                    }
                }
                else
                {
                    top = CtlTop + XTheme.InnerPaddingWidth;
                    left = GetMiddleButtonBoundsRectangle.Right;
                    height = CtlSize.Height - XTheme.InnerPaddingWidth * 2;
                    // Horizontal counterpart: starts at the thumb's right edge.
                    width = SubBtnBoundsRectangle.Left - left - XTheme.MiddleButtonOutterSpace1;
                    if (!XTheme.ShowSideButtons)
                    {
                        width += XTheme.SideButtonLength;
                    }
                }
                return new Rectangle(left, top, width, height);
            }
        }

        /// <summary>
        /// 上(左)边按钮前景路径的旋转方向
        /// </summary>
        private ForePathRatoteDirection GetAddBtnForePathRotateDirection
        {
            get
            {
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    return ForePathRatoteDirection.Up;
                }
                return ForePathRatoteDirection.Left;
            }
        }

        /// <summary>
        /// 下(右)边按钮前景路径的旋转方向
        /// </summary>
        private ForePathRatoteDirection GetSubBtnForePathRotateDirection
        {
            get
            {
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    return ForePathRatoteDirection.Down;
                }
                return ForePathRatoteDirection.Right;
            }
        }

        /// <summary>
        /// 中间那条额外线条的位置
        /// </summary>
        private Rectangle GetExtraLineBoundsReCtangle
        {
            get
            {
                // Returns an empty rectangle without side buttons, so nothing is filled. Otherwise
                // the line is centred across the bar and runs between the midpoints of the two
                // side buttons.
                if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    if (!XTheme.ShowSideButtons)
                    {
                        return Rectangle.Empty;
                    }
                    // Starts half a button into the first side button; its length is the padded
                    // length minus one button length, so it ends half a button into the far one.
                    int top = CtlTop + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2;
                    int left = CtlLeft + (CtlSize.Width - XTheme.ExtraMiddleLineLength) / 2;
                    int height = CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength;
                    return new Rectangle(left, top, XTheme.ExtraMiddleLineLength, height);
                }
                else
                {
                    if (!XTheme.ShowSideButtons)
                    {
                        return Rectangle.Empty;
                    }
                    int left = CtlLeft + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2;
                    int top = CtlTop + (CtlSize.Height - XTheme.ExtraMiddleLineLength) / 2;
                    int width = CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength;
                    return new Rectangle(left, top, width, XTheme.ExtraMiddleLineLength);
                }
            }
        }

        /// <summary>
        /// 空间是否足够显示中间滑块
        /// </summary>
        /// <returns></returns>
        private bool CanShowMiddleButton()
        {
            // Same arithmetic as MiddleButtonTrackLength.
            int length = AvailableLength - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace1 * 2;
            if (XTheme.ShowSideButtons)
            {
                length -= XTheme.SideButtonLength * 2;
            }
            // Needs more than 10 pixels, which matches the 10-pixel minimum thumb length used
            // elsewhere.
            return length > 10;
        }

        /// <summary>
        /// 引发ValueChanged事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            // Looks up the delegate stored under the event key; nothing is raised when no handler
            // is attached.
            EventHandler handler = (EventHandler)Events[EvenetValueChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 判断一个点落在哪个区域
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private HitArea GetWhereIsMouse(Point p)
        {
            // The order of the tests matters because the first match wins: buttons, then thumb,
            // then the track on each side of the thumb.
            if (AddBtnBoundsRectangle.Contains(p))
            {
                return HitArea.AddBtnPart;
            }
            if (SubBtnBoundsRectangle.Contains(p))
            {
                return HitArea.SubBtnPart;
            }
            // When the thumb is disabled or too short, its area is not reported as the thumb and
            // falls to the later tests.
            if (GetMiddleButtonBoundsRectangle.Contains(p) && IsPureWLScrollBarModel)
            {
                return HitArea.MiddleBtnPart;
            }
            if (GetBasicBlankBoundsRectangle.Contains(p))
            {
                return HitArea.BasicBlankPart;
            }
            if (GetExtraSpaceBoundsRectangle.Contains(p))
            {
                return HitArea.ExtraSpacePart;
            }
            return HitArea.None;
        }

        /// <summary>
        /// 处理鼠标左键按下
        /// </summary>
        /// <param name="p"></param>
        private void MouseDownProcess(Point p)
        {
            // A thumb hit starts a drag with no value change. Any other hit starts click mode.
            HitArea area = GetWhereIsMouse(p);
            if (area == HitArea.MiddleBtnPart)
            {
                // Only the drag start point is recorded; the timer is not started for drags.
                where_is_mouse_move = true;
                CurrentMovePoint = p;
                return;
            }
            if (area == HitArea.None)
            {
                return;
            }
            // The region is remembered so the timer repeats the same action while the button is
            // held.
            where_is_mouse_click = true;
            WhereIsMouse = area;
            PreMovePoint = p;
            // The first step is applied at once, on the press itself.
            SetClickProcess(area);
            // Repeats start only after the current interval elapses. OnMouseUp sets it to 400 ms,
            // and the first tick lowers it to 50 ms.
            MouseDownWatchTimer.Enabled = true;
        }

        /// <summary>
        /// 根据按下的区域改变滚动条的值
        /// </summary>
        /// <param name="area"></param>
        private void SetClickProcess(HitArea area)
        {
            // A hit on the top or left button or on the track before the thumb moves toward
            // Minimum; the other two regions move toward Maximum. Other areas leave amount 0 and
            // do nothing.
            int amount = 0;
            switch (area)
            {
                case HitArea.AddBtnPart:
                    amount = -SmallChange;
                    break;
                case HitArea.SubBtnPart:
                    amount = SmallChange;
                    break;
                case HitArea.BasicBlankPart:
                    amount = -LargeChange;
                    break;
                case HitArea.ExtraSpacePart:
                    amount = LargeChange;
                    break;
            }
            if (amount != 0)
            {
                ValueAdd(amount);
            }
        }

        private void UpdatePreMovePoint(Point p)
        {
            PreMovePoint = p;
        }

        /// <summary>
        /// 拖动中间滑块
        /// </summary>
        /// <param name="p"></param>
        private void MiddleButtonDragProcess(Point p)
        {
            int offset;
            if (BarOrientation == System.Windows.Forms.Orientation.Vertical)
            {
                // Points beyond the track ends are ignored, and CurrentMovePoint then keeps its
                // last in-range value. On re-entry the offset covers the whole distance moved
                // since then.
                if (p.Y < MiddleButtonStartPositionDot || p.Y > MiddleButtonMaxPositionDot + MiddleButtonLength)
                {
                    return;
                }
                // The offset is relative to the last handled point, so the thumb moves by the same
                // number of pixels as the pointer.
                offset = p.Y - CurrentMovePoint.Y;
            }
            else
            {
                if (p.X < MiddleButtonStartPositionDot || p.X > MiddleButtonMaxPositionDot + MiddleButtonLength)
                {
                    return;
                }
                offset = p.X - CurrentMovePoint.X;
            }
            if (offset != 0)
            {
                MoveMiddleButton(offset);
            }
            // Updated after every in-range move, even a zero one, so the next offset starts from
            // here.
            CurrentMovePoint = p;
        }

        /// <summary>
        /// Repeat handler for a held press in click mode.
        /// </summary>
        private void MouseDownTimerTick(object sender, EventArgs e)
        {
            //计数器
            if (MouseDownWatchTimer.Interval != 50)
            {
                // The first tick after a press switches to the fast 50 ms repeat rate.
                MouseDownWatchTimer.Interval = 50;
            }
            // Repeats only while the latest pointer location is still in the pressed region. When
            // holding in the track, the thumb moves under the pointer and the hit becomes the
            // thumb, so repeating stops there.
            if (WhereIsMouse != GetWhereIsMouse(PreMovePoint))
            {
                return;
            }

            //先跳转滚动条
            SetClickProcess(WhereIsMouse);
        }

        /// <summary>
        /// 更新点位和码值的个数
        /// </summary>
        private void UpdatePointAndValueCount()
        {
            // Returns early while no presenter exists, which leaves position-to-value mapping
            // inactive.
            if (_pointAndValuePresenter == null)
            {
                return;
            }
            // Example: Minimum 0 and Maximum 100 give 101 values, which may differ from the 99
            // thumb positions; the presenter maps between the two counts.
            int valueCount = Maximum - Minimum + 1;
            int pointCount = MiddleButtonMovableLength;
            // The presenter is reconfigured only when a count changes, and the thumb is then
            // snapped to the current Value.
            if (valueCount != _pointAndValuePresenter.ValueCount || pointCount != _pointAndValuePresenter.PointCount)
            {
                _pointAndValuePresenter.SetPointAndValueCount(pointCount, valueCount);
                CalculateTheSuitablePosition();
                Invalidate();
            }
        }

        /// <summary>
        /// 根据当前值计算滑块的位置
        /// </summary>
        private void CalculateTheSuitablePosition()
        {
            // The presenter returns the range of position indexes that shows the current value
            // index. The range is shifted by the start position into absolute coordinates.
            int startDot = MiddleButtonStartPositionDot;
            int minDot, maxDot;
            // Passes the value index, not the raw value: with Minimum 10, Value 12 is index 2.
            _pointAndValuePresenter.GetPointIndexFromValueIndex(Value - Minimum, out minDot, out maxDot);
            minDot += startDot;
            maxDot += startDot;
            // A thumb already inside the range is left alone. Without this check, a value set by
            // dragging would snap the thumb away from the pointer.
            if (MiddleButtonCurrentPositionDot < minDot || MiddleButtonCurrentPositionDot > maxDot)
            {
                // At Maximum the thumb goes to the far end of the range, so it touches the end of
                // the track. Otherwise it goes to the near end.
                if (Value == Maximum)
                {
                    MiddleButtonCurrentPositionDot = maxDot;
                }
                else
                {
                    MiddleButtonCurrentPositionDot = minDot;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 移动滑块并根据新位置计算值
        /// </summary>
        /// <param name="offset"></param>
        private void MoveMiddleButton(int offset)
        {
            // Goes through the clamping setter, so the index computed next is within
            // 0..positions−1.
            MiddleButtonCurrentPositionDot += offset;
            // The index is measured from the track start, the same base used by
            // CalculateTheSuitablePosition.
            int pointIndex = MiddleButtonCurrentPositionDot - MiddleButtonStartPositionDot;
            int valueIndex;
            _pointAndValuePresenter.GetExactValueIndexFromPointIndex(pointIndex, out valueIndex);
            // The index from the presenter is shifted by Minimum. Because the thumb is already
            // inside this value's range, the setter leaves the thumb where it is.
            Value = Minimum + valueIndex;
        }

        /// <summary>
        /// 根据点的位置设置按钮的状态
        /// </summary>
        /// <param name="p"></param>
        /// <param name="state"></param>
        private void SetButtonStateByPoint(Point p, SkinButtonState state)
        {
            // All three are reset first, so at most one button carries the given state. Points on
            // the track leave all of them Normal.
            SpaceBtn.State = DownBtn.State = UpBtn.State = SkinButtonState.Normal;
            switch (GetWhereIsMouse(p))
            {
                case HitArea.AddBtnPart:
                    UpBtn.State = state;
                    break;
                case HitArea.SubBtnPart:
                    DownBtn.State = state;
                    break;
                case HitArea.MiddleBtnPart:
                    SpaceBtn.State = state;
                    break;
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="g"></param>
        private void DrawSelfBackground(Graphics g)
        {
            BasicBlockPainter.RenderFlatBackground(g, Bounds, XTheme.BackColor, ButtonBorderType.Rectangle, XTheme.BackgroundRadius, RoundStyle.All);
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="g"></param>
        private void DrawSelfBorder(Graphics g)
        {
            BasicBlockPainter.RenderBorder(g, Bounds, XTheme.BorderColor, ButtonBorderType.Rectangle, XTheme.BackgroundRadius, RoundStyle.All);
        }

        /// <summary>
        /// 实现绘制
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clipRect"></param>
        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            // Calls the base painting before the optional theme background and the middle line.
            SmoothingModeGraphics smoothingGrapics = null;
            base.OnPaintBackground(g, clipRect);
            if (XTheme.DrawBackground)
            {
                DrawSelfBackground(g);
            }
            if (XTheme.DrawExtraMiddleLine)
            {
                try
                {
                    // The wrapper is created inside try, and finally disposes it whether or not
                    // the fill throws.
                    smoothingGrapics = new SmoothingModeGraphics(g, SmoothingMode.HighSpeed);
                    using (Brush pen = new SolidBrush(XTheme.ExtraMiddleLineColor))
                    {
                        g.FillRectangle(pen, GetExtraLineBoundsReCtangle);
                    }
                }
                finally
                {
                    if (smoothingGrapics != null)
                        smoothingGrapics.Dispose();
                }
            }
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clipRect"></param>
        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);
            if(XTheme.DrawBorder)
            {
                DrawSelfBorder(g);
            }
        }

        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button starts a drag or a click; other buttons just reach the base
            // handler.
            if (e.Button == MouseButtons.Left)
            {
                MouseDownProcess(e.Location);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Releasing the left button ends both modes and stops repeating.
            where_is_mouse_move = false;
            where_is_mouse_click = false;
            WhereIsMouse = HitArea.None;
            MouseDownWatchTimer.Enabled = false;
            // Resets the delay, so the next press again waits 400 ms before repeating at 50 ms.
            MouseDownWatchTimer.Interval = 400;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // In click mode the pointer is only tracked; the timer uses the location to decide
            // whether to keep repeating.
            if (where_is_mouse_click)
            {
                UpdatePreMovePoint(e.Location);
            }
            // In drag mode, each move shifts the thumb and recomputes Value.
            if (where_is_mouse_move)
            {
                MiddleButtonDragProcess(e.Location);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // All layout rectangles derive from CtlSize, CtlLeft and CtlTop, so size and location
            // changes both recompute child bounds and counts.
            UpdateButtonsBounds();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            UpdateButtonsBounds();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Returns while the child buttons have not been created.
            if (UpBtn == null)
            {
                return;
            }
            DownBtn.Enabled = this.Enabled;
            UpBtn.Enabled = this.Enabled;
            // The thumb is hidden when disabled, because IsPureWLScrollBarModel also requires
            // Enabled.
            SpaceBtn.Visible = IsPureWLScrollBarModel;
            Invalidate();
        }

        /// <summary>
        /// 绘制滑块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpaceBtn_Paint(object sender, PaintEventArgs e)
        {
            #region 判断是否需要绘制辅助的线条  滑块长度不够的时候也不画了

            if (!XTheme.DrawLinesInMiddleButton)
            {
                return;
            }

            // Three pairs of 1-pixel lines placed 3 pixels apart span 8 pixels (offsets
            // 0,1,3,4,6,7), which is where the 8 comes from.
            int LinesWidth = 8;
            // Nothing is drawn on a thumb shorter than the grip plus its spacing on both sides.
            if (this.MiddleButtonLength < LinesWidth + XTheme.MiddleBtnLineOutterSpace1 * 2)
            {
                return;
            }
            #endregion

            Pen LightPen = new Pen(XTheme.MiddleButtonLine1Color);
            Pen DarkPen = new Pen(XTheme.MiddleButtonLine2Color);

            int IDX;
            Rectangle LineBorder;
            int LineX, LineY, LineX2, LineY2;

            #region 绘制三组辅助线条

            // Each pass draws a light line and a dark line one pixel after it, then steps 3
            // pixels.
            int AllLineCount = 3;

            LineBorder = e.ClipRectangle;//裁减区域（最大化矩形位置）

            //如果是纵向的
            if (this.BarOrientation == System.Windows.Forms.Orientation.Vertical)
            {
                // The grip spans the thumb's width inset by MiddleBtnLineOutterSpace2 on each
                // side. The −1 keeps the right end inside the rectangle.
                LineX = LineBorder.Left + XTheme.MiddleBtnLineOutterSpace2;
                LineX2 = LineBorder.Right - XTheme.MiddleBtnLineOutterSpace2 - 1;
                // Centres the 8-pixel grip along the thumb's height.
                LineY = LineBorder.Top + (LineBorder.Height - LinesWidth) / 2;

                for (IDX = 0; IDX < AllLineCount; IDX++)
                {
                    e.Graphics.DrawLine(LightPen, LineX, LineY, LineX2, LineY);
                    e.Graphics.DrawLine(DarkPen, LineX, LineY + 1, LineX2, LineY + 1);
                    LineY += 3;
                }
            }
            //如果是横向的
            else
            {
                // Horizontal case: the lines are vertical and centred along the thumb's width.
                LineX = LineBorder.Left + (LineBorder.Width - LinesWidth) / 2;
                LineY = LineBorder.Top + XTheme.MiddleBtnLineOutterSpace2;
                LineY2 = LineBorder.Bottom - XTheme.MiddleBtnLineOutterSpace2 - 1;

                for (IDX = 0; IDX < AllLineCount; IDX++)
                {
                    e.Graphics.DrawLine(LightPen, LineX, LineY, LineX, LineY2);
                    e.Graphics.DrawLine(DarkPen, LineX + 1, LineY, LineX + 1, LineY2);
                    LineX += 3;
                }
            }

            #endregion

            // The pens are created per paint and disposed at the end.
            LightPen.Dispose();
            DarkPen.Dispose();
        }

        /// <summary>
        /// 刷新这个控件的显示 
        /// </summary>
        public void Refresh()
        {
            // Unlike UpdateButtonsBounds, also sets side-button visibility from the theme before
            // recomputing bounds and counts.
            SpaceBtn.Visible = IsPureWLScrollBarModel;
            UpBtn.Visible = IsSideButtonsVisible;
            DownBtn.Visible = IsSideButtonsVisible;
            //按钮边界计算
            UpBtn.Bounds = AddBtnBoundsRectangle;
            DownBtn.Bounds = SubBtnBoundsRectangle;
            SpaceBtn.Bounds = GetMiddleButtonBoundsRectangle;
            UpdatePointAndValueCount();
        }


        public void RefreshNew()
        {
            Refresh();
        }

        /// <summary>
        /// 重新计算按钮的边界
        /// </summary>
        private void UpdateButtonsBounds()
        {
            // Sets thumb visibility, then places the three children from the current layout, then
            // resyncs the presenter counts with the new track length.
            SpaceBtn.Visible = IsPureWLScrollBarModel;
            //按钮边界计算
            UpBtn.Bounds = AddBtnBoundsRectangle;
            DownBtn.Bounds = SubBtnBoundsRectangle;
            SpaceBtn.Bounds = GetMiddleButtonBoundsRectangle;
            UpdatePointAndValueCount();
        }

        /// <summary>
        /// 应用主题
        /// </summary>
        private void ApplyTheme()
        {
            // Themes go onto the buttons first, and bounds are recomputed after, because the
            // bounds depend on theme sizes.
            ApplyButtonsTheme();
            UpdateButtonsBounds();
            Invalidate();
        }

        /// <summary>
        /// 把主题应用到各个按钮上
        /// </summary>
        private void ApplyButtonsTheme()
        {
            // The side buttons share one theme and the thumb uses its own. Arrow path, size,
            // render mode and border type are copied to both side buttons.
            UpBtn.SetNewTheme(XTheme.SideButtonTheme);
            DownBtn.SetNewTheme(XTheme.SideButtonTheme);
            SpaceBtn.SetNewTheme(XTheme.MdlButtonTheme);

            UpBtn.ForePathGetter = XTheme.SideButtonForePathGetter;
            DownBtn.ForePathGetter = XTheme.SideButtonForePathGetter;
            UpBtn.ForePathSize = XTheme.SideButtonForePathSize;
            DownBtn.ForePathSize = XTheme.SideButtonForePathSize;
            UpBtn.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            DownBtn.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            UpBtn.BorderType = DownBtn.BorderType = XTheme.SideButtonBorderType;
            UpBtn.Visible = DownBtn.Visible = XTheme.ShowSideButtons;
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Delegates to the two-argument constructor with a vertical orientation.
        /// </summary>
        public WLScrollBar(System.Windows.Forms.Control owner)
            : this(owner, System.Windows.Forms.Orientation.Vertical)
        {
        }

        /// <summary>
        /// Creates the three child buttons. They must exist before ApplyButtonsTheme, the bounds
        /// updates or the painting of the thumb can run.
        /// </summary>
        private void InitButtons()
        {
            UpBtn = new WLButton(this.Owner);
            DownBtn = new WLButton(this.Owner);
            SpaceBtn = new WLButton(this.Owner);

            // All three keep their pressed look when the pointer leaves while held, so a button
            // stays pressed while a press repeats or a drag continues.
            DownBtn.PressedLeaveDrawAsPressed = UpBtn.PressedLeaveDrawAsPressed = SpaceBtn.PressedLeaveDrawAsPressed = true;

            //首先给控件集合里加入子控制控件列表
            WLControls.Add(UpBtn);
            // Added to WLControls, the control's list of child controls.
            WLControls.Add(DownBtn);
            WLControls.Add(SpaceBtn);

            //自动旋转前景路径的角度
            UpBtn.RotateDirection = GetAddBtnForePathRotateDirection;
            // Arrow rotation is chosen from BarOrientation at this moment, so the orientation must
            // already be set when InitButtons runs.
            DownBtn.RotateDirection = GetSubBtnForePathRotateDirection;

            ApplyButtonsTheme();

            // Hooks the grip drawing onto the thumb's paint.
            SpaceBtn.Paint += SpaceBtn_Paint;
        }

        #endregion
    }
}
