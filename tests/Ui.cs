using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Helpers the tests share: waiting, raising a control's events, drawing it.</summary>
    public static class Ui
    {
        /// <summary>
        /// Polls every 50 ms, for up to 15 seconds by default.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds) Thread.Sleep(50);
            // Checked once more, so a condition that came true during the last sleep still counts.
            return done();
        }

        /// <summary>Calls the control's protected On... method, as its window would.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // Looked up on Control, yet a subclass's override still runs, because the call is
            // virtual.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public static void Raise(Control control, string method, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Raise(control, method, new MouseEventArgs(button, 1, x, y, 0));
        }

        public static Bitmap Render(Control control)
        {
            var image = new Bitmap(control.Width, control.Height);
            // The caller owns the bitmap and must dispose it.
            control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
            return image;
        }
    }
}
