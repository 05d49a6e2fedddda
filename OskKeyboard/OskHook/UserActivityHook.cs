using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OskKeyboard.NativeMethods;

namespace OskHook
{
    /// <summary>A key event from the global hook.</summary>
    public class KeyExEventArgs : KeyEventArgs
    {
        public KeyExEventArgs(Keys keyData) : base(keyData)
        {
        }
    }

    /// <summary>A mouse event from the global hook, Location in screen coordinates.</summary>
    public class MouseExEventArgs : MouseEventArgs
    {
        public MouseExEventArgs(MouseButtons button, int x, int y) : base(button, 1, x, y, 0)
        {
        }
    }

    /// <summary>
    /// A global keyboard and mouse hook (SetWindowsHookEx WH_KEYBOARD_LL and WH_MOUSE_LL): raises
    /// KeyDown and KeyUp for every key and MouseActivity for every mouse button event.
    /// </summary>
    public class UserActivityHook
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WH_MOUSE_LL = 14;
        private static readonly EventKey keyDownKey = new EventKey();
        private static readonly EventKey keyUpKey = new EventKey();
        private static readonly EventKey mouseKey = new EventKey();
        private readonly EventSet events = new EventSet();
        private NativeApi.HookProc keyboardProc;
        private NativeApi.HookProc mouseProc;
        private IntPtr keyboardHook;
        private IntPtr mouseHook;

        public event EventHandler<KeyExEventArgs> KeyDown
        {
            add { events.Add(keyDownKey, value); }
            remove { events.Remove(keyDownKey, value); }
        }

        public event EventHandler<KeyExEventArgs> KeyUp
        {
            add { events.Add(keyUpKey, value); }
            remove { events.Remove(keyUpKey, value); }
        }

        public event EventHandler<MouseExEventArgs> MouseActivity
        {
            add { events.Add(mouseKey, value); }
            remove { events.Remove(mouseKey, value); }
        }

        public void Start()
        {
            // The delegates are kept in fields so they live as long as the hooks.
            keyboardProc = KeyboardHookProc;
            mouseProc = MouseHookProc;
            IntPtr module = Marshal.GetHINSTANCE(typeof(UserActivityHook).Module);
            keyboardHook = NativeApi.SetWindowsHookEx(WH_KEYBOARD_LL, keyboardProc, module, 0);
            mouseHook = NativeApi.SetWindowsHookEx(WH_MOUSE_LL, mouseProc, module, 0);
        }

        public void Stop()
        {
            if (keyboardHook != IntPtr.Zero)
                NativeApi.UnhookWindowsHookEx(keyboardHook);
            if (mouseHook != IntPtr.Zero)
                NativeApi.UnhookWindowsHookEx(mouseHook);
            keyboardHook = mouseHook = IntPtr.Zero;
        }

        /// <summary>lParam is a KBDLLHOOKSTRUCT, whose first field is the virtual-key code.</summary>
        private IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                int message = wParam.ToInt32();
                var e = new KeyExEventArgs((Keys)Marshal.ReadInt32(lParam));
                // WM_KEYDOWN, WM_SYSKEYDOWN; WM_KEYUP, WM_SYSKEYUP
                if (message == 0x100 || message == 0x104)
                    events.Raise(keyDownKey, this, e);
                else if (message == 0x101 || message == 0x105)
                    events.Raise(keyUpKey, this, e);
            }
            return NativeApi.CallNextHookEx(keyboardHook, nCode, wParam, lParam);
        }

        /// <summary>lParam is an MSLLHOOKSTRUCT, whose first field is the screen point.</summary>
        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                int message = wParam.ToInt32();
                // WM_LBUTTONDOWN/UP, WM_RBUTTONDOWN/UP
                MouseButtons button = message == 0x201 || message == 0x202 ? MouseButtons.Left
                    : message == 0x204 || message == 0x205 ? MouseButtons.Right : MouseButtons.None;
                if (button != MouseButtons.None)
                    events.Raise(mouseKey, this, new MouseExEventArgs(button, Marshal.ReadInt32(lParam), Marshal.ReadInt32(lParam, 4)));
            }
            return NativeApi.CallNextHookEx(mouseHook, nCode, wParam, lParam);
        }
    }
}
