using System;
using System.Runtime.InteropServices;

namespace OskKeyboard.NativeMethods
{
    /// <summary>The user32 functions the keyboard calls, as Windows declares them.</summary>
    public static class NativeApi
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetMessageExtraInfo();

        /// <summary>
        /// cbSize must be Marshal.SizeOf(typeof(KeyInput)). The call returns how many inputs were
        /// inserted, and 0 when they were blocked, with the reason available from GetLastError.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint SendInput(uint nInputs, InputNative.KeyInput[] pInputs, int cbSize);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A negative result (high bit set) means the key is down, and the low bit holds the toggle
        /// state.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);

        /// <summary>
        /// The delegate passed to SetWindowsHookEx must stay referenced until UnhookWindowsHookEx,
        /// or the collector can free it while Windows still calls it.
        /// </summary>
        public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
    }
}

namespace OskKeyboard.KeyCodes
{
    /// <summary>Windows' values: virtual-key codes, KEYEVENTF_KEYUP, GWL_EXSTYLE, WS_EX_NOACTIVATE, WM_SETFOCUS.</summary>
    public static class KeyCodeTable
    {
        /// <summary>
        /// When this flag is absent from Flags, the event is a key press.
        /// </summary>
        public const uint KEYEVENTF_KEYUP = 0x02;
        public const int GWL_EXSTYLE = -20;
        /// <summary>
        /// In the extended style, this stops a click from activating the window, so focus stays
        /// with the application receiving the keys.
        /// </summary>
        public const int WS_EX_NOACTIVATE = 0x08000000;
        public const int WM_SETFOCUS = 0x07;
        /// <summary>
        /// The generic Shift, Control and Alt codes differ from the left and right codes below, and
        /// the one sent decides what hooks and the target see.
        /// </summary>
        public const short ShiftKey = 0x10;
        public const short ControlKey = 0x11;
        public const short AltKey = 0x12;
        public const short LeftWinKey = 0x5B;
        public const short RightWinKey = 0x5C;
        public const short LeftShiftKey = 0xA0;
        public const short RightShiftKey = 0xA1;
        public const short LeftControlKey = 0xA2;
        public const short RightControlKey = 0xA3;
        public const short LeftAltKey = 0xA4;
        public const short RightAltKey = 0xA5;
    }
}

namespace OskKeyboard.InputNative
{
    /// <summary>INPUT of type INPUT_KEYBOARD; the padding gives the union MOUSEINPUT's size.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KeyInput
    {
        public uint Type;
        public KeyboardInput Keyboard;
        /// <summary>
        /// With this padding the struct is 28 bytes on 32-bit and 40 on 64-bit, which is INPUT's
        /// size on each and what SendInput checks against cbSize.
        /// </summary>
        private uint padding1;
        private uint padding2;
    }

    /// <summary>KEYBDINPUT.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KeyboardInput
    {
        public short KeyCode;
        public short ScanCode;
        public uint Flags;
        public uint Time;
        public IntPtr ExtraInfo;
    }
}
