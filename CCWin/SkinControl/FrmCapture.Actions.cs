/*
 * Handles the capture form's actions: it saves, edits or accepts the captured image, selects the
 * window under the cursor, grabs the primary screen into a bitmap, places the toolbar next to the
 * selection and stores finished captures. The handlers work on the shared captureBitmap, and the
 * layout code works on imageProcessBox's Rectangle. FindWindowUnderCursor sets that rectangle, and
 * LayoutToolBar then places mainPanel and colorPanel around it. AddCaptureToList stamps
 * cursorBitmap onto captureBitmap before it stores a copy, so every saved entry includes the
 * cursor layer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 窗体截图
    /// </summary>
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// The chosen filter index picks the format. Index 1 writes a JPEG from a 24bpp clone,
        /// which drops alpha and is disposed after saving. Index 2 writes captureBitmap as PNG and
        /// is preselected by FilterIndex = 2. Any other index returns without closing the form.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            SaveFileDialog svDia = new SaveFileDialog();
            svDia.Filter = "UNREADABLE";
            svDia.FilterIndex = 2;
            svDia.FileName = "UNREADABLE" + GetTimestamp();
            // A cancelled dialog leaves the capture form open, so the user can still choose
            // another action.
            if (svDia.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            int index = svDia.FilterIndex;
            switch (index)
            {
                case 1:
                    using (Bitmap jpeg = captureBitmap.Clone(new Rectangle(0, 0, captureBitmap.Width, captureBitmap.Height), PixelFormat.Format24bppRgb))
                        jpeg.Save(svDia.FileName, ImageFormat.Jpeg);
                    break;
                case 2:
                    captureBitmap.Save(svDia.FileName, ImageFormat.Png);
                    break;
                default:
                    return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Close and Confirm both end the form with OK, as a successful save does.
        /// </summary>
        private void OnCloseClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// FrmOut receives its own clone, so disposing this form's captureBitmap leaves the
        /// editor's image intact. This path alone closes the form with Cancel.
        /// </summary>
        private void OnEditClick(object sender, EventArgs e)
        {
            new FrmOut(captureBitmap.Clone() as Bitmap).ShowBigPic();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void OnConfirmClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The IsDisposed check skips updates that arrive after the form is gone. MousePosition is
        /// in screen coordinates.
        /// </summary>
        private void PositionPreviewAtCursor(object sender, EventArgs e)
        {
            if (!this.IsDisposed)
            {
                imageProcessBox.SetInfoPoint(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// The first call uses flags 3, which skip invisible and disabled windows, to find the
        /// top-level window at the cursor. The loop then walks down through child windows with flag
        /// 1, which skips only invisible ones. It stops when no child is found or when the window
        /// returns itself.
        /// </summary>
        private void FindWindowUnderCursor()
        {
            NativeMethods.Point lpPoint = new NativeMethods.Point();
            lpPoint.x = MousePosition.X;
            lpPoint.y = MousePosition.Y;
            IntPtr hWndGet = NativeMethods.ChildWindowFromPointEx(NativeMethods.GetDesktopWindow(), lpPoint, 3u);
            if (hWndGet == IntPtr.Zero)
            {
                return;
            }
            IntPtr childWindow = hWndGet;
            while (true)
            {
                // ScreenToClient overwrites lpPoint, so the point is reset to screen coordinates
                // at the end of each pass.
                NativeMethods.ScreenToClient(childWindow, ref lpPoint);
                childWindow = NativeMethods.ChildWindowFromPointEx(hWndGet, lpPoint, 1u);
                if (childWindow == IntPtr.Zero || childWindow == hWndGet)
                {
                    break;
                }
                hWndGet = childWindow;
                lpPoint.x = MousePosition.X;
                lpPoint.y = MousePosition.Y;
            }
            // GetWindowRect gives screen edges, so width is Right minus Left. For example, Left
            // 100 and Right 400 give a width of 300.
            RECT rectGet = new RECT();
            NativeMethods.GetWindowRect(hWndGet, ref rectGet);
            imageProcessBox.Rectangle = new Rectangle(rectGet.Left, rectGet.Top, rectGet.Right -
            rectGet.Left, rectGet.Bottom - rectGet.Top);
        }

        /// <summary>
        /// Only the primary screen is captured, copied from its origin. When drawCursor is true,
        /// the cursor is painted onto the screen first so that CopyFromScreen picks it up.
        /// </summary>
        private static Bitmap CaptureScreenImage(bool drawCursor, bool showOverlay)
        {
            Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
            Bitmap bmp = new Bitmap(screenBounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (drawCursor)
            {
                DrawCurToScreen();
            }
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.CopyFromScreen(0, 0, 0, 0, bmp.Size);
                if (!showOverlay)
                {
                    // Returning inside the using block still disposes g.
                    return bmp;
                }
                using (Image overlay = Properties.Resources.CaptureOverlay)
                {
                    if (overlay != null)
                    {
                        // Alpha 150 darkens the whole image with translucent black. The overlay is
                        // then centred, where >> 1 halves the spare space: (1920 - 200) >> 1 =
                        // 860.
                        using (SolidBrush sb = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                        {
                            g.FillRectangle(sb, 0, 0, bmp.Width, bmp.Height);
                            g.DrawImage(overlay, (bmp.Width - overlay.Width) >> 1, (bmp.Height - overlay.Height) >> 1, overlay.Width, overlay.Height);
                        }
                    }
                }
            }
            return bmp;
        }

        /// <summary>
        /// Draws the current cursor onto the desktop device context and returns the bounds it used.
        /// It returns Rectangle.Empty when there is no cursor handle.
        /// </summary>
        public static Rectangle DrawCurToScreen()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                NativeMethods.PCURSORINFO cursorinfo = new NativeMethods.PCURSORINFO();
                cursorinfo.cbSize = Marshal.SizeOf(typeof(NativeMethods.PCURSORINFO));
                NativeMethods.GetCursorInfo(out cursorinfo);
                if (cursorinfo.hCursor == IntPtr.Zero)
                {
                    return Rectangle.Empty;
                }
                Cursor cursor = new Cursor(cursorinfo.hCursor);
                // The top-left corner is the mouse position minus the hotspot. For example, mouse
                // (500,300) with hotspot (10,5) gives (490,295).
                Rectangle rCur = new Rectangle((Point)(new Size(Control.MousePosition) - new Size(cursor.HotSpot)), cursor.Size);
                g.CopyFromScreen(0, 0, 0, 0, Screen.PrimaryScreen.Bounds.Size);
                cursor.Draw(g, rCur);
                return rCur;
            }
        }

        /// <summary>
        /// The toolbar goes 5px below the selection. It moves above when the toolbar plus the color
        /// panel would reach the form's bottom. For example, with bottom 700, toolbar height 30,
        /// colorHeight 42 and form height 768, 705 + 72 is 777, so it flips. If there is still no
        /// room at the top, it goes inside the selection, lower by one font height when the
        /// selection is near the top edge.
        /// </summary>
        private void LayoutToolBar()
        {
            int lLeft = imageProcessBox.Rectangle.Left;
            int lTop = imageProcessBox.Rectangle.Bottom + 5;
            int colorHeight = colorPanel.Visible ? colorPanel.Height + 2 : 0;
            if (lTop + mainPanel.Height + colorHeight >= this.Height)
            {
                lTop = imageProcessBox.Rectangle.Top - mainPanel.Height - 10 - imageProcessBox.Font.Height;
            }
            if (lTop - colorHeight <= 0)
            {
                if (imageProcessBox.Rectangle.Top - 5 - imageProcessBox.Font.Height < 0)
                {
                    lTop = imageProcessBox.Rectangle.Top + 10 + imageProcessBox.Font.Height;
                }
                else
                {
                    lTop = imageProcessBox.Rectangle.Top + 5;
                }
            }
            if (lLeft + mainPanel.Width >= this.Width)
            {
                lLeft = this.Width - mainPanel.Width - 5;
            }
            mainPanel.Left = lLeft;
            colorPanel.Left = lLeft;
            mainPanel.Top = lTop;
            // The color panel sits above the toolbar when the toolbar is above the selection, and
            // 2px below it otherwise.
            colorPanel.Top = imageProcessBox.Rectangle.Top > lTop ? lTop - colorHeight : mainPanel.Bottom + 2;
        }

        /// <summary>
        /// This checks the same five buttons that DisableButtons clears.
        /// </summary>
        private bool AnyButtonEnabled()
        {
            return btnEllipse.Enabled
                || btnRectangle.Enabled
                || btnArrow.Enabled
                || arrowButton.Enabled
                || printButton.Enabled;
        }

        private void DisableButtons()
        {
            printButton.Enabled = arrowButton.Enabled = btnArrow.Enabled = btnEllipse.Enabled = btnRectangle.Enabled = false;
        }

        /// <summary>
        /// Drawing cursorBitmap onto captureBitmap changes it permanently. The clone keeps the list
        /// entry separate from later edits.
        /// </summary>
        private void AddCaptureToList()
        {
            if (this.Disposing)
            {
                return;
            }
            using (Graphics g = Graphics.FromImage(captureBitmap))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(cursorBitmap, 0, 0);
            }
            Bitmap bmpCopy = captureBitmap.Clone() as Bitmap;
            capturedBitmaps.Add(bmpCopy);
        }

        /// <summary>
        /// Builds a name suffix from the local short date and long time in the current culture,
        /// with some characters stripped from each.
        /// </summary>
        private string GetTimestamp()
        {
            DateTime now = DateTime.Now;
            return string.Concat(now.Date.ToShortDateString().Replace("UNREADABLE", ""), "UNREADABLE", now.ToLongTimeString().Replace("UNREADABLE", ""));
        }

        /// <summary>
        /// components is disposed only on the managed path, where disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
