using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using CommonHelper;
using GlobalParams;
using Xunit;
using ZXing;

namespace Tests.CommonHelperPart
{
    public class CodeAndPrintTests
    {
        static Result Read(Bitmap image, BarcodeFormat format)
        {
            var reader = new BarcodeReader();
            // Allowing only the expected format keeps the reader from reporting some other
            // symbology.
            reader.Options.PossibleFormats = new List<BarcodeFormat> { format };
            reader.Options.TryHarder = true;
            return reader.Decode(image);
        }

        [Fact]
        public void DrawsQrCodesAndBarcodesThatReadBack()
        {
            Assert.Equal("hello 你好 123", Read(PublicHelper.CreateQRCode(200, 200, "hello 你好 123"), BarcodeFormat.QR_CODE).Text);
            Assert.Equal("ABC-12345", Read(PublicHelper.CreateBarCode(300, 80, "ABC-12345"), BarcodeFormat.CODE_128).Text);

            var modules = PublicHelper.CreateQRCode("x");
            Assert.Equal(new Size(21, 21), modules.Size);
            // One pixel a module and no quiet zone: scale it up on white to read it.
            var scaled = new Bitmap(290, 290);
            using (var g = Graphics.FromImage(scaled))
            {
                g.Clear(Color.White);
                // Nearest-neighbour scaling with a half-pixel offset keeps the module edges sharp,
                // with no grey blending.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                g.DrawImage(modules, new Rectangle(40, 40, 210, 210));
            }
            Assert.Equal("x", Read(scaled, BarcodeFormat.QR_CODE).Text);
        }

        [Fact]
        public void PrintsAQrCodeAsTextAndABarcodeAsPrinterCommands()
        {
            byte[] text = PublicHelper.qrcode2("hello", 1);
            // The 21 module rows are packed two to a text line, giving 11 lines. Each line has 1
            // leading byte, 21 block characters and CR LF.
            Assert.Equal(11 * (1 + 21 + 2), text.Length);
            // Every byte is a space, a full block, a half block or a line break, all in code page
            // 437.
            Assert.All(text, b => Assert.Contains(b, new byte[] { 32, 219, 220, 223, 13, 10 }));
            // Rebuild the modules from the half blocks and read them back.
            var image = new Bitmap(250, 250);
            using (var g = Graphics.FromImage(image)) g.Clear(Color.White);
            string[] lines = Encoding.GetEncoding(437).GetString(text).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int line = 0; line < lines.Length; line++)
                for (int x = 1; x < lines[line].Length; x++)
                    for (int half = 0; half < 2; half++)
                    {
                        char c = lines[line][x];
                        // The upper half block stands for the upper module row and the lower half
                        // block for the lower one.
                        bool dark = c == '█' || (half == 0 ? c == '▀' : c == '▄');
                        if (dark)
                            for (int px = 0; px < 10; px++)
                                for (int py = 0; py < 10; py++)
                                    image.SetPixel(20 + (x - 1) * 10 + px, 20 + (line * 2 + half) * 10 + py, Color.Black);
                    }
            Assert.Equal("hello", Read(image, BarcodeFormat.QR_CODE).Text);

            Assert.Equal(PublicHelper.qrcode2("hello", 25), BarCodes.GetQrCode("hello", 25).ToArray());
            // The byte before the data is 5: the two bytes "{B" plus the three characters of
            // "A12". The values 40 and 2 are the height and width arguments.
            Assert.Equal(new byte[] { 0x1D, 0x68, 40, 0x1D, 0x77, 2, 0x1D, 0x6B, 73, 5, (byte)'{', (byte)'B', (byte)'A', (byte)'1', (byte)'2', 0x0A },
                BarCodes.GetBarCode("A12", 40, 2).ToArray());
        }

        [Fact]
        public void PrintsRawBytesToANamedPrinter()
        {
            string dir = TestDir.NewStubDir();
            // The stub directory receives each print job as a file named after the printer.
            Assert.True(PrinterHookWinAPI.RawPrint("Receipt Printer", new byte[] { 0x1B, 0x40, (byte)'h', (byte)'i' }));
            Assert.Equal(new byte[] { 0x1B, 0x40, (byte)'h', (byte)'i' }, File.ReadAllBytes(Path.Combine(dir, "Receipt Printer")));
            // An empty printer name fails and nothing is printed.
            Assert.False(PrinterHookWinAPI.RawPrint("", new byte[] { 1 }));
            // The escape's digit set is a hidden string, so "\x41" stays as it is.
            Assert.Equal(Encoding.ASCII.GetBytes(@"a\x41b"), PrinterHookWinAPI.Unescape(new List<byte>(Encoding.ASCII.GetBytes(@"a\x41b"))).ToArray());
        }

        [Fact]
        public void UnzipsAPackageWithTheBundledTool()
        {
            string dir = TestDir.New();
            // 7z.exe is looked for under the program's folder: the test output holds the stand-in.
            GlobalStatic.AppStartFile = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "app.exe");
            string zip = Path.Combine(dir, "a.zip"), output = Path.Combine(dir, "out");
            using (var archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("sub/a.txt").Open()))
                writer.Write("hello");
            // A missing archive fails without creating the output folder.
            Assert.False(ZipFileHelper.Unzip(output, zip + ".missing"));
            Assert.False(Directory.Exists(output));
            Directory.CreateDirectory(output);
            File.WriteAllText(Path.Combine(output, "old.txt"), "x");
            // Unpacking into an existing folder first clears what was there, so old.txt is gone
            // afterwards.
            Assert.True(ZipFileHelper.Unzip(output, zip));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(output, "sub", "a.txt")));
            Assert.False(File.Exists(Path.Combine(output, "old.txt")));
        }

        [Fact]
        public void MergesXmlConfigsWithoutDuplicating()
        {
            string dir = TestDir.New();
            string org = Path.Combine(dir, "org.xml"), tar = Path.Combine(dir, "tar.xml");
            File.WriteAllText(org, "<DataCurrentConfig><A>1</A><B><Z>z</Z><C>1</C></B></DataCurrentConfig>");
            File.WriteAllText(tar, "<StmGetData><A x=\"9\">5</A><B><C>7</C></B><D><E>3</E></D></StmGetData>");
            // The merge runs twice to show that a second run adds no duplicate elements.
            Assert.True(PublicHelper.CompareXml(org, tar));
            Assert.True(PublicHelper.CompareXml(org, tar));
            var doc = new XmlDocument();
            doc.Load(org);
            var a = (XmlElement)doc.SelectSingleNode("/DataCurrentConfig/A");
            Assert.Equal(1, doc.SelectNodes("/DataCurrentConfig/A").Count);
            Assert.Equal("5", a.InnerText);
            Assert.Equal("9", a.GetAttribute("x"));
            Assert.Equal("7", doc.SelectSingleNode("/DataCurrentConfig/B/C").InnerText);
            Assert.Equal(1, doc.SelectNodes("/DataCurrentConfig/B").Count);
            Assert.Equal("z", doc.SelectSingleNode("/DataCurrentConfig/B/Z").InnerText);
            // Elements found only in the target are added, and elements found only in the
            // original, such as Z, are kept.
            Assert.Equal("<E>3</E>", doc.SelectSingleNode("/DataCurrentConfig/D").InnerXml);

            string copy = Path.Combine(dir, "new.xml");
            // If the target file does not exist, it is written as a copy of the original.
            Assert.True(PublicHelper.CompareXml(org, copy));
            Assert.Equal(File.ReadAllText(org), File.ReadAllText(copy));
        }
    }
}
