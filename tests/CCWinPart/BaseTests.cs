using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using CCWin;
using CCWin.Imaging;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;
using static Tests.Ui;

namespace Tests.CCWinPart
{
    public class BaseTests
    {
        /// <summary>
        /// Returns a new bitmap filled with one colour; the caller owns it and disposes it.
        /// </summary>
        static Bitmap Filled(int width, int height, Color color)
        {
            var image = new Bitmap(width, height);
            using (var g = Graphics.FromImage(image)) g.Clear(color);
            return image;
        }

        [Fact]
        public void ConvertsColoursBetweenRgbHslAndGray()
        {
            // Pure red is hue 0, full saturation and half luminance.
            HSL red = ColorConverterEx.ColorToHSL(Color.Red);
            Assert.Equal(0, red.Hue);
            Assert.Equal(1.0, red.Saturation, 3);
            Assert.Equal(0.5, red.Luminance, 3);
            // HSL(120, 1, 0.5) has to come back as pure green, compared by ARGB value so the
            // colour's name plays no part.
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), ColorConverterEx.HSLToColor(new HSL(120, 1, 0.5)).ToArgb());
            var rgb = new RGB { R = 30, G = 60, B = 90 };
            RGB back = ColorConverterEx.HslToRgb(ColorConverterEx.RgbToHsl(rgb));
            // The hue is a whole degree, so a round trip may lose one step.
            Assert.InRange(back.B, 89, 90);
            Assert.Equal(new[] { 30, 60 }, new int[] { back.R, back.G });
            // The two grey styles weight the channels differently, so (30, 60, 90) gives 55 under
            // one and 54 under the other.
            Assert.Equal(55, ColorConverterEx.RgbToGray(rgb, GrayscaleStyle.BT907).R);
            Assert.Equal(54, ColorConverterEx.RgbToGray(rgb, GrayscaleStyle.Y).G);
            // The HSL constructor clamps its input, so a saturation of 5 is stored as 1.
            Assert.Equal(1.0, new HSL(0, 5, -1).Saturation);
        }

        [Fact]
        public void AveragesLocksAndScopesBitmapsAndGraphics()
        {
            var image = Filled(4, 2, Color.Red);
            // The left half stays red and the right half turns blue. The average of each channel
            // is (255 + 0) / 2 = 127, rounded down, and green stays 0.
            using (var g = Graphics.FromImage(image)) g.FillRectangle(Brushes.Blue, 2, 0, 2, 2);
            Color average = BitmapHelper.GetImageAverageColor(image);
            Assert.Equal(new[] { 127, 0, 127 }, new int[] { average.R, average.G, average.B });

            using (var fast = new FastBitmap(new Bitmap(3, 3, PixelFormat.Format32bppArgb)))
            {
                // The pixel calls are only valid between Lock and Unlock.
                fast.Lock();
                fast.SetPixel(1, 2, Color.FromArgb(255, 10, 20, 30));
                Assert.Equal(Color.FromArgb(255, 10, 20, 30), fast.GetPixel(1, 2));
                fast.Unlock();
                // After Unlock the pixel written while locked must show in the underlying Bitmap.
                Assert.Equal(Color.FromArgb(255, 10, 20, 30), fast.Bitmap.GetPixel(1, 2));
            }

            using (var g = Graphics.FromImage(image))
            {
                // The scope sets the clip only while it lives. After it is disposed the clip is no
                // longer the 1x1 rectangle.
                using (new NewClipGraphics(g, new Region(new Rectangle(0, 0, 1, 1)), true))
                    Assert.Equal(new RectangleF(0, 0, 1, 1), g.ClipBounds);
                Assert.NotEqual(new RectangleF(0, 0, 1, 1), g.ClipBounds);
                g.TextRenderingHint = TextRenderingHint.SystemDefault;
                // The scope restores the hint that was set before it, so SystemDefault is set
                // first to make the restore visible.
                using (new TextRendering.TextRenderingScope(g, TextRenderingHint.AntiAlias))
                    Assert.Equal(TextRenderingHint.AntiAlias, g.TextRenderingHint);
                Assert.Equal(TextRenderingHint.SystemDefault, g.TextRenderingHint);
            }
        }

        [Fact]
        public void PaintsTheBusyIndicators()
        {
            // Each painter draws red on black. A red pixel anywhere is enough, because the
            // spinners' shapes differ.
            var painters = new Action<Graphics>[]
            {
                g => RollingBarPainter.RenderDefault(g, new Rectangle(0, 0, 40, 40), Color.White, 0, 8, 18, 8, 3, new[] { Color.Red, Color.Red, Color.Red, Color.Red, Color.Red, Color.Red, Color.Red, Color.Red }),
                g => RollingBarPainter.RenderChromeOneQuarter(g, new Rectangle(0, 0, 40, 40), Color.White, 0, 16, Color.Red),
                g => RollingBarPainter.RenderDiamondRing(g, new Rectangle(0, 0, 40, 40), Color.White, 0, 16, Color.Red, Color.Blue),
            };
            foreach (var paint in painters)
            {
                var image = Filled(40, 40, Color.Black);
                using (var g = Graphics.FromImage(image)) paint(g);
                bool coloured = false;
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 40; y++)
                        coloured |= image.GetPixel(x, y).R > 150 && image.GetPixel(x, y).G < 100;
                Assert.True(coloured);
            }
            // An empty rectangle with an empty colour array is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => RollingBarPainter.RenderDefault(Graphics.FromImage(new Bitmap(1, 1)), Rectangle.Empty, Color.White, 0, 1, 2, 0, 1, new Color[0]));
        }

        [Fact]
        public void GifBoxFitsATallImageInsideTheBox()
        {
            var box = new GifBox { Size = new Size(200, 200), BackColor = Color.White, BorderColor = Color.White };
            box.Image = Filled(400, 1000, Color.Red);
            // A 400x1000 image in a 200x200 box scales by 200/1000 = 0.2 to 80x200. So x 40 falls
            // inside the picture and x 150 falls outside it.
            Bitmap shown = Render(box);
            Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(40, 190).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), shown.GetPixel(150, 100).ToArgb());
            // A smaller image in its place repaints where the old one was.
            box.CreateControl();
            var repainted = Rectangle.Empty;
            box.Invalidated += (s, e) => repainted = e.InvalidRect;
            box.Image = Filled(20, 20, Color.Red);
            // The repainted area has to cover the whole 80x200 area of the old picture, not only
            // the new 20x20 one.
            Assert.True(repainted.Contains(new Rectangle(0, 0, 80, 200)));
        }

        [Fact]
        public void ImageFormIsAsLargeAsThePictureAndClosesOnEscape()
        {
            using (var form = new ImageForm(Filled(100, 60, Color.Red)))
            {
                Assert.Equal(new Size(140, 140), form.Size);
                form.Show();
                // OnKeyUp is protected, so it is raised through reflection.
                typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) });
                Application.DoEvents();
                // Closing may either hide or dispose the form; both count.
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }

        [Fact]
        public void RoundsAControlsRegion()
        {
            var panel = new Panel { Size = new Size(100, 50) };
            // With radius 10 and all corners rounded, the corner pixel falls outside the region
            // while the middle of the top edge stays inside.
            RegionHelper.CreateRegion(panel, new Rectangle(0, 0, 100, 50), 10, RoundStyle.All);
            Assert.False(panel.Region.IsVisible(0, 0));
            Assert.True(panel.Region.IsVisible(50, 25));
            Assert.True(panel.Region.IsVisible(50, 0));
            // Rounding only the bottom keeps the top-left corner and cuts the bottom-left one at y
            // 49.
            RegionHelper.CreateRegion(panel, new Rectangle(0, 0, 100, 50), 10, RoundStyle.Bottom);
            Assert.True(panel.Region.IsVisible(0, 0));
            Assert.False(panel.Region.IsVisible(0, 49));
        }

        /// <summary>
        /// Exposes the protected mouse handlers so a click can land on a button's bounds.
        /// </summary>
        class TransferItem : SkinFileTransfersItem
        {
            public void Click(Rectangle button)
            {
                // The click point is one pixel inside the button's top-left corner.
                var at = new MouseEventArgs(MouseButtons.Left, 1, button.X + 1, button.Y + 1, 0);
                OnMouseDown(at);
                OnMouseUp(at);
            }
        }

        [Fact]
        public void FileTransferItemRaisesItsButtonsAndPaintsProgress()
        {
            // ReadyReceive shows the save, save-to and refuse buttons; the cancel button needs the
            // Send style set below.
            var item = new TransferItem { Style = FileTransfersItemStyle.ReadyReceive, FileName = "a.txt", FileSize = 1000, TotalTransfersSize = 500 };
            // The captions are hidden strings: placeholders.
            Assert.StartsWith("S", item.FileTransfersText.Save);
            var clicked = new List<string>();
            item.SaveButtonClick += (s, e) => clicked.Add("save");
            item.SaveToButtonClick += (s, e) => clicked.Add("saveto");
            item.RefuseButtonClick += (s, e) => clicked.Add("refuse");
            item.CancelButtonClick += (s, e) => clicked.Add("cancel");
            item.Click(item.GetSaveButtonBounds());
            item.Click(item.GetSaveToButtonBounds());
            item.Click(item.GetRefuseButtonBounds());
            item.Style = FileTransfersItemStyle.Send;
            item.Click(item.GetCancelButtonBounds());
            // Each handler fires once, in the order of the clicks.
            Assert.Equal(new[] { "save", "saveto", "refuse", "cancel" }, clicked);
            Assert.NotNull(Render(item));
        }

        [Fact]
        public void ButtonThemeAndSkinButtonPaintTheirStates()
        {
            var theme = new SkinButtonThemeBase();
            Assert.Equal(new Padding(16, 6, 16, 6), theme.InnerPadding);
            Assert.Equal(Color.FromArgb(231, 236, 242), theme.ColorTable.BackColorNormal);
            // The pressed colour is the normal colour darkened by 10 through ColorHelper.
            Assert.Equal(ColorHelper.GetDarkerColor(Color.FromArgb(231, 236, 242), 10), theme.ColorTable.BackColorPressed);
            Assert.True(theme.ColorTable.BackColorHover.R > 231);
            theme.Dispose();

            // A blue base colour with square corners, so the sampled pixel shows the fill and not
            // a rounded edge.
            var button = new SkinButton { Size = new Size(60, 26), BaseColor = Color.FromArgb(0, 0, 200), RoundStyle = RoundStyle.None, ForeColorSuit = true };
            Color normal = Render(button).GetPixel(30, 20);
            Assert.True(normal.B > normal.R);
            button.ControlState = ControlState.Pressed;
            // The pressed state paints darker than the normal one.
            Assert.True(Render(button).GetPixel(30, 20).B < normal.B);
            // In image mode the normal state draws NormlBack instead of the colour fill.
            button.DrawType = DrawStyle.Img;
            button.NormlBack = Filled(60, 26, Color.Lime);
            button.ControlState = ControlState.Normal;
            Assert.Equal(Color.Lime.ToArgb(), Render(button).GetPixel(5, 5).ToArgb());
        }
    }
}
