using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;
using static Tests.Ui;

namespace Tests.CCWinPart
{
    public class TabControlTests
    {
        class Tabs : SkinTabControl
        {
            /// <summary>
            /// A press is a down followed by an up at the same point, which is what the close
            /// button and the arrow react to.
            /// </summary>
            public void Press(Point at)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        static Tabs Show(Form form, DrawStyle style)
        {
            var tabs = new Tabs { DrawType = style, Bounds = new Rectangle(0, 0, 360, 200) };
            // Each page gets its own back colour so that the rendered pages can be told apart.
            for (int i = 0; i < 3; i++)
                tabs.TabPages.Add(new SkinTabPage { Text = "Page" + i, BackColor = i == 0 ? Color.White : i == 1 ? Color.Green : Color.Blue });
            form.Controls.Add(tabs);
            form.Show();
            Application.DoEvents();
            return tabs;
        }

        [Fact]
        public void ShowsPagesInBothStylesAndSwitchesWithAndWithoutTheSlide()
        {
            using (var form = new Form { ClientSize = new Size(400, 240) })
            {
                var tabs = Show(form, DrawStyle.Draw);
                Assert.NotNull(Render(tabs));
                tabs.DrawType = DrawStyle.Img;
                Assert.NotNull(Render(tabs));
                tabs.SelectedIndex = 1;
                Assert.Equal("Page1", tabs.SelectedTab.Text);
                // Without the slide, switching pages adds no control to the new page.
                Assert.Empty(tabs.SelectedTab.Controls);
                tabs.AnimationStart = true;
                tabs.Interval = 10;
                tabs.SelectedIndex = 2;
                // The slide covers the new page until it ends.
                Assert.Single(tabs.SelectedTab.Controls);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                // The message pump must run for the slide timer to fire. Five seconds keeps a
                // slide that never ends from hanging the test.
                while (tabs.SelectedTab.Controls.Count > 0 && watch.ElapsedMilliseconds < 5000)
                    Application.DoEvents();
                Assert.Empty(tabs.SelectedTab.Controls);
                Assert.Equal("Page2", tabs.SelectedTab.Text);
            }
        }

        [Fact]
        public void CloseButtonRaisesClosingThenClosedUnlessCancelled()
        {
            using (var form = new Form { ClientSize = new Size(400, 240) })
            {
                var tabs = Show(form, DrawStyle.Draw);
                tabs.PageCloseVisble = true;
                var events = new List<string>();
                bool cancel = true;
                tabs.TabePageClosing += (s, e) => { events.Add("closing " + e.ColseTabPage.Text); e.Cancel = cancel; };
                tabs.TabePageClosed += (s, e) => events.Add("closed " + e.ColseTabPage.Text);
                Rectangle header = tabs.GetTabRectClient(0);
                // The close box sits CloseRect.X in from the header's right edge. The extra 2
                // pixels move the press inside it.
                var close = new Point(header.Right - tabs.CloseRect.Width - tabs.CloseRect.X + 2, tabs.CloseRect.Y + header.Y + 2);
                // With the closing event cancelled, only "closing" is raised and all three pages
                // stay.
                tabs.Press(close);
                Assert.Equal(3, tabs.TabCount);
                cancel = false;
                tabs.Press(close);
                // Closing is raised on every press, but closed only follows the press that was not
                // cancelled.
                Assert.Equal(new[] { "closing Page0", "closing Page0", "closed Page0" }, events);
                Assert.Equal(2, tabs.TabCount);
                // Removing the first page shifts the rest down, so Page1 is now at index 0.
                Assert.Equal("Page1", tabs.TabPages[0].Text);
            }
        }

        [Fact]
        public void DropDownArrowOpensThePagesMenu()
        {
            using (var form = new Form { ClientSize = new Size(400, 240), StartPosition = FormStartPosition.Manual, Location = new Point(10, 10) })
            {
                var tabs = Show(form, DrawStyle.Img);
                tabs.PageArrowVisble = true;
                var menu = new ContextMenuStrip();
                menu.Items.Add("Item");
                // The arrow opens the selected page's own context menu.
                tabs.SelectedTab.ContextMenuStrip = menu;
                Rectangle header = tabs.GetTabRectClient(0);
                // The screen cursor is put on the same point as the simulated press.
                Cursor.Position = tabs.PointToScreen(new Point(header.Right - 4, header.Y + header.Height / 2));
                tabs.Refresh();
                tabs.Press(new Point(header.Right - 4, header.Y + header.Height / 2));
                tabs.Refresh();
                Assert.True(menu.Visible);
                menu.Close();
            }
        }

        [Fact]
        public void StretchedTabsShareTheWidth()
        {
            using (var form = new Form { ClientSize = new Size(400, 240) })
            {
                var tabs = Show(form, DrawStyle.Draw);
                tabs.ItemStretch = true;
                Rectangle first = tabs.GetTabRectClient(0), last = tabs.GetTabRectClient(2);
                Assert.Equal(tabs.Width / 3, first.Width);
                Assert.Equal(first.Width, last.Width);
                // With 360 pixels and three tabs, each tab is 120 wide and the third starts at
                // 240, but its rectangle is reported 2 pixels further left.
                Assert.Equal(2 * tabs.Width / 3, last.X + 2);
            }
        }

        [Fact]
        public void PlacesTheIconAndTextForEachPosition()
        {
            using (var form = new Form { ClientSize = new Size(400, 240) })
            {
                var tabs = Show(form, DrawStyle.Draw);
                var icon = new Bitmap(20, 20);
                using (var g = Graphics.FromImage(icon)) g.Clear(Color.Red);
                ((SkinTabPage)tabs.TabPages[1]).TabItemImage = icon;
                Rectangle header = tabs.GetTabRectClient(1);
                Func<int> iconX = () =>
                {
                    Bitmap shown = Render(tabs);
                    for (int x = header.Left; x < header.Right; x++)
                        for (int y = Math.Max(0, header.Top); y < header.Bottom; y++)
                            if (shown.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
                                return x;
                    return -1;
                };
                // Overlay (the default) draws the icon in the middle of the header.
                int overlay = iconX();
                // The 20 pixel icon has to lie fully inside the header, at least 5 pixels clear of
                // either edge.
                Assert.InRange(overlay, header.Left + 5, header.Right - 25);
                tabs.PageImagePosition = ePageImagePosition.Left;
                int left = iconX();
                tabs.PageImagePosition = ePageImagePosition.Right;
                int right = iconX();
                Assert.True(left >= header.Left && left < overlay);
                Assert.True(right > overlay);
            }
        }
    }
}
