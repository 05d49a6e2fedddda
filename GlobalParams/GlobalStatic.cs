/*
 * Holds the application's process-wide state as static members of one partial class: login and
 * store-selection flags, paths, proxy and login details, and scanner, hotkey, printer, OCR, LED,
 * serial-port and voice settings. Many settings pair an underscored protected internal field with
 * a public property whose setter passes the new value to SetSetUpIni or SetSetUpIniValue, and only
 * when it differs from the current value. The path properties are built from AppStartFile and
 * AppData, so both must be assigned at startup before those getters are read. UserName and UserPwd
 * also copy their value into the M_People object held in currentPeople, so that object must exist
 * before either is assigned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using M_Model;
using System.IO;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// Being a const, this value is compiled into every assembly that reads it, so changing it
        /// here only affects callers that are rebuilt.
        /// </summary>
        public const int clearTmpGoodsListTick = 600000;

        /// <summary>
        /// Plain static flag with no setup-store persistence, so it resets to false on each start.
        /// </summary>
        private static bool isLoggedIn = false;



        /// <summary>
        /// Read by IsCanPayAndShow together with IsSelectedStore.
        /// </summary>
        public static bool IsLogin
        {
            // NoInlining keeps each accessor a real method call instead of letting the JIT fold it
            // into the caller; every accessor in this class carries the same attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return isLoggedIn; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { isLoggedIn = value; }
        }


        /// <summary>
        /// In-memory only, like IsLogin: the setter does not touch the setup store.
        /// </summary>
        private static bool isLocked = false;
        public static bool IsLock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return isLocked; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { isLocked = value; }
        }
        /// <summary>
        /// In-memory only; starts false on every launch.
        /// </summary>
        private static bool isFirstLogin = false;
        public static bool IsFirstLogin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return isFirstLogin; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { isFirstLogin = value; }
        }
        /// <summary>
        /// Second condition checked by IsCanPayAndShow; false until something assigns
        /// IsSelectedStore.
        /// </summary>
        private static bool isStoreSelected = false;
        public static bool IsSelectedStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return isStoreSelected; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { isStoreSelected = value; }
        }


        /// <summary>
        /// Writing this field directly changes memory only; only the IgnoreVersion property setter
        /// also writes the value to the setup store.
        /// </summary>
        protected internal static string _IgnoreVersion = "";
        /// <summary>
        /// 忽略的版本
        /// </summary>
        public static string IgnoreVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _IgnoreVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // String != compares by value, so assigning the text already held does no store
                // write at all.
                if (_IgnoreVersion != value)
                {
                    _IgnoreVersion = value;
                    // A null value is written to the store as "" while the field keeps null. For
                    // example, going from "" to null stores "" but IgnoreVersion then returns
                    // null.
                    SetSetUpIni("IgnoreVersion", value ?? "");
                }
            }
        }

        /// <summary>
        /// Starts as null rather than "", unlike most string settings here, so readers of
        /// VersionUpdate must handle null.
        /// </summary>
        private static string versionUpdateValue;
        public static string VersionUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return versionUpdateValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { versionUpdateValue = value; }
        }
        /// <summary>
        /// 软件当前启动路径
        /// </summary>
        public static string AppStartPath
        {
            // Derived on every read from AppStartFile. With the default "" the FileInfo
            // constructor throws ArgumentException, so AppStartFile must be set first.
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return new System.IO.FileInfo(AppStartFile).Directory.FullName; }
        }
        /// <summary>
        /// Starts empty; AppStartPath and, through it, AppLocationhook depend on it being set to a
        /// real file path.
        /// </summary>
        private static string appStartFilePath = "";
        /// <summary>
        /// 获取启动的文件路径。
        /// </summary>
        public static string AppStartFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return appStartFilePath; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { appStartFilePath = value; }
        }
        /// <summary>
        /// Null until assigned; AppDataHulu passes it to Path.Combine, which throws
        /// ArgumentNullException on null.
        /// </summary>
        private static string appDataPath;
        /// <summary>
        /// 获取用来保存软件数据的目录
        /// </summary>
        public static string AppData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return appDataPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { appDataPath = value; }
        }
        /// <summary>
        /// Returns a fixed subfolder of AppData and creates that folder if it is absent, so every
        /// read may touch the disk.
        /// </summary>
        public static string AppDataHulu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                string value = Path.Combine(appDataPath, "Hulu");
                // Checking first avoids a needless CreateDirectory call when the folder already
                // exists.
                if (!Directory.Exists(value))
                    Directory.CreateDirectory(value);
                return value;
            }
        }
        /// <summary>
        /// Cache for AppLocationhook; "" means the value has not been computed yet.
        /// </summary>
        private static string appLocationHookPath = "";
        public static string AppLocationhook
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                // The path is computed once on first read and then reused. Later changes to
                // AppStartFile do not alter the value already cached.
                if (string.IsNullOrEmpty(appLocationHookPath))
                    appLocationHookPath = Path.Combine(AppStartPath, "Hulu", "Data");
                return appLocationHookPath;
            }
        }


        /// <summary>
        /// Only stored here; nothing in this class parses it.
        /// </summary>
        private static string commandStringValue = "";
        /// <summary>
        /// 启动时候的命令行字符串。
        /// </summary>
        public static string CommandString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return commandStringValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { commandStringValue = value; }
        }


        /// <summary>
        /// 当前是否可以收费
        /// </summary>
        public static bool IsCanPayAndShow
        {
            // Computed on each read from the two flags; neither the result nor the flags are
            // persisted.
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                // Both checks must pass. For example, IsLogin true with IsSelectedStore false
                // returns false.
                if (!IsLogin)
                    return false;
                if (!IsSelectedStore)
                    return false;

                return true;
            }
        }

        #region 其它主要设置变量
        /// <summary>
        /// 代理端口
        /// </summary>
        protected internal static int _ProxyPort = 0;
        /// <summary>
        /// Like the other underscored fields, assigning this directly skips the setup-store write
        /// that the ProxyIP property performs.
        /// </summary>
        protected internal static string _ProxyIP = "";
        /// <summary>
        /// Integer settings go through SetSetUpIniValue, while strings and booleans go through
        /// SetSetUpIni.
        /// </summary>
        public static int ProxyPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _ProxyPort; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // Assigning the port already held writes nothing.
                if (_ProxyPort != value)
                {
                    _ProxyPort = value;
                    SetSetUpIniValue("ProxyPort", value);
                }
            }
        }
        public static string ProxyIP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _ProxyIP; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                if (_ProxyIP != value)
                {
                    _ProxyIP = value;
                    // Null is stored as "", matching the IgnoreVersion handling.
                    SetSetUpIni("ProxyIP", value ?? "");
                }
            }
        }
        /// <summary>
        /// The value 1 is the one the UserPwd setter checks to store the password even when
        /// IsRecordPWD is false.
        /// </summary>
        protected internal static int _LoginType = 0;
        protected internal static string _UserName = "";
        protected internal static string _UserPwd = "";
        protected internal static string _LoginInfo = "";
        protected internal static bool _IsRecordPWD = false;
        protected internal static bool _IsAutoLogin = false;
        public static int LoginType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _LoginType; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // Change guard: only a different number reaches the store.
                if (_LoginType != value)
                {
                    _LoginType = value;
                    SetSetUpIniValue("LoginType", value);
                }
            }
        }
        public static string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _UserName; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // On a change, the field, currentPeople.LoginName and the store are updated in
                // that order. currentPeople must be non-null or this throws NullReferenceException
                // after the field has already changed.
                if (_UserName != value)
                {
                    _UserName = value;
                    currentPeople.LoginName = value;
                    SetSetUpIni("UserName", value);
                }
            }
        }
        /// <summary>
        /// The setter reads IsRecordPWD and LoginType at the moment of assignment. Those two must
        /// therefore be set first, and changing them later neither saves nor clears an already
        /// assigned password.
        /// </summary>
        public static string UserPwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _UserPwd; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // The password is kept in the store if remembering is on or LoginType is 1;
                // otherwise any stored password is cleared.
                if (_IsRecordPWD || _LoginType == 1)
                {
                    // _UserPwd still holds the old value here, because the new one is only
                    // assigned further down, so this detects an actual change.
                    if (_UserPwd != value)
                    {
                        SetSetUpIni("UserPwd", value);
                    }
                }
                else
                {
                    // Reads the store first so that an entry that is already blank is not
                    // rewritten. For example, with remembering off and "abc" stored, assigning
                    // "abc" writes "" to the store but keeps "abc" in memory.
                    if (!IsNullOrBlank(GetSetUpIni("UserPwd")))
                    {
                        SetSetUpIni("UserPwd", "");
                    }
                }
                // Runs on every path, including when nothing was written to the store, so memory
                // and currentPeople always hold the latest password.
                _UserPwd = value;
                // Throws NullReferenceException if currentPeople has not been assigned; this
                // happens after _UserPwd has been updated.
                currentPeople.LoginPwd = value;
            }
        }
        public static string LoginInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _LoginInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // The store is written only when the text differs.
                if (_LoginInfo != value)
                {
                    _LoginInfo = value;
                    SetSetUpIni("LoginInfo", value);
                }
            }
        }

        public static bool IsRecordPWD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _IsRecordPWD; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                if (_IsRecordPWD != value)
                {
                    _IsRecordPWD = value;
                    // The "True"/"False" text matches bool.ToString(), so bool.Parse reads it
                    // back.
                    SetSetUpIni("IsRecordPWD", value ? "True" : "False");
                }
            }
        }

        public static bool IsAutoLogin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _IsAutoLogin; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                if (_IsAutoLogin != value)
                {
                    _IsAutoLogin = value;
                    // Same True/False encoding as IsRecordPWD.
                    SetSetUpIni("IsAutoLogin", value ? "True" : "False");
                }
            }
        }

        #endregion





        #region 软件配置变量
        /// <summary>
        /// 扫描二维码后直接上新模式
        /// </summary>
        protected internal static bool _ScanCodeAutoMoneyPage = false;
        /// <summary>
        /// 扫描后返回收费，自动收费模式
        /// </summary>
        protected internal static bool _ReceiveMoneyPageScanCodeAutoReceive = false;
        /// <summary>
        /// 启动USB枪枪枪
        /// </summary>
        protected internal static bool _EnableUsbScanCode = true;
        /// <summary>
        /// 设置条码扫描使用USB枪的超时间
        /// </summary>
        protected internal static int _ScanCodeTimeOut = 50;
        /// <summary>
        /// No property in this class wraps this flag, so it is never written to the setup store
        /// from here.
        /// </summary>
        protected internal static bool _EnableInspireScanCode = true;
        /// <summary>
        /// 启用串口枪枪枪
        /// </summary>
        protected internal static bool _EnabelSerialPortScanCode = false;
        /// <summary>
        /// GPO串口名称
        /// </summary>
        protected internal static string _SerialPortScanCodeName = "COM2";

        /// <summary>
        /// 扫描二维码后直接收费模式
        /// </summary>
        protected internal static bool _ScanCodeAutoPay = false;

        /// <summary>
        /// 收费热键
        /// </summary>
        protected internal static M_HotKey _KeysReceiveMoeny = new M_HotKey(true, false, false, false, (int)'A');
        /// <summary>
        /// 订单详情
        /// </summary>
        protected internal static M_HotKey _KeysOrderDetail = new M_HotKey(true, false, false, false, (int)'B');
        /// <summary>
        /// 交接班
        /// </summary>
        protected internal static M_HotKey _KeyJiaojieban = new M_HotKey(true, false, false, false, (int)'C');
        /// <summary>
        /// 隐藏软键盘
        /// </summary>
        protected internal static M_HotKey _KeyHideShowKeyBoard = new M_HotKey(true, false, false, false, (int)'D');
        /// <summary>
        /// 菜单执行时间锁定2 秒
        /// </summary>
        protected internal static M_HotKey _KeyLockPort = new M_HotKey(false, false, true, false, (int)'E');
        /// <summary>
        /// 开启工具集
        /// </summary>
        protected internal static M_HotKey _KeyOpenTool = new M_HotKey(false, true, true, false, (int)'F');
        /// <summary>
        /// 退款列表
        /// </summary>
        protected internal static M_HotKey _KeyNumberOne = new M_HotKey(true, true, false, false, (int)'G');
        /// <summary>
        /// 订量统计
        /// </summary>
        protected internal static M_HotKey _KeyNumberTwo = new M_HotKey(true, true, false, false, (int)'H');
        /// <summary>
        /// 退款
        /// </summary>
        protected internal static M_HotKey _KeyReFundPage = new M_HotKey(true, true, false, false, (int)'U');
        /// <summary>
        /// 结算
        /// </summary>
        protected internal static M_HotKey _KeySumPage = new M_HotKey(true, true, false, false, (int)'S');

        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        protected internal static M_HotKey _KeyCloseForm = new M_HotKey(true, false, false, false, (int)'T');
        /// <summary>
        /// 打开收费页面
        /// </summary>
        protected internal static M_HotKey _KeyReceiveMoeny = new M_HotKey(true, true, false, false, (int)'Q');
        /// <summary>
        /// 打开设置
        /// </summary>
        protected internal static M_HotKey _KeyOpenSet = new M_HotKey(true, true, false, false, (int)'P');
        /// <summary>
        /// 锁定商品详情滚动按键
        /// </summary>
        protected internal static M_HotKey _KeyDetailPort = new M_HotKey(true, true, false, false, (int)'L');
        /// <summary>
        /// The fourteen default hotkeys above each use a different uppercase letter as the key
        /// code. For example, (int)'A' is 65, and _KeysReceiveMoeny (A) and _KeyReceiveMoeny (Q)
        /// are separate bindings.
        /// </summary>
        protected internal static List<M_HotKey_Map> _M_HotKey_Maps = new List<M_HotKey_Map>();


        /// <summary>
        /// Public mutable lists with no persistence; callers share the same instances.
        /// </summary>
        public static List<M_HotKey> listPageHotKey = new List<M_HotKey>();
        public static List<M_HotKey> listHotKey = new List<M_HotKey>();

        /// <summary>
        /// 收银时候添加的商品信息
        /// </summary>
        public static List<M_GoodManage> TmpGoodsList = new List<M_GoodManage>();

        /// <summary>
        /// Unlike the earlier settings, these properties get their setup-store key from
        /// LookupResourceValue instead of a literal, so the key text depends on that lookup.
        /// </summary>
        public static bool ScanCodeAutoMoneyPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _ScanCodeAutoMoneyPage; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                if (_ScanCodeAutoMoneyPage != value)
                {
                    _ScanCodeAutoMoneyPage = value;
                    SetSetUpIni(LookupResourceValue(1072), value ? "True" : "False");
                }
            }
        }

        public static bool ReceiveMoneyPageScanCodeAutoReceive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _ReceiveMoneyPageScanCodeAutoReceive; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // Change guard: repeating the current value writes nothing.
                if (_ReceiveMoneyPageScanCodeAutoReceive != value)
                {
                    _ReceiveMoneyPageScanCodeAutoReceive = value;
                    SetSetUpIni(LookupResourceValue(1156), value ? "True" : "False");
                }
            }
        }

        public static bool EnableUsbScanCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return _EnableUsbScanCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // The operands are reversed compared with the other setters, but the effect is the
                // same: write only on change.
                if (value != _EnableUsbScanCode)
                {
                    _EnableUsbScanCode = value;
                    SetSetUpIni(LookupResourceValue(1118), value ? "True" : "False");
                }
            }
        }

        /// <summary>
        /// 设置条码扫描使用USB枪的超时间，小于10时使用50
        /// </summary>
        public static int ScanCodeTimeOut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                // Any stored value below 10 is replaced by 50 on read. For example, 5 reads as 50
                // and 10 reads as 10. The repair goes into the field only, so the store keeps the
                // original number.
                if (_ScanCodeTimeOut < 10)
                    _ScanCodeTimeOut = 50;
                return _ScanCodeTimeOut;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                // Assigning 5 stores 5 in both the field and the store, yet the next read returns
                // 50 because of the getter's check.
                if (_ScanCodeTimeOut != value)
                {
                    _ScanCodeTimeOut = value;
                    SetSetUpIniValue(LookupResourceValue(1230), value);
                }
            }
        }
        #endregion




        #region 软件配置变量

        /// <summary>
        /// 是否启动软件后自动开机启动
        /// </summary>
        protected internal static bool _IsAutoRun = false;

        /// <summary>
        /// 进程保护
        /// </summary>
        protected internal static bool _IsProtectProcess = false;

        /// <summary>
        /// 悬浮窗大小类型//小 大
        /// </summary>
        protected internal static int _IsXuanfuSizeType = 0;
        /// <summary>
        /// 是否启动声音
        /// </summary>
        protected internal static bool _IsStartVoliceService = false;
        /// <summary>
        /// 声音播报的类型
        /// </summary>
        protected internal static int _SoundType = 0;
        /// <summary>
        /// 声音播报的语速
        /// </summary>
        protected internal static int _SoundSpeed = 0;
        /// <summary>
        /// 支付宝播报的语音选择号码
        /// </summary>
        protected internal static int _SoundAlipay = 111;
        /// <summary>
        /// Default code for the WeChat sound, set beside _SoundAlipay; none of the three codes is
        /// interpreted here.
        /// </summary>
        protected internal static int _SoundWX = 222;
        protected internal static int _SoundYunShanFu = 333;
        /// <summary>
        /// 支付成功后自动关闭
        /// </summary>
        protected internal static bool _ReceiveSuccessAutoClose = true;
        /// <summary>
        /// 打开收费后多少时间关闭
        /// </summary>
        protected internal static decimal _CloseFormAutoTime = 120;
        /// <summary>
        /// 打印机类型
        /// </summary>
        protected internal static M_PrinterType _printerType;
        /// <summary>
        /// Starts empty, unlike _PrinterIP, which starts null.
        /// </summary>
        protected internal static string _LPTNumber = "";
        /// <summary>
        /// 端口
        /// </summary>
        protected internal static int _PrinterPort = 9100;
        /// <summary>
        /// IP
        /// </summary>
        protected internal static string _PrinterIP;
        /// <summary>
        /// Both print switches start off, with one copy each when enabled.
        /// </summary>
        protected internal static bool _PayPrintEnable = false;
        /// <summary>
        /// 支付成功后打印次数
        /// </summary>
        protected internal static int _PayPrinterTime = 1;
        protected internal static bool _RefundPrinterEnable = false;
        /// <summary>
        /// Copy count used for refund prints; default 1.
        /// </summary>
        protected internal static int _RefundPrinterTime = 1;
        /// <summary>
        /// 编码类型默认:.Default
        /// </summary>
        protected internal static Encoding _PrinterEncodeing = Encoding.Default;
        /// <summary>
        /// 使用二维码账单
        /// </summary>
        protected internal static bool _IsPayWayBill = true;
        /// <summary>
        /// 当前的金额监听规则
        /// </summary>
        protected internal static M_RecoginzeMoneyType _CurrentMoneyRec = M_RecoginzeMoneyType.OCR;
        /// <summary>
        /// All four start at zero, so the OCR rectangle has no area until it is configured.
        /// </summary>
        protected internal static int _OCRX = 0;
        protected internal static int _OCRY = 0;
        protected internal static int _OCRWidth = 0;
        protected internal static int _OCRHeight = 0;
        /// <summary>
        /// 监听金额的定时器间隔
        /// </summary>
        protected internal static int _OCRMillSecond = 1000;
        /// <summary>
        /// Integer setting; like the other unwrapped fields, it is not written to the setup store
        /// from this class.
        /// </summary>
        protected internal static int _LedSerialPortTimeOut = 3000;
        protected internal static string _LedSerialPortMoney = "请付款";
        /// <summary>
        /// A verbatim string, so its backslashes reach the regex engine unchanged.
        /// </summary>
        protected internal static string _SerailMoitorSRegex = @"[收|(支付码)|(支付码号).|(支付码号)＋|(支付码号)．][\s]{0,5}[付|(码)|(二维码)．|(中)]?[\s]{0,5}[:|=|＝|：|-|－]{0,3}[\s]{0,15}[￥]{0,1}\S.[0-9.]*";
        /// <summary>
        /// OCR识别窗体的类名
        /// </summary>
        protected internal static string _OCRWindowClassInfo = "";
        /// <summary>
        /// Point.Empty and new Rectangle() are both all-zero values and mark the control
        /// information as not yet captured.
        /// </summary>
        protected internal static Point _FormControlPosionNew = Point.Empty;
        protected internal static Rectangle _FormControlRectangleNew = new Rectangle();
        protected internal static string _FormControlClassNameNew = "";
        protected internal static Rectangle _FormControlPatrentRectangleNew = new Rectangle();
        protected internal static string _FormControlParentClassNameNew = "";
        protected internal static string _FormControlParentTextNew = "";

        //===============================================原版配置
        /// <summary>
        /// 焦点查询控件的类名
        /// </summary>
        protected internal static string _FormclassName = "Edit";
        /// <summary>
        /// Stored as text rather than as a Point or Rectangle, so readers must parse it.
        /// </summary>
        protected internal static string _FormLoaction = "(280,-500,0,0)";
        protected internal static string _FormText = "";
        /// <summary>
        /// A string rather than an int, so readers must parse it before using it as an index.
        /// </summary>
        protected internal static string _FormCindex = "-1";
        /// <summary>
        /// Horizontal tolerance, paired with the vertical one below (20 and 50 by default).
        /// </summary>
        protected internal static int _FormErrorRange = 20;
        protected internal static int _FormErrorRangeVertical = 50;
        protected internal static string _FormWindowDisplay = @"[\s]{0,15}[:|=|＝|：|-|－]{0,3}[\s]{0,15}(\d+\.?\d*)|(^\d+\.?\d*$)";
        /// <summary>
        /// Integer default of 1000, the same as _OCRMillSecond.
        /// </summary>
        protected internal static int _FormTimeRead = 1000;
        /// <summary>
        /// 要清理的表的集合
        /// </summary>
        protected internal static List<M_ClearTable> _ClearTablesTongyong = new List<M_ClearTable>();

        /// <summary>
        /// One list per payment channel besides the general one; each starts empty.
        /// </summary>
        protected internal static List<M_ClearTable> _ClearTableZhifubao = new List<M_ClearTable>();
        protected internal static List<M_ClearTable> _ClearTableWeChat = new List<M_ClearTable>();
        protected internal static List<M_ClearTable> _ClearTableYunshanfu = new List<M_ClearTable>();

        /// <summary>
        /// Input and output use different default ports but the same default speed.
        /// </summary>
        protected internal static string _VirtualPortNameIn = "COM7";
        protected internal static int _VirtualPortBaurateIn = 115200;
        protected internal static string _VirtualPortNameOut = "COM5";
        protected internal static int _VirtualPortBaurateOut = 115200;



        #endregion


        #region  根据云端数据设置的变量

        /// <summary>
        /// 当前悬浮窗是否可见
        /// </summary>
        protected internal static bool _ReceiveMoenyVisable = true;

        //服务器仅返回商户的uuid
        /// <summary>
        /// 公司编号
        /// </summary>
        protected internal static string _RegisterCode = "";
        /// <summary>
        /// 二维码产生时间
        /// </summary>
        protected internal static int _Paid_sendkey_timeout = 60;
        /// <summary>
        /// 键盘组合按键
        /// </summary>
        protected internal static string _KeyBoardScanJiaqiangRegex = "";
        /// <summary>
        /// Left at the enum's default value until assigned.
        /// </summary>
        protected internal static M_KeyBoardType _KeyBoardType;

        /// <summary>
        /// 当前登录的店铺编号
        /// </summary>
        public static string ShopNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return shopNumberValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { shopNumberValue = value; }
        }
        /// <summary>
        /// 当前登录的店铺名称
        /// </summary>
        public static string ShopName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return shopNameValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { shopNameValue = value; }
        }
        /// <summary>
        /// 当前登录的账号
        /// </summary>
        public static M_People CurrentUser
        {
            // Returns the same object that UserName and UserPwd write into. Assigning a new
            // M_People replaces it without copying LoginName or LoginPwd across.
            [MethodImpl(MethodImplOptions.NoInlining)]

            get { return currentPeople; }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set { currentPeople = value; }
        }
        /// <summary>
        /// Both default to "" rather than null.
        /// </summary>
        private static string shopNumberValue = "";
        private static string shopNameValue = "";

        private static string cachedSettingOne;
        private static string cachedSettingTwo;
        private static string cachedSettingThree;
        private static string cachedSettingFour;
        /// <summary>
        /// A public field, unlike its private neighbours, so any caller can overwrite it directly.
        /// </summary>
        public static string _formateTime;
        private static M_TicketSet payTicketSet;
        private static M_TicketSet refundMoneySet;
        private static M_TicketSet jiaojiebanTicketSet;
        /// <summary>
        /// 当前登录的账号
        /// </summary>
        private static M_People currentPeople;
        /// <summary>
        /// Starts null rather than "", so readers must handle null.
        /// </summary>
        protected internal static string _CodeReturnRegex = null;

        protected internal static string _URLHost = "http://pay-admin.example:10020";

        protected internal static bool _IsUpdateNext = false;

        /// <summary>
        /// IntPtr.Zero means no handle has been recorded yet.
        /// </summary>
        private static IntPtr _LastOCRHwnd = IntPtr.Zero;
        /// <summary>
        /// Set once, when the class is first initialised, from the Second of GetNow(); it is not
        /// refreshed afterwards by anything in this class.
        /// </summary>
        private static int counterValue = GetNow().Second;

        /// <summary>
        /// 当Led屏幕设置了客户输入码监听时，每次读取到客户输入的码之后会多震荡一下Led上的码，比如刚开始显示“￥1元！”
        /// 然后显示以下任何字符的组合：进行/进行中/输入/输入码/输入密/输入密码/请输/请输密/请输密码/请输入/请输入密/请输入密码
        /// 这是OCR就识别特定的失败模式是“试“然后被误认为时“1”，造成监测到客户在输入码， 
        /// 这会需要开启读取键盘信息 -- 牺牲了极少量（理论上不会超过10元， 
        /// 实际使用中从来没有1-2元的订单） 的用户体验，来换取上线测试阶段的稳定性。 
        /// 
        /// 启动这个键盘信息读取之后，程序会读取到用户手动按 C键 或者 删除键 的动作，
        /// 如果此时发现用户正在输入码，就暂时不返回 1 元，而等待一秒， 等用户输入码之后的激活。
        /// 
        /// 这个方法主要解决：LED 点亮后，客户按c键 或者 删除键之后的OCR问题， 这会等待一秒钟被OCR识别的时间。
        /// 
        /// 2.如果此时刚好有两个订单，就会出现客户的一次输入输入码被对应两笔收费，此时没有方案可以处理。。。
        /// 只能大大降低OCR 轮询的时间 减少这个问题发生的概率
        /// </summary>
        protected internal static bool _LedReginizeMoneyCommand;
        /// <summary>
        /// 键盘调试模式
        /// </summary>
        protected internal static bool _KeyBoardDebug;
        /// <summary>
        /// All four start empty until a login is recorded.
        /// </summary>
        protected internal static string _LastLoginRoleID = "";
        protected internal static string _LastLoginRoleName = "";
        protected internal static string _LastLoginShopNo = "";
        protected internal static string _LastLoginShopName = "";

        /// <summary>
        /// An int rather than a bool, so it can carry more than two states.
        /// </summary>
        protected internal static int _TransPrinterEnable;
        protected internal static string _TransPrinterIPOrCom;
        /// <summary>
        /// A single field holds either a baud rate or a port, so its meaning depends on the target
        /// held in _TransPrinterIPOrCom.
        /// </summary>
        protected internal static int _TransBaurateOrPort;
        /// <summary>
        /// 识别金额后，延长时间差，默认0.2秒
        ///0.0秒：1200标签识别成功，0，2秒差距为1191；
        ///0.1秒：1200标签识别成功，0，2秒差距为799；
        ///0.3秒：1200标签识别失败。
        /// </summary>
        protected internal static int _FormReginzeMoneyExt = 200;
        /// <summary>
        /// 图像处理方式
        /// </summary>
        protected internal static DisturbImage _ImageOCRDisturb;
        /// <summary>
        /// 订单状态是正常
        /// </summary>
        protected internal static bool _isPayEnable;
        private static bool isPayEnd;
        /// <summary>
        /// Nullable, so null means no colour has been chosen.
        /// </summary>
        protected internal static Color? _ColorMoney_OCR;
        protected internal static bool _IsChengyi6;
        protected internal static bool _USBScanCodeAtPayment;
        protected internal static string _IgnoreScanCodeRegex = "(^ 000360312822830169901)|(^600131022332(\\d{11})$)|(^605375007870(\\d{11})$)|(^283269600919287$)";
        /// <summary>
        /// Off by default; name and time are left at null and 0.
        /// </summary>
        protected internal static bool _DelayedStartUP = false;
        protected internal static string _DelayedStartName;
        protected internal static int _DelayedStartTime;
        /// <summary>
        /// Nullable with null meaning no stored position. Being protected rather than protected
        /// internal, only this class and derived types can reach it.
        /// </summary>
        protected static Rectangle? _FocusPosition = null;
        protected internal static bool _IsSavePicture = false;
        protected internal static string _FocusSoftPath;
        protected internal static string _FocusWindowClassInfo = "";
        /// <summary>
        /// 商品列表涉及到价格时候
        /// </summary>
        private static List<M_Goods> goodsCache;
        /// <summary>
        /// Both focus-mode switches start off.
        /// </summary>
        protected internal static bool _IsNoFocusMode = false;
        protected internal static bool _FocusPosionClose = false;

        /// <summary>
        /// Starts at DateTime.MaxValue, so it compares later than any real time until it is
        /// assigned.
        /// </summary>
        public static DateTime LastUpdateTime = DateTime.MaxValue;
        /// <summary>
        /// Left at 0 until configured.
        /// </summary>
        protected internal static int _PrinterWidth;
        protected internal static bool _LogUrlAddress;
        protected internal static bool _ManuallyEnterPayCode;
        /// <summary>
        /// The four edge values start at 0 and _LocationType starts null.
        /// </summary>
        protected internal static int _LocationTop;
        protected internal static string _LocationPosFilePath;
        protected internal static bool _LocationDebug;
        protected internal static int _LocationBottom;
        protected internal static int _LocationRight;
        protected internal static int _LocationLeft;
        protected internal static string _LocationType;
        /// <summary>
        /// Off by default, like _LogUrlAddress, which starts false.
        /// </summary>
        protected internal static bool _LogMoneyWindowKeys = false;
        private static string storedTextOne;
        private static int storedNumber;
        private static string storedTextTwo;

        #endregion


        #region 键盘钩子设置
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        protected internal static string _catchKeys = "";
        /// <summary>
        /// 启动热键监听
        /// </summary>
        protected internal static bool _enableReciveScanCode = false;

        /// <summary>
        ///数据出来后的键盘映射Map
        /// </summary>
        protected internal static M_ScanCodeKey_Map _ReciveScanCodeKeyMap = new M_ScanCodeKey_Map();
        #endregion
        #region 语音播报与打印机

        /// <summary>
        /// 是否启动声音
        /// </summary>
        protected internal static bool _IotIsStartVoliceService = false;
        /// <summary>
        /// 播报的方式
        /// </summary>
        protected internal static int _IotSoundType = 0;
        /// <summary>
        /// 播报的语速
        /// </summary>
        protected internal static int _IotSoundSpeed = 50;
        /// <summary>
        /// 支付宝订单的声音
        /// </summary>
        protected internal static bool _IotSoundAlipay = true;
        /// <summary>
        /// 微信订单声音
        /// </summary>
        protected internal static bool _IotSoundWX = false;
        /// <summary>
        /// 云闪付订单声音
        /// </summary>
        protected internal static bool _IotSoundYunShanFu = true;
        /// <summary>
        /// 自动打印开关
        /// </summary>
        protected internal static bool _IotPayPrintEnable = false;
        /// <summary>
        /// 自动打印份数
        /// </summary>
        protected internal static int _IotPayPrintCount = 1;
        /// <summary>
        /// 退款自动打印开关
        /// </summary>
        protected internal static bool _IotRefundPrinterEnable = false;
        /// <summary>
        /// 退款自动打印份数
        /// </summary>
        protected internal static int _IotRefundPrintCount = 1;
        #endregion

        /// <summary>
        /// Left at false until configured.
        /// </summary>
        protected internal static bool _isSaveJietu;

        private static IntPtr handleCache;
        private static bool neverUpdate;
        private static bool logHttpPostRaw;
        private static string[] unusedList;
        private static string unusedTextC;
        private static bool unusedFlagC;
        private static string unusedTextD;
        private static bool unusedFlagD;
        private static int unusedCount;
        private static bool unusedFlagE;
        private static bool unusedFlagF;
    }
}
