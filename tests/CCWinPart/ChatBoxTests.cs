using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;
using static Tests.Ui;

namespace Tests.CCWinPart
{
    public class ChatBoxTests
    {
        static Bitmap Picture(Color color)
        {
            var image = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(image)) g.Clear(color);
            return image;
        }

        /// <summary>
        /// The box is shown so handles exist and the embedded picture controls get placed.
        /// </summary>
        static SkinChatRichTextBox Box(Form form)
        {
            var box = new SkinChatRichTextBox { Bounds = new Rectangle(0, 0, 300, 200) };
            form.Controls.Add(box);
            form.Show();
            Application.DoEvents();
            return box;
        }

        [Fact]
        public void WritesEmbedsPicturesAndCarriesThemToAnotherBox()
        {
            using (var form = new Form { ClientSize = new Size(620, 220) })
            {
                var box = Box(form);
                // Maps emotion id 7 to its picture; a box that reads content back needs the same
                // map.
                box.Initialize(new Dictionary<uint, Image> { { 7, Picture(Color.Yellow) } });
                box.AppendRichText("hi ", new Font(FontFamily.GenericSansSerif, 12), Color.Red);
                box.InsertDefaultEmotion(7);
                var picture = Picture(Color.Blue);
                box.InsertImage(picture);
                box.AppendRichText(" end", null, Color.Black);
                ChatBoxContent content = box.GetContent();
                // "hi " takes positions 0 to 2, so the emotion lands at 3 and the picture at 4;
                // each embedded item takes one character.
                Assert.Equal(new uint[] { 3, 4 }, content.PicturePositions);
                Assert.Equal(7u, content.EmotionDictionary[3]);
                // Foreign images are kept by reference, not by id.
                Assert.Same(picture, content.ForeignImageDictionary[4]);
                Assert.Equal(2, box.ListControl.Count);

                var other = new SkinChatRichTextBox { Bounds = new Rectangle(310, 0, 300, 200) };
                form.Controls.Add(other);
                other.Initialize(new Dictionary<uint, Image> { { 7, Picture(Color.Yellow) } });
                other.AppendChatBoxContent(content);
                ChatBoxContent copy = other.GetContent();
                Assert.Equal(content.Text, copy.Text);
                Assert.Equal(content.EmotionDictionary, copy.EmotionDictionary);
                Assert.Same(picture, copy.ForeignImageDictionary.Single().Value);

                box.InsertLink("site");
                Assert.Contains("site", box.Text);
                // Links are a rich-edit character format set by window message, which Mono's box does not answer.
                Assert.Equal(-1, box.GetSelectionLink());

                // Deleting the emotion's character drops the emotion, not the picture after it.
                Control emotion = box.ListControl[0];
                // Removing character 3 drops the emotion and moves the picture back to position 3.
                box.Select(3, 1);
                box.SelectedText = "";
                GifBox shown = (GifBox)box.ListControl.Single();
                Assert.Same(picture, shown.Image);
                Assert.DoesNotContain(emotion, box.Controls.Cast<Control>());
                Assert.Equal(new uint[] { 3 }, box.GetContent().PicturePositions);
                // Clear removes the embedded controls and disposes them.
                box.Clear();
                Assert.Equal("", box.Text);
                Assert.Empty(box.ListControl);
                Assert.True(shown.IsDisposed);
            }
        }

        [Fact]
        public void RightClickMenuFollowsWhatTheClickHit()
        {
            using (var form = new Form { ClientSize = new Size(320, 220) })
            {
                var box = Box(form);
                box.ContextMenuMode = ChatBoxContextMenuMode.ForOutput;
                box.AppendText("some text ");
                box.InsertImage(Picture(Color.Red));
                GifBox picture = box.InsertImage(Picture(Color.Blue));
                Application.DoEvents();
                // Right click on text: the output menu, before any picture was clicked.
                box.Select(0, 0);
                Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                Assert.NotNull(box.ContextMenuStrip);
                ContextMenuStrip textMenu = box.ContextMenuStrip;
                // On the picture: the picture menu, which views that picture.
                Raise(picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                Assert.NotSame(textMenu, box.ContextMenuStrip);
                ContextMenuStrip imageMenu = box.ContextMenuStrip;
                // Back on text: not the stale picture's menu.
                box.Select(0, 0);
                Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                Assert.Same(textMenu, box.ContextMenuStrip);

                box.ContextMenuMode = ChatBoxContextMenuMode.ForInput;
                Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                // Input mode gives a third menu, unlike both the text and the picture menus.
                Assert.NotSame(textMenu, box.ContextMenuStrip);
                Assert.NotSame(imageMenu, box.ContextMenuStrip);
            }
        }

        [Fact]
        public void DoubleClickViewsThePictureAndDropsReportFiles()
        {
            using (var form = new Form { ClientSize = new Size(320, 220) })
            {
                var box = Box(form);
                box.AppendText("a");
                box.InsertImage(Picture(Color.Blue));
                box.AppendText(" b ");
                GifBox second = box.InsertImage(Picture(Color.Green));
                // Text typed before the pictures moves them.
                box.Select(0, 0);
                box.SelectedText = "typed ";
                Application.DoEvents();
                Raise(second, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 4, 4, 0));
                var viewer = Application.OpenForms.OfType<FrmPrintscreen>().Single();
                // The viewer lists every picture in the box and opens at the clicked one, index 1.
                Assert.Equal(2, viewer.ListImg.Count);
                Assert.Equal(1, viewer.Index);
                viewer.Close();

                string[] dropped = null;
                box.FileOrFolderDragDrop += files => dropped = files;
                // The paths are handed to the event as given and in order.
                var data = new DataObject(DataFormats.FileDrop, new[] { "/tmp/a.txt", "/tmp/dir" });
                Raise(box, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "/tmp/a.txt", "/tmp/dir" }, dropped);
            }
        }

        [Fact]
        public void TextBoxShowsItsWatermarkStatesIconAndLines()
        {
            using (var form = new Form { ClientSize = new Size(320, 220) })
            {
                var text = new SkinTextBox { Bounds = new Rectangle(0, 0, 200, 28), WaterText = "type here" };
                form.Controls.Add(text);
                form.Show();
                Application.DoEvents();
                var water = text.Controls.OfType<SkinWaterTextBox>().Single();
                Assert.Equal("type here", water.WaterText);
                // The watermark is drawn on white; any non-white pixel counts as drawn.
                var image = new Bitmap(water.Width, water.Height);
                using (var g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    water.DrawWaterText(g);
                }
                bool drawn = false;
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        drawn |= image.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
                Assert.True(drawn);

                Assert.False(text.Multiline);
                // Raising the height beyond one line switches the box to multiline.
                text.Height = 60;
                Assert.True(text.Multiline);

                int clicks = 0;
                text.Icon = Picture(Color.Red);
                text.IconIsButton = true;
                text.IconClick += (s, e) => clicks++;
                // The icon sits at the right end of the box, vertically centred.
                var icon = new Point(text.Width - 12, text.Height / 2);
                Raise(text, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, icon.X, icon.Y, 0));
                Raise(text, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, icon.X, icon.Y, 0));
                Assert.Equal(1, clicks);

                text.NormlBack = Picture(Color.Lime);
                text.StopState = StopStates.Normal;
                var shown = new Bitmap(text.Width, text.Height);
                text.DrawToBitmap(shown, new Rectangle(0, 0, text.Width, text.Height));
                Assert.Equal(Color.Lime.ToArgb(), shown.GetPixel(1, 1).ToArgb());
            }
        }
    }
}
