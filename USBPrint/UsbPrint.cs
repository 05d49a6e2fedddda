/*
 * Sends text to a USB printer picked by device path. Printer must hold a DevicePath from
 * GetPrinters. Each status check or print enumerates devices again through WindowsUSB, matches
 * that path exactly, and writes GB2312 bytes in one open, write and close cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace USBPrint
{
  public class UsbPrint
  {
    private const string PrintSuffix = "";

    public string Printer;
    Encoding encoding;
    public List<USBDevice> GetPrinters()
    {
      var devices = WindowsUSB.GetAllUsbDevices();
      // Devices whose service property could not be read keep a null Service and are left out.
      return devices?.Where(o => o.Service == "usbprint")?.ToList();
    }

    public bool GetPrinterOnlineState()
    {
      if (string.IsNullOrWhiteSpace(Printer))
        return false;
      try
      {
        var devices = GetPrinters();
        var device = devices != null ? devices.Find((o) => o.DevicePath == Printer) : null;

        return device != null;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Returns false when no printer matches or any step throws; errors while closing are swallowed
    /// so they cannot replace the result.
    /// </summary>
    public bool sendDataToUsb(byte[] data)
    {
      USBDevice device = null;
      try
      {
        device = GetPrinters()?.Find((o) => o.DevicePath == Printer);
        if (device != null)
        {
          device.Open();
          device.Write(data);
          return true;
        }
        else
        {
          return false;
        }
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        try
        {
          if (device != null)
          {
            device.Close();
            device.Dispose();
          }
        }
        catch (Exception)
        { }
      }
    }

    public UsbPrint()
    {
      encoding = Encoding.GetEncoding("GB2312");
    }

    public void Print(string model)
    {
      if (string.IsNullOrWhiteSpace(model))
        return;

      model = model + PrintSuffix;
      // Escape sequences such as \n are expanded after the suffix is added, so the suffix may
      // contain them too; a text with a backslash that starts no escape is sent as it is.
      try
      {
        model = Regex.Unescape(model);
      }
      catch (ArgumentException)
      {
      }
      // The bool from sendDataToUsb is dropped, so a failed print goes unreported.
      sendDataToUsb(encoding.GetBytes(model));
    }
  }
}
