using System;
using System.Drawing;

namespace CommonHelper
{
    public static partial class GdiHelper
    {
        /// <summary>The brush of the highlight frame: a solid brush of the system highlight colour.</summary>
        static IntPtr CreateBrushHandle()
        {
            return WinAPI.CreateSolidBrush(ColorTranslator.ToWin32(SystemColors.Highlight));
        }
    }
}
