using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public delegate void CbGeneric<T>(T obj);

    /// <summary>Which right-click menus the chat box offers.</summary>
    public enum ChatBoxContextMenuMode
    {
        None,
        ForInput,
        ForOutput,
    }

    /// <summary>A chat message: its text (one character for each picture), font and colour, and its pictures by position.</summary>
    public class ChatBoxContent
    {
        public ChatBoxContent(string text, Font font, Color color)
        {
            Text = text;
            Font = font;
            Color = color;
            PicturePositions = new List<uint>();
            EmotionDictionary = new Dictionary<uint, uint>();
            ForeignImageDictionary = new Dictionary<uint, Image>();
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public List<uint> PicturePositions { get; set; }
        /// <summary>Position → emotion ID.</summary>
        public Dictionary<uint, uint> EmotionDictionary { get; set; }
        /// <summary>Position → picture.</summary>
        public Dictionary<uint, Image> ForeignImageDictionary { get; set; }

        public void AddEmotion(uint position, uint emotionID)
        {
            EmotionDictionary[position] = emotionID;
        }

        public void AddForeignImage(uint position, Image image)
        {
            ForeignImageDictionary[position] = image;
        }
    }

    /// <summary>An embedded object that takes the chat box's mouse moves and presses over it, in its own coordinates.</summary>
    public class RichTxtControl : Control
    {
        public virtual void CtrlMouseMove(SkinChatRichTextBox owner, Point location, MouseEventArgs e)
        {
        }

        public virtual void CtrlMouseDown(SkinChatRichTextBox owner, Point location, MouseEventArgs e)
        {
        }
    }

    public static class ImageHelper
    {
        public static bool IsGif(Image image)
        {
            return image != null && image.RawFormat.Equals(ImageFormat.Gif);
        }

        public static void Save(Image image, string path, ImageFormat format)
        {
            image.Save(path, format);
        }
    }

    /// <summary>A viewer of several pictures, showing the one at Index.</summary>
    public class FrmPrintscreen : Form
    {
        private readonly GifBox box = new GifBox { Dock = DockStyle.Fill };
        private List<Image> listImg = new List<Image>();
        private int index;

        public FrmPrintscreen(List<Image> images, int index)
        {
            Text = ResourceAccess.ResourceLoader.GetString(2744);
            ClientSize = new Size(480, 360);
            Controls.Add(box);
            ListImg = images;
            Index = index;
        }

        public List<Image> ListImg
        {
            get { return listImg; }
            set { listImg = value; Index = index; }
        }

        public int Index
        {
            get { return index; }
            set
            {
                index = listImg.Count == 0 ? 0 : Math.Max(0, Math.Min(value, listImg.Count - 1));
                box.Image = listImg.Count == 0 ? null : listImg[index];
            }
        }
    }

    /// <summary>
    /// Skins a window's native vertical scroll bar from seven images (up arrow, down arrow,
    /// thumb normal/hover/pressed, track, and the lower arrow again), painting it over the
    /// window's non-client area after each WM_NCPAINT. It keeps itself alive by holding the
    /// window's handle.
    /// </summary>
    public class ScrollBarHelper : NativeWindow
    {
        private readonly Image up, down, thumb, track;

        public ScrollBarHelper(IntPtr hwnd, Image upArrow, Image downArrow, Image thumbNormal, Image thumbHover, Image thumbDown, Image trackImage, Image another)
        {
            up = upArrow;
            down = another ?? downArrow;
            thumb = thumbNormal;
            track = trackImage;
            AssignHandle(hwnd);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_NCPAINT = 0x85;
            if (m.Msg == WM_NCPAINT)
                Paint();
        }

        private void Paint()
        {
            var rect = new CCWin.Win32.Struct.RECT();
            CCWin.Win32.NativeMethods.GetWindowRect(Handle, ref rect);
            int width = SystemInformation.VerticalScrollBarWidth, height = rect.Bottom - rect.Top;
            int left = rect.Right - rect.Left - width;
            if (height <= 2 * width || left < 0)
                return;
            IntPtr dc = CCWin.Win32.NativeMethods.GetWindowDC(Handle);
            try
            {
                using (Graphics g = Graphics.FromHdc(dc))
                {
                    g.DrawImage(track, left, width, width, height - 2 * width);
                    g.DrawImage(up, left, 0, width, width);
                    g.DrawImage(down, left, height - width, width, width);
                    g.DrawImage(thumb, left, width, width, width);
                }
            }
            finally
            {
                CCWin.Win32.NativeMethods.ReleaseDC(Handle, dc);
            }
        }
    }

    /// <summary>Pins a skinned text box to one look (the ControlState of the same number), or not.</summary>
    public enum StopStates
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2,
        NoStop = 3,
    }

    /// <summary>A text box that shows a grey watermark text while it is empty.</summary>
    public class SkinWaterTextBox : TextBox
    {
        private string waterText = "";
        private Color waterColor = Color.DarkGray;

        public string WaterText
        {
            get { return waterText; }
            set { waterText = value; Invalidate(); }
        }

        public Color WaterColor
        {
            get { return waterColor; }
            set { waterColor = value; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_PAINT = 0xF;
            if (m.Msg == WM_PAINT && Text.Length == 0 && !string.IsNullOrEmpty(waterText))
                using (Graphics g = CreateGraphics())
                    DrawWaterText(g);
        }

        /// <summary>Draws the watermark over the empty box.</summary>
        public void DrawWaterText(Graphics g)
        {
            TextRenderer.DrawText(g, waterText, Font, ClientRectangle, waterColor, BackColor,
                TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPadding);
        }
    }
}
