/*
 * Paints the skinned tab strip during a paint pass. When a horizontal strip shows its native
 * scroll arrows, the area under them is first removed from the clip. Then the optional header
 * image is drawn, and each tab is laid out (split evenly when ItemStretch is set) and given
 * colours and images by its selected or hover state. Each tab gets a background according to
 * DrawType, a drop-down arrow and context menu when selected, its image and text shifted by
 * ImgTxtOffset, and an optional close button. The pass reads and writes the shared fields
 * mouseLocation, hoveredIndex, activeIndex, isDragging and dropDownBounds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : System.Windows.Forms.TabControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintSkinTab(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // The pointer position is stored in the field so the design-mode hover test below can
            // use it.
            mouseLocation = PointToClient(MousePosition);
            bool HadUDCotrol = false;
            // Only Top and Bottom strips are checked for the scroll-arrow control. Left and Right
            // strips skip the exclusion step entirely.
            bool rHeader = this.Alignment == TabAlignment.Top || this.Alignment == TabAlignment.Bottom;
            LinearGradientMode mode = LinearGradientMode.Vertical;

            if (rHeader)
            {
                IntPtr UDControl = GetNativeHandle();//获取Tab左侧空白区域上下按析控件的句柄
                if (UDControl != IntPtr.Zero && NativeMethods.IsWindowVisible(UDControl))
                {
                    RECT UDRect = new RECT();
                    NativeMethods.GetWindowRect(UDControl, ref UDRect);
                    // The control's screen rectangle is converted to client coordinates before the
                    // clip region is built from it.
                    Rectangle LRect = CreateRectangleFromBounds(UDRect.Left, UDRect.Top, UDRect.Right, UDRect.Bottom);
                    LRect = this.RectangleToClient(LRect);

                    //处理Tab控件顶部左侧的上下按析控件所在的空白区域
                    switch (this.Alignment)
                    {
                        case TabAlignment.Top:
                            // With a Top strip, the excluded band starts at the top edge.
                            LRect.Y = 0;
                            break;
                        case TabAlignment.Bottom:
                            // With a Bottom strip, Y is the client height minus the display
                            // height. For example, a client height of 200 and a display height of
                            // 170 give Y = 30.
                            LRect.Y = GetClientBounds(this).Height - GetDisplayBounds(this).Height;
                            break;
                    }
                    // The band is given the full client height so that nothing painted later
                    // reaches under the arrows.
                    LRect.Height = GetClientBounds(this).Height;
                    // Exclusion stays in force for the whole pass. HadUDCotrol records that it
                    // must be undone at the end.
                    g.SetClip(LRect, CombineMode.Exclude);
                    HadUDCotrol = true;
                }
            }

            if (this.HeadBack != null)//处理TabControl的HeadBack背景
            {
                Point headLocation;
                Size headSize;
                // The header band sits on the edge the tabs use. For example, with Bottom, Height
                // 300 and ItemSize.Height 30, it starts at Y = 270. Top and Left both start at the
                // origin.
                if (this.Alignment == TabAlignment.Bottom)
                {
                    headLocation = new Point(0, this.Height - this.ItemSize.Height);
                }
                else if (this.Alignment == TabAlignment.Right)
                {
                    headLocation = new Point(this.Width - this.ItemSize.Width, 0);
                }
                else
                {
                    headLocation = new Point(0, 0);
                }

                // Vertical strips span the full control height at ItemSize.Width wide. Horizontal
                // strips span the full width at ItemSize.Height high.
                if (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
                {
                    headSize = new Size(this.ItemSize.Width, this.Height);
                }
                else
                {
                    headSize = new Size(this.Width, this.ItemSize.Height);
                }

                Rectangle TabBackRect = new Rectangle(headLocation, headSize);
                if (this.HeadPalace)
                {
                    // The cast means HeadBack must be a Bitmap whenever HeadPalace is set.
                    DrawImageRectangle(g, (Bitmap)this.HeadBack, TabBackRect, CreateRectangleFromBounds(HeadBackRectangle.X, HeadBackRectangle.Y, HeadBackRectangle.Width, HeadBackRectangle.Height), 1, 1);
                }
                else
                {
                    DrawImageInRectangle(g, this.HeadBack, TabBackRect);
                }
            }

            for (int i = 0; i < this.TabCount; i++)
            {
                TabPage vTabPage = this.TabPages[i];
                Rectangle rcTabBound = GetTabRect(i);

                // When stretching, each tab gets an equal share of the width and any remainder is
                // left unused. For example, Width 400 with 3 tabs gives 133 each, so tab 2 starts
                // at 266, plus 2 unless DrawType is Draw. TabCount is at least 1 inside the loop,
                // so the division is never by zero.
                if (this.ItemStretch && this.Width > 0 && (this.Alignment == TabAlignment.Top || this.Alignment == TabAlignment.Bottom))
                {
                    int tabWidth = this.Width / this.TabCount;
                    int tabHeight = this.ItemSize.Height;
                    int offset = (this.DrawType == DrawStyle.Draw) ? 0 : 2;
                    rcTabBound = new Rectangle(i * tabWidth + offset, rcTabBound.Y, tabWidth, tabHeight);
                }

                // In design mode, hover is worked out from the stored pointer position and the tab
                // bounds. Otherwise it comes from the hoveredIndex field.
                bool hover = this.DesignMode ? rcTabBound.Contains(mouseLocation) : (i == hoveredIndex);
                bool selected = (this.SelectedIndex == i);
                Color baseColor = pageBaseColor;
                Color riseColor = hoverTabColor;
                Image backImage = this.PageNorml;
                Color drawColor = PageNormlTxtColor;
                Image image = null;
                // This pointer read is used only for the arrow hit test below.
                Point pt = PointToClient(MousePosition);

                // Selection takes priority over hover. Each state has its own colour adjustment,
                // background image and text colour.
                if (selected)
                {
                    baseColor = AdjustColor(pageBaseColor, 0, -45, -30, -14);
                    backImage = this.PageDown;
                    drawColor = PageDownTxtColor;
                }
                else if (hover)
                {
                    baseColor = AdjustColor(pageBaseColor, 0, 35, 24, 9);
                    backImage = this.PageHover;
                    drawColor = PageHoverTxtColor;
                }

                if (this.DrawType == DrawStyle.Img)
                {
                    // Image mode nudges the bounds by 1 pixel right or down for Right or Bottom
                    // alignment, and 2 pixels left or up otherwise. The image, text and close
                    // button all use the shifted bounds.
                    rcTabBound.Offset((this.Alignment == TabAlignment.Right) ? 1 : -2, (this.Alignment == TabAlignment.Bottom) ? 1 : -2);
                    if (backImage != null)
                    {
                        if (this.PagePalace)
                        {
                            DrawImageRectangle(g, (Bitmap)backImage, rcTabBound, CreateRectangleFromBounds(PageBackRectangle.X, PageBackRectangle.Y, PageBackRectangle.Width, PageBackRectangle.Height), 1, 1);
                        }
                        else
                        {
                            DrawImageEdges(g, backImage, rcTabBound);
                        }
                    }

                    if (selected && PageArrowVisble)//绘制箭头按钮
                    {
                        // The menu position uses dropDownBounds from the previous pass, since it
                        // is only updated further down, and sits 5 pixels below it.
                        Point menuLocation = this.PointToScreen(new Point(dropDownBounds.Left, dropDownBounds.Top + dropDownBounds.Height + 5));
                        ContextMenuStrip active = (ContextMenuStrip)vTabPage.ContextMenuStrip;
                        if (active != null)
                        {
                            // Removing the handler before adding it keeps exactly one
                            // subscription, even though this runs on every repaint.
                            active.Closed -= new ToolStripDropDownClosedEventHandler(this.OnDropDownClosed);
                            active.Closed += new ToolStripDropDownClosedEventHandler(this.OnDropDownClosed);
                            // If the menu's right edge would come within 20 pixels of the primary
                            // screen's working-area width, it is moved left. For example, width
                            // 1920, menu 200 and X 1750 gives 1950 > 1900, so X becomes 1670.
                            if (menuLocation.X + GetPixelWidth(active) > GetScreenWorkingArea(GetPrimaryScreen()).Width - 20)
                            {
                                menuLocation.X = GetScreenWorkingArea(GetPrimaryScreen()).Width - GetPixelWidth(active) - 50;
                            }

                            // While the pointer is over the selected tab, dragging shows the
                            // pressed arrow and opens the menu; otherwise the hover arrow is
                            // shown. In both cases the arrow needs a non-null image, because its
                            // width is read next.
                            if (rcTabBound.Contains(pt))
                            {
                                if (isDragging)
                                {
                                    image = pageArrowDown;
                                    active.Show(menuLocation);
                                }
                                else
                                {
                                    image = pageArrowHover;
                                }
                                // The arrow occupies a strip on the tab's right edge. For example,
                                // a tab at X 100, width 120, with a 20-pixel image gives arrow
                                // bounds at X 200, width 20.
                                dropDownBounds = new Rectangle(rcTabBound.X + rcTabBound.Width - image.Width, rcTabBound.Y, image.Width, rcTabBound.Height);
                            }
                            else if (isDragging)
                            {
                                image = pageArrowDown;
                                active.Show(menuLocation);
                            }
                            else
                            {
                                image = null;
                            }

                            if (image != null)
                            {
                                if (PageArrowPalace)
                                {
                                    DrawImageRectangle(g, (Bitmap)image, dropDownBounds, CreateRectangleFromBounds(PageArrowRectangle.X, PageArrowRectangle.Y, PageArrowRectangle.Width, PageArrowRectangle.Height), 1, 1);
                                }
                                else
                                {
                                    DrawImageEdges(g, image, dropDownBounds);
                                }
                            }
                        }
                    }
                }
                else if (this.DrawType == DrawStyle.Draw)
                {
                    // Draw mode fills a gradient over the unshifted bounds.
                    PaintTabBackground(g, rcTabBound, baseColor, riseColor, 0.45f, mode);
                }
                else
                {
                    // Any other style applies the same shift as image mode but draws no
                    // background.
                    rcTabBound.Offset((this.Alignment == TabAlignment.Right) ? 1 : -2, (this.Alignment == TabAlignment.Bottom) ? 1 : -2);
                }

                Rectangle imageRect, textRect;
                // Both rectangles are offset by ImgTxtOffset after layout, so that one setting
                // moves the image and text together.
                GetImageAndTextRects(vTabPage, rcTabBound, out imageRect, out textRect);
                imageRect.X = imageRect.X + ImgTxtOffset.X;
                imageRect.Y = imageRect.Y + ImgTxtOffset.Y;
                textRect.X = textRect.X + ImgTxtOffset.X;
                textRect.Y = textRect.Y + ImgTxtOffset.Y;
                DrawTabPage(g, vTabPage, imageRect, selected, hover);
                // The text colour is the one chosen above for the tab's state.
                TextRenderer.DrawText(g, vTabPage.Text, vTabPage.Font, textRect, drawColor, GetTextFormatFlags(this.PageTextAlign, vTabPage.RightToLeft == RightToLeft.Yes, vTabPage));//绘制TABPAGE的文本

                if (PageCloseVisble)//画TabPage的关闭按扭
                {
                    // CloseRect.X and Y are offsets from the tab's top-left corner.
                    Rectangle ClosebtnLocation = new Rectangle(CloseRect.X + rcTabBound.X, CloseRect.Y + rcTabBound.Y, CloseRect.Width, CloseRect.Height);
                    if (PageCloseLeftToRight)
                    {
                        // With PageCloseLeftToRight, X is measured back from the tab's right edge.
                        // For example, Right 220, width 12 and X 5 give 203.
                        ClosebtnLocation = new Rectangle(rcTabBound.Right - CloseRect.Width - CloseRect.X, CloseRect.Y + rcTabBound.Y, CloseRect.Width, CloseRect.Height);
                    }

                    // Only the tab at activeIndex gets the highlighted close button.
                    bool closeActive = (activeIndex == i);
                    if (this.DrawType == DrawStyle.Draw)
                    {
                        Color closeColor = closeActive ? AdjustColor(pageBaseColor, 0, 35, 24, 9) : pageBaseColor;
                        PaintGradientFill(g, ClosebtnLocation, closeColor, riseColor, 0.45f, true, LinearGradientMode.Vertical);
                        using (Pen pen = new Pen(GetBlackColor()))
                        {
                            // Two diagonals inset by 3 pixels on each side form the cross.
                            Point p1 = new Point(ClosebtnLocation.X + 3, ClosebtnLocation.Y + 3);
                            Point p2 = new Point(ClosebtnLocation.X + ClosebtnLocation.Width - 3, ClosebtnLocation.Y + ClosebtnLocation.Height - 3);
                            g.DrawLine(pen, p1, p2);
                            Point p3 = new Point(ClosebtnLocation.X + 3, ClosebtnLocation.Y + ClosebtnLocation.Height - 3);
                            Point p4 = new Point(ClosebtnLocation.X + ClosebtnLocation.Width - 3, ClosebtnLocation.Y + 3);
                            g.DrawLine(pen, p3, p4);
                        }
                    }
                    else if (this.DrawType == DrawStyle.Img)
                    {
                        Image closeImage = closeActive ? PageCloseHover : PageCloseNormal;
                        if (closeImage != null)
                        {
                            DrawImageInRectangle(g, closeImage, ClosebtnLocation);
                        }
                    }
                }
            }

            // The clip is reset only when the exclusion was applied, leaving any other clip
            // untouched.
            if (HadUDCotrol)
            {
                g.ResetClip();
            }
        }
    }
}
