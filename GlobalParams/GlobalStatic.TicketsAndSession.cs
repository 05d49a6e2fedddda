/*
 * Holds process-wide settings as static properties of GlobalStatic, and every getter and setter
 * reads or writes a static backing field. Three ticket discount settings are loaded lazily from
 * JSON files in the Config folder beside the executable, and each is written back to its file on
 * every assignment. Most other options are saved to the "Options" section of an INI file through
 * IniHelper. These are written only when the new value differs from the cached one, so assigning
 * the same value again causes no disk write. Some values, such as the window handles, the OCR
 * money color and the payment-end flag, are only held in memory by this code.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using LogFileHelper;
using M_Model;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace GlobalParams
{
    /// <summary>
    /// 可以直接访问的全局参数区
    /// </summary>
    public partial class GlobalStatic
    {
        /// <summary>
        /// 支付时的扣头设置
        /// </summary>
        public static M_TicketSet PayTicketSet
        {
            // The first read loads PayTickSet.json and caches the deserialized object, and later
            // reads return the cache without touching the disk. If the file is absent,
            // File.ReadAllText throws and the exception reaches the caller. If the file holds the
            // JSON literal null, the cache stays null and the file is read again on the next
            // access.
            get
            {
                if (GlobalStatic.payTicketSet == null)
                {
                    var r = System.IO.File.ReadAllText(Application.StartupPath + @"\Config\PayTickSet.json");
                    GlobalStatic.payTicketSet = JsonConvert.DeserializeObject<M_TicketSet>(r);
                }
                return GlobalStatic.payTicketSet;
            }
            // Assigning replaces the cache and then overwrites the whole file. Changing the object
            // returned by the getter alters only memory, so an edit reaches disk only when the
            // object is assigned back here.
            set
            {
                GlobalStatic.payTicketSet = value;
                var r = JsonConvert.SerializeObject(GlobalStatic.payTicketSet);
                File.WriteAllText(Application.StartupPath + @"\Config\PayTickSet.json", r);
            }


        }

        /// <summary>
        /// 退款的扣头设置
        /// </summary>
        public static M_TicketSet RefundMoenySet
        {
            // Uses the same load-once pattern as PayTicketSet, but with RefundTickSet.json and its
            // own cache field.
            get
            {
                if (GlobalStatic.refundMoneySet == null)
                {
                    var r = System.IO.File.ReadAllText(Application.StartupPath + @"\Config\RefundTickSet.json");
                    GlobalStatic.refundMoneySet = JsonConvert.DeserializeObject<M_TicketSet>(r);
                }
                return GlobalStatic.refundMoneySet;
            }
            set
            {
                // Rewrites RefundTickSet.json on every assignment, with no comparison against the
                // current value.
                GlobalStatic.refundMoneySet = value;
                var r = JsonConvert.SerializeObject(GlobalStatic.refundMoneySet);
                File.WriteAllText(Application.StartupPath + @"\Config\RefundTickSet.json", r);
            }
        }


        /// <summary>
        /// 交接班扣头
        /// </summary>
        public static M_TicketSet TicketJiaojiebanSet
        {
            // Handover settings follow the same load-once, write-on-assign rule, with
            // TicketJiaojiebanSet.json.
            get
            {
                if (GlobalStatic.jiaojiebanTicketSet == null)
                {
                    var r = System.IO.File.ReadAllText(Application.StartupPath + @"\Config\TicketJiaojiebanSet.json");
                    GlobalStatic.jiaojiebanTicketSet = JsonConvert.DeserializeObject<M_TicketSet>(r);
                }
                return GlobalStatic.jiaojiebanTicketSet;
            }
            set
            {
                GlobalStatic.jiaojiebanTicketSet = value;
                var r = JsonConvert.SerializeObject(GlobalStatic.jiaojiebanTicketSet);
                File.WriteAllText(Application.StartupPath + @"\Config\TicketJiaojiebanSet.json", r);
            }
        }



        /// <summary>
        /// The INI key is produced by nameof, so renaming this property also renames the key it
        /// writes.
        /// </summary>
        public static string CodeReturnRegex
        {
            get
            {
                return GlobalStatic._CodeReturnRegex;
            }
            set
            {
                // String != compares by value, so assigning an equal string skips both the field
                // update and the INI write.
                if (GlobalStatic._CodeReturnRegex != value)
                {
                    GlobalStatic._CodeReturnRegex = value;
                    IniHelper.WriteString("Options", nameof(GlobalStatic.CodeReturnRegex), value);
                }
            }
        }

        /// <summary>
        /// Follows the same compare-then-persist pattern as CodeReturnRegex, under the key URLHost.
        /// </summary>
        public static string URLHost
        {
            get
            {
                return GlobalStatic._URLHost;
            }
            set
            {
                if (GlobalStatic._URLHost != value)
                {
                    GlobalStatic._URLHost = value;
                    IniHelper.WriteString("Options", nameof(GlobalStatic.URLHost), value);
                }
            }
        }

        /// <summary>
        /// 是否更新新版
        /// </summary>
        public static bool IsUpdateNext
        {
            get
            {
                return GlobalStatic._IsUpdateNext;
            }
            set
            {
                // Turning updates on always clears IgnoreVersion, even when IsUpdateNext is already
                // true and nothing is written to the INI file.
                if (value)
                {
                    GlobalStatic.IgnoreVersion = "";
                }
                if (value != GlobalStatic._IsUpdateNext)
                {
                    GlobalStatic._IsUpdateNext = value;
                    IniHelper.WriteInt("Options", nameof(IsUpdateNext), value ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// Shares its field with no other property shown here; the field name refers to OCR while
        /// the property name refers to focus.
        /// </summary>
        public static IntPtr FocusWindowHand
        {
            get
            {
                return GlobalStatic._LastOCRHwnd;
            }
            set
            {
                // Only handles greater than zero are stored. Assigning IntPtr.Zero leaves the
                // previous handle in place, so the getter keeps returning the last positive one.
                if (value.ToInt32() > 0)
                {
                    GlobalStatic._LastOCRHwnd = value;
                }
            }
        }

        public static int CurrentProcessID
        {
            get
            {
                // Maps onto counterValue and is never persisted.
                return GlobalStatic.counterValue;
            }
            set
            {
                GlobalStatic.counterValue = value;
            }
        }


        public static bool LedReginizeMoneyCommand
        {
            get { return GlobalStatic._LedReginizeMoneyCommand; }
            // Here the field is assigned unconditionally after the check, and the INI stores the
            // bool as 1 or 0. For example, setting true while the field is false writes 1 and then
            // updates the field.
            set
            {
                if (value != GlobalStatic._LedReginizeMoneyCommand)
                {
                    IniHelper.WriteInt("Options", nameof(GlobalStatic.LedReginizeMoneyCommand), value ? 1 : 0);
                }
                GlobalStatic._LedReginizeMoneyCommand = value;
            }
        }

        /// <summary>
        /// 是否调试键盘, 优先于 LedReginizeMoneyCommand 
        /// </summary>
        public static bool KeyBoardDebug
        {
            get { return GlobalStatic._KeyBoardDebug; }
            // Persists as 1 or 0 on change; this setter never changes LedReginizeMoneyCommand.
            set
            {
                if (value != GlobalStatic._KeyBoardDebug)
                {
                    IniHelper.WriteInt("Options", nameof(GlobalStatic.KeyBoardDebug), value ? 1 : 0);
                }
                GlobalStatic._KeyBoardDebug = value;
            }
        }


        /// <summary>
        /// 最后登录的角色ID
        /// </summary>
        public static string LastLoginRoleID
        {
            get { return GlobalStatic._LastLoginRoleID; }
            set
            {
                // The static String.Equals compares ordinally and treats two nulls as equal.
                // Setting null while the field is already null writes nothing, but a change
                // between null and text does write.
                if (!String.Equals(value, GlobalStatic._LastLoginRoleID))
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.LastLoginRoleID), value);
                }
                GlobalStatic._LastLoginRoleID = value;
            }
        }


        /// <summary>
        /// 最后登录的角色名称
        /// </summary>
        public static string LastLoginRoleName
        {
            get { return GlobalStatic._LastLoginRoleName; }
            set
            {
                // Follows the same change-only write as LastLoginRoleID, under its own key.
                if (!String.Equals(value, GlobalStatic._LastLoginRoleName))
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.LastLoginRoleName), value);
                }
                GlobalStatic._LastLoginRoleName = value;
            }
        }

        /// <summary>
        ///  门店号；
        /// </summary>
        public static string LastLoginShopNo
        {
            get { return GlobalStatic._LastLoginShopNo; }
            set
            {
                // Follows the same change-only write, keyed LastLoginShopNo.
                if (!String.Equals(value, GlobalStatic._LastLoginShopNo))
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.LastLoginShopNo), value);
                }
                GlobalStatic._LastLoginShopNo = value;
            }
        }

        /// <summary>
        ///门店名称；
        /// </summary>
        public static string LastLoginShopName
        {
            get { return GlobalStatic._LastLoginShopName; }
            set
            {
                // Follows the same change-only write, keyed LastLoginShopName.
                if (!String.Equals(value, GlobalStatic._LastLoginShopName))
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.LastLoginShopName), value);
                }
                GlobalStatic._LastLoginShopName = value;
            }
        }

        /// <summary>
        /// 小票打印机类型; 0-不打印;  1-串口打印机; 2-网口打印机
        /// </summary>
        public static int TransPrinterEnable
        {
            get { return GlobalStatic._TransPrinterEnable; }
            set
            {
                // The 0/1/2 codes in the summary are not range-checked here, so any int is stored
                // and persisted as is.
                if (value != GlobalStatic._TransPrinterEnable)
                {
                    IniHelper.WriteInt("Options", nameof(GlobalStatic.TransPrinterEnable), value);
                }
                GlobalStatic._TransPrinterEnable = value;
            }
        }


        /// <summary>
        /// 小票打印机  IP 或  COM  
        /// </summary>
        public static string TransPrinterIPOrCom
        {
            get { return GlobalStatic._TransPrinterIPOrCom; }
            set
            {
                // Holds either an address or a port name as free text, and its meaning depends on
                // TransPrinterEnable.
                if (!String.Equals(GlobalStatic._TransPrinterIPOrCom, value))
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.TransPrinterIPOrCom), value);
                }
                GlobalStatic._TransPrinterIPOrCom = value;
            }
        }


        /// <summary>
        /// 小票打印机 的端口或波特率 ;  
        /// </summary>
        public static int TransBaurateOrPort
        {
            get { return GlobalStatic._TransBaurateOrPort; }
            set
            {
                // Is read together with TransPrinterIPOrCom. Whether it is a baud rate or a port
                // number follows from the printer type.
                if (GlobalStatic._TransBaurateOrPort != value)
                {
                    IniHelper.WriteInt("Options", nameof(GlobalStatic.TransBaurateOrPort), value);
                }
                GlobalStatic._TransBaurateOrPort = value;
            }
        }


        /// <summary>
        /// 金额识别窗口左边右边额外宽度
        /// </summary>
        public static int FormReginzeMoneyExt
        {
            get { return GlobalStatic._FormReginzeMoneyExt; }
            set
            {
                // Is persisted as an int on change, with no bounds check, so a negative width is
                // stored as given.
                if (GlobalStatic._FormReginzeMoneyExt != value)
                {
                    IniHelper.WriteInt("Options", nameof(GlobalStatic.FormReginzeMoneyExt), value);
                }
                GlobalStatic._FormReginzeMoneyExt = value;
            }
        }

        public static M_Model.DisturbImage ImageOCRDisturb
        {
            get { return GlobalStatic._ImageOCRDisturb; }
            set
            {
                // Is compared with != and saved as the ToString text of the value, so any reader
                // of the INI must parse that text form back.
                if (GlobalStatic._ImageOCRDisturb != value)
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.ImageOCRDisturb), value.ToString());
                }
                GlobalStatic._ImageOCRDisturb = value;
            }
        }

  



        public static string Version
        {
            get
            {
                // 取当前程序集的版本
                // 1.0.0.0
                Uri uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                return uri.Segments[uri.Segments.Length - 2].TrimEnd('/');
            }
        }

        /// <summary>
        /// 是否允许支付
        /// </summary>
        public static bool IsPayEnable
        {
            set
            {
                // The INI write comes before the field update, and both happen only when the value
                // changes.
                if (value != GlobalStatic._isPayEnable)
                {
                    IniHelper.WriteInt("Options", nameof(IsPayEnable), value ? 1 : 0);
                    GlobalStatic._isPayEnable = value;
                }
            }
            get
            {
                return GlobalStatic._isPayEnable;
            }
        }

        /// <summary>
        /// Is kept in memory only and not persisted by this property.
        /// </summary>
        public static bool IsPayEnd
        {
            get
            {
                return isPayEnd;
            }
            set
            {
                isPayEnd = value;
            }
        }

        /// <summary>
        /// Is cached in memory only, in handleCache.
        /// </summary>
        public static IntPtr MainWindowHandle
        {
            get
            {
                return handleCache;
            }
            set
            {
                handleCache = value;
            }
        }

        /// <summary>
        /// A null value means no color is set; the value is not persisted.
        /// </summary>
        public static Color? ColorMoney_OCR
        {
            get
            {
                return _ColorMoney_OCR;
            }
            set
            {
                _ColorMoney_OCR = value;
            }
        }

        public static bool IsChengyi6
        {
            get
            {
                return GlobalStatic._IsChengyi6;
            }
            set
            {
                // Is stored as the strings "True" or "False" rather than the 1 or 0 integers used
                // by IsUpdateNext and IsPayEnable, so bool options in the INI come in two formats.
                if (value != _IsChengyi6)
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.IsChengyi6), value ? "True" : "False");
                    _IsChengyi6 = value;
                }
            }
        }

        /// <summary>
        /// Is in memory only; this setter writes nothing to the INI.
        /// </summary>
        public static bool NeverUpdate
        {
            get
            {
                return neverUpdate;
            }
            set
            {
                neverUpdate = value;
            }
        }

        /// <summary>
        /// Is in memory only, like NeverUpdate.
        /// </summary>
        public static bool LogHttpPostRaw
        {
            get
            {
                return logHttpPostRaw;
            }
            set
            {
                logHttpPostRaw = value;
            }
        }

        /// <summary>
        /// 是否支付时用USB扫码
        /// </summary>
        public static bool USBScanCodeAtPayment
        {
            get
            {
                return GlobalStatic._USBScanCodeAtPayment;
            }
            set
            {
                // Uses the same "True"/"False" string format as IsChengyi6, and updates the field
                // only when the value changes.
                if (value != _USBScanCodeAtPayment)
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.USBScanCodeAtPayment), value ? "True" : "False");
                    _USBScanCodeAtPayment = value;
                }
            }
        }

        public static string IgnoreScanCodeRegex
        {
            get
            {
                return GlobalStatic._IgnoreScanCodeRegex;
            }
            set
            {
                // The field changes only together with the INI write; assigning an equal string,
                // including null over null, does neither.
                if (!String.Equals(value, GlobalStatic._IgnoreScanCodeRegex))
                {
                    IniHelper.WriteString("Options", nameof(GlobalStatic.IgnoreScanCodeRegex), value);
                    GlobalStatic._IgnoreScanCodeRegex = value;
                }
            }
        }
    }
}
