using System;
using System.Runtime.InteropServices;

namespace CCWin.SkinControl
{
    /// <summary>A mouse event seen by the global hook.</summary>
    public enum ButtonStatus
    {
        MouseMove,
        LeftDown,
        LeftUp,
        RightDown,
        RightUp,
    }

    public class MHookEventArgs : EventArgs
    {
        public MHookEventArgs(ButtonStatus button)
        {
            MButton = button;
        }

        public ButtonStatus MButton { get; private set; }
    }

    /// <summary>A global low-level mouse hook (SetWindowsHookEx WH_MOUSE_LL) reporting moves, button presses and releases.</summary>
    public class MouseHook
    {
        public delegate void MHookEventHandler(object sender, MHookEventArgs e);

        private const int WH_MOUSE_LL = 14;
        private CCWin.Win32.NativeMethods.HookProc hookProc;
        private IntPtr hook;

        public event MHookEventHandler MHookEvent;

        public void SetHook()
        {
            hookProc = HookCallback;
            hook = CCWin.Win32.NativeMethods.SetWindowsHookEx(WH_MOUSE_LL, hookProc, Marshal.GetHINSTANCE(typeof(MouseHook).Module), 0);
        }

        public void UnHook()
        {
            if (hook != IntPtr.Zero)
                CCWin.Win32.NativeMethods.UnhookWindowsHookEx(hook);
            hook = IntPtr.Zero;
        }

        private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && MHookEvent != null)
            {
                // WM_MOUSEMOVE, WM_LBUTTONDOWN, WM_LBUTTONUP, WM_RBUTTONDOWN, WM_RBUTTONUP
                switch (wParam.ToInt32())
                {
                    case 0x200: MHookEvent(this, new MHookEventArgs(ButtonStatus.MouseMove)); break;
                    case 0x201: MHookEvent(this, new MHookEventArgs(ButtonStatus.LeftDown)); break;
                    case 0x202: MHookEvent(this, new MHookEventArgs(ButtonStatus.LeftUp)); break;
                    case 0x204: MHookEvent(this, new MHookEventArgs(ButtonStatus.RightDown)); break;
                    case 0x205: MHookEvent(this, new MHookEventArgs(ButtonStatus.RightUp)); break;
                }
            }
            return CCWin.Win32.NativeMethods.CallNextHookEx(hook, nCode, wParam, lParam);
        }
    }
}
