using System;
using System.Runtime.InteropServices;

namespace USBPrint
{
    /// <summary>Access rights of CreateFile (winnt.h).</summary>
    [Flags]
    public enum NativeFileAccess : uint
    {
        FILE_READ_DATA = 0x1,
        FILE_WRITE_DATA = 0x2,
        FILE_APPEND_DATA = 0x4,
        FILE_READ_EA = 0x8,
        FILE_WRITE_EA = 0x10,
        FILE_READ_ATTRIBUTES = 0x80,
        FILE_WRITE_ATTRIBUTES = 0x100,
        READ_CONTROL = 0x20000,
        SYNCHRONIZE = 0x100000,
    }

    /// <summary>Share mode of CreateFile.</summary>
    public enum NativeFileShare : uint
    {
        /// <summary>
        /// With share mode 0, no other open of the device succeeds while this handle stays open.
        /// </summary>
        NONE = 0,
    }

    /// <summary>Creation disposition of CreateFile.</summary>
    public enum NativeFileMode : uint
    {
        OPEN_EXISTING = 3,
    }

    /// <summary>Flags and attributes of CreateFile.</summary>
    public enum NativeFileFlag : uint
    {
        FILE_FLAG_OVERLAPPED = 0x40000000,
    }

    /// <summary>DIGCF_* flags of SetupDiGetClassDevs.</summary>
    [Flags]
    public enum DICFG
    {
        PRESENT = 0x2,
        DEVICEINTERFACE = 0x10,
    }

    /// <summary>SPDRP_* device registry properties.</summary>
    public enum SPDRP : uint
    {
        DeviceDesc = 0x0,
        Service = 0x4,
    }

    public enum DeviceStatus
    {
        Connect,
        Open,
        Close,
    }

    /// <summary>SP_DEVICE_INTERFACE_DATA.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceInterfaceData
    {
        /// <summary>
        /// Size must be set to Marshal.SizeOf of this struct before it is passed to a SetupDi call,
        /// or the call fails.
        /// </summary>
        public int Size;
        public Guid InterfaceClassGuid;
        public uint Flags;
        public IntPtr Reserved;
    }

    /// <summary>SP_DEVICE_INTERFACE_DETAIL_DATA_A.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DeviceInterfaceDetailData
    {
        /// <summary>
        /// cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA_A is the header size, 5 in a 32-bit process
        /// and 8 in a 64-bit one, not the size of this whole struct.
        /// </summary>
        public int Size;
        /// <summary>
        /// With 256 bytes including the terminator, paths longer than 255 characters are cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DevicePath;
    }
}
