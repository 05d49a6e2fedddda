/*
 * Lists present USB device interfaces through SetupAPI and builds a USBDevice for each one whose
 * path can be read. For each interface it gets the path, parses vendor and product IDs from it,
 * then reads the description and service registry properties into a shared 1024-byte buffer. The
 * device info set is freed in a finally block, even when parsing throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace USBPrint
{
  public class WindowsUSB
  {
    public static Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("{A5DCBF10-6530-11D2-901F-00C04FB951ED}");
    /// <summary>
    /// A one-element char array holds '\0', so TrimEnd strips the UTF-16 null terminators from
    /// registry strings.
    /// </summary>
    private static readonly char[] charsToTrim = new char[1];

    public static List<USBDevice> GetAllUsbDevices()
    {
      var result = new List<USBDevice>();

      IntPtr deviceInfoSet = NativeLibrary.SetupApiMethods.SetupDiGetClassDevsA(ref GUID_DEVINTERFACE_USB_DEVICE, (string)null, IntPtr.Zero, (DICFG.PRESENT | DICFG.DEVICEINTERFACE));

      try
      {
        var deviceInterfaceData = new DeviceInterfaceData();
        deviceInterfaceData.Size = Marshal.SizeOf(deviceInterfaceData);
        // Enumeration stops at the first index where SetupDiEnumDeviceInterfaces returns false;
        // the same index is then passed to SetupDiEnumDeviceInfo.
        for (int i = 0; NativeLibrary.SetupApiMethods.SetupDiEnumDeviceInterfaces(deviceInfoSet, 0, ref GUID_DEVINTERFACE_USB_DEVICE, (uint)i, ref deviceInterfaceData); i++)
        {
          var devicePath = GetDevicePath(deviceInfoSet, ref deviceInterfaceData);
          if (!string.IsNullOrEmpty(devicePath))
          {
            USBDevice usbDevice = new USBDevice();
            usbDevice.Status = DeviceStatus.Connect;
            usbDevice.DevicePath = devicePath;
            string vid = null, pid = null;
            GetDeviceVidAndPid(devicePath, ref vid, ref pid);
            usbDevice.VendorID = vid;
            usbDevice.ProductID = pid;

            var devData = new SP_DEVINFO_DATA();
            devData.cbSize = (uint)Marshal.SizeOf(devData);
            int requiredSize = 1024;
            if (NativeLibrary.SetupApiMethods.SetupDiEnumDeviceInfo(deviceInfoSet, i, ref devData))
            {
              byte[] name = new byte[requiredSize];
              uint type;
              int size;
              if (NativeLibrary.SetupApiMethods.SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref devData, SPDRP.DeviceDesc, out type, name, requiredSize, out size))
              {
                string deviceDesc = BytesToStr(name, size);
                if (!string.IsNullOrEmpty(deviceDesc))
                {
                  usbDevice.Description = deviceDesc;
                }
              }
              if (NativeLibrary.SetupApiMethods.SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref devData, SPDRP.Service, out type, name, requiredSize, out size))
              {
                string service = BytesToStr(name, size);
                if (!string.IsNullOrEmpty(service))
                {
                  usbDevice.Service = service;
                }
              }
            }

            result.Add(usbDevice);
          }
        }
      }
      finally
      {
        NativeLibrary.SetupApiMethods.SetupDiDestroyDeviceInfoList(deviceInfoSet);
      }

      return result;
    }

    public static void GetDeviceVidAndPid(string strDevicePath, ref string vid, ref string pid)
    {
      string strTemp = strDevicePath.Remove(0, strDevicePath.IndexOf('#')).Split('#')[1];
      vid = strTemp.Split('&')[0].Split('_')[1];
      pid = strTemp.Split('&')[1].Split('_')[1];
    }

    public static USBDevice FindDevice(string vid, string pid)
    {
      if (string.IsNullOrEmpty(vid))
        return null;

      if (string.IsNullOrEmpty(pid))
        return null;

      // Matching is an exact, case-sensitive string comparison against the parsed IDs, and the
      // first match wins.
      return GetAllUsbDevices().FirstOrDefault(x => x.VendorID == vid && x.ProductID == pid);
    }

    private static string GetDevicePath(IntPtr deviceInfoSet, ref DeviceInterfaceData deviceInterfaceData)
    {
      uint size = 0;
      // The first call, with no buffer, only reports the needed size; if it succeeds instead, no
      // path is returned.
      if (NativeLibrary.SetupApiMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, IntPtr.Zero, 0, ref size, IntPtr.Zero))
        return null;

      var detailData = new DeviceInterfaceDetailData();
      detailData.Size = 5;
      if (NativeLibrary.SetupApiMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, ref detailData, size, ref size, IntPtr.Zero))
        return detailData.DevicePath;

      return null;
    }

    private static string BytesToStr(object value, int nValues)
    {
      // Sizes of two bytes or fewer give an empty string; for example, usbprint plus its
      // terminator is 18 bytes and decodes, after trimming, to usbprint.
      if (nValues > 2)
      {
        return Encoding.Unicode.GetString((byte[])value, 0, nValues).TrimEnd(charsToTrim);
      }
      return "";
    }
  }
}
