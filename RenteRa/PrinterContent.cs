/*
 * Turns a print string into raw printer bytes by splitting it at QR-code and barcode marks. Plain
 * pieces are unescaped and encoded, and each code's content is turned into bytes by
 * CommonHelper.BarCodes; NetPrinterHelper.Print(string, Encoding) sends the result. A sample
 * receipt text carrying both kinds of mark is also provided for test prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonHelper;
using System.Text.RegularExpressions;

namespace RenteRa
{

    /// <summary>
    /// 通用文本
    /// </summary>
    public class PrinterContent
    {
        /// <summary>
        /// Each code is the text between the first and last occurrence of its mark, and the code
        /// skips 15 characters past a QR mark and 16 past a barcode mark. Example: "AB" + mark +
        /// "X" + mark + "C" gives qrStart 2 and qrEnd 18, so qrContent is Substring(17, 1) = "X"
        /// and the tail starts at 33, giving "C".
        /// </summary>
        public static byte[] GetByte(string _content, Encoding _Encode)
        {

            int qrCodeStartIndex = _content.IndexOf(PosCmdset.QrCodeCuttingStartMark);
            int qrCodeEndIndex = _content.LastIndexOf(PosCmdset.QrCodeCuttingStartMark);
            int barCodeStartIndex = _content.IndexOf(PosCmdset.BarCodeCuttingStartMark);
            int barCodeEndIndex = _content.LastIndexOf(PosCmdset.BarCodeCuttingStartMark);

            // With no mark at all, the whole input is the header and the other pieces stay null.
            string header = _content;
            string tailer = null;
            string barContent = null;
            string qrContent = null;
            string middle = null;

            if (qrCodeStartIndex >= 0)
            {
                header = _content.Substring(0, qrCodeStartIndex);
                qrContent = _content.Substring(qrCodeStartIndex + 15, qrCodeEndIndex - qrCodeStartIndex - 15);
            }
            else if (barCodeStartIndex >= 0)
            {
                header = _content.Substring(0, barCodeStartIndex);
            }

            // When both codes are present, the header ends at the first code, the tail follows the
            // last one and the text between them goes between them.
            if (barCodeStartIndex >= 0)
            {
                barContent = _content.Substring(barCodeStartIndex + 16, barCodeEndIndex - barCodeStartIndex - 16);
                tailer = _content.Substring(barCodeEndIndex + 16);
                // Here the barcode comes first, so the tail set just above is replaced by the text
                // after the QR code.
                if (qrCodeStartIndex > barCodeEndIndex)
                {
                    header = _content.Substring(0, barCodeStartIndex);
                    middle = _content.Substring(barCodeEndIndex + 16, qrCodeStartIndex - barCodeEndIndex - 16);
                    tailer = _content.Substring(qrCodeEndIndex + 15);
                }
                else if (qrCodeStartIndex >= 0)
                    middle = _content.Substring(qrCodeEndIndex + 15, barCodeStartIndex - qrCodeEndIndex - 15);
            }
            else if (qrCodeStartIndex >= 0)
            {
                tailer = _content.Substring(qrCodeEndIndex + 15);
            }

            List<byte> retValue = new List<byte>();
            // Null, empty and whitespace-only pieces are skipped. Regex.Unescape turns backslash
            // escapes in the text into characters before encoding, so text may carry control bytes
            // written as escapes.
            if (!string.IsNullOrWhiteSpace(header))
            {
                retValue.AddRange(_Encode.GetBytes(Regex.Unescape(header)));
            }
            // The output order is always header, QR code, middle text, barcode, tail, whatever
            // order they have in the text.
            if (!string.IsNullOrWhiteSpace(qrContent))
            {
                // Code bytes come from CommonHelper.BarCodes rather than from _Encode, so the
                // chosen encoding affects only the plain text pieces.
                retValue.AddRange(CommonHelper.BarCodes.GetQrCode(qrContent, 25));
            }
            if (!string.IsNullOrWhiteSpace(middle))
            {
                retValue.AddRange(_Encode.GetBytes(Regex.Unescape(middle)));
            }
            if (!string.IsNullOrWhiteSpace(barContent))
            {
                retValue.AddRange(CommonHelper.BarCodes.GetBarCode(barContent, 40, 10));
            }
            if (!string.IsNullOrWhiteSpace(tailer))
            {
                retValue.AddRange(_Encode.GetBytes(Regex.Unescape(tailer)));
            }
            return retValue.ToArray();
        }
        /// <summary>
        /// 打印机测试文本
        /// </summary>
        public static string GetTestPrinterContent
        {
            // Built fresh on every read, with the current time stamped into the second line.
            get
            {
                StringBuilder content = new StringBuilder();
                content.AppendLine("************************");
                content.AppendLine("**************类型:面单|日期:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|单号:ABXDE123456XJT*");
                content.AppendLine("************************");
                content.AppendLine("              区/县:XXXX      客户编码:9003848493475   协议客户:3848493475");
                content.AppendLine("-------------------------------------------------------------------------------");
                content.AppendLine("[代收金额:]                                   [到付运费:]");
                content.AppendLine("[其它费用:]                                   [声明价值:]");
                content.AppendLine("================================================================================");
                content.AppendLine("[拿件网点名称:]       [配送业务员:]       [周转筐号:]");
                content.AppendLine("--------------------------------------------------------------------------------");
                content.AppendLine("[龙]      ");
                content.AppendLine("[发件人信息:XXXX  -  示例市示例区示例大厦  -  1000000000]");
                content.AppendLine("[收件人信息:XXXX  -  示例市示例区  --   13800000000   -  100000000 ] ");
                content.AppendLine("[收件人补充信息:XXXX  -  示例大厦-08事业部-售后部 ]");
                content.AppendLine("[物品详情      [XXX]]");
                content.AppendLine("[备注信息3:YY]");
                content.AppendLine("[备注信息1:该条码号已经过期，不要丢弃]");
                content.AppendLine("[备注信息2;]");
                content.AppendLine("[备注信息4YYYY]");
                content.AppendLine("");
                // QR code before barcode exercises the path in GetByte where the middle piece lies
                // between the two codes; that piece is only a line break, so it is skipped as
                // whitespace, and the cashbox line ends up in the tail.
                content.AppendLine(PosCmdset.QrCodeCuttingStartMark + "https://baidu.com" + PosCmdset.QrCodeCuttingStartMark);
                content.AppendLine(PosCmdset.BarCodeCuttingStartMark + "ABXDE123456" + PosCmdset.BarCodeCuttingStartMark);
                content.AppendLine("");
                content.AppendLine(@"{cashbox}100{/cashbox}");
                return content.ToString();
            }
        }
    }




}
