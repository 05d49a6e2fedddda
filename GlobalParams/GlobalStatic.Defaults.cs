/*
 * Sets the starting value of every static setting the GlobalStatic partial class holds, and adds
 * small helpers that take plain object arguments, cast them to the concrete type and pass the call
 * on. The static constructor runs once, before the first use of any static member, so all defaults
 * are in place before anything reads them. The helpers forward to ConfigInfo for setup values, to
 * System.IO for paths and folders, or to M_People and M_HotKey members. Each helper casts without
 * checking, so an argument of the wrong type throws InvalidCastException.
 */
using LogFileHelper;
using M_Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace GlobalParams
{
    /// <summary>
    /// 静态工具类
    /// </summary>
    public partial class GlobalStatic
    {
        /// <summary>
        /// If any step here throws, for example the encoding lookup or the ConfigInfo read, the
        /// runtime wraps it in TypeInitializationException and every later use of GlobalStatic
        /// fails the same way.
        /// </summary>
        static GlobalStatic()
        {
            isLoggedIn = false;
            isLocked = false;
            isFirstLogin = true;
            isStoreSelected = false;
            _IgnoreVersion = "";
            appStartFilePath = "";
            _LastReadText = string.Empty;
            appLocationHookPath = "";
            _ProxyPort = 9600;
            _LoginType = 0;
            _UserName = "";
            _UserPwd = "";
            _LoginInfo = "";
            _IsRecordPWD = false;
            _IsAutoLogin = false;
            currentPeople = new M_People();
            _ScanCodeAutoMoneyPage = false;
            _ReceiveMoneyPageScanCodeAutoReceive = false;
            _EnableUsbScanCode = false;
            _ScanCodeTimeOut = 50;
            _EnableInspireScanCode = false;
            _EnabelSerialPortScanCode = false;
            _SerialPortScanCodeName = "";
            _ScanCodeAutoPay = false;

            // Each hot key gets its own new M_HotKey with only RealKeyModifier set, so KeyModifier
            // keeps the M_HotKey default except on the close-form key below.
            _KeysReceiveMoeny = new M_HotKey();
            _KeysReceiveMoeny.RealKeyModifier = Keys.F1;
            _KeysOrderDetail = new M_HotKey();
            _KeysOrderDetail.RealKeyModifier = Keys.F2;
            _KeyJiaojieban = new M_HotKey();
            _KeyJiaojieban.RealKeyModifier = Keys.F3;
            _KeyHideShowKeyBoard = new M_HotKey();
            _KeyHideShowKeyBoard.RealKeyModifier = Keys.Tab;
            _KeyLockPort = new M_HotKey();
            _KeyLockPort.RealKeyModifier = Keys.F5;
            _KeyOpenTool = new M_HotKey();
            _KeyOpenTool.RealKeyModifier = Keys.F6;
            _KeyNumberOne = new M_HotKey();
            _KeyNumberOne.RealKeyModifier = Keys.F7;
            _KeyNumberTwo = new M_HotKey();
            _KeyNumberTwo.RealKeyModifier = Keys.Escape;
            _KeyReFundPage = new M_HotKey();
            _KeyReFundPage.RealKeyModifier = Keys.F8;
            _KeySumPage = new M_HotKey();
            _KeySumPage.RealKeyModifier = Keys.F9;
            _KeyCloseForm = new M_HotKey();
            // The close-form key is the only one given a modifier, making it Alt+F4 rather than a
            // bare F4.
            _KeyCloseForm.RealKeyModifier = Keys.F4;
            _KeyCloseForm.KeyModifier = KeyModifiers.Alt;
            // _KeyReceiveMoeny defaults to F11 and is a separate object from _KeysReceiveMoeny,
            // which is set to F1 above.
            _KeyReceiveMoeny = new M_HotKey();
            _KeyReceiveMoeny.RealKeyModifier = Keys.F11;
            _KeyOpenSet = new M_HotKey();
            _KeyOpenSet.RealKeyModifier = Keys.F12;
            _KeyDetailPort = new M_HotKey();
            _KeyDetailPort.RealKeyModifier = Keys.Enter;

            _IsAutoRun = false;
            _IsProtectProcess = true;
            _IsXuanfuSizeType = 0;
            _IsStartVoliceService = false;
            _SoundType = 0;
            _SoundSpeed = 0;
            _SoundAlipay = 1;
            _SoundWX = 0;
            _SoundYunShanFu = 0;
            _ReceiveSuccessAutoClose = false;
            _CloseFormAutoTime = 1;
            _printerType = M_PrinterType.Lan;
            _LPTNumber = "";
            _PrinterPort = 9100;
            _PrinterIP = "";
            _PayPrintEnable = false;
            _PayPrinterTime = 1;
            _RefundPrinterEnable = false;
            _RefundPrinterTime = 1;
            // Encoding.GetEncoding throws when the runtime does not provide a "GBK" code page, and
            // that would abort the whole type initializer.
            _PrinterEncodeing = Encoding.GetEncoding("GBK");
            _IsPayWayBill = false;
            _OCRX = 0;
            _OCRY = 0;
            _OCRWidth = 0;
            _OCRHeight = 0;
            _OCRMillSecond = 1000;
            _LedSerialPortTimeOut = 20;
            _LedSerialPortMoney = "";
            _SerailMoitorSRegex = "";
            _FormControlPosionNew = Point.Empty;
            _FormControlRectangleNew = Rectangle.Empty;
            _FormControlClassNameNew = "";
            _FormControlPatrentRectangleNew = Rectangle.Empty;
            _FormControlParentClassNameNew = "";
            _FormControlParentTextNew = "";
            _FormclassName = "";
            _FormLoaction = "";
            _FormText = "";
            _FormCindex = "";
            _FormErrorRange = 20;
            _FormErrorRangeVertical = 20;
            _FormWindowDisplay = "";
            _FormTimeRead = 1000;

            // The lists start empty, not null, so callers can add to them or loop over them
            // straight away.
            _ClearTablesTongyong = new List<M_ClearTable>();
            _ClearTableZhifubao = new List<M_ClearTable>();
            _ClearTableWeChat = new List<M_ClearTable>();
            _ClearTableYunshanfu = new List<M_ClearTable>();
            _VirtualPortNameIn = "";
            _VirtualPortBaurateIn = 9600;
            _VirtualPortNameOut = "";
            _VirtualPortBaurateOut = 9600;
            _ReceiveMoenyVisable = false;
            _RegisterCode = "";
            _Paid_sendkey_timeout = 100;
            _KeyBoardScanJiaqiangRegex = "";
            _KeyBoardType = M_KeyBoardType.QwertKeyBoard;
            cachedSettingOne = "";
            cachedSettingTwo = "";
            cachedSettingThree = "";
            cachedSettingFour = "";
            _formateTime = "";
            // The three ticket settings start as null, unlike the lists, so code that reads them
            // must handle null until they are assigned.
            payTicketSet = null;
            refundMoneySet = null;
            jiaojiebanTicketSet = null;
            // The pattern matches only a string of exactly 24 digits, for example twenty-four '1'
            // characters, and rejects 23 or 25 digits or any non-digit.
            _CodeReturnRegex = @"^\d{24}$";
            // Read once when the type first initializes, so a later change to the setup value is
            // not seen here unless the field is assigned again.
            _URLHost = ConfigInfo.GetSetUpIni("URLHost");
            _IsUpdateNext = true;
            _FormControlParentHandle = IntPtr.Zero;
            counterValue = 0;
            _LedReginizeMoneyCommand = false;
            _KeyBoardDebug = false;

            _LastLoginRoleID = "";
            _LastLoginRoleName = "";
            _LastLoginShopNo = "";
            _LastLoginShopName = "";
            _TransPrinterEnable = 0;
            _TransPrinterIPOrCom = "";
            _TransBaurateOrPort = 9600;
            _FormReginzeMoneyExt = 1;
            _ImageOCRDisturb = DisturbImage.Gary;
            _isPayEnable = true;
            isPayEnd = true;
            _ColorMoney_OCR = null;
            _IsChengyi6 = false;
            _USBScanCodeAtPayment = false;
            _IgnoreScanCodeRegex = "";
            _DelayedStartUP = false;
            _DelayedStartName = "";
            _DelayedStartTime = 2;
            _FocusPosition = null;
            _IsSavePicture = false;
            _FocusSoftPath = "";
            _FocusWindowClassInfo = "";
            goodsCache = new List<M_Goods>();
            _IsNoFocusMode = true;
            _FocusPosionClose = true;
            _LogUrlAddress = false;
            _PrinterWidth = 57;
            // Holds the time at which the class was first initialized, until something updates it.
            LastUpdateTime = DateTime.Now;
            _ManuallyEnterPayCode = true;
            _LocationPosFilePath = "";
            _LocationDebug = true;
            _LocationLeft = 0;
            _LocationTop = 0;
            _LocationRight = 0;
            _LocationBottom = 0;
            _LogMoneyWindowKeys = false;
            storedTextOne = "";
            storedNumber = 0;
            listPageHotKey = new List<M_HotKey>();
            listHotKey = new List<M_HotKey>();
            TmpGoodsList = new List<M_GoodManage>();
            _IotIsStartVoliceService = false;
            _IotSoundType = 0;
            _IotSoundSpeed = 0;
            _IotSoundAlipay = true;
            _IotSoundWX = true;
            _IotSoundYunShanFu = true;
            _IotPayPrintEnable = false;
            _IotPayPrintCount = 1;
            _IotRefundPrinterEnable = false;
            _IotRefundPrintCount = 1;
        }

        /// <summary>
        /// The casts make this an ordinary string value comparison, not a reference check: two
        /// nulls give false, and null against "" gives true.
        /// </summary>
        internal static bool IsStringDifferent(object left, object right)
        {
            return (string)left != (string)right;
        }

        /// <summary>
        /// Both arguments are cast to string, so this goes to the string overload of
        /// ConfigInfo.SetSetUpIni. SetSetUpIniValue below is the int variant.
        /// </summary>
        internal static void SetSetUpIni(object key, object value)
        {
            ConfigInfo.SetSetUpIni((string)key, (string)value);
        }

        /// <summary>
        /// Returns the FileInfo's parent folder as a DirectoryInfo typed as object. A null argument
        /// casts to null and then throws NullReferenceException.
        /// </summary>
        internal static object GetDirectory(object file)
        {
            return ((FileInfo)file).Directory;
        }

        /// <summary>
        /// Works for both files and folders, because FileInfo and DirectoryInfo both derive from
        /// FileSystemInfo.
        /// </summary>
        internal static object GetFullName(object info)
        {
            return ((FileSystemInfo)info).FullName;
        }

        /// <summary>
        /// Path.Combine puts a separator between the parts when needed, so "C:\a" and "b" give
        /// "C:\a\b". If the second part is rooted, the result is the second part alone.
        /// </summary>
        internal static object CombinePath(object path1, object path2)
        {
            return Path.Combine((string)path1, (string)path2);
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders and does not fail if
        /// the folder already exists. It returns that folder's DirectoryInfo as an object.
        /// </summary>
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// Returns true for null, for "" and for text made only of whitespace such as "  ".
        /// </summary>
        internal static bool IsNullOrBlank(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }

        internal static bool IsLoggedIn()
        {
            // Returns the IsLogin value. The constructor sets the isLoggedIn field to false at
            // start.
            return IsLogin;
        }

        internal static bool IsStoreSelected()
        {
            return IsSelectedStore;
        }

        /// <summary>
        /// The int goes to the int overload of ConfigInfo.SetSetUpIni, and only the key is cast.
        /// </summary>
        internal static void SetSetUpIniValue(object key, int nodeValue)
        {
            ConfigInfo.SetSetUpIni((string)key, nodeValue);
        }

        /// <summary>
        /// Changes the M_People object that was passed in, so every holder of that same object sees
        /// the new user name.
        /// </summary>
        internal static void SetPersonUserName(object people, object userName)
        {
            ((M_People)people).UserName = (string)userName;
        }

        /// <summary>
        /// Returns whatever ConfigInfo gives back for the key, typed as object. Callers cast the
        /// result back.
        /// </summary>
        internal static object GetSetUpIni(object key)
        {
            return ConfigInfo.GetSetUpIni((string)key);
        }

        /// <summary>
        /// Sets Pwd on the given M_People in the same way SetPersonUserName sets UserName.
        /// </summary>
        internal static void SetPersonPassword(object people, object password)
        {
            ((M_People)people).Pwd = (string)password;
        }

        /// <summary>
        /// Reads only the main key. The KeyModifier part, such as the Alt on the close-form key, is
        /// not included in the result.
        /// </summary>
        internal static Keys GetHotKeyModifier(object hotKey)
        {
            return ((M_HotKey)hotKey).RealKeyModifier;
        }
    }
}
