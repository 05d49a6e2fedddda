using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonHelper;
using CommonHelper.SingleClass;
using Xunit;

namespace Tests.CommonHelperPart
{
    /// <summary>Jobs that end in Windows calls, answered here by stubs/win32.</summary>
    public class WindowsTests
    {
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [Fact]
        public void CreatesListsAndDeletesShortcuts()
        {
            string dir = TestDir.New();
            Assert.True(ShortCutManager.CreateShortCut(dir, "Foo", "/opt/foo/foo.exe"));
            // A null filter lists every shortcut in the folder; Single also proves that creating
            // wrote exactly one.
            var found = Assert.Single(ShortCutManager.GetAllShortCut(dir, null));
            Assert.Equal("Foo", found.Name);
            Assert.Equal("/opt/foo/foo.exe", found.FileTargetPath);
            // A filter entry of "foo" keeps this shortcut, and one that matches nothing drops it.
            Assert.Single(ShortCutManager.GetAllShortCut(dir, new[] { "foo" }));
            Assert.Empty(ShortCutManager.GetAllShortCut(dir, new[] { "zzz" }));
            Assert.True(ShortCutManager.DeleteDesktopShortCut(found));
            Assert.Empty(Directory.GetFiles(dir));
            // Here the all-users desktop resolves to the Desktop folder under HOME.
            Assert.Equal(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Desktop"), ShortCutManager.GetAllUsersDesktopFolderPath());
        }

        [Fact]
        public void ReceivesCopyDataStringsUntilStopped()
        {
            var window = new IntPtr(0x5151);
            var receiver = new GetSendMessage(window);
            string received = null;
            int count = 0;
            receiver.GetMessageEvent += (s, e) => { received = e.Name; count++; };

            IntPtr data = Marshal.StringToHGlobalAnsi("hello 123");
            // COPYDATASTRUCT holds a pointer-sized tag, an int byte count and a data pointer. Each
            // gets a pointer-sized slot, so the data pointer sits at 2 * IntPtr.Size (16 on
            // 64-bit).
            IntPtr copy = Marshal.AllocHGlobal(3 * IntPtr.Size);
            Marshal.WriteIntPtr(copy, IntPtr.Zero);
            // 10 bytes: the nine characters of "hello 123" plus the terminating zero.
            Marshal.WriteInt32(copy, IntPtr.Size, 10);
            Marshal.WriteIntPtr(copy, 2 * IntPtr.Size, data);
            // 74 is WM_COPYDATA (0x4A).
            SendMessage(window, 74, IntPtr.Zero, copy);
            Assert.Equal("hello 123", received);
            // Only the counted bytes are read.
            Marshal.WriteInt32(copy, IntPtr.Size, 5);
            SendMessage(window, 74, IntPtr.Zero, copy);
            Assert.Equal("hello", received);

            // After Stop the third message raises no event, so the count stays at 2.
            receiver.Stop();
            SendMessage(window, 74, IntPtr.Zero, copy);
            Assert.Equal(2, count);
        }

        [Fact]
        public void HighlightsARectangleAndLeavesNoFrameBehind()
        {
            string log = Path.Combine(TestDir.NewStubDir(), "screen.log");
            // Each drawing call adds one line to screen.log, and no file means nothing has been
            // drawn yet.
            Func<string[]> draws = () => File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            using (var highlight = new HighlightingManager())
            {
                highlight.Target = new Rectangle(10, 20, 100, 50);
                Assert.Equal("PatBlt 10 20 100 50 005A0049", Assert.Single(draws()));
                // One blink takes the frame off again.
                var watch = Stopwatch.StartNew();
                // Pump messages for up to 5 s so the blink timer can fire and draw over the frame
                // again.
                while (draws().Length < 2 && watch.ElapsedMilliseconds < 5000)
                    Application.DoEvents();
                highlight.IsContinueHight(false);
                Assert.Equal(2, draws().Length);
                // Switching mode clears the area under the rule it was drawn with: nothing to erase.
                highlight.SelectionMode = true;
                Assert.Equal(2, draws().Length);
                // Setting a target draws once and clearing it erases once: two more lines, four in
                // all.
                highlight.Target = new Rectangle(5, 5, 40, 40);
                highlight.Target = Rectangle.Empty;
                Assert.Equal(4, draws().Length);
            }
        }

        [Fact]
        public void TrayHelpersFindNoTrayHere()
        {
            TaskBarUtil.RefreshNotification();
            var tray = new NotifyIconRectangle();
            tray.GetIconInfo();
            Assert.Equal(0, tray.MyIcon.Width);
            var icon = new IconInfo { PositionX = 1050, PositionY = 10, Width = 24, Height = 24 };
            // The icon spans 1050..1074 by 10..34 with both far edges inside: 1050 + 24 = 1074
            // hits, 1075 misses.
            Assert.True(icon.InIconRect(new Point(1074, 34)));
            Assert.False(icon.InIconRect(new Point(1075, 20)));
        }

        [Fact]
        public void LoadsANativeLibraryAndFindsAFunction()
        {
            IntPtr lib = NativeMethodAssembly.LoadLibrary("libc.so.6");
            Assert.NotEqual(IntPtr.Zero, lib);
            Assert.NotEqual(IntPtr.Zero, NativeMethodAssembly.GetProcAddress(lib, "getpid"));
            // An unknown symbol or library gives IntPtr.Zero instead of throwing.
            Assert.Equal(IntPtr.Zero, NativeMethodAssembly.GetProcAddress(lib, "no_such_function"));
            NativeMethodAssembly.FreeLibrary(lib);
            Assert.Equal(IntPtr.Zero, NativeMethodAssembly.LoadLibrary("no-such-library.so"));
        }
    }
}
