using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GradientControls;
using OskKeyboard;
using OskKeyboard.NativeMethods;
using Xunit;

namespace Tests.OskKeyboardPart
{
    public class OskKeyboardTests
    {
        /// <summary>
        /// These are virtual-key codes, and each on-screen button keeps its code in Level.
        /// </summary>
        const short Shift = 0x10, Ctrl = 0x11, Caps = 0x14, A = 0x41;

        [DllImport("user32.dll")]
        static extern uint SendInput(uint count, byte[] inputs, int size);

        static OskKeyboardForm Show()
        {
            var form = new OskKeyboardForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        static GradientButton[] Keys(Form form, short code)
        {
            // Shift has two buttons, so lookups return arrays.
            return form.Controls.OfType<GradientButton>().Where(b => b.Level == code).ToArray();
        }

        static string[] Input(string dir)
        {
            string log = Path.Combine(dir, "input.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>One INPUT, as a physical device gives it to the system: keyboard (type 1) or mouse (type 0).</summary>
        static void Physical(int type, int first, int second, int flags)
        {
            // INPUT is 40 bytes on 64-bit and 28 on 32-bit. The union follows the 4-byte type
            // field, padded to pointer size.
            int size = IntPtr.Size == 8 ? 40 : 28, union = IntPtr.Size;
            var input = new byte[size];
            BitConverter.GetBytes(type).CopyTo(input, 0);
            if (type == 1)
            {
                // KEYBDINPUT holds wVk, then wScan, then dwFlags at +4; flag 2 is KEYEVENTF_KEYUP.
                BitConverter.GetBytes((short)first).CopyTo(input, union);
                BitConverter.GetBytes(flags).CopyTo(input, union + 4);
            }
            else
            {
                // MOUSEINPUT holds dx, dy and mouseData, then dwFlags at +12; 0x2 is left button
                // down and 0x8 is right button down.
                BitConverter.GetBytes(first).CopyTo(input, union);
                BitConverter.GetBytes(second).CopyTo(input, union + 4);
                BitConverter.GetBytes(flags).CopyTo(input, union + 12);
            }
            SendInput(1, input, size);
        }

        [Fact]
        public void ShowsTheKeysAtTheBottomCentreAndCloses()
        {
            var form = Show();
            Assert.Equal(78, form.Controls.OfType<GradientButton>().Count());
            Rectangle area = Screen.GetWorkingArea(form);
            // The keyboard is centred horizontally and flush with the bottom of the working area.
            Assert.Equal(new Point(area.X + (area.Width - form.Width) / 2, area.Bottom - form.Height), form.Location);
            Assert.True(form.TopMost);
            // A close that a handler cancels keeps the keyboard and its hook; the next one closes it.
            CancelEventHandler keep = (s, e) => e.Cancel = true;
            form.Closing += keep;
            form.Close();
            Assert.False(form.IsDisposed);
            form.Closing -= keep;
            form.Close();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ClickingAKeyTypesItAndLatchesModifiers()
        {
            string dir = TestDir.NewStubDir();
            var form = Show();
            try
            {
                var a = Keys(form, A).Single();
                a.PerformClick();
                // The input log shows key codes in hex: 41 is A.
                Assert.Equal(new[] { "key 41 down", "key 41 up" }, Input(dir));
                Assert.Equal("a", a.Text);

                Keys(form, Shift)[0].PerformClick();
                // A clicked Shift is latched down rather than released, and every Shift button
                // shows it.
                Assert.Equal("key 10 down", Input(dir).Last());
                Assert.All(Keys(form, Shift), key => Assert.True(key.Pressed));
                Assert.Equal("A", a.Text);
                a.PerformClick();
                Keys(form, Shift)[1].PerformClick();
                // A is typed while Shift is held, and clicking the other Shift button releases it.
                Assert.Equal(new[] { "key 41 down", "key 41 up", "key 10 up" }, Input(dir).Skip(3));
                Assert.All(Keys(form, Shift), key => Assert.False(key.Pressed));
                Assert.Equal("a", a.Text);

                Keys(form, Ctrl)[0].PerformClick();
            }
            finally
            {
                form.Close();
            }
            // A latched key is released when the keyboard closes.
            Assert.Equal(new[] { "key 11 down", "key 11 up" }, Input(dir).Skip(6));
        }

        [Fact]
        public void MirrorsThePhysicalKeyboardThroughTheHook()
        {
            TestDir.NewStubDir();
            var form = Show();
            try
            {
                var caps = Keys(form, Caps).Single();
                var a = Keys(form, A).Single();
                bool capsOn = caps.Pressed;
                Physical(1, Caps, 0, 0);
                // A key down alone changes nothing; the state follows on key up (flag 2).
                Assert.Equal(capsOn, caps.Pressed);
                Physical(1, Caps, 0, 2);
                Assert.NotEqual(capsOn, caps.Pressed);
                Assert.Equal(capsOn ? "a" : "A", a.Text);

                // Left shift lights both shift keys while it is held; with caps lock letters go lower case.
                Physical(1, 0xA0, 0, 0);
                Assert.All(Keys(form, Shift), key => Assert.True(key.Pressed));
                Assert.Equal(capsOn ? "A" : "a", a.Text);
                Physical(1, 0xA0, 0, 2);
                Assert.All(Keys(form, Shift), key => Assert.False(key.Pressed));
                // Toggle caps lock back so the machine's caps state is left as it was found.
                Physical(1, Caps, 0, 0);
                Physical(1, Caps, 0, 2);
                Assert.Equal(capsOn, caps.Pressed);

                // The refresh message reads the keys' state again.
                caps.Pressed = !capsOn;
                // WndProc is protected, so it is reached by reflection; 0x0403 is WM_USER + 3.
                typeof(OskKeyboardForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { Message.Create(form.Handle, 0x0403, IntPtr.Zero, IntPtr.Zero) });
                Assert.Equal(capsOn, caps.Pressed);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void KeepsTheFocusOffTheKeyboardButNotOffItsTitleBar()
        {
            var form = Show();
            try
            {
                // -20 is GWL_EXSTYLE and 0x08000000 is WS_EX_NOACTIVATE.
                Func<bool> noActivate = () => (NativeApi.GetWindowLong(form.Handle, -20) & 0x08000000) != 0;
                // A left press on the keys keeps the window from taking focus. One on the title
                // bar, 2 px below the top, lets it activate.
                Physical(0, form.Left + 30, form.Bottom - 10, 0x2);
                Assert.True(noActivate());
                Physical(0, form.Left + 30, form.Top + 2, 0x2);
                Assert.False(noActivate());
                // Right clicks are not followed.
                Physical(0, form.Left + 30, form.Bottom - 10, 0x8);
                Assert.False(noActivate());
            }
            finally
            {
                form.Close();
            }
        }
    }
}
