using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;
using static Tests.Ui;

namespace Tests.CCWinPart
{
    public class CaptureTests
    {
        [DllImport("user32.dll")]
        static extern uint SendInput(uint count, byte[] inputs, int size);

        /// <summary>A left press as the mouse gives it to the system, seen by the global mouse hook.</summary>
        static void PressMouse(int flags = 0x2)
        {
            // INPUT is 40 bytes on a 64-bit process and 28 on a 32-bit one. The zeroed type field
            // selects a mouse input with no movement.
            int size = IntPtr.Size == 8 ? 40 : 28;
            var input = new byte[size];
            // dwFlags follows the type field (padded to pointer size) and three 4-byte fields:
            // offset 20 on 64-bit, 16 on 32-bit.
            BitConverter.GetBytes(flags).CopyTo(input, IntPtr.Size + 12);
            SendInput(1, input, size);
        }

        /// <summary>A pixel of the red pen (antialiased over the black screen).</summary>
        static bool Reddish(Color c)
        {
            // Thresholds rather than exact red, because the pen is antialiased.
            return c.R > 60 && c.G < 30 && c.B < 30;
        }

        /// <summary>
        /// Reads a private field of the capture form by name; a renamed field fails here.
        /// </summary>
        static T Field<T>(FrmCapture form, string name)
        {
            return (T)typeof(FrmCapture).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Click(Control control)
        {
            Raise(control, "OnClick", EventArgs.Empty);
        }

        static void Drag(Control control, Point from, Point to)
        {
            Raise(control, "OnMouseDown", from.X, from.Y);
            Raise(control, "OnMouseMove", to.X, to.Y);
            Raise(control, "OnMouseUp", to.X, to.Y);
        }

        static FrmCapture Open(out ImageProcessBox box)
        {
            var capture = new FrmCapture();
            capture.Show();
            Application.DoEvents();
            // The overlay starts at the screen origin, so screen and form coordinates match.
            Assert.Equal(Point.Empty, capture.Location);
            // The form waits, disabled, for the first press the global hook reports.
            Assert.False(capture.Enabled);
            PressMouse();
            Assert.True(capture.Enabled);
            box = Field<ImageProcessBox>(capture, "imageProcessBox");
            // Dragging from (100, 100) to (300, 250) selects 200x150 at (100, 100).
            Drag(box, new Point(100, 100), new Point(300, 250));
            return capture;
        }

        [Fact]
        public void SelectsARegionDrawsUndoesAndHandsOnThePicture()
        {
            ImageProcessBox box;
            FrmCapture capture = Open(out box);
            Assert.True(box.IsDrawed);
            Assert.Equal(new Rectangle(100, 100, 200, 150), box.SelectedRectangle);
            Assert.True(Field<Panel>(capture, "mainPanel").Visible);

            Click(Field<ToolButton>(capture, "btnRectangle"));
            // The palette is a hidden image (a blank placeholder), so shapes keep the first colour, red.
            Assert.Equal(Color.Red, Field<ColorBox>(capture, "colorBox").SelectedColor);
            Drag(box, new Point(120, 120), new Point(200, 200));
            // Drawing a shape inside the selection must not move the selection.
            Assert.Equal(new Rectangle(100, 100, 200, 150), box.SelectedRectangle);
            // The layer is in selection coordinates. (20, 50) is screen (120, 150), on the left
            // edge of the rectangle.
            Assert.True(Reddish(capture.BmpLayerCurrent.GetPixel(20, 50)));

            Click(Field<ToolButton>(capture, "pinButton"));
            // After this button the rectangle's edge pixel is gone.
            Assert.False(Reddish(capture.BmpLayerCurrent.GetPixel(20, 50)));

            Click(Field<ToolButton>(capture, "btnEllipse"));
            // Tool buttons exclude each other.
            Assert.False(Field<ToolButton>(capture, "btnRectangle").IsSelected);
            // In selection coordinates the ellipse spans (50, 50) to (150, 130), so its top point
            // is (100, 50).
            Drag(box, new Point(150, 150), new Point(250, 230));
            // Read before finishing, because finishing disposes the form.
            Bitmap picture = capture.BmpLayerCurrent;

            Click(Field<ToolButton>(capture, "textButton"));
            Assert.Equal(DialogResult.OK, capture.DialogResult);
            Assert.True(capture.IsDisposed);
            Assert.Equal(new Size(200, 150), picture.Size);
            Assert.True(Reddish(picture.GetPixel(100, 50)));
        }

        [Fact]
        public void HighlightsTheWindowUnderThePointerBeforeASelection()
        {
            // A borderless window at known bounds, so the framed rectangle equals its bounds
            // exactly.
            using (var other = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(60, 50, 200, 120) })
            {
                other.Show();
                var capture = new FrmCapture();
                capture.Show();
                Application.DoEvents();
                // A move (no press) while the overlay waits, disabled: the window under the pointer is framed.
                Cursor.Position = new Point(100, 100);
                PressMouse(0x1);
                Assert.Equal(other.Bounds, Field<ImageProcessBox>(capture, "imageProcessBox").Rectangle);
                capture.Close();
            }
        }

        [Fact]
        public void PlacesTextOpensTheEditorAndRefusesTheHiddenSaveFilter()
        {
            ImageProcessBox box;
            FrmCapture capture = Open(out box);
            var text = Field<TextBox>(capture, "inputTextBox");
            Click(Field<ToolButton>(capture, "printButton"));
            Click(Field<ToolButton>(capture, "btnBrush"));
            Raise(box, "OnMouseDown", 150, 160);
            Assert.True(text.Visible);
            // The text takes the size chosen with the size buttons.
            Assert.Equal(14f, text.Font.Size);
            Assert.Equal(new Point(150, 160), text.Location);

            // The save dialog's filter is a hidden string: its placeholder is not a filter.
            var save = Assert.Throws<TargetInvocationException>(() =>
                typeof(FrmCapture).GetMethod("OnSaveClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(capture, new object[] { null, EventArgs.Empty }));
            Assert.IsType<ArgumentException>(save.InnerException);

            Click(Field<ToolButton>(capture, "rotateButton"));
            // This button cancels the capture and opens the editor, whose width is the selection's
            // 200 plus 40.
            Assert.Equal(DialogResult.Cancel, capture.DialogResult);
            var editor = Application.OpenForms.OfType<FrmOut>().Single();
            Assert.Equal(200 + 40, editor.Width);
            editor.Close();
        }
    }
}
