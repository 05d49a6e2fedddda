using System.Collections.Generic;
using System.Text;

namespace CommonHelper
{
    /// <summary>Receipt-printer bytes of a QR code and a barcode.</summary>
    public static class BarCodes
    {
        /// <summary>The QR code as printable text (PublicHelper.qrcode2), indented by the given number of spaces.</summary>
        public static IEnumerable<byte> GetQrCode(string content, int left)
        {
            return PublicHelper.qrcode2(content, left);
        }

        /// <summary>
        /// ESC/POS commands printing content as a CODE128 barcode (code set B): GS h (bar height in
        /// dots), GS w (module width), GS k 73, then a line feed.
        /// </summary>
        public static IEnumerable<byte> GetBarCode(string content, int height, int width)
        {
            byte[] data = Encoding.ASCII.GetBytes("{B" + content);
            var bytes = new List<byte> { 0x1D, 0x68, (byte)height, 0x1D, 0x77, (byte)width, 0x1D, 0x6B, 73, (byte)data.Length };
            bytes.AddRange(data);
            bytes.Add(0x0A);
            return bytes;
        }
    }
}
