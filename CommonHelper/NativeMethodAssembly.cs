/*
 * Exposes kernel32 entry points for loading a native library, finding an exported function by
 * name, and releasing the library handle.
 */
#region

using System;
using System.Runtime.InteropServices;
using System.Security;

#endregion

namespace CommonHelper
{
    public static class NativeMethodAssembly
    {
        /// <summary>
        /// dwFlags selects Windows loading options, and hFile is reserved by Windows and should be
        /// IntPtr.Zero.
        /// </summary>
        [DllImport("kernel32.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr LoadLibraryEx(string dllFilePath,
            IntPtr hFile,
            uint dwFlags);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpLibFileName);

        [DllImport("kernel32.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FreeLibrary(IntPtr hLib);

        /// <summary>
        /// DLL export names are ANSI strings, which is why methodName is marshalled with
        /// CharSet.Ansi.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetProcAddress(IntPtr hLibrary,
            string methodName);
    }
}
