using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl
    {
        /// <summary>The back colour the control keeps; TabControl's own stays transparent.</summary>
        private Color backColor;

        internal static Color CreateColorFromArgb(int alpha, int red, int green, int blue) { return Color.FromArgb(alpha, red, green, blue); }
        internal static Rectangle CreateRectangleFromBounds(int left, int top, int right, int bottom) { return Rectangle.FromLTRB(left, top, right, bottom); }
        internal static void DrawImageRectangle(Graphics g, Bitmap image, Rectangle rect, Rectangle margins, int index, int totalIndex) { ImageDrawRect.DrawRect(g, image, rect, margins, index, totalIndex); }
        internal static void DrawImageInRectangle(Graphics g, Image image, Rectangle rect) { g.DrawImage(image, rect); }
        internal static void DrawImageScaled(Graphics g, Image image, Rectangle rect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit) { g.DrawImage(image, rect, srcX, srcY, srcWidth, srcHeight, unit); }
        internal static int GetImageWidth(Image image) { return image.Width; }
        internal static int GetImageHeight(Image image) { return image.Height; }
        internal static void FillPolygonShape(Graphics g, Brush brush, Point[] points) { g.FillPolygon(brush, points); }
        internal static void DisposeObject(object value) { ((IDisposable)value)?.Dispose(); }
        internal static void SetBlendPositions(ColorBlend blend, float[] positions) { blend.Positions = positions; }
        internal static void SetBlendColors(ColorBlend blend, Color[] colors) { blend.Colors = colors; }
        internal static void SetGradientInterpolation(LinearGradientBrush brush, ColorBlend blend) { brush.InterpolationColors = blend; }
        internal static void FillRectangleWithBrush(Graphics g, Brush brush, Rectangle rect) { g.FillRectangle(brush, rect); }
        internal static void DrawRectangleOutline(Graphics g, Pen pen, Rectangle rect) { g.DrawRectangle(pen, rect); }
        internal static void FillGraphicsPath(Graphics g, Brush brush, GraphicsPath path) { g.FillPath(brush, path); }
        internal static void DrawGraphicsPath(Graphics g, Pen pen, GraphicsPath path) { g.DrawPath(pen, path); }
        internal static void DrawPolyline(Graphics g, Pen pen, PointF[] points) { g.DrawLines(pen, points); }
        internal static PointF[] GetPathPoints(GraphicsPath path) { return path.PathPoints; }
        internal static object CreateGraphicsFromImage(Image image) { return Graphics.FromImage(image); }
        internal static Color GetControlColor() { return SystemColors.Control; }
        internal static Color GetControlDarkColor() { return SystemColors.ControlDark; }
        internal static bool IsMultiline(object control) { return ((TabControl)control).Multiline; }
        internal static ImageList GetTabImageList(object control) { return ((TabControl)control).ImageList; }
        internal static ImageList.ImageCollection GetImageListImages(ImageList list) { return list.Images; }
        internal static object GetImageByIndex(ImageList.ImageCollection images, int index) { return images[index]; }
        internal static object GetImageByKey(ImageList.ImageCollection images, string key) { return images[key]; }
        internal static int GetTabImageIndex(TabPage page) { return page.ImageIndex; }
        internal static string GetTabImageKey(TabPage page) { return page.ImageKey; }
        internal static object CloneImage(object image) { return ((Image)image).Clone(); }
        internal static object GetTabItemImage(SkinTabPage page) { return page.TabItemImage; }
        internal static bool IsInDesignMode(SkinTabControl control) { return control.DesignMode; }
        internal static void CollectGarbage() { GC.Collect(); }
        internal static void InvalidateRegion(object control, Rectangle rect) { ((Control)control).Invalidate(rect); }
        internal static Rectangle GetClientBounds(object control) { return ((Control)control).ClientRectangle; }
        internal static Rectangle GetDisplayBounds(object control) { return ((Control)control).DisplayRectangle; }
        internal static int GetPixelWidth(Control control) { return control.Width; }
        internal static object GetPrimaryScreen() { return Screen.PrimaryScreen; }
        internal static Rectangle GetScreenWorkingArea(object screen) { return ((Screen)screen).WorkingArea; }
        internal static bool IsButtonMouseOver(UpDownButtonPaintEventArgs e) { return e.MouseOver; }
        internal static bool IsButtonMousePressed(UpDownButtonPaintEventArgs e) { return e.MousePress; }
        internal static bool IsUpButtonHovered(UpDownButtonPaintEventArgs e) { return e.MouseInUpButton; }
        internal static void AttachAnimator(SkinAnimator animator, SkinTabControl control) { animator.Attach(control); }
        /// <summary>TabPage has no copy: the page itself, which stays valid once removed.</summary>
        internal static object CloneTabPage(TabPage page) { return page; }
        internal static bool IsPageSelected(SkinTabPage page) { return page.CanSelect; }
        /// <summary>
        /// Paints the tab strip's native scroll arrows (Windows' msctls_updown32 child): it
        /// subclasses the arrows' window and hands each WM_PAINT to OnPaintUpDownButton. The left
        /// half is the "up" (scroll left) button.
        /// </summary>
        private class DisposableHolder : NativeWindow, IDisposable
        {
            private SkinTabControl owner;
            private bool painting;

            public DisposableHolder(SkinTabControl owner)
            {
                this.owner = owner;
                AssignHandle(owner.GetNativeHandle());
            }

            protected override void WndProc(ref Message m)
            {
                const int WM_PAINT = 15;
                if (m.Msg == WM_PAINT && !painting)
                {
                    painting = true;
                    var paintStruct = new CCWin.Win32.Struct.PAINTSTRUCT();
                    CCWin.Win32.NativeMethods.BeginPaint(m.HWnd, ref paintStruct);
                    Paint(m.HWnd);
                    CCWin.Win32.NativeMethods.EndPaint(m.HWnd, ref paintStruct);
                    painting = false;
                    m.Result = new IntPtr(1);
                    return;
                }
                base.WndProc(ref m);
            }

            private void Paint(IntPtr hWnd)
            {
                var rect = new CCWin.Win32.Struct.RECT();
                var cursor = new CCWin.Win32.NativeMethods.Point();
                CCWin.Win32.NativeMethods.GetWindowRect(hWnd, ref rect);
                CCWin.Win32.NativeMethods.GetCursorPos(ref cursor);
                bool mouseOver = CCWin.Win32.NativeMethods.PtInRect(ref rect, cursor);
                bool mousePress = CCWin.Win32.NativeMethods.GetKeyState(SystemInformation.MouseButtonsSwapped ? 2 : 1) < 0;
                var clip = new Rectangle(0, 0, rect.Right - rect.Left, rect.Bottom - rect.Top);
                bool mouseInUpButton = cursor.x - rect.Left < clip.Width / 2;
                using (Graphics g = Graphics.FromHwnd(hWnd))
                    owner.OnPaintUpDownButton(new UpDownButtonPaintEventArgs(g, clip, mouseOver, mousePress, mouseInUpButton));
            }

            public void Dispose()
            {
                owner = null;
                ReleaseHandle();
            }
        }
    }
}
