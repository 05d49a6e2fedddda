using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace Example
{
    public static partial class Program
    {
        /// <summary>A window showing the skin library's controls.</summary>
        static void CCWin()
        {
            var form = new global::CCWin.Skin_DevExpress { Text = "CCWin", ClientSize = new Size(640, 650), BackColor = Color.FromArgb(235, 240, 245) };
            // Top padding equal to the caption height makes the filled page start below the
            // caption strip drawn inside the client area.
            form.Padding = new Padding(4, form.CaptionHeight, 4, 4);
            var page = new Panel { Dock = DockStyle.Fill, BackColor = form.BackColor };
            form.Controls.Add(page);
            // The same bitmap is shown by the GIF box, every image form and the chat box, so it
            // must outlive all of them.
            var picture = new Bitmap(120, 80);
            using (var g = Graphics.FromImage(picture))
            {
                g.Clear(Color.SteelBlue);
                g.FillEllipse(Brushes.Gold, 20, 10, 80, 60);
            }
            page.Controls.Add(new GifBox { Image = picture, Bounds = new Rectangle(10, 10, 120, 80), BorderColor = Color.Gray });
            var colors = new ColorBox { Location = new Point(150, 10) };
            page.Controls.Add(colors);
            var ok = new SkinButton { Text = "SkinButton", Bounds = new Rectangle(150, 60, 100, 30), BaseColor = Color.FromArgb(51, 161, 224), ForeColorSuit = true };
            // Each click opens another independent image form.
            ok.Click += (s, e) => new ImageForm(picture).Show();
            page.Controls.Add(ok);
            var message = new SkinButton { Text = "MessageBox", Bounds = new Rectangle(260, 60, 100, 30), ForeColorSuit = true };
            message.Click += (s, e) => new global::CCWin.MessageBoxForm().ShowMessageBoxDialog(new global::CCWin.MessageBoxArgs
                { Caption = "CCWin", Text = "A skinned message box.", Buttons = MessageBoxButtons.YesNoCancel, Icon = SystemIcons.Information, Owner = form });
            page.Controls.Add(message);
            var vs = new SkinButton { Text = "Skin_VS", Bounds = new Rectangle(370, 60, 100, 30), ForeColorSuit = true };
            vs.Click += (s, e) => new global::CCWin.Skin_VS { Text = "Skin_VS" }.Show();
            page.Controls.Add(vs);
            // 819200 of 2048000 bytes puts the transfer at 40 percent.
            var transfer = new SkinFileTransfersItem { Location = new Point(10, 110), Width = 300, FileName = "report.pdf", FileSize = 2048000, TotalTransfersSize = 819200, Style = FileTransfersItemStyle.ReadyReceive };
            page.Controls.Add(transfer);
            var busy = new PictureBox { Bounds = new Rectangle(330, 110, 150, 50) };
            busy.Paint += (s, e) =>
            {
                RollingBarPainter.RenderChromeOneQuarter(e.Graphics, new Rectangle(0, 0, 50, 50), busy.BackColor, 0, 20, Color.SteelBlue);
                RollingBarPainter.RenderDiamondRing(e.Graphics, new Rectangle(50, 0, 50, 50), busy.BackColor, 45, 20, Color.SteelBlue, Color.OrangeRed);
                RollingBarPainter.RenderDefault(e.Graphics, new Rectangle(100, 0, 50, 50), busy.BackColor, 0, 8, 20, 8, 3,
                    new[] { Color.Black, Color.DimGray, Color.Gray, Color.DarkGray, Color.Silver, Color.LightGray, Color.Gainsboro, Color.WhiteSmoke });
            };
            page.Controls.Add(busy);
            var rounded = new Panel { Bounds = new Rectangle(500, 110, 120, 60), BackColor = Color.SeaGreen };
            RegionHelper.CreateRegion(rounded, new Rectangle(0, 0, 120, 60), 12, RoundStyle.All);
            page.Controls.Add(rounded);
            var capture = new SkinButton { Text = "Capture", Bounds = new Rectangle(480, 60, 100, 30), ForeColorSuit = true };
            capture.Click += (s, e) =>
            {
                // A form shown with ShowDialog is not disposed when it closes, so using releases
                // it after the result is read.
                using (var frm = new FrmCapture())
                    if (frm.ShowDialog() == DialogResult.OK && frm.BmpLayerCurrent != null)
                        new ImageForm(frm.BmpLayerCurrent).Show();
            };
            page.Controls.Add(capture);
            var chat = new SkinChatRichTextBox { Bounds = new Rectangle(420, 240, 200, 90) };
            page.Controls.Add(chat);
            // The box embeds pictures once its window exists.
            form.Shown += (s, e) =>
            {
                chat.AppendRichText("Hello ", null, Color.SteelBlue);
                chat.InsertImage(picture);
            };
            page.Controls.Add(new SkinTextBox { Bounds = new Rectangle(420, 340, 200, 28), WaterText = "SkinTextBox" });
            var tabs = new SkinTabControl { Bounds = new Rectangle(10, 240, 400, 130), DrawType = DrawStyle.Draw, PageCloseVisble = true, AnimationStart = true };
            for (int i = 1; i <= 3; i++)
                tabs.TabPages.Add(new SkinTabPage { Text = "Page " + i, BackColor = Color.FromArgb(255, 255 - i * 30, 255 - i * 60) });
            page.Controls.Add(tabs);
            var scroll = new SkinHScrollBar { Bounds = new Rectangle(10, 380, 200, 16) };
            var track = new SkinTrackBar { Bounds = new Rectangle(220, 374, 120, 30), Maximum = 100, Value = 40 };
            // The picker is created before the month calendar, whose constructor takes it.
            var picker = new SkinDateTimePicker { Location = new Point(440, 378), text = "pick a date" };
            scroll.ValueChanged += (s, e) => track.Value = scroll.Value;
            page.Controls.Add(scroll);
            page.Controls.Add(track);
            page.Controls.Add(new SkinNumericUpDown { Location = new Point(350, 378), Width = 80 });
            page.Controls.Add(picker);
            var push = new SkinPushPanel { Bounds = new Rectangle(10, 410, 200, 180) };
            push.Controls.Add(new PushPanelItem { Text = "Caption one" });
            push.Controls.Add(new PushPanelItem { Text = "Caption two" });
            page.Controls.Add(push);
            page.Controls.Add(new SkinMonthCalendar(picker) { Location = new Point(220, 410), BackColor = Color.White });
            // Run blocks until the form closes.
            Application.Run(form);
        }
    }
}
