/*
 * Hooks a given window so that its copy-data messages are turned into strings and raised through
 * GetMessageEvent. The constructor lets message 74 through the message filter and swaps the window
 * procedure for newProc, keeping the old one in OldProc. newProc reads the payload, raises the
 * event and then passes every message on to the old procedure. Stop puts the old procedure back
 * and removes the filter entry, and must run before this object is released.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CommonHelper
{
    public partial class GetSendMessage
    {
        #region 所需接口和结构

        //接受WM_COPYDATA消息类
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// Sender-defined value; cbData is the byte count of the buffer at lpData.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
        [DllImport("user32", EntryPoint = "ChangeWindowMessageFilter")]
        static extern bool ChangeWindowMessageFilter(uint message, int flags);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        static extern int SetWindowLongA(IntPtr hWnd, int nIndex, NewProc newProc);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        static extern int SetLongPtr(IntPtr hWnd, int nIndex, int procAddress);
        [DllImport("user32.dll", EntryPoint = "CallWindowProc")]
        static extern int CallWindowProc(int lpPrevWndFunc, IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        #endregion
        public event EventHandler<ResolveEventArgs> GetMessageEvent;
        #region 全局变量
        private int MSGFLT_ADD = 1;
        private int MSGFLT_REMOVE = 2;
        /// <summary>
        /// Address of the replaced window procedure; zero means none was stored, and Stop then
        /// leaves the procedure alone.
        /// </summary>
        private int OldProc;
        /// <summary>
        /// Holding the delegate in a field keeps it alive while native code calls it through its
        /// pointer.
        /// </summary>
        private NewProc GetMsg;
        private IntPtr hProc;

        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetSendMessage(IntPtr handle)
        {
            hProc = handle;

            //允许getMsg接受数据
            ChangeWindowMessageFilter(74, MSGFLT_ADD);

            //替换handle的Proc为自定义NewProc事件
            GetMsg = new NewProc(newProc);
            OldProc = SetWindowLongA(GetHandle(), -4, GetMsg);//挂入信息处理过程(handle)                            
        }
        //去挂钩
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // Restores the procedure only if one was recorded, but the filter entry is removed in
            // either case.
            if (OldProc != 0 && GetHandle() != IntPtr.Zero)
            {
                SetLongPtr(GetHandle(), -4, OldProc);//恢复数据处理过程，取消挂钩
            }
            ChangeWindowMessageFilter(74, MSGFLT_REMOVE);//停止getMsg接受数据
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int newProc(IntPtr a, int msg, int wParam, IntPtr lParam)
        {
            if (msg == 74)
            {
                // lParam points to the sender's COPYDATASTRUCT, and its cbData bytes at lpData are
                // read as an ANSI string, a closing null dropped.
                COPYDATASTRUCT getMsg = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));

                if (GetMessageEvent != null)            
                {
                    // Sender is null, and the decoded text travels as the Name of the
                    // ResolveEventArgs.
                    GetMessageEvent(null, new ResolveEventArgs(Marshal.PtrToStringAnsi(getMsg.lpData, getMsg.cbData).TrimEnd('\0')));//发射数据
                }
            }
            // Every message, 74 included, still reaches the original procedure.
            return CallWindowProc(OldProc, a, msg, wParam, lParam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IntPtr GetHandle()
        {
            return hProc;
        }
    }
}
