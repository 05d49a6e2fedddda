/*
 * Holds Win32 window-style bit flags as static long fields, all assigned once in the static
 * constructor. Single flags are set first, and the combined styles are then ORed from them, so the
 * combined values depend on the earlier assignments. Several names share one value, so a test for
 * one flag also matches its alias.
 */
namespace CommonHelper
{
    public class GWL_STYLE
    {
        public static readonly long WS_BORDER;
        public static readonly long WS_CAPTION;
        public static readonly long WS_CHILD;
        public static readonly long WS_CHILDWINDOW;
        public static readonly long WS_CLIPCHILDREN;
        public static readonly long WS_CLIPSIBLINGS;
        public static readonly long WS_DISABLED;
        public static readonly long WS_DLGFRAME;
        public static readonly long WS_GROUP;
        public static readonly long WS_HSCROLL;
        public static readonly long WS_ICONIC;
        public static readonly long WS_MAXIMIZE;
        public static readonly long WS_MAXIMIZEBOX;
        public static readonly long WS_MINIMIZE;
        public static readonly long WS_MINIMIZEBOX;
        public static readonly long WS_OVERLAPPED;
        public static readonly long WS_OVERLAPPEDWINDOW;
        public static readonly long WS_POPUP;
        public static readonly long WS_POPUPWINDOW;
        public static readonly long WS_SIZEBOX;
        public static readonly long WS_SYSMENU;
        public static readonly long WS_TABSTOP;
        public static readonly long WS_THICKFRAME;
        public static readonly long WS_TILED;
        public static readonly long WS_TILEDWINDOW;
        public static readonly long WS_VISIBLE;
        public static readonly long WS_VSCROLL;

        public GWL_STYLE()
        {
        }

        static GWL_STYLE()
        {
            WS_BORDER = 8388608;
            WS_CAPTION = 12582912;
            // WS_CHILD and WS_CHILDWINDOW hold the same bit. Likewise WS_ICONIC equals
            // WS_MINIMIZE, WS_GROUP equals WS_MINIMIZEBOX, WS_TABSTOP equals WS_MAXIMIZEBOX,
            // WS_SIZEBOX equals WS_THICKFRAME, and WS_TILED equals WS_OVERLAPPED.
            WS_CHILD = 1073741824;
            WS_CHILDWINDOW = 1073741824;
            WS_CLIPCHILDREN = 33554432;
            WS_CLIPSIBLINGS = 67108864;
            WS_DISABLED = 134217728;
            WS_DLGFRAME = 4194304;
            WS_GROUP = 131072;
            WS_HSCROLL = 1048576;
            WS_ICONIC = 536870912;
            WS_MAXIMIZE = 16777216;
            WS_MAXIMIZEBOX = 65536;
            WS_MINIMIZE = 536870912;
            WS_MINIMIZEBOX = 131072;
            WS_OVERLAPPED = 0;
            // Casting to long keeps this top 32-bit flag positive: 2147483648.
            WS_POPUP = (long)2147483648;
            WS_SIZEBOX = 262144;
            WS_SYSMENU = 524288;
            WS_TABSTOP = 65536;
            WS_THICKFRAME = 262144;
            WS_TILED = 0;
            WS_VISIBLE = 268435456;
            WS_VSCROLL = 2097152;
            // These lines must stay after the single flags. A readonly static read before its
            // assignment is still 0 and would drop out of the OR. WS_OVERLAPPED is 0 and adds no
            // bits.
            WS_OVERLAPPEDWINDOW = WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU | WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX;
            // Worked value: 2147483648 | 8388608 | 524288 = 2156396544.
            WS_POPUPWINDOW = WS_POPUP | WS_BORDER | WS_SYSMENU;
            WS_TILEDWINDOW = WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU | WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX;
        }
    }
}
