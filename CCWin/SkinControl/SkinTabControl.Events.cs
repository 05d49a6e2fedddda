/*
 * Extends a skinned TabControl with painting of the left/right scroll buttons, selection handling
 * with an optional transition animation, hover tracking and closing of the selected tab. Tab
 * geometry comes from GetTabRectClient, which both mouse handlers use. Each handler places the
 * close box by offsetting CloseRect from a tab's top-left corner, or mirroring it from the right
 * edge when PageCloseLeftToRight is set. OnMouseMove records hover state in fields such as
 * hoveredIndex, activeIndex and lastCloseRect. OnMouseDown removes the selected page when its
 * close box is clicked and raises the closing and closed events around the removal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 选项卡封装类
    /// </summary>
    public partial class SkinTabControl : System.Windows.Forms.TabControl
    {
        #region 重写事件


        #region 重写或新增事件

        /// <summary>
        /// 绘制TabControl左右滚动按钮
        /// </summary>
        /// <param name="e">数据</param>
        protected virtual void OnPaintUpDownButton(UpDownButtonPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.ClipRectangle;

            Color leftBase = arrowBaseColor;
            Color leftBorder = arrowBorderColor;
            Color leftArrow = arrowColor;
            Color rightBase = arrowBaseColor;
            Color rightBorder = arrowBorderColor;
            Color rightArrow = arrowColor;

            // Splits the clip area into two buttons separated by a 2 px gap; for a 40 px wide
            // area, r1 is 19 px wide at r.X and r2 starts at r.X + 21 with width 18. Both lose 2
            // px of height.
            Rectangle r1 = r;
            r1.Width = r.Width / 2 - 1;
            r1.Height -= 2;

            Rectangle r2 = r;
            r2.X = r1.Right + 2;
            r2.Width = r.Width / 2 - 2;
            r2.Height -= 2;

            if (Enabled)
            {
                // Only the side picked by IsUpButtonHovered is recoloured, and the other keeps
                // arrowBaseColor. The pressed and hover cases pass the same offsets with opposite
                // signs.
                if (IsButtonMouseOver(e))
                {
                    if (IsButtonMousePressed(e))
                    {
                        if (IsUpButtonHovered(e))
                        {
                            leftBase = AdjustColor(arrowBaseColor, 0, -35, -24, -9);
                        }
                        else
                        {
                            rightBase = AdjustColor(arrowBaseColor, 0, -35, -24, -9);
                        }
                    }
                    else
                    {
                        if (IsUpButtonHovered(e))
                        {
                            leftBase = AdjustColor(arrowBaseColor, 0, 35, 24, 9);
                        }
                        else
                        {
                            rightBase = AdjustColor(arrowBaseColor, 0, 35, 24, 9);
                        }
                    }
                }
            }
            else
            {
                // A disabled control ignores the mouse and paints both buttons in the system
                // control colours.
                leftBase = GetControlColor();
                leftBorder = GetControlDarkColor();
                leftArrow = GetControlDarkColor();
                rightBase = GetControlColor();
                rightBorder = GetControlDarkColor();
                rightArrow = GetControlDarkColor();
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (SolidBrush sb = new SolidBrush(backColor))
            {
                // The background fill is grown 1 px on every side so the control's edges are
                // covered; r1 and r2 were copied before this, so the arrows keep their size.
                r.Inflate(1, 1);
                g.FillRectangle(sb, r);
            }

            DrawGradientArrow(g, r1, leftBase, leftBorder, leftArrow, ArrowDirection.Left);
            DrawGradientArrow(g, r2, rightBase, rightBorder, rightArrow, ArrowDirection.Right);

            // Handlers registered under pageEventKey run after the built-in drawing, so anything
            // they paint lands on top of the arrows.
            UpDownButtonPaintEventHandler up = Events[pageEventKey] as UpDownButtonPaintEventHandler;

            if (up != null)
            {
                up(this, e);
            }
        }
       
        /// <summary>
        /// 触发页面选择改变事件
        /// </summary>
        /// <param name="e">事件数据</param>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);

            // Only SkinTabPage pages are checked with IsPageSelected, and only at run time; other
            // page types are never cancelled here.
            SkinTabPage page = e.TabPage as SkinTabPage;
            if (page != null && !DesignMode && !IsPageSelected(page))
            {
                e.Cancel = true;
            }

            if (!DesignMode && AnimationStart)
            {
                // Captures the page area below the tab strip for the animator; with Height 200 and
                // ItemSize.Height 25 the region is (0, 28, Width, 172). InitializeSkin is posted
                // through BeginInvoke, so it runs after the current message has been handled.
                GetAnimator().BeginUpdateSync(this, false, null, new Rectangle(0, ItemSize.Height + 3, Width, Height - ItemSize.Height - 3));
                BeginInvoke(new MethodInvoker(InitializeSkin));
            }

            Invalidate();
        }

        /// <summary>
        /// 获取指定客户区坐标
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>矩形区域</returns>
        public Rectangle GetTabRectClient(int index)
        {
            Rectangle r = GetTabRect(index);
            int w, h, x, y;

            // When stretching, tabs share the width equally through integer division; for Width
            // 300 and 4 tabs, w is 75, and index 2 gets x = 150, plus 2 unless DrawType is
            // DrawStyle.Draw.
            if (ItemStretch && Width > 0 && (Alignment == TabAlignment.Top || Alignment == TabAlignment.Bottom))
            {
                w = Width / TabCount;
                h = ItemSize.Height;
                x = index * w + (DrawType == DrawStyle.Draw ? 0 : 2);
                y = r.Y;

                r = new Rectangle(x, y, w, h);
            }

            // Right-aligned tabs move 1 px right and all others 2 px left; bottom-aligned tabs
            // move 1 px down and all others 2 px up.
            r.Offset(Alignment == TabAlignment.Right ? 1 : -2, Alignment == TabAlignment.Bottom ? 1 : -2);

            return r;
        }

        /// <summary>
        /// 发生鼠标在控件上移动
        /// </summary>
        /// <param name="e">数据</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (DesignMode)
            {
                return;
            }

            // Reset on every move, activeIndex is set again only while hoverActive is on and the
            // pointer is inside a tab's close box.
            activeIndex = -1;
            mouseLocation = e.Location;

            for (int i = 0; i < TabCount; i++)
            {
                Rectangle r = GetTabRectClient(i);
                if (!r.Contains(mouseLocation))
                {
                    continue;
                }

                Rectangle closeRect = new Rectangle(CloseRect.X + r.X, CloseRect.Y + r.Y, CloseRect.Width, CloseRect.Height);
                if (PageCloseLeftToRight)
                {
                    // Mirrored placement keeps CloseRect.X as the gap from the right edge; with
                    // r.Right 150, a width of 12 and an X of 4, the box starts at 134.
                    closeRect = new Rectangle(r.Right - CloseRect.Width - CloseRect.X, CloseRect.Y + r.Y, CloseRect.Width, CloseRect.Height);
                }

                if (hoverActive && closeRect.Contains(mouseLocation))
                {
                    lastCloseRect = closeRect;
                    activeIndex = i;
                }

                // A repaint happens when the hovered tab changes, and on every move over the same
                // tab while hoverActive is on.
                if (hoveredIndex != i)
                {
                    hoveredIndex = i;
                    Invalidate();
                }
                else if (hoverActive)
                {
                    Invalidate();
                }
            }

            // With Left or Right alignment the control repaints on every move, whatever tab is
            // hovered.
            if (Alignment == TabAlignment.Left || Alignment == TabAlignment.Right)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// 发生鼠标指针进入控件绘图表面（包括非客户工作区）
        /// </summary>
        /// <param name="e">数据</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Invalidate();
        }

        /// <summary>
        /// 发生鼠标从控件内到控件外
        /// </summary>
        /// <param name="e">数据</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate();
            // Invalidate only queues a paint, so the reset to -1 is still in place when that paint
            // runs.
            hoveredIndex = -1;
        }

        /// <summary>
        /// 发生鼠标按键单击
        /// </summary>
        /// <param name="e">数据</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (DesignMode || e.Button != MouseButtons.Left)
            {
                return;
            }

            // Only the selected tab's close box is hit-tested, so clicking another tab's box does
            // not close it.
            if (SelectedIndex >= 0)
            {
                Rectangle rta = GetTabRectClient(SelectedIndex);

                if (ItemStretch && Width > 0 && (Alignment == TabAlignment.Top || Alignment == TabAlignment.Bottom))
                {
                    int width = Width / TabCount;
                    int left = SelectedIndex * width + ((DrawType == DrawStyle.Draw) ? 0 : 2);
                    // Shifted 2 left as GetTabRectClient and the painted close box are.
                    rta = new Rectangle(left - 2, rta.Y, width, ItemSize.Height);
                }

                Rectangle tab = new Rectangle(CloseRect.X + rta.X, CloseRect.Y + rta.Y, CloseRect.Width, CloseRect.Height);
                if (PageCloseLeftToRight)
                {
                    tab = new Rectangle(rta.Right - CloseRect.Width - CloseRect.X, CloseRect.Y + rta.Y, CloseRect.Width, CloseRect.Height);
                }

                // The click must fall inside the close box and PageCloseVisble must be set.
                if (tab.Contains(e.Location) && PageCloseVisble)
                {
                    TabPageEventArgs closing = new TabPageEventArgs(SelectedTab);
                    OnTabePageClosing(closing);
                    // Closing receives the live page, while Closed receives the CloneTabPage
                    // result taken before the page is removed. A cancelled Closing keeps it.
                    if (!closing.Cancel)
                    {
                        TabPage page = (TabPage)CloneTabPage(SelectedTab);
                        TabPages.Remove(SelectedTab);
                        OnTabePageClosed(new TabPageEventArgs(page));
                    }
                }
            }

            // A left click on the drop-down arrow area sets isDragging and repaints only that
            // area.
            if (dropDownBounds.Contains(e.Location) && PageArrowVisble)
            {
                isDragging = true;
                Invalidate(dropDownBounds);
            }
        }
        #endregion

        #endregion
    }
}
