using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl;
using CCWin.Win32;
using Xunit;

namespace Tests.CCWinPart
{
    public class FormTests
    {
        class SkinnedForm : TalteNiaMain
        {
            /// <summary>
            /// Any value other than "down" or "move" is sent as a mouse release.
            /// </summary>
            public void Mouse(string what, Point at)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
                if (what == "down") OnMouseDown(e);
                else if (what == "move") OnMouseMove(e);
                else OnMouseUp(e);
            }
        }

        static Point Centre(Rectangle r)
        {
            // Integer halves: a 21 pixel wide box at X 0 gives a centre X of 10.
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void SkinnedFormPaintsShapesMovesAndHandlesItsCaptionButtons()
        {
            // Manual start position makes the form keep the (50, 50) location, which the drag
            // check below depends on.
            var form = new SkinnedForm { Text = "Main", Size = new Size(300, 200), StartPosition = FormStartPosition.Manual, Location = new Point(50, 50) };
            form.Show();
            Application.DoEvents();
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            // The top-left corner lies outside the window region while the centre is inside, so
            // the form is drawn with a cut shape rather than a plain rectangle.
            Assert.False(form.Region.IsVisible(0, 0));
            Assert.True(form.Region.IsVisible(150, 100));
            var image = new Bitmap(300, 200);
            form.DrawToBitmap(image, new Rectangle(0, 0, 300, 200));
            // The caption is painted in the renderer's caption colour.
            Assert.Equal(form.Renderer is SkinFormProfessionalRenderer ? 255 : 0, image.GetPixel(150, 2).A);

            // Dragging the caption moves the form.
            Cursor.Position = new Point(150, 60);
            // The screen cursor and the event point both move by (20, 30), so the form goes from
            // (50, 50) to (70, 80).
            form.Mouse("down", new Point(100, 10));
            Cursor.Position = new Point(170, 90);
            form.Mouse("move", new Point(120, 40));
            form.Mouse("up", new Point(120, 40));
            Assert.Equal(new Point(70, 80), form.Location);

            // Close, maximize and minimize from right to left; maximizing needs a window manager under X.
            Assert.True(form.ControlBoxBounds(ControlBoxStyle.Minimize).Right <= form.ControlBoxBounds(ControlBoxStyle.Maximize).Left);
            // Hit testing the centre of a caption button's bounds must return that button.
            Assert.Equal(ControlBoxStyle.Maximize, form.ControlBoxAt(Centre(form.ControlBoxBounds(ControlBoxStyle.Maximize))));
            // A point low on the left edge is below the caption, so no button is hit there.
            Assert.Equal(ControlBoxStyle.None, form.ControlBoxAt(new Point(5, 100)));
            Point close = Centre(form.ControlBoxBounds(ControlBoxStyle.Close));
            form.Mouse("down", close);
            form.Mouse("up", close);
            // A press and release on the close button closes and disposes the form.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ReadyThemesApplyTheirSettings()
        {
            using (var vs = new Skin_VS())
            {
                Assert.Equal(35, vs.CaptionHeight);
                Assert.Equal(Color.FromArgb(0x2a, 0x3a, 0x56), vs.BackColor);
                Assert.True(vs.ShowSystemMenu);
                // The caption button images are hidden resources: blank placeholders of the buttons' size.
                Assert.Equal(vs.CloseBoxSize, vs.CloseNormlBack.Size);
                vs.Show();
                Application.DoEvents();
                var image = new Bitmap(vs.Width, vs.Height);
                vs.DrawToBitmap(image, new Rectangle(Point.Empty, vs.Size));
                // The caption is painted in the theme's caption colours.
                Assert.Equal(Color.FromArgb(214, 219, 233).ToArgb(), image.GetPixel(vs.Width / 2, 20).ToArgb());
                int style = NativeMethods.GetWindowLong(vs.Handle, -16);
                // Both style bits must be set. A match on only one of them fails the test.
                Assert.Equal(0x80000 | 0x20000, style & (0x80000 | 0x20000));
                vs.Close();
            }
            using (var dev = new Skin_DevExpress())
            {
                Assert.Equal(30, dev.CaptionHeight);
                Assert.True(dev.TitleCenter);
                Assert.Equal(Color.FromArgb(0, 144, 198), dev.BorderColor);
            }
        }

        class TestBox : MessageBoxForm
        {
            public string Press;

            /// <summary>
            /// Showing the box modelessly keeps the test from blocking in a modal loop.
            /// </summary>
            protected override DialogResult DoShowDialog(IWin32Window owner)
            {
                Show();
                Application.DoEvents();
                var buttons = Controls.OfType<SkinButton>().ToArray();
                // Character 3 is what Ctrl+C produces. The box answers it by copying its caption
                // and text to the clipboard.
                OnKeyPress(new KeyPressEventArgs('\u0003'));
                buttons.Single(b => b.Text == Press).PerformClick();
                return DialogResult;
            }
        }

        [Fact]
        public void MessageBoxReturnsThePressedButtonAndCopiesItsText()
        {
            var box = new TestBox { Press = "S3" };
            var args = new MessageBoxArgs { Caption = "Title", Text = "Body text", Buttons = MessageBoxButtons.YesNoCancel, Icon = SystemIcons.Information };
            // The button captions are hidden strings: Yes, No and Cancel read S6, S3 and S1.
            Assert.Equal(DialogResult.No, box.ShowMessageBoxDialog(args));
            // Key preview lets the form see Ctrl+C before the focused button does.
            Assert.True(box.KeyPreview);
            Assert.Equal("Title" + Environment.NewLine + Environment.NewLine + "Body text", Clipboard.GetText());

            var ok = new TestBox { Press = "S4" };
            Assert.Equal(DialogResult.OK, ok.ShowMessageBoxDialog(new MessageBoxArgs { Caption = "c", Text = "t", Buttons = MessageBoxButtons.OK }));
        }

        [Fact]
        public void ToolTipOpacityStaysBetweenZeroAndOne()
        {
            var tip = new SkinToolTip(new System.ComponentModel.Container()) { Opacity = 0.5 };
            // A value outside 0 to 1 is rejected and the earlier 0.5 is kept.
            Assert.Throws<ArgumentOutOfRangeException>(() => tip.Opacity = 2);
            Assert.Throws<ArgumentOutOfRangeException>(() => tip.Opacity = -0.1);
            Assert.Equal(0.5, tip.Opacity);
        }
    }
}
