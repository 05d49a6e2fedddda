using System;
using System.Runtime.InteropServices;

namespace CommonHelper {
    /// <summary>
    /// Finds two windows through chains of class-name lookups and sends each a grid of pointer-move
    /// messages across its client area, prompting it to redraw its icons.
    /// </summary>
    public class TaskBarUtil {
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowText);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out WindowRect lpRect);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// The main area and the overflow area are handled independently; a zero handle from either
        /// lookup only skips that area.
        /// </summary>
        public static void RefreshNotification() {
            IntPtr notificationArea = GetNotificationArea();
            if (notificationArea != IntPtr.Zero) {
                RedrawNotificationIcons(notificationArea);
            }
            IntPtr overflowArea = GetNotificationOverflowArea();
            if (overflowArea != IntPtr.Zero) {
                RedrawNotificationIcons(overflowArea);
            }
        }

        /// <summary>
        /// A client rect starts at 0,0, so Right and Bottom are width and height; a 100x40 area
        /// gets 20 columns by 8 rows, or 160 messages.
        /// </summary>
        private static void RedrawNotificationIcons(IntPtr notificationArea) {
            WindowRect rect;
            GetClientRect(notificationArea, out rect);
            for (int x = 0; x < rect.Right; x += 5) {
                for (int y = 0; y < rect.Bottom; y += 5) {
                    // 0x0200 is WM_MOUSEMOVE; lParam packs y into the high word and x into the low
                    // word, so x=10, y=5 gives 0x0005000A.
                    SendMessage(notificationArea, 0x0200, 0, (y << 16) + x);
                }
            }
        }

        /// <summary>
        /// Walks four levels of child windows, each found by a class name from the resource
        /// strings; the last step passes null text so any title matches.
        /// </summary>
        static IntPtr GetNotificationArea() {
            IntPtr windowsApp = FindWindowEx(IntPtr.Zero, IntPtr.Zero, (string)LookupString(1774), string.Empty);
            IntPtr workArea = FindWindowEx(windowsApp, IntPtr.Zero, (string)LookupString(1804), string.Empty);
            IntPtr shellTray = FindWindowEx(workArea, IntPtr.Zero, (string)LookupString(1834), string.Empty);
            IntPtr notificationArea = FindWindowEx(shellTray, IntPtr.Zero, (string)LookupString(1854), null);
            return notificationArea;
        }

        /// <summary>
        /// Uses the same final class name as the main area, but under a different top-level window.
        /// </summary>
        static IntPtr GetNotificationOverflowArea() {
            IntPtr windowsApp = FindWindowEx(IntPtr.Zero, IntPtr.Zero, (string)LookupString(1888), string.Empty);
            IntPtr overflowArea = FindWindowEx(windowsApp, IntPtr.Zero, (string)LookupString(1854), null);
            return overflowArea;
        }

        internal static object LookupString(int index) {
            return Localization.ResourceStrings.ujyKrtMOih(index);
        }

        /// <summary>
        /// Matches the Win32 RECT layout, with four ints in left, top, right, bottom order, which
        /// GetClientRect fills.
        /// </summary>
        private struct WindowRect {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
