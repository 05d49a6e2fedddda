/*
 * Binds the kernel32 calls that open a device by path and close the raw handle it returns;
 * CreateFile's enum arguments are marshalled as 32-bit values.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
namespace NativeFileApi
{
	/// <summary>
	/// This attribute skips the unmanaged-code permission stack walk on every call into these
	/// bindings.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static class NativeMethods
	{
		/// <summary>
		/// On failure CreateFile returns -1 rather than zero, and SetLastError keeps the cause
		/// readable through Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr CreateFile([MarshalAs(UnmanagedType.LPTStr)] string filename, [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileAccess access, [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileShare share, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileMode creationDisposition, USBPrint.NativeFileFlag flagsAndAttributes, IntPtr templateFile);
		// Used to release WIN32 UNMANAGED RESOURCES
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern Int32 CloseHandle(IntPtr hObject);
	}
}
