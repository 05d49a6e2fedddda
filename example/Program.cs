/*
 * Runs one library example, chosen by the first command-line argument and looked up in the parts
 * table. Main prints the accepted names and returns 2 when the argument is missing or unknown.
 * Otherwise it runs the example and returns 0. The GlobalParams and TeltaBex examples each point
 * the shared GlobalParams.GlobalStatic paths at their own folder under the current directory
 * before they use them.
 */
using System;
using System.Collections.Generic;

namespace Example
{
    /// <summary>Runs the example of the library part named in args[0].</summary>
    public static partial class Program
    {
        /// <summary>
        /// The keys are the names accepted on the command line. The OrdinalIgnoreCase comparer
        /// means that "usbprint" also picks the USBPrint example.
        /// </summary>
        static readonly Dictionary<string, Action> parts = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            { "USBPrint", USBPrint },
            { "GlobalParams", GlobalParams },
            { "CommonHelper", CommonHelper },
            { "RenteRa", RenteRa },
            { "TeltaBex", TeltaBex },
            { "CCWin", CCWin },
        };

        public static int Main(string[] args)
        {
            Action run;
            // args.Length is tested first, so args[0] is read only when at least one argument was
            // given.
            if (args.Length == 0 || !parts.TryGetValue(args[0], out run))
            {
                Console.WriteLine("usage: Example " + string.Join("|", parts.Keys));
                // Exit code 2 marks a usage error. Nothing here catches exceptions, so one thrown
                // by an example leaves Main without returning 0.
                return 2;
            }
            run();
            return 0;
        }

        /// <summary>Loads the settings from a folder under the current one, changes one and prints the setup file.</summary>
        static void GlobalParams()
        {
            string dir = System.IO.Path.GetFullPath("GlobalParams-example");
            global::GlobalParams.GlobalStatic.AppStartFile = System.IO.Path.Combine(dir, "app.exe");
            global::GlobalParams.GlobalStatic.AppData = System.IO.Path.Combine(dir, "data");
            global::GlobalParams.ConfigInfo.IsSave = true;
            global::GlobalParams.ConfigInfo.InitalParm();
            global::GlobalParams.GlobalStatic.ProxyIP = "127.0.0.1";
            // ReadAllText throws if the file is not at this path under the data folder.
            string file = System.IO.Path.Combine(dir, "data", "Welbeno", "S876");
            Console.WriteLine(file);
            Console.WriteLine(System.IO.File.ReadAllText(file));
        }

        /// <summary>Encrypts and hashes a text, prints its QR code as text and sends it raw to a printer.</summary>
        static void CommonHelper()
        {
            string secret = global::CommonHelper.EncryptHelper.AESEncrypt("hello", "1234567890abcdef");
            Console.WriteLine("AES: " + secret + " -> " + global::CommonHelper.EncryptHelper.AESDecrypt(secret, "1234567890abcdef"));
            Console.WriteLine("MD5: " + global::CommonHelper.EncryptHelper.Md5Hex("hello"));
            byte[] qr = global::CommonHelper.PublicHelper.qrcode2("hello", 2);
            // Code page 437 maps every byte value to a character, so the raw QR bytes can be shown
            // as text without a decoding error.
            Console.WriteLine(System.Text.Encoding.GetEncoding(437).GetString(qr));
            Console.WriteLine("printed: " + global::CommonHelper.PrinterHookWinAPI.RawPrint("Example Printer", qr));
        }

        /// <summary>Prints the sample receipt to a network printer on this machine and to LPT1.</summary>
        static void RenteRa()
        {
            // Port 0 lets the system choose a free port. The printer model reads the chosen port
            // back from LocalEndpoint.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var printer = new global::RenteRa.NetPrinterHelper();
            printer.Model = new global::RenteRa.M_NetPrinter { IP = "127.0.0.1", RemotePort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port };
            var gbk = System.Text.Encoding.GetEncoding("GBK");
            Console.WriteLine("network printer: " + printer.Print(global::RenteRa.PrinterContent.GetTestPrinterContent, gbk));
            printer.Close();
            // The connection waits in the listener's backlog until it is accepted here. CopyTo
            // returns only when the sender closes its side, which is why reading comes after
            // printer.Close.
            using (var client = listener.AcceptTcpClient())
            {
                var received = new System.IO.MemoryStream();
                client.GetStream().CopyTo(received);
                Console.WriteLine(gbk.GetString(received.ToArray()));
            }
            var lpt = new global::RenteRa.LPTPrinterHelper { Model = "LPT1" };
            // The doubled backslash passes \x0A as four characters of text, not as a single byte.
            Console.WriteLine("LPT1: " + lpt.Print("receipt\\x0A", gbk));
        }

        /// <summary>Writes an amount as Chinese text and speaks it (into a wave file when there is no sound device).</summary>
        static void TeltaBex()
        {
            string dir = System.IO.Path.GetFullPath("TeltaBex-example");
            global::GlobalParams.GlobalStatic.AppStartFile = System.IO.Path.Combine(dir, "app.exe");
            global::GlobalParams.GlobalStatic.AppData = System.IO.Path.Combine(dir, "data");
            Console.WriteLine(new global::TeltaBex.ConvertMoney().ConvertSum(12.5m));
            var sound = new global::TeltaBex.SoundHelper();
            global::GlobalParams.GlobalStatic.SoundType = 1;
            sound.PlayReceiveMoney(12.5m);
            sound.PlaySoundTest("", 1, 0);
            // The pause keeps the process alive for three seconds after the play calls return.
            System.Threading.Thread.Sleep(3000);
        }

        /// <summary>Lists the USB printers and prints a line to the first.</summary>
        static void USBPrint()
        {
            var usb = new USBPrint.UsbPrint();
            var printers = usb.GetPrinters();
            foreach (var p in printers)
                Console.WriteLine(p);
            // An empty list ends the example before any printer is picked, so printers[0] is never
            // read on an empty list.
            if (printers.Count == 0)
                return;
            usb.Printer = printers[0].DevicePath;
            Console.WriteLine("online: " + usb.GetPrinterOnlineState());
            // The doubled backslash passes \n as two characters. UsbPrint.Print expands them into
            // a newline with Regex.Unescape, then encodes the text in GB2312.
            usb.Print("收款 12.50 元\\n");
            // Print returns nothing and sendDataToUsb swallows its failures, so this line reports
            // the chosen path, not a confirmed print.
            Console.WriteLine("printed to " + usb.Printer);
        }
    }
}
