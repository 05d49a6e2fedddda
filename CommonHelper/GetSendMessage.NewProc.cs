using System;

namespace CommonHelper
{
    public partial class GetSendMessage
    {
        /// <summary>A window procedure.</summary>
        public delegate int NewProc(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
    }
}
