using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using LogFileHelper;
using M_Model;
using Newtonsoft.Json;

namespace GlobalParams
{
    /// <summary>
    /// The helpers InitalParm, the setup store and SaveDefault call.
    /// </summary>
    public partial class ConfigInfo
    {
        private static bool configMissing;
        private static bool optionA;
        private static bool optionC;
        private static bool optionD;
        private static string textOptionB;
        private static string pathSetting;
        private static int interval;

        /// <summary>Hidden-string lookup: the placeholder of the obfuscator's runtime.</summary>
        internal static object LookupText(int id)
        {
            return PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(id);
        }

        internal static object ReadConfig(object key) { return GlobalStatic.GetSetUpIni(key); }
        internal static object ReadConfigOrNull(object key) { return GetSetUpIni2((string)key); }
        internal static int ReadConfigInt(object key, int _default) { return GetSetUpIni((string)key, _default); }
        internal static void SaveSetUpIni(object key, object value) { GlobalStatic.SetSetUpIni(key, value); }
        internal static void SaveSetUpIniNumber(object key, int value) { GlobalStatic.SetSetUpIniValue(key, value); }
        internal static bool IsBlank(object value) { return GlobalStatic.IsNullOrBlank(value); }
        internal static bool TextEquals(object left, object right) { return GlobalStatic.AreStringsEqual(left, right); }
        internal static object NormalizeText(object text) { return ((string)text)?.Trim(); }
        internal static bool MatchesText(object text, object pattern) { return Regex.IsMatch((string)text, (string)pattern); }
        internal static int ToInt(object value) { return value.ObjectToInt(); }
        internal static object CombinePath(object path1, object path2) { return GlobalStatic.CombinePath(path1, path2); }
        internal static bool FileExists(object path) { return GlobalStatic.FileExists(path); }
        internal static void CopyFile(object from, object to, bool overwrite) { File.Copy((string)from, (string)to, overwrite); }
        internal static object GetStartupDirectory() { return GlobalStatic.AppStartPath; }
        internal static object GetBaseDirectory() { return AppDomain.CurrentDomain.BaseDirectory; }
        internal static object GetAppDataHulu() { return GlobalStatic.AppDataHulu; }
        internal static void SetConfigMissing(bool missing) { configMissing = missing; }
        internal static Point ToScreenPoint(Point point) { return ScreenHelper.GetScreenPoint(point); }
        internal static object ConcatObjects(object first, object second, object third) { return GlobalStatic.ConcatThreeObjects(first, second, third); }
        internal static object ReadScanCodeKeyMap() { return GetM_ScanCodeKey_Map(); }
        internal static XmlDocument GetXmlDoc() { return GetAllSetUpIni; }
        internal static Color? GetColorFromString(string text) { return text.ToColor(); }
        internal static void LogInfo(string message) { LoggerManagerHelp.AddInfo(message); }
        internal static void LogError(string message, Exception ex) { LoggerManagerHelp.AddFatal(message, ex); }
        internal static void LogException(string message, Exception ex) { LoggerManagerHelp.AddFatal(message, ex); }

        /// <summary>The per-user settings folder, created when missing.</summary>
        internal static object GetAppDataWelbeno()
        {
            string path = Path.Combine(GlobalStatic.AppData, "Welbeno");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>An encoding by name; a name the system does not know gives the system default.</summary>
        internal static object GetEncoding(object name)
        {
            try
            {
                return GlobalStatic.GetEncodingByName(name);
            }
            catch (ArgumentException)
            {
                return Encoding.Default;
            }
        }

        /// <summary>"X,Y" as a point; blank or malformed text gives Point.Empty.</summary>
        internal static Point ParsePoint(object text)
        {
            string[] parts = ((string)text ?? "").Split(',');
            int x, y;
            if (parts.Length == 2 && int.TryParse(parts[0], out x) && int.TryParse(parts[1], out y))
                return new Point(x, y);
            return Point.Empty;
        }

        /// <summary>"X,Y,W,H" as a rectangle; blank or malformed text gives Rectangle.Empty.</summary>
        internal static Rectangle ParseRectangle(object text)
        {
            string[] parts = ((string)text ?? "").Split(',');
            int x, y, w, h;
            if (parts.Length == 4 && int.TryParse(parts[0], out x) && int.TryParse(parts[1], out y)
                && int.TryParse(parts[2], out w) && int.TryParse(parts[3], out h))
                return new Rectangle(x, y, w, h);
            return Rectangle.Empty;
        }

        /// <summary>A hot key saved as M_HotKey.ToString() ("modifier,key"); an empty hot key when absent.</summary>
        internal static object ReadHotKey(object key)
        {
            return GetHotKeyFromChar((string)ReadConfig(key));
        }

        /// <summary>Reads "modifier,key" (integer Keys values) back into a hot key.</summary>
        public static M_HotKey GetHotKeyFromChar(string text)
        {
            M_HotKey hotKey = new M_HotKey();
            string[] parts = (text ?? "").Split(',');
            int modifier, key;
            if (parts.Length == 2 && int.TryParse(parts[0], out modifier) && int.TryParse(parts[1], out key))
            {
                hotKey.RealKeyModifier = (System.Windows.Forms.Keys)modifier;
                hotKey.KeyModifier = hotKey.RealKeyModifier.GetKeyModifier();
                hotKey.Key = (System.Windows.Forms.Keys)key;
            }
            return hotKey;
        }

        internal static DisturbImage ParseDisturbImage(string text)
        {
            DisturbImage value;
            return Enum.TryParse(text, out value) ? value : default(DisturbImage);
        }

        /// <summary>A system parameter is a setting of the setup document under its code's name.</summary>
        public static void SetSystemParam(EnumSystemParamCode code, string value)
        {
            SetSetUpIni(code.ToString(), value);
        }

        /// <summary>
        /// Clear-table lists are kept as JSON in &lt;ClearTables&gt;&lt;ClearTable key=".."&gt;, since their keys are
        /// not XML names.
        /// </summary>
        public static void SetSetClearTable(List<M_ClearTable> list, string key)
        {
            XmlDocument doc = GetAllSetUpIni;
            XmlNode root = doc.SelectSingleNode(GlobalStatic.ROOT);
            XmlNode tables = root.SelectSingleNode("ClearTables");
            if (tables == null)
                tables = root.AppendChild(doc.CreateElement("ClearTables"));
            XmlElement item = (XmlElement)FindClearTable(tables, key);
            if (item == null)
            {
                item = doc.CreateElement("ClearTable");
                item.SetAttribute("key", key);
                tables.AppendChild(item);
            }
            item.InnerText = JsonConvert.SerializeObject(list ?? new List<M_ClearTable>());
            Save(doc);
        }

        internal static List<M_ClearTable> GetClearTable(string key)
        {
            XmlNode tables = GetSetUpNode("ClearTables");
            XmlNode item = tables == null ? null : FindClearTable(tables, key);
            return item == null ? new List<M_ClearTable>() : JsonConvert.DeserializeObject<List<M_ClearTable>>(item.InnerText);
        }

        private static XmlNode FindClearTable(XmlNode tables, string key)
        {
            foreach (XmlNode node in tables.ChildNodes)
                if (node.Attributes?["key"]?.Value == key)
                    return node;
            return null;
        }

        // Settings whose targets are not in this part.
        internal static void SetOptionA(bool value) { optionA = value; }
        internal static void SetOptionC(bool value) { optionC = value; }
        internal static void SetOptionD(bool value) { optionD = value; }
        internal static void SetTextOptionB(object value) { textOptionB = (string)value; }
        internal static void ApplyPathSetting(string value) { pathSetting = value; }
        internal static void SetInterval(int value) { interval = value; }
        internal static int GetInterval() { return interval; }
        internal static void LoadPartOne() { }
        internal static void LoadPartTwo() { }
        internal static void LoadPartThree() { }
        internal static void LoadPartFour() { }

        // SaveDefault's settings that no GlobalStatic property holds are written to the setup
        // document under their own names.
        private static void SaveDefaultSetting(string key, object value)
        {
            SetSetUpIni(key, Convert.ToString(value));
        }

        internal static void SetUserAndPassWord(string value) { GlobalStatic.UserName = value; GlobalStatic.UserPwd = value; }
        internal static void SetIsAutoStart(bool value) { GlobalStatic.IsAutoRun = value; }
        internal static void SetCORP_CODE(string value) { SaveDefaultSetting("CORP_CODE", value); }
        internal static void SetMDM_CODE(string value) { SaveDefaultSetting("MDM_CODE", value); }
        internal static void SetKeyBoard(bool value) { SaveDefaultSetting("KeyBoard", value); }
        internal static void SetIsPrintClient(bool value) { SaveDefaultSetting("IsPrintClient", value); }
        internal static void SetPrintWin10(bool value) { SaveDefaultSetting("PrintWin10", value); }
        internal static void SetForbidGuadan(bool value) { SaveDefaultSetting("ForbidGuadan", value); }
        internal static void SetIsPrintWeChat(bool value) { SaveDefaultSetting("IsPrintWeChat", value); }
        internal static void SetTimeOut(int value) { SaveDefaultSetting("TimeOut", value); }
        internal static void SetIsShowMessageBox(bool value) { SaveDefaultSetting("IsShowMessageBox", value); }
        internal static void SetKeyLineText(string value) { SaveDefaultSetting("KeyLineText", value); }
        internal static void SetLineUpHotKey(M_HotKey value) { SaveDefaultSetting("LineUpHotKey", value); }
        internal static void SetKeyJiaJiHotKey(M_HotKey value) { SaveDefaultSetting("KeyJiaJiHotKey", value); }
        internal static void SetScanPayHotKey(M_HotKey value) { SaveDefaultSetting("ScanPayHotKey", value); }
        internal static void SetOtherHotKey(M_HotKey value) { SaveDefaultSetting("OtherHotKey", value); }
        internal static void SetCashPayHotKey(M_HotKey value) { SaveDefaultSetting("CashPayHotKey", value); }
        internal static void SetRefundHotKey(M_HotKey value) { SaveDefaultSetting("RefundHotKey", value); }
        internal static void SetCloseHotKey(M_HotKey value) { SaveDefaultSetting("CloseHotKey", value); }
        internal static void SetTakeFoodsHotKey(M_HotKey value) { SaveDefaultSetting("TakeFoodsHotKey", value); }
        internal static void SetShiftHotKey(M_HotKey value) { SaveDefaultSetting("ShiftHotKey", value); }
        internal static void SetReprintHotKey(M_HotKey value) { SaveDefaultSetting("ReprintHotKey", value); }
        internal static void SetMemberHotKey(M_HotKey value) { SaveDefaultSetting("MemberHotKey", value); }
        internal static void SetIsPrintZhiFuBao(bool value) { SaveDefaultSetting("IsPrintZhiFuBao", value); }
        internal static void SetPrintWeChat(int value) { SaveDefaultSetting("PrintWeChat", value); }
        internal static void SetIsPrintYunShanFu(bool value) { SaveDefaultSetting("IsPrintYunShanFu", value); }
        internal static void SetPrintDelay(int value) { SaveDefaultSetting("PrintDelay", value); }
        internal static void SetIsPrintTongyong(bool value) { SaveDefaultSetting("IsPrintTongyong", value); }
        internal static void SetPrintType(M_PrinterType value) { SaveDefaultSetting("PrintType", (int)value); }
        internal static void SetLocalSocketIP(string value) { SaveDefaultSetting("LocalSocketIP", value); }
        internal static void SetLocalSocketPort(int value) { SaveDefaultSetting("LocalSocketPort", value); }
        internal static void SetPrintName(string value) { SaveDefaultSetting("PrintName", value); }
        internal static void SetPrintZhiFuBao(int value) { SaveDefaultSetting("PrintZhiFuBao", value); }
        internal static void SetIsPrintYuyin(bool value) { SaveDefaultSetting("IsPrintYuyin", value); }
        internal static void SetSoftWorkMode(int value) { SaveDefaultSetting("SoftWorkMode", value); }
        internal static void SetRecMoneyRate(int value) { SaveDefaultSetting("RecMoneyRate", value); }
        internal static void SetFontColor(Color? value) { SaveDefaultSetting("FontColor", value == null ? "" : value.Value.R + "," + value.Value.G + "," + value.Value.B); }
        internal static void SetLeTaoGuieShow(bool value) { SaveDefaultSetting("LeTaoGuieShow", value); }
        internal static void SetRecMoneyType(M_RecoginzeMoneyType value) { SaveDefaultSetting("RecMoneyType", (int)value); }
        internal static void SetOffsetX(int value) { SaveDefaultSetting("OffsetX", value); }
        internal static void SetOffsetY(int value) { SaveDefaultSetting("OffsetY", value); }
        internal static void SetRetryCount(int value) { SaveDefaultSetting("RetryCount", value); }
        internal static void SetRetryInterval(int value) { SaveDefaultSetting("RetryInterval", value); }
        internal static void SetPrintOverTime(int value) { SaveDefaultSetting("PrintOverTime", value); }
    }
}
