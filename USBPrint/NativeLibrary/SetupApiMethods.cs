using System;
using System.Runtime.InteropServices;
namespace NativeLibrary
{
	/// <summary>
	/// The device list returned by SetupDiGetClassDevsA must be released with
	/// SetupDiDestroyDeviceInfoList after all enumeration is done, or the list leaks.
	/// </summary>
	internal static class SetupApiMethods
	{
		/// <summary>
		/// The ANSI entry point is called directly, so the enumerator string is marshalled as ANSI
		/// to match it.
		/// </summary>
		[DllImport("setupapi.dll", CharSet = CharSet.Ansi)]
		public static extern IntPtr SetupDiGetClassDevsA(ref Guid classGuid, [MarshalAs(UnmanagedType.LPTStr)] string enumerator, IntPtr hwndParent, USBPrint.DICFG flags);
		// Destroys whole list of handles in device information list.
		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern Int32 SetupDiDestroyDeviceInfoList(IntPtr lpInfoSet);
		/// <summary>
		/// Проходит по списку устройств прочитаных через <see cref="SetupDiGetClassDevsA"/>.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern bool SetupDiEnumDeviceInterfaces(IntPtr hDevInfo, UInt32 memberIndex, ref Guid classGuid, UInt32 index, ref USBPrint.DeviceInterfaceData deviceInterfaceData);
		// Get extended device interface information
		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr DeviceInfoSet, ref USBPrint.DeviceInterfaceData DeviceInterfaceData, IntPtr DeviceInterfaceDetailData, UInt32 DeviceInterfaceDetailDataSize, ref UInt32 RequiredSize, IntPtr DeviceInfoData);
		// Second call gets it all
		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr DeviceInfoSet, ref USBPrint.DeviceInterfaceData DeviceInterfaceData, ref USBPrint.DeviceInterfaceDetailData DeviceInterfaceDetailData, UInt32 DeviceInterfaceDetailDataSize, ref UInt32 RequiredSize, IntPtr DeviceInfoData);
		/// <summary>
		/// Отображает информацию о регистре устройства
		/// </summary>
		[DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool SetupDiGetDeviceRegistryProperty(IntPtr DeviceInfoSet, ref USBPrint.SP_DEVINFO_DATA DeviceInfoData, USBPrint.SPDRP Property, out UInt32 PropertyRegDataType, byte[] PropertyBuffer, Int32 PropertyBufferSize, out Int32 RequiredSize);
		/// <summary>
		/// Enumerates the handles in a device information set.
		/// </summary>
		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern bool SetupDiEnumDeviceInfo(IntPtr lpInfoSet, Int32 index, ref USBPrint.SP_DEVINFO_DATA lpStructInfoData);
	}
}
