using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinControl;
using Xunit;
using static Tests.Ui;

namespace Tests.CCWinPart
{
    public class ControlsTests
    {
        /// <summary>
        /// Keeps the message loop running, so painting and timers proceed during the wait.
        /// </summary>
        static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void HorizontalScrollBarStepsPagesRepeatsAndDrags()
        {
            using (var form = new Form())
            {
                var bar = new SkinHScrollBar { Bounds = new Rectangle(0, 0, 200, 16) };
                form.Controls.Add(bar);
                form.Show();
                // x 190 is on the right arrow, which steps by 1.
                Raise(bar, "OnMouseDown", 190, 8);
                Raise(bar, "OnMouseUp", 190, 8);
                Assert.Equal(1, bar.Value);
                // x 150 is on the track right of the thumb, which pages by 10: 1 becomes 11.
                Raise(bar, "OnMouseDown", 150, 8);
                Raise(bar, "OnMouseUp", 150, 8);
                Assert.Equal(11, bar.Value);

                // Held on the track, each tick of the bar's timer repeats the step until the thumb
                // covers the pointer: 71. The ticks are raised here, as the timer would.
                Raise(bar, "OnMouseDown", 150, 8);
                // Private fields read by name, so the repeat timer can be driven without waiting
                // for it.
                var inner = (WLScrollBar)typeof(SkinScrollBarBase).GetField("bar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bar);
                var timer = (Timer)typeof(WLScrollBar).GetField("MouseDownWatchTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inner);
                Assert.True(timer.Enabled);
                for (int i = 0; i < 10; i++)
                    typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
                Raise(bar, "OnMouseUp", 150, 8);
                Assert.Equal(71, bar.Value);
                // Releasing the mouse stops the repeat timer.
                Assert.False(timer.Enabled);

                int start = bar.Value;
                // The press point follows the thumb's position for the current value: x 118 at
                // value 71.
                Raise(bar, "OnMouseDown", 17 + start + 30, 8);
                Raise(bar, "OnMouseMove", 180, 8);
                Raise(bar, "OnMouseUp", 180, 8);
                // Dragging past the end clamps the value to the maximum of 100.
                Assert.Equal(100, bar.Value);
                // Negative values clamp to 0.
                bar.Value = -5;
                Assert.Equal(0, bar.Value);
                Assert.Equal(Color.FromArgb(240, 240, 240).ToArgb(), Render(bar).GetPixel(100, 8).ToArgb());
            }
        }

        class Button : WLButtonBase
        {
            public int Clicks;
            public Button(Control owner) : base(owner) { }
            protected override void OnClick(EventArgs e) { Clicks++; }
        }

        [Fact]
        public void WindowlessButtonTracksStatesAndClicksOnlyInside()
        {
            var owner = new Panel { Size = new Size(100, 100) };
            // The windowless button takes its mouse input from its owner's events.
            var button = new Button(owner) { Bounds = new Rectangle(10, 10, 20, 20) };
            Raise(owner, "OnMouseMove", 15, 15);
            Assert.Equal(SkinButtonState.Hover, button.State);
            Raise(owner, "OnMouseDown", 15, 15);
            Raise(owner, "OnMouseMove", 50, 50);
            Assert.Equal(SkinButtonState.PressLeave, button.State);
            Raise(owner, "OnMouseMove", 15, 15);
            Assert.Equal(SkinButtonState.Pressed, button.State);
            Raise(owner, "OnMouseUp", 15, 15);
            Assert.Equal(SkinButtonState.Hover, button.State);
            // A press outside followed by a release inside is not a click, so the count stays 1.
            Raise(owner, "OnMouseDown", 50, 50);
            Raise(owner, "OnMouseUp", 15, 15);
            Assert.Equal(1, button.Clicks);
        }

        [Fact]
        public void TrackBarPaintsItsStylesAndKeepsTheCallersHsl()
        {
            var bar = new SkinTrackBar { Size = new Size(120, 30), Maximum = 100, Value = 50 };
            // At value 50 of 100, x 30 lies in the filled part of the default bar.
            Color middle = Render(bar).GetPixel(30, 15);
            Assert.True(middle.R > middle.B && middle.A > 0);
            var hsl = new HSL(240, 0.8, 0.5);
            bar.HSL = hsl;
            // Assigning HSL leaves the caller's object unchanged.
            Assert.Equal(0.8, hsl.Saturation, 3);
            Assert.Equal(0.8, bar.HSL.Saturation, 3);
            Color blue = Render(bar).GetPixel(100, 15);
            Assert.True(blue.B > blue.R);
            bar.BarStyle = HSLTrackBarStyle.Opacity;
            Assert.NotEqual(blue, Render(bar).GetPixel(100, 15));
            bar.BarStyle = HSLTrackBarStyle.Img;
            bar.BackRectangle = new Rectangle(1, 1, 1, 1);
            bar.Track = new Bitmap(20, 6);
            using (var g = Graphics.FromImage(bar.Track)) g.Clear(Color.Lime);
            // Near the track's start: libgdiplus leaves the far part of a wide stretch undrawn.
            Assert.Equal(Color.Lime.ToArgb(), Render(bar).GetPixel(10, 15).ToArgb());
            // A press near the right end jumps to the maximum.
            Raise(bar, "OnMouseDown", 115, 15);
            Assert.Equal(100, bar.Value);
        }

        [Fact]
        public void NumericUpDownPaintsItsSkinnedButtons()
        {
            using (var form = new Form())
            {
                var box = new SkinNumericUpDown { Location = new Point(5, 5), Width = 80 };
                form.Controls.Add(box);
                form.Show();
                Application.DoEvents();
                // The spin buttons are painted through their subclassed window, so the screen shows them.
                Control buttons = box.Controls[0];
                Point up = buttons.PointToScreen(new Point(buttons.Width / 2, 3));
                // The pointer is moved well away first, so the normal look is sampled before the
                // hover look.
                Cursor.Position = new Point(up.X + 200, up.Y + 200);
                var shot = new Bitmap(1, 1);
                Color fill = Color.Empty;
                // Up to 20 tries of 100 ms, because painting reaches the screen asynchronously.
                for (int i = 0; i < 20 && !(fill.B > fill.R); i++)
                {
                    Pump(100);
                    using (var g = Graphics.FromImage(shot)) g.CopyFromScreen(up, Point.Empty, new Size(1, 1));
                    fill = shot.GetPixel(0, 0);
                }
                Assert.True(fill.B > fill.R, fill.ToString());

                // Under the pointer the up button takes its lighter hover look.
                Cursor.Position = up;
                Color hover = fill;
                for (int i = 0; i < 20 && hover.R <= fill.R; i++)
                {
                    buttons.Invalidate();
                    Pump(100);
                    using (var g = Graphics.FromImage(shot)) g.CopyFromScreen(up, Point.Empty, new Size(1, 1));
                    hover = shot.GetPixel(0, 0);
                }
                Assert.True(hover.R > fill.R, fill + " " + hover);
            }
        }

        /// <summary>
        /// Reads the delegate stored under a private static event key in the control's handler
        /// list.
        /// </summary>
        static Delegate Handler(Control control, string name)
        {
            object key = typeof(Control).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var list = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            return list[key];
        }

        [Fact]
        public void MonthCalendarTurnsPagesShowsHoverAndSetsThePicker()
        {
            var picker = new SkinDateTimePicker();
            var calendar = new SkinMonthCalendar(picker);
            Control header = calendar.Controls["lblUpYear"];
            string shown = header.Text;
            Control cell = SkinMonthCalendar.FindControl(calendar, "SkinLabel41");
            // Cell 41 is the last of a 7x6 grid, column 6 and row 5: (1 + 25 * 6, 47 + 18 * 5) =
            // (151, 137).
            Assert.Equal(new Point(1 + 25 * 6, 47 + 18 * 5), cell.Location);
            Raise(calendar.Controls["lblUpMonth"], "OnClick", 0, 0);
            // The month buttons change the header, and the opposite button changes it back.
            Assert.NotEqual(shown, header.Text);
            Raise(calendar.Controls["lblDowmMonth"], "OnClick", 0, 0);
            Assert.Equal(shown, header.Text);

            Control day = calendar.Controls["SkinLabel20"];
            var date = (DateTime)day.Tag;
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(day, new object[] { EventArgs.Empty });
            // Dates are shown as year-month-day without leading zeros.
            Assert.EndsWith(date.Year + "-" + date.Month + "-" + date.Day, calendar.Controls["lblTime"].Text);
            Raise(day, "OnMouseClick", 2, 2);
            Assert.Equal(date.Year + "-" + date.Month + "-" + date.Day, picker.text);
            // The last cell always shows a day of the next month (grey): it picks that date.
            var next = (DateTime)calendar.Controls["SkinLabel41"].Tag;
            Raise(calendar.Controls["SkinLabel41"], "OnMouseClick", 2, 2);
            Assert.Equal(next.Year + "-" + next.Month + "-" + next.Day, picker.text);
            Raise(calendar.Controls["btn_today"], "OnClick", 0, 0);
            Assert.Equal(DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day, picker.text);
            // The event key field has a different name in Mono than in .NET.
            string key = Type.GetType("Mono.Runtime") != null ? "MouseClickEvent" : "EventMouseClick";
            // One click handler per day cell, so page turns do not add handlers again.
            Assert.Single(Handler(day, key).GetInvocationList());

            // The picker disposes its drop-down, and the calendar in it, with itself.
            var form = new Form();
            var dropping = new SkinDateTimePicker();
            form.Controls.Add(dropping);
            form.Show();
            dropping.SkinDropDown();
            var drop = (ToolStripDropDown)typeof(SkinDateTimePicker).GetField("dropDown", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dropping);
            Control shownCalendar = ((ToolStripControlHost)drop.Items[0]).Control;
            form.Dispose();
            Assert.True(shownCalendar.IsDisposed);
        }

        [Fact]
        public void PushPanelExpandsAndCollapsesItemsByCaptionClick()
        {
            var panel = new SkinPushPanel { Size = new Size(150, 200) };
            var first = new PushPanelItem { Text = "One" };
            var second = new PushPanelItem { Text = "Two" };
            panel.Controls.Add(first);
            panel.Controls.Add(second);
            panel.PerformLayout();
            // Captions are 24 pixels high, and items stack one under another.
            Assert.Equal(24, first.Height);
            Assert.Equal(24, second.Top);
            PushPanelItem clicked = null;
            panel.ItemCaptionClick += (s, e) => clicked = e.Item;
            Raise(second, "OnMouseDown", 20, 10);
            Raise(second, "OnMouseUp", 20, 10);
            Assert.Same(second, clicked);
            Assert.True(second.IsExpanded);
            // Expanding fills the rest of the panel: 200 - 24 = 176.
            Assert.Equal(200 - 24, second.Height);
            Assert.NotNull(Render(panel));
            second.Collapse();
            Assert.Equal(24, second.Height);
        }
    }
}
