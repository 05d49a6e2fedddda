/*
 * Holds sound, payment-voice, auto-close, printer, OCR-region and serial LED settings as static
 * properties of the shared GlobalStatic class. Every setter follows one pattern. It compares the
 * incoming value with its backing field and, only when they differ, calls
 * LogInfor.LogHelper.UpdateXml with a label and the new value, then stores it. Getters just return
 * the field, so reads never involve UpdateXml. Because the call comes before the assignment, an
 * exception from UpdateXml leaves the old value in place. Setting a property to its current value
 * writes nothing.
 */
using System.Text;
using LogFileHelper;
using M_Model;

namespace GlobalParams
{
    /// <summary>
    /// 全局静态参数 
    /// </summary>
    public partial class GlobalStatic
    {
        /// <summary>
        /// 是否启用监听服务
        /// </summary>
        public static bool IsStartVoliceService
        {
            get { return GlobalStatic._IsStartVoliceService; }
            set
            {
                // Booleans are passed to UpdateXml as the strings 开启 or 关闭 rather than true/false.
                // Whatever reads these entries back must map those two words. The same convention
                // is used for ReceiveSuccessAutoClose, PayPrintEnable, RefundPrinterEnable and
                // IsPayWayBill.
                if (GlobalStatic._IsStartVoliceService != value)
                {
                    LogInfor.LogHelper.UpdateXml("是否启用监听", value ? "开启" : "关闭");
                    GlobalStatic._IsStartVoliceService = value;
                }
            }
        }

        /// <summary>
        /// 语音播报类型,根据语音内置类型决定，系统自带：语音，迅飞语音
        /// </summary>
        public static int SoundType
        {
            get { return GlobalStatic._SoundType; }
            set {
                if (GlobalStatic._SoundType != value) {
                    // This int is handed to UpdateXml as an int, as are most of the int settings
                    // below. PrinterPort and LedSerialPortTimeOut convert with ToString first.
                    LogInfor.LogHelper.UpdateXml("语音播放类型", value);
                    GlobalStatic._SoundType = value; 
                }
            }
        }
        /// <summary>
        /// 语音播报速度，对应滑动条1,11,22
        /// </summary>
        public static int SoundSpeed
        {
            get { return GlobalStatic._SoundSpeed; }
            set 
            {
                if (GlobalStatic._SoundSpeed != value) {
                    LogInfor.LogHelper.UpdateXml("语音播报速度", value);
                    GlobalStatic._SoundSpeed = value;
                }
            }
        }

        /// <summary>
        /// 支付宝语音
        /// </summary>
        public static int SoundAlipay
        {
            get { return GlobalStatic._SoundAlipay; }
            set {
                // SoundAlipay, SoundWX and SoundYunShanFu are separate settings, each written
                // under its own label. Each accepts any int without a range check.
                if (GlobalStatic._SoundAlipay != value) {
                    LogInfor.LogHelper.UpdateXml("支付宝语音", value);
                    GlobalStatic._SoundAlipay = value;
                }
            }
        }

        /// <summary>
        /// 微信语音
        /// </summary>
        public static int SoundWX
        {
            get { return GlobalStatic._SoundWX; }
            set 
            {
                if (GlobalStatic._SoundWX != value) {
                    LogInfor.LogHelper.UpdateXml("微信语音", value);
                    GlobalStatic._SoundWX = value; 
                }
            }
        }
        /// <summary>
        /// 云闪付语音
        /// </summary>
        public static int SoundYunShanFu
        {
            get { return GlobalStatic._SoundYunShanFu; }
            set {
                if (GlobalStatic._SoundYunShanFu != value) {
                    LogInfor.LogHelper.UpdateXml("云闪付语音", value);
                    GlobalStatic._SoundYunShanFu = value; 
                }
            }
        }

        /// <summary>
        /// 收款成功自动关闭收款窗口
        /// </summary>
        public static bool ReceiveSuccessAutoClose
        {
            get { return GlobalStatic._ReceiveSuccessAutoClose; }
            set
            {
                if (GlobalStatic._ReceiveSuccessAutoClose != value)
                {
                    LogInfor.LogHelper.UpdateXml("收款成功自动关闭", value ? "开启" : "关闭");
                    GlobalStatic._ReceiveSuccessAutoClose = value;
                }
            }
        }

        /// <summary>
        /// 收款成功自动关闭时间
        /// </summary>
        public static decimal CloseFormAutoTime
        {
            get { return GlobalStatic._CloseFormAutoTime; }
            set
            {
                // Any value below 0.001, including zero and negatives, is replaced by 1 before the
                // comparison. Setting 0 or 0.0005 stores 1, while 0.001 is kept as is. If the
                // field already holds 1, setting 0 therefore calls UpdateXml with nothing new and
                // in fact skips the write entirely.
                if (value < (decimal)0.001) { value = (decimal)1; }
                if (GlobalStatic._CloseFormAutoTime != value)
                {
                    // The decimal is turned into text with the current culture's formatting and
                    // keeps its scale, so 2.50 is written as 2.50, not 2.5.
                    LogInfor.LogHelper.UpdateXml("收款成功自动关闭时间", value.ToString());
                    GlobalStatic._CloseFormAutoTime = value;
                }
            }
        }

        public static M_PrinterType PrinterType
        {
            get { return _printerType; }
            set
            {
                if (_printerType != value)
                {
                    // The enum is written as its numeric value: a member whose value is 2 becomes
                    // "2". Renumbering M_PrinterType members would change what previously written
                    // numbers mean.
                    LogInfor.LogHelper.UpdateXml("PrinterType", ((int)value).ToString());
                    _printerType = value;
                }
            }
        }

        /// <summary>
        /// LPT1,LPT2,LPT3端口名称
        /// </summary>
        public static string LPTNumber
        {
            get { return GlobalStatic._LPTNumber; }
            set {
                // String inequality compares content, so assigning an equal string built elsewhere
                // causes no write. A null value differs from any non-null port name and is passed
                // to UpdateXml as is.
                if (_LPTNumber != value) {
                    LogInfor.LogHelper.UpdateXml("打印端口", value);
                    GlobalStatic._LPTNumber = value; 
                }

            }
        }

        /// <summary>
        /// 网口打印机端口
        /// </summary>
        public static int PrinterPort
        {
            get { return _PrinterPort; }
            set
            {
                // The port is written as text with no range check, so 0 or numbers above 65535 are
                // stored unchanged.
                if (_PrinterPort != value) {
                    LogInfor.LogHelper.UpdateXml("网口打印机端口", value.ToString());
                    _PrinterPort = value;
                }
            }
        }
        /// <summary>
        /// 网口打印机IP
        /// </summary>
        public static string PrinterIP
        {
            get { return _PrinterIP; }
            set 
            {
                if (_PrinterIP != value) {
                    LogInfor.LogHelper.UpdateXml("打印IP", value);
                    _PrinterIP = value; 
                }
            }
        }

        /// <summary>
        /// 自助打印是否可用
        /// </summary>
        public static bool PayPrintEnable
        {
            get { return GlobalStatic._PayPrintEnable; }
            set
            {
                if (GlobalStatic._PayPrintEnable != value)
                {
                    LogInfor.LogHelper.UpdateXml("支付打印", value ? "开启" : "关闭");
                    GlobalStatic._PayPrintEnable = value;
                }
            }
        }

        /// <summary>
        /// 自助打印
        /// </summary>
        public static int PayPrinterTime
        {
            get { return GlobalStatic._PayPrinterTime; }
            set {
                if (GlobalStatic._PayPrinterTime != value) {
                    // The label ends with a full-width colon, so that character is part of the key
                    // passed to UpdateXml for this setting.
                    LogInfor.LogHelper.UpdateXml("支付打印次数：", value);
                    GlobalStatic._PayPrinterTime = value; 
                }
            }
        }

        /// <summary>
        /// 退款打印是否可用
        /// </summary>
        public static bool RefundPrinterEnable
        {
            get { return GlobalStatic._RefundPrinterEnable; }
            set
            {
                if (GlobalStatic._RefundPrinterEnable != value)
                {
                    LogInfor.LogHelper.UpdateXml("退款打印", value ? "开启" : "关闭");
                    GlobalStatic._RefundPrinterEnable = value;
                }
            }
        }

        /// <summary>
        /// 退款打印次数
        /// </summary>
        public static int RefundPrinterTime
        {
            get { return GlobalStatic._RefundPrinterTime; }
            set {
                if (GlobalStatic._RefundPrinterTime != value) {
                    LogInfor.LogHelper.UpdateXml("退款打印次数", value);
                    GlobalStatic._RefundPrinterTime = value; 
                }
            }
        }

        /// <summary>
        /// 打印编码格式
        /// </summary>
        public static Encoding PrinterEncodeing
        {
            get { return GlobalStatic._PrinterEncodeing; }
            set {
                if (GlobalStatic._PrinterEncodeing != value) {
                    // WebName is read only when the new encoding differs from the current one. A
                    // null value therefore throws NullReferenceException here whenever the field
                    // is non-null, before anything is stored. The ?? "" fallback covers only a
                    // null WebName, not a null encoding.
                    LogInfor.LogHelper.UpdateXml("打印编码格式", value.WebName ?? "");
                    GlobalStatic._PrinterEncodeing = value; 
                }
            }
        }

        /// <summary>
        /// 是否支持款台打印，默认为不支持：不支持从XML中取
        /// </summary>
        public static bool IsPayWayBill
        {
            get { return GlobalStatic._IsPayWayBill; }
            set {
                if (GlobalStatic._IsPayWayBill != value) {
                    LogInfor.LogHelper.UpdateXml("是否启用款台打印", value ? "开启" : "关闭");
                    GlobalStatic._IsPayWayBill = value; }
            }
        }

        /// <summary>
        /// 识别方式 
        /// 截图
        /// 音频识别
        /// </summary>
        public static M_RecoginzeMoneyType CurrentMoneyRec
        {
            get { return GlobalStatic._CurrentMoneyRec; }
            set {
                if (GlobalStatic._CurrentMoneyRec != value) {
                    // Like PrinterType, the enum goes out as its numeric value, but here it is
                    // passed as an int rather than a string.
                    LogInfor.LogHelper.UpdateXml("识别方式", (int)value);
                    GlobalStatic._CurrentMoneyRec = value; }
            }
        }

        /// <summary>
        /// 识别范围区域
        /// </summary>
        public static int OCRX
        {
            get { return GlobalStatic._OCRX; }
            set {
                // OCRX, OCRY, OCRWidth and OCRHeight are independent properties, each written on
                // its own. Moving the region takes up to four UpdateXml calls, and code reading
                // between those assignments sees a mix of old and new edges. No check ties width
                // or height to positive values.
                if (GlobalStatic._OCRX != value) {
                    LogInfor.LogHelper.UpdateXml("识别范围区域X", value);
                    GlobalStatic._OCRX = value; }
            }
        }

        /// <summary>
        /// 识别范围区域
        /// </summary>
        public static int OCRY
        {
            get { return GlobalStatic._OCRY; }
            set
            {
                if (GlobalStatic._OCRY != value) 
                {
                    LogInfor.LogHelper.UpdateXml("识别范围区域Y", value);
                    GlobalStatic._OCRY = value; 
                }
            }
        }

        /// <summary>
        /// 识别范围区域 宽
        /// </summary>
        public static int OCRWidth
        {
            get { return GlobalStatic._OCRWidth; }
            set {
                if (GlobalStatic._OCRWidth != value) {
                    LogInfor.LogHelper.UpdateXml("识别范围区域宽", value);
                    GlobalStatic._OCRWidth = value; }
            }
        }

        /// <summary>
        /// 识别范围区域 高
        /// </summary>
        public static int OCRHeight
        {
            get { return GlobalStatic._OCRHeight; }
            set {
                if (GlobalStatic._OCRHeight != value) {
                    LogInfor.LogHelper.UpdateXml("识别范围区域高", value);
                    GlobalStatic._OCRHeight = value; }
            }
        }

        /// <summary>
        /// 识别时间
        /// </summary>
        public static int OCRMillSecond
        {
            get { return GlobalStatic._OCRMillSecond; }
            set {
                if (GlobalStatic._OCRMillSecond != value) {
                    // The setter stores whatever int it is given under the label 识别时间 without any
                    // unit conversion.
                    LogInfor.LogHelper.UpdateXml("识别时间", value);
                    GlobalStatic._OCRMillSecond = value; }
            }
        }

        /// <summary>
        /// 串口LED 超时时间
        /// </summary>
        public static int LedSerialPortTimeOut
        {
            get { return GlobalStatic._LedSerialPortTimeOut; }
            set {
                if (GlobalStatic._LedSerialPortTimeOut != value) {
                    // The timeout is converted with ToString, unlike most int settings here, which
                    // pass the int directly.
                    LogInfor.LogHelper.UpdateXml("LED显示时长", value.ToString());
                    GlobalStatic._LedSerialPortTimeOut = value;}
            }
        }

        /// <summary>
        /// 串口LED 支持新不支持
        /// </summary>
        public static string LedSerialPortMoney
        {
            get { return GlobalStatic._LedSerialPortMoney; }
            set {
                if (GlobalStatic._LedSerialPortMoney != value) {
                    // The string is saved verbatim under the label 是否启用LED. It is not mapped to 开启
                    // or 关闭 the way the boolean properties are.
                    LogInfor.LogHelper.UpdateXml("是否启用LED", value);
                    GlobalStatic._LedSerialPortMoney = value; }
            }
        }

    }
}
