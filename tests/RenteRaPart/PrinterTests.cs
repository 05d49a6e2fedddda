using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GlobalParams;
using RenteRa;
using Tests.GlobalParamsPart;
using Xunit;

namespace Tests.RenteRaPart
{
    public class PrinterTests
    {
        [Fact]
        public void PrintsTextToANetworkPrinter()
        {
            // Port 0 lets the system pick a free port, which is reused below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var printer = new NetPrinterHelper { Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port } };
            Assert.True(printer.Open());
            using (var client = listener.AcceptTcpClient())
            {
                // The text carries \x1B as four characters, and Print turns it into the byte 0x1B.
                Assert.True(printer.Print("Hi\\x1B@\n", Encoding.ASCII));
                // Close before reading: CopyTo below returns only once the connection ends.
                Assert.True(printer.Close());
                var received = new MemoryStream();
                client.GetStream().CopyTo(received);
                Assert.Equal(new byte[] { 0x48, 0x69, 0x1B, 0x40, 0x0A }, received.ToArray());
            }
            listener.Stop();
            // Nothing sent: no printer set, or nobody listening.
            Assert.False(new NetPrinterHelper().Print(new byte[] { 1 }));
            var late = new NetPrinterHelper { Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port } };
            // This helper was never opened, so Print fails instead of connecting.
            Assert.False(late.Print(new byte[] { 1 }));
            // Once the printer answers, opening connects.
            Assert.ThrowsAny<SocketException>(() => late.Open());
            // Listening again on the same port lets the same helper connect.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Assert.True(late.Open());
            listener.Stop();
        }

        [Fact]
        public void PrintsThroughAnLptPortAndNotThroughAnOfflineDriverPrinter()
        {
            string dir = TestDir.NewStubDir();
            var lpt = new LPTPrinterHelper { Model = "LPT1" };
            Assert.Contains("LPT1", lpt.GetPrinterList());
            Assert.True(lpt.Print(new byte[] { 0x1B, 0x40, 0x41 }));
            // The bytes reach LPT1 unchanged.
            Assert.Equal(new byte[] { 0x1B, 0x40, 0x41 }, File.ReadAllBytes(Path.Combine(dir, "LPT1")));

            // The driver printer's online state comes from WMI, which Mono does not have: it reads offline.
            var driver = new DriverPrinterHelper { Model = "Receipt" };
            Assert.False(driver.Open());
            Assert.False(driver.Print(new byte[] { 0x41 }));
            // The printer reads as offline, so nothing is written.
            Assert.False(File.Exists(Path.Combine(dir, "Receipt")));
            Assert.Throws<NotImplementedException>(() => driver.GetPrinterList());
        }

        [Fact]
        public void TurnsReceiptTextIntoPrinterBytes()
        {
            var ascii = Encoding.ASCII;
            Assert.Equal(new byte[] { 0x41, 0x1B, 0x40, 0x42 }, PrinterContent.GetByte("A\\x1B@B", ascii));
            string qr = PosCmdset.QrCodeCuttingStartMark, bar = PosCmdset.BarCodeCuttingStartMark;
            var expected = ascii.GetBytes("H").Concat(CommonHelper.BarCodes.GetQrCode("Q", 25)).Concat(ascii.GetBytes("MID"))
                .Concat(CommonHelper.BarCodes.GetBarCode("B", 40, 10)).Concat(ascii.GetBytes("T"));
            // Text between a pair of marks becomes code bytes, and the order of QR code and
            // barcode does not matter.
            Assert.Equal(expected, PrinterContent.GetByte("H" + qr + "Q" + qr + "MID" + bar + "B" + bar + "T", ascii));
            Assert.Equal(expected, PrinterContent.GetByte("H" + bar + "B" + bar + "MID" + qr + "Q" + qr + "T", ascii));
            // A code at the very start of the text.
            Assert.Equal(CommonHelper.BarCodes.GetQrCode("Q", 25).Concat(ascii.GetBytes("T")), PrinterContent.GetByte(qr + "Q" + qr + "T", ascii));
            var gbk = Encoding.GetEncoding("GBK");
            // GBK takes two bytes per Chinese character.
            Assert.Equal(new byte[] { 0xD6, 0xD0, 0xCE, 0xC4 }, PrinterContent.GetByte("中文", gbk));
            // The test page: its QR code and barcode come out as printer bytes, the rest as text.
            string sample = PrinterContent.GetTestPrinterContent;
            // Only text before the first QR mark and after the last barcode mark stays text, so
            // nothing sits between the two codes.
            var page = gbk.GetBytes(sample.Substring(0, sample.IndexOf(qr))).Concat(CommonHelper.BarCodes.GetQrCode("https://baidu.com", 25))
                .Concat(CommonHelper.BarCodes.GetBarCode("ABXDE123456", 40, 10)).Concat(gbk.GetBytes(sample.Substring(sample.LastIndexOf(bar) + bar.Length)));
            Assert.Equal(page, PrinterContent.GetByte(sample, gbk));
        }

        [Fact]
        public void TheRelayWritesToItsLptPrinterButOpensNoSerialPortHere()
        {
            Settings.Start();
            string dir = TestDir.NewStubDir();
            GlobalStatic.LPTNumber = "LPT2";
            GlobalStatic.TransPrinterIPOrCom = "";
            var relay = new LPTPrinterTransferData();
            bool forwarded = false;
            relay.ReceiveByteEvent += (byte[] data, out bool isClose) => { forwarded = isClose = true; };
            // With no serial port or IP set, Start fails, yet writes still go to the LPT printer.
            Assert.False(relay.Start());
            Assert.True(relay.WriteByte(new byte[] { 0x41, 0x42 }));
            Assert.True(relay.WriteByte("C\\x0A", Encoding.ASCII));
            // Both writes arrive in order, with the escaped \x0A becoming a newline byte.
            Assert.Equal(new byte[] { 0x41, 0x42, 0x43, 0x0A }, File.ReadAllBytes(Path.Combine(dir, "LPT2")));
            // A pseudo terminal is refused by Mono's serial port; no block reaches the handler.
            GlobalStatic.TransPrinterIPOrCom = "/dev/ptmx";
            Assert.False(relay.Start());
            Assert.False(forwarded);
            // Stop succeeds, and after it writes are refused.
            Assert.True(relay.Stop());
            Assert.False(relay.WriteByte(new byte[] { 1 }));
        }
    }
}
