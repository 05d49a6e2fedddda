using System.IO;
using System.Linq;
using System.Text;
using USBPrint;
using Xunit;

namespace Tests.USBPrintPart
{
    public class UsbPrintTests
    {
        [Fact]
        public void ListsTheAttachedPrinterWithItsVidAndPid()
        {
            // Exactly one attached printer is expected.
            var printer = Assert.Single(new UsbPrint().GetPrinters());
            Assert.Equal("usbprint", printer.Service);
            Assert.Equal(DeviceStatus.Connect, printer.Status);
            string vid = null, pid = null;
            WindowsUSB.GetDeviceVidAndPid(printer.DevicePath, ref vid, ref pid);
            Assert.Equal(printer.VendorID, vid);
            Assert.Equal(printer.ProductID, pid);
            Assert.Equal(printer.DevicePath, WindowsUSB.FindDevice(vid, pid).DevicePath);
        }

        [Fact]
        public void TellsWhetherTheConfiguredPrinterIsOnline()
        {
            var usb = new UsbPrint();
            // With no Printer set, the state is offline.
            Assert.False(usb.GetPrinterOnlineState());
            usb.Printer = usb.GetPrinters()[0].DevicePath;
            Assert.True(usb.GetPrinterOnlineState());
            // An id with vendor and product 0000, which no attached device has.
            usb.Printer = @"\\?\usb#vid_0000&pid_0000#none#{a5dcbf10-6530-11d2-901f-00c04fb951ed}";
            Assert.False(usb.GetPrinterOnlineState());
        }

        [Fact]
        public void SendsBytesAndTextToThePrinterUnchanged()
        {
            string dir = TestDir.NewStubDir();
            var usb = new UsbPrint();
            usb.Printer = usb.GetPrinters()[0].DevicePath;
            Assert.True(usb.sendDataToUsb(new byte[] { 0x1B, 0x40 }));
            // "\\n" is a backslash and an n; the expected bytes hold a real newline in its place.
            usb.Print("收款 12.50 元\\n");
            // A backslash that is not followed by n stays as it is.
            usb.Print(@"D:\q");
            var expected = new byte[] { 0x1B, 0x40 }.Concat(Encoding.GetEncoding("GB2312").GetBytes("收款 12.50 元\n" + @"D:\q"));
            Assert.Equal(expected, File.ReadAllBytes(Assert.Single(Directory.GetFiles(dir))));

            usb.Printer = "not attached";
            Assert.False(usb.sendDataToUsb(new byte[] { 1 }));
        }
    }
}
