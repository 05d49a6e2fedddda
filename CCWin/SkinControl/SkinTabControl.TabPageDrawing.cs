/*
 * Draws parts of a skinned tab control: an outline path for a tab header that follows the
 * control's tab alignment, and a colour shifted channel by channel and clamped to 0–255. It also
 * draws a tab page's icon, taken from one of several sources and optionally cut from a three-frame
 * strip. The rest are small static helpers. Each casts its object arguments to a WinForms,
 * delegate, event-list or animator type and forwards to a single property, method or library call,
 * so other code can reach these members through plain object values.
 */
using CCWin.Properties;
using CCWin.SkinClass;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// Runs once before the type is first used and gives pageEventKey a fresh object instance,
        /// which equals only itself under reference comparison.
        /// </summary>
        static SkinTabControl()
        {
            pageEventKey = new object();
        }

        /// <summary>
        /// Builds a closed outline rounded on the side named by the alignment: top for Top, bottom
        /// for Bottom, left for Left, right for Right. The straight edge opposite is the segment
        /// that CloseFigure adds. rect is a value copy, so the one-pixel inset does not reach the
        /// caller. Example with cornerRadius 8 and a Top tab at X=0, width 60: X becomes 1 and
        /// width 58. The left line rises to Y+4, arcs 8 wide round both top corners, and the right
        /// line drops back down at X=59.
        /// </summary>
        private GraphicsPath CreateTabBorderPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            TabAlignment alignment = GetAlignment(this);
            // An alignment outside these four cases leaves the path empty before CloseFigure.
            switch (alignment)
            {
                case TabAlignment.Top:
                    // Moves the left edge in by one pixel and the right edge in by one pixel.
                    rect.X++;
                    rect.Width -= 2;
                    // cornerRadius is used as the arc's bounding-box size, so cornerRadius / 2 is
                    // where the straight side meets the curve; integer division drops an odd
                    // remainder.
                    path.AddLine(rect.X, rect.Bottom, rect.X, rect.Y + cornerRadius / 2);
                    path.AddArc(rect.X, rect.Y, cornerRadius, cornerRadius, 180f, 90f);
                    path.AddArc(rect.Right - cornerRadius, rect.Y, cornerRadius, cornerRadius, 270f, 90f);
                    path.AddLine(rect.Right, rect.Y + cornerRadius / 2, rect.Right, rect.Bottom);
                    break;
                case TabAlignment.Bottom:
                    rect.X++;
                    rect.Width -= 2;
                    path.AddLine(rect.X, rect.Y, rect.X, rect.Bottom - cornerRadius / 2);
                    // Negative sweeps keep the trace moving in one direction, from the left side
                    // across the bottom corners to the right side.
                    path.AddArc(rect.X, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 180f, -90f);
                    path.AddArc(rect.Right - cornerRadius, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 90f, -90f);
                    path.AddLine(rect.Right, rect.Bottom - cornerRadius / 2, rect.Right, rect.Y);
                    break;
                case TabAlignment.Left:
                    // Vertical tabs are inset one pixel at the top and one at the bottom, not at
                    // the sides.
                    rect.Y++;
                    rect.Height -= 2;
                    path.AddLine(rect.Right, rect.Y, rect.X + cornerRadius / 2, rect.Y);
                    path.AddArc(rect.X, rect.Y, cornerRadius, cornerRadius, 270f, -90f);
                    path.AddArc(rect.X, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 180f, -90f);
                    path.AddLine(rect.X + cornerRadius / 2, rect.Bottom, rect.Right, rect.Bottom);
                    break;
                case TabAlignment.Right:
                    rect.Y++;
                    rect.Height -= 2;
                    path.AddLine(rect.X, rect.Y, rect.Right - cornerRadius / 2, rect.Y);
                    path.AddArc(rect.Right - cornerRadius, rect.Y, cornerRadius, cornerRadius, 270f, 90f);
                    path.AddArc(rect.Right - cornerRadius, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 0f, 90f);
                    path.AddLine(rect.Right - cornerRadius / 2, rect.Bottom, rect.X, rect.Bottom);
                    break;
            }
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Adds each offset to the matching channel and clamps the sum to 0–255, so negative
        /// offsets darken the colour or make it more transparent. Example: R=250 with red=+10 gives
        /// 260, above 255, so red becomes 255. G=5 with green=-20 gives -15, which Math.Max raises
        /// to 0.
        /// </summary>
        private Color AdjustColor(Color color, int alpha, int red, int green, int blue)
        {
            int a = color.A;
            int r = color.R;
            int g = color.G;
            int b = color.B;
            if (alpha + a <= 255)
            {
                alpha = Math.Max(alpha + a, 0);
            }
            else
            {
                alpha = 255;
            }
            if (red + r <= 255)
            {
                red = Math.Max(red + r, 0);
            }
            else
            {
                red = 255;
            }
            if (green + g <= 255)
            {
                green = Math.Max(green + g, 0);
            }
            else
            {
                green = 255;
            }
            if (blue + b <= 255)
            {
                blue = Math.Max(blue + b, 0);
            }
            else
            {
                blue = 255;
            }
            // The parameters now hold the clamped channel values.
            return CreateColorFromArgb(alpha, red, green, blue);
        }

        private void InitializeSkin()
        {
            // Attaches this control to the animator that GetAnimator returns.
            AttachAnimator(GetAnimator(), this);
        }

        /// <summary>
        /// Finds the page's icon, cuts it down to one state frame when IcoStateSwitch is set, and
        /// draws it into rect. With no icon nothing is drawn. sel takes priority over ico when the
        /// frame is chosen.
        /// </summary>
        private void DrawTabPage(Graphics g, TabPage page, Rectangle rect, bool sel, bool ico)
        {
            Image image = null;
            // A SkinTabPage's own item image takes precedence over the control's image list.
            if (page is SkinTabPage)
            {
                SkinTabPage page2 = (SkinTabPage)page;
                if (GetTabItemImage(page2) != null)
                {
                    image = (Image)GetTabItemImage(page2);
                }
            }
            if (image == null)
            {
                // An image index other than -1 is checked first. The image key is read only when
                // the index is -1, so a page that has both uses the index.
                if (GetTabImageIndex(page) != -1)
                {
                    if (GetTabImageList(this) != null)
                    {
                        // If the list holds nothing at this index or key, image stays null and the
                        // method returns before drawing.
                        if (GetImageByIndex(GetImageListImages(GetTabImageList(this)), GetTabImageIndex(page)) != null)
                        {
                            // Drawing works on a clone rather than on the image stored in the
                            // list.
                            image = (Image)CloneImage(GetImageByIndex(GetImageListImages(GetTabImageList(this)), GetTabImageIndex(page)));
                        }
                        else
                        {
                            image = null;
                        }
                    }
                }
                else if (GetTabImageKey(page) != null && GetTabImageList(this) != null)
                {
                    if (GetImageByKey(GetImageListImages(GetTabImageList(this)), GetTabImageKey(page)) != null)
                    {
                        image = (Image)CloneImage(GetImageByKey(GetImageListImages(GetTabImageList(this)), GetTabImageKey(page)));
                    }
                    else
                    {
                        image = null;
                    }
                }
            }
            if (image == null)
            {
                return;
            }
            // The source is read as a horizontal strip of three equal frames: left when neither
            // flag is set, middle for ico, right for sel. For a 48x16 strip each frame is 16x16,
            // and a selected page copies source x 32–47. Any width remainder beyond three frames
            // is ignored.
            if (IcoStateSwitch)
            {
                Image clone = (Image)CloneImage(image);
                // new Bitmap(clone) copies the pixels, so the intermediate clone can be disposed
                // at once and the strip freed in finally.
                Bitmap strip = new Bitmap(clone);
                clone.Dispose();
                int width = GetImageWidth(strip) / 3;
                int height = GetImageHeight(strip);
                Bitmap frame = new Bitmap(width, height);
                Graphics graphics = (Graphics)CreateGraphicsFromImage(frame);
                try
                {
                    // Clearing to transparent keeps any pixels the copied frame leaves empty
                    // see-through.
                    graphics.Clear(GetTransparentColor());
                    if (sel)
                    {
                        graphics.DrawImage(strip, new Rectangle(0, 0, width, height), new Rectangle(2 * width, 0, width, height), GraphicsUnit.Pixel);
                    }
                    else if (ico)
                    {
                        graphics.DrawImage(strip, new Rectangle(0, 0, width, height), new Rectangle(width, 0, width, height), GraphicsUnit.Pixel);
                    }
                    else
                    {
                        graphics.DrawImage(strip, new Rectangle(0, 0, width, height), new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);
                    }
                    // From here image refers to the single frame, which is what gets drawn.
                    image = frame;
                }
                finally
                {
                    if (graphics != null)
                    {
                        DisposeObject(graphics);
                    }
                    strip.Dispose();
                }
            }
            DrawImageInRectangle(g, image, rect);
            // The frame made above is this call's own.
            if (IcoStateSwitch)
            {
                image.Dispose();
            }
            // Outside design mode, CollectGarbage runs after each icon that is drawn.
            if (!IsInDesignMode(this))
            {
                CollectGarbage();
            }
        }

        /// <summary>
        /// The three-argument Color.FromArgb fixes alpha at 255 and throws ArgumentException when a
        /// channel is outside 0–255.
        /// </summary>
        internal static Color ColorFromRgb(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// Each resource getter returns the resource typed as object, leaving the cast to the
        /// caller.
        /// </summary>
        internal static object GetBackgroundResource()
        {
            return Resources.GetTabBackground();
        }

        internal static object GetHeaderResource()
        {
            return Resources.GetTabHeader();
        }

        internal static object GetCloseResource()
        {
            return Resources.GetTabClose();
        }

        internal static object GetArrowResource()
        {
            return Resources.GetTabArrow();
        }

        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        internal static object GetIconResource()
        {
            return Resources.GetTabIcon();
        }

        internal static object GetPanelResource()
        {
            return Resources.GetTabPanel();
        }

        /// <summary>
        /// These casts throw InvalidCastException when the argument is not of the expected control
        /// type.
        /// </summary>
        internal static void SetItemSize(object control, Size size)
        {
            ((TabControl)control).ItemSize = size;
        }

        internal static void SetSizeMode(object control, TabSizeMode mode)
        {
            ((TabControl)control).SizeMode = mode;
        }

        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static object CombineDelegates(object first, object second)
        {
            // Delegate.Combine returns the other argument when one of them is null, and throws
            // when the two delegates are of different types.
            return Delegate.Combine((Delegate)first, (Delegate)second);
        }

        internal static object RemoveDelegate(object source, object value)
        {
            // Delegate.Remove takes out the last occurrence of value's invocation list and returns
            // null when nothing remains.
            return Delegate.Remove((Delegate)source, (Delegate)value);
        }

        /// <summary>
        /// Invokes the handler synchronously on the calling thread; a null handler throws
        /// NullReferenceException.
        /// </summary>
        internal static void RaiseTabPageClosed(object handler, object sender, object e)
        {
            ((ClosedTabePageHandler)handler).Invoke(sender, (TabPageEventArgs)e);
        }

        internal static void RaiseTabPageClosing(object handler, object sender, object e)
        {
            ((ClosingTabePageHandler)handler).Invoke(sender, (TabPageEventArgs)e);
        }

        internal static object GetComponentEvents(object component)
        {
            // Events is protected on Component; code inside the class can read it from any
            // SkinTabControl instance, and this helper passes it out as object.
            return ((SkinTabControl)component).Events;
        }

        /// <summary>
        /// EventHandlerList keeps one combined delegate per key, so adding under an existing key
        /// chains the new handler onto it.
        /// </summary>
        internal static void AddEventHandler(object list, object key, object value)
        {
            ((EventHandlerList)list).AddHandler(key, (Delegate)value);
        }

        internal static void RemoveEventHandler(object list, object key, object value)
        {
            ((EventHandlerList)list).RemoveHandler(key, (Delegate)value);
        }

        internal static object GetTabPages(object control)
        {
            return ((TabControl)control).TabPages;
        }

        /// <summary>
        /// Plain setters and getters on the animator and its default Animation follow.
        /// </summary>
        internal static void SetAnimationType(object animator, AnimationType value)
        {
            ((SkinAnimator)animator).AnimationType = value;
        }

        internal static object GetDefaultAnimation(object animator)
        {
            return ((SkinAnimator)animator).DefaultAnimation;
        }

        internal static void SetTimeCoeff(object animation, float value)
        {
            ((Animation)animation).TimeCoeff = value;
        }

        internal static void SetAnimateOnlyDifferences(object animation, bool value)
        {
            ((Animation)animation).AnimateOnlyDifferences = value;
        }

        internal static void InvalidateControl(object control)
        {
            ((Control)control).Invalidate();
        }

        internal static int GetInterval(object animator)
        {
            return ((SkinAnimator)animator).Interval;
        }

        internal static void SetInterval(object animator, int value)
        {
            ((SkinAnimator)animator).Interval = value;
        }

        /// <summary>
        /// Passing true also invalidates the child controls, such as the tab pages.
        /// </summary>
        internal static void InvalidateWithChildren(object control, bool invalidateChildren)
        {
            ((Control)control).Invalidate(invalidateChildren);
        }

        internal static TabAlignment GetAlignment(object control)
        {
            return ((TabControl)control).Alignment;
        }

        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // text and caption are cast to string, so a non-string object throws
            // InvalidCastException.
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        internal static bool SizesDiffer(Size first, Size second)
        {
            // Value comparison: true when the width or the height differs.
            return first != second;
        }

        internal static bool RectanglesDiffer(Rectangle first, Rectangle second)
        {
            // Value comparison: true when X, Y, Width or Height differs.
            return first != second;
        }

        internal static AnimationType GetAnimationType(object animator)
        {
            return ((SkinAnimator)animator).AnimationType;
        }

        internal static object GetBackgroundImage(object control)
        {
            return ((TabControl)control).BackgroundImage;
        }

        internal static void SetBackgroundImage(object control, object image)
        {
            ((TabControl)control).BackgroundImage = (Image)image;
        }

        internal static ImageLayout GetBackgroundImageLayout(object control)
        {
            return ((TabControl)control).BackgroundImageLayout;
        }

        internal static void SetBackgroundImageLayout(object control, ImageLayout layout)
        {
            ((TabControl)control).BackgroundImageLayout = layout;
        }

        internal static Rectangle GetDisplayRectangle(object control)
        {
            return ((TabControl)control).DisplayRectangle;
        }

        internal static object GetPaintGraphics(object e)
        {
            // The returned Graphics is valid only while that paint event is being handled.
            return ((PaintEventArgs)e).Graphics;
        }
    }
}
