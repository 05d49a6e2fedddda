using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    /// <summary>A receipt-printer channel: network, LPT port or Windows driver printer.</summary>
    public interface IPrinterHelper
    {
        bool Open();
        bool Close();
        List<string> GetPrinterList();
        bool Print(string data, Encoding _Encode);
        bool Print(byte[] data);
        object Model { get; set; }
    }

    /// <summary>A block read from the relayed stream; isClose set true sends it on to the printer.</summary>
    public delegate void ReceiveByteHandle(byte[] data, out bool isClose);

    /// <summary>A relay that passes a print stream on to a printer, each block open to a veto.</summary>
    public interface ITransDataPrinter
    {
        bool Start();
        bool Stop();
        event ReceiveByteHandle ReceiveByteEvent;
        bool WriteByte(byte[] bs, bool isCloseStream = true);
        bool WriteByte(string content, Encoding _encode);
    }

    /// <summary>The marks that enclose a QR code's and a barcode's text in receipt text (each serves as start and end mark).</summary>
    public static class PosCmdset
    {
        public const string QrCodeCuttingStartMark = "<QrCodeCutting>";
        public const string BarCodeCuttingStartMark = "<BarCodeCutting>";
    }
}
