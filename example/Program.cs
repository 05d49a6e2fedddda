using System;
using System.Collections.Generic;

namespace Example
{
    /// <summary>Runs the example of the library part named in args[0].</summary>
    public static partial class Program
    {
        static readonly Dictionary<string, Action> parts = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            { "USBPrint", USBPrint },
        };

        public static int Main(string[] args)
        {
            Action run;
            if (args.Length == 0 || !parts.TryGetValue(args[0], out run))
            {
                Console.WriteLine("usage: Example " + string.Join("|", parts.Keys));
                return 2;
            }
            run();
            return 0;
        }

        /// <summary>Lists the USB printers and prints a line to the first.</summary>
        static void USBPrint()
        {
            var usb = new USBPrint.UsbPrint();
            var printers = usb.GetPrinters();
            foreach (var p in printers)
                Console.WriteLine(p);
            if (printers.Count == 0)
                return;
            usb.Printer = printers[0].DevicePath;
            Console.WriteLine("online: " + usb.GetPrinterOnlineState());
            usb.Print("收款 12.50 元\\n");
            Console.WriteLine("printed to " + usb.Printer);
        }
    }
}
