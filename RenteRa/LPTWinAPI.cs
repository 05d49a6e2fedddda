using System;
using System.Runtime.InteropServices;

namespace RenteRa
{
    /// <summary>kernel32 file functions on a parallel port, with the handle as an int.</summary>
    public static class LPTWinAPI
    {
        /// <summary>
        /// CreateFile returns -1 on failure, and the cause must be read with
        /// Marshal.GetLastWin32Error right after the call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// A true result can still report fewer bytes written than requested.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(int hObject);
    }
}
