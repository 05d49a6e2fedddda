/*
 * Keeps one lazily loaded, process-wide XML settings document with a ConfigInfo root element, and
 * offers string reads and writes of its child elements. It also keeps a ScoketPayWay group whose
 * children carry fileName and name attributes. The first read of GetAllSetUpIni loads the primary
 * file; if that fails it copies the backup over the primary, and otherwise it builds an empty
 * ConfigInfo document. Later calls return that cached instance. Each setter edits the cached
 * document and then calls Save, which writes the primary and backup files only while IsSave is
 * true, while the two Point properties persist screen positions as "X,Y" text through the same
 * setter.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// Last value accepted by StartPoint, stored after ToScreenPoint conversion, so it holds
        /// the converted point rather than the raw one passed in.
        /// </summary>
        private static Point startPointValue;
        /// <summary>
        /// Last value accepted by MoneyReceivePoint, stored in converted form like startPointValue.
        /// </summary>
        private static Point lastPosition;
        /// <summary>
        /// Second copy of the settings file: Save rewrites it after the primary, and the loader
        /// copies it over the primary when the primary cannot be parsed.
        /// </summary>
        private static string backupIniPath = null;
        /// <summary>
        /// Primary settings file path; File.Exists returns false for null, so while this is null
        /// the loader builds a fresh document instead of reading.
        /// </summary>
        private static string iniPath = null;
        /// <summary>
        /// Cached document returned by GetAllSetUpIni; every setter mutates this same instance
        /// before saving it.
        /// </summary>
        private static XmlDocument setUpDocument = null;
        /// <summary>
        /// Guards only the first load of setUpDocument, not later edits to it.
        /// </summary>
        private static object cacheLock = new object();
        /// <summary>
        /// Master switch for Save: while false, which is the default, edits stay in memory and Save
        /// returns false without touching either file.
        /// </summary>
        public static bool IsSave = false;
        /// <summary>
        /// Serializes the primary and backup writes inside Save so two saves cannot interleave
        /// their file output.
        /// </summary>
        private static object doc_lock = new object();
        private static string iniFileName = null;
        private static string logFileName = null;
        private static string backupFileName = null;
        private static string dataFileName = null;
        /// <summary>
        /// 获取打印机模板配置路径
        /// </summary>
        public static string PrinterTemplatePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Combines the GetAppDataHulu result with a fixed file name, then ensures a
                // MyTemplate directory exists beneath that combined path before returning the
                // path.
                string PrinterTemplatePath = Path.Combine((string)GetAppDataHulu(), "PrinterTemplate.xml");//模板路径
                if (!Directory.Exists(Path.Combine(PrinterTemplatePath, "MyTemplate")))
                {
                    Directory.CreateDirectory(Path.Combine(PrinterTemplatePath, "MyTemplate"));
                }
                return PrinterTemplatePath;
            }
        }
        /// <summary>
        /// 获取本地化数据存储路径
        /// </summary>
        public static string DataSavePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // CreateDirectory also creates missing parent folders, so callers can write into
                // the returned folder directly.
                string DataSavePath = Path.Combine((string)GetAppDataHulu(), "DataExchange");///DataExchange路径
                if (!Directory.Exists(DataSavePath))
                {
                    Directory.CreateDirectory(DataSavePath);
                }
                return DataSavePath;
            }
        }
        /// <summary>
        /// 屏幕起始位置
        /// </summary>
        public static Point StartPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return startPointValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skips conversion and saving when the raw value already equals the stored one.
                if (value.X != startPointValue.X || value.Y != startPointValue.Y)
                {
                    // Converted before the second check, so a point that maps onto the stored
                    // position is not written again; e.g. stored (100,50) and converted input
                    // (100,50) means no file write.
                    value = ToScreenPoint(value);
                    if (value.X != startPointValue.X || value.Y != startPointValue.Y)
                    {
                        // Persists as text such as "100,50" in the Point element.
                        SetSetUpIni("Point", value.X + "," + value.Y);
                    }
                    startPointValue = value;
                }
            }
        }

        /// <summary>
        /// 收款画面起始位置
        /// </summary>
        public static Point MoneyReceivePoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lastPosition; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.X != lastPosition.X || value.Y != lastPosition.Y)
                {
                    value = ToScreenPoint(value);
                    if (value.X != lastPosition.X || value.Y != lastPosition.Y)
                    {
                        // Same logic as StartPoint, but kept in the PayPoint element.
                        SetSetUpIni("PayPoint", value.X + "," + value.Y);
                    }
                    lastPosition = value;
                }
            }
        }

        public static XmlDocument GetAllSetUpIni
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Double-checked: the outer test avoids the lock once loaded, and the inner test
                // stops a thread that waited on the lock from loading a second time.
                if (setUpDocument == null)
                {
                    lock (cacheLock)
                    {
                        if (setUpDocument == null)
                        {
                            if (File.Exists(iniPath))
                            {
                                try
                                {
                                    // The document is loaded before it is shared, so no other
                                    // thread sees it half read.
                                    XmlDocument document = new XmlDocument();
                                    // Disables resolution of external DTDs and entities while
                                    // parsing.
                                    document.XmlResolver = null;
                                    document.Load(iniPath);
                                    setUpDocument = document;
                                }
                                catch (Exception ex)
                                {
                                    // Reached when the file exists but Load throws, for example on
                                    // malformed XML; recovery then turns to the backup.
                                    LogError("配置文件：" + Process.GetCurrentProcess().Id + "怀疑读取错误", ex);
                                    if (File.Exists(backupIniPath))
                                    {
                                        try
                                        {
                                            // Overwrites the primary with the backup before
                                            // loading, so the next start reads the restored file
                                            // as well.
                                            File.Copy(backupIniPath, iniPath, true);
                                            XmlDocument document = new XmlDocument();
                                            document.XmlResolver = null;
                                            document.Load(iniPath);
                                            setUpDocument = document;
                                        }
                                        catch
                                        {
                                            LogError("配置文件：" + Process.GetCurrentProcess().Id + "拷贝失败", ex);
                                            // If the copy or reload fails, the first load
                                            // exception is logged again and settings start from an
                                            // empty document.
                                            RebuildDocument();
                                        }
                                    }
                                    else
                                    {
                                        RebuildDocument();
                                    }
                                }
                            }
                            else
                            {
                                RebuildDocument();
                            }
                        }
                    }
                }
                return setUpDocument;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void RebuildDocument()
        {
            XmlDocument document = new XmlDocument();
            XmlNode xnode = document.CreateElement("ConfigInfo");
            document.AppendChild(xnode);
            // Assigns the cache before Save, so the empty document is used in memory even when
            // IsSave is false and nothing reaches disk.
            setUpDocument = document;
            Save(setUpDocument);
            LogInfo("配置文件：" + Process.GetCurrentProcess().Id + "配置文件不存在/创建");
        }

        /// <summary>
        /// 修改设置配置文件
        /// </summary>
        /// <param name="nodeName">节点名称</param>
        /// <param name="nodeValue">node值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSetUpIni(string nodeName, int nodeValue)
        {
            // Converts by concatenation, e.g. 5 becomes "5".
            SetSetUpIni(nodeName, nodeValue + "");
        }

        /// <summary>
        /// 修改设置配置文件
        /// </summary>
        /// <param name="nodeName">节点名称</param>
        /// <param name="nodeValue">node值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSetUpIni(string nodeName, string nodeValue)
        {
            XmlDocument _doc = GetAllSetUpIni;
            // nodeName is used both as an XPath step and as a new element name, so if it is not a
            // valid XML name the select or CreateElement call throws.
            XmlNode _Sel = _doc.SelectSingleNode("/ConfigInfo/" + nodeName);
            if (_Sel == null)
            {
                // Relies on the ConfigInfo root being present, which RebuildDocument provides for
                // a fresh document.
                XmlNode _root = _doc.SelectSingleNode("ConfigInfo");
                _Sel = _doc.CreateElement(nodeName);
                _root.AppendChild(_Sel);
            }
            // InnerText replaces any existing content, so repeated calls overwrite rather than
            // append.
            _Sel.InnerText = nodeValue;
            // The save result only changes the log text; the in-memory edit stays even when the
            // write fails.
            bool _isSave = Save(_doc);
            LogInfo("配置文件：" + Process.GetCurrentProcess().Id + "编辑/[" + nodeValue + "] 为:" + nodeName + LookupText(312) + (_isSave ? "写入成功" : "写入失败") + LookupText(360));
        }

        /// <summary>
        /// 获取配置文件中属性
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSetUpIni(string nodeName)
        {
            // Returns the empty string both for a missing element and for one with no text, so
            // callers cannot tell them apart here.
            XmlNode _Sel = GetSetUpNode(nodeName);
            if (_Sel != null) return _Sel.InnerText;
            return "";

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSetUpIni2(string nodeName)
        {
            // Same lookup, but null marks a missing element or a null or empty name, while an
            // existing empty element still yields the empty string.
            XmlNode _Sel = GetSetUpNode(nodeName);
            if (_Sel != null) return _Sel.InnerText;
            return null;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XmlNode GetSetUpNode(string nodeName)
        {
            XmlDocument _doc;
            // Null or empty names return before the document is loaded.
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }
            _doc = GetAllSetUpIni;
            XmlNode _Sel = _doc.SelectSingleNode("/ConfigInfo/" + nodeName);
            return _Sel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSetUpPayWay(string nodeName, string nodeValue, string payName, string fileName = "葫芦到账")
        {
            XmlDocument _doc = GetAllSetUpIni;
            XmlNode _root = _doc.SelectSingleNode("ConfigInfo");
            // All pay entries sit under one ScoketPayWay container, created on the first write.
            XmlNode _Sel = _doc.SelectSingleNode("/ConfigInfo/ScoketPayWay");
            if (_Sel == null)
            {
                _Sel = _doc.CreateElement("ScoketPayWay");
                _root.AppendChild(_Sel);
            }
            XmlNode xn = _Sel.SelectSingleNode(nodeName);
            if (xn == null)
            {
                xn = _doc.CreateElement(nodeName);
                _Sel.AppendChild(xn);
            }
            // The cast holds because the node was either created here as an element or found by a
            // name step, which selects child elements.
            XmlElement elem = (XmlElement)xn;
            elem.SetAttribute("fileName", fileName);
            elem.SetAttribute("name", payName);
            // Each call rewrites both attributes and the text, so the entry ends up as one
            // nodeName element holding fileName, name and nodeValue.
            xn.InnerText = nodeValue;
            bool _isSave = Save(_doc);
            LogInfo("配置文件：" + Process.GetCurrentProcess().Id + LookupText(458) + payName + "] 为:" + nodeName + LookupText(312) + (_isSave ? "写入成功" : "写入失败") + LookupText(360));
        }

        /// <summary>
        /// 写入配置信息
        /// </summary>
        /// <param name="_doc">xml数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Save(XmlDocument _doc)
        {
            bool isSave = false;
            // With IsSave false nothing is written and false is returned.
            if (IsSave)
            {
                lock (doc_lock)
                {
                    try
                    {
                        _doc.Save(iniPath);
                        // The return value reflects only the primary file; a backup failure is
                        // logged but leaves it unchanged.
                        isSave = true;
                    }
                    catch (Exception ex) { LogException("配置文件：" + Process.GetCurrentProcess().Id + "拷贝失败", ex); }
                    try
                    {
                        // FileMode.Create truncates any earlier backup, and this write runs even
                        // when the primary write failed.
                        using (FileStream fs = new FileStream(backupIniPath, FileMode.Create, FileAccess.Write, FileShare.Write))
                        {
                            _doc.Save(fs);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogException("配置文件：" + Process.GetCurrentProcess().Id + "数据写入失败", ex);
                    }
                }
                return isSave;
            }
            return isSave;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XmlNode GetSetUpPayWay(string nodeName)
        {
            XmlDocument _doc = GetAllSetUpIni;
            // Reads an entry written by SetSetUpPayWay; null when the entry or the ScoketPayWay
            // container is absent.
            XmlNode _Sel = _doc.SelectSingleNode("/ConfigInfo/ScoketPayWay/" + nodeName);
            if (_Sel != null)
            {
                return _Sel;
            }
            else
            {
                return null;
            }
        }
    }
}
