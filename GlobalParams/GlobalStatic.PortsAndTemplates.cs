/*
 * Exposes static settings for the serial ports, keyboard and printing as properties that cache a
 * value in a backing field and write it out only when it changes. The scalar settings go through
 * SetSetUpIni or SetSetUpIniValue under a key equal to the property name, while the four receipt
 * templates are each kept in their own text file under the printer template path's MyTemplate
 * folder. Template getters load lazily and seed a built-in default whenever the cache and the file
 * are both empty. The two private XML helpers read and write the ticket print settings in matching
 * element and attribute names, so a file saved by one can be read by the other.
 */
using System;
using System.IO;
using System.Windows.Forms;
using M_Model;
using System.Xml;

namespace GlobalParams
{
    public partial class GlobalStatic
    {

        /// <summary>
        /// The field is assigned before the ini write here, while the other setters write first and
        /// then assign, so if SetSetUpIni throws, this one has already changed its in-memory value.
        /// </summary>
        public static string VirtualPortNameIn
        {
            get { return _VirtualPortNameIn; }
            set
            {
                if (_VirtualPortNameIn != value)
                {
                    _VirtualPortNameIn = value;
                    SetSetUpIni("VirtualPortNameIn", value);
                }
            }
        }

        /// <summary>
        /// Setting the same number again does nothing, so repeated assignments of an unchanged baud
        /// rate cost no ini writes.
        /// </summary>
        public static int VirtualPortBaurateIn
        {
            get { return _VirtualPortBaurateIn; }
            set
            {
                if (_VirtualPortBaurateIn != value)
                {
                    // The field is updated only after this call returns, so if the write throws,
                    // the getter keeps returning the old value.
                    SetSetUpIniValue("VirtualPortBaurateIn", value);
                    _VirtualPortBaurateIn = value;
                }
            }
        }

        /// <summary>
        /// The name is compared with != on strings, which is an ordinal value comparison, so
        /// reassigning an equal string does not rewrite the ini.
        /// </summary>
        public static string VirtualPortNameOut
        {
            get { return _VirtualPortNameOut; }
            set
            {
                if (_VirtualPortNameOut != value)
                {
                    SetSetUpIni("VirtualPortNameOut", value);
                    _VirtualPortNameOut = value;
                }
            }
        }

        /// <summary>
        /// Same write-then-assign pattern as the inbound baud rate, under its own key.
        /// </summary>
        public static int VirtualPortBaurateOut
        {
            get { return _VirtualPortBaurateOut; }
            set
            {
                if (_VirtualPortBaurateOut != value)
                {
                    SetSetUpIniValue("VirtualPortBaurateOut", value);
                    _VirtualPortBaurateOut = value;
                }
            }
        }

        /// <summary>
        /// The flag is stored as text, true as "1" and false as "0".
        /// </summary>
        public static bool ReceiveMoenyVisable
        {
            get { return _ReceiveMoenyVisable; }
            set
            {
                if (_ReceiveMoenyVisable != value)
                {
                    SetSetUpIni("ReceiveMoenyVisable", value ? "1" : "0");
                    _ReceiveMoenyVisable = value;
                }
            }
        }

        /// <summary>
        /// Only a changed code reaches the ini; the old and new values are compared as strings.
        /// </summary>
        public static string RegisterCode
        {
            get { return _RegisterCode; }
            set
            {
                if (_RegisterCode != value)
                {
                    SetSetUpIni("RegisterCode", value);
                    _RegisterCode = value;
                }
            }
        }

        /// <summary>
        /// The timeout is written as an integer through SetSetUpIniValue, the same path the baud
        /// rates use.
        /// </summary>
        public static int Paid_sendkey_timeout
        {
            get { return _Paid_sendkey_timeout; }
            set
            {
                if (_Paid_sendkey_timeout != value)
                {
                    SetSetUpIniValue("Paid_sendkey_timeout", value);
                    _Paid_sendkey_timeout = value;
                }
            }
        }

        /// <summary>
        /// The pattern text is stored as given; nothing here checks that it is a valid regular
        /// expression.
        /// </summary>
        public static string KeyBoardScanJiaqiangRegex
        {
            get { return _KeyBoardScanJiaqiangRegex; }
            set
            {
                if (_KeyBoardScanJiaqiangRegex != value)
                {
                    SetSetUpIni("KeyBoardScanJiaqiangRegex", value);
                    _KeyBoardScanJiaqiangRegex = value;
                }
            }
        }

        /// <summary>
        /// The enum goes to the ini as its underlying int, so renumbering M_KeyBoardType members
        /// would change what saved values map to.
        /// </summary>
        public static M_KeyBoardType KeyBoardType
        {
            get { return _KeyBoardType; }
            set
            {
                if (_KeyBoardType != value)
                {
                    SetSetUpIniValue("KeyBoardType", (int)value);
                    _KeyBoardType = value;
                }
            }
        }

        /// <summary>
        /// Empty and null are both treated as "not loaded", so the cache is refreshed on any read
        /// while it holds an empty string.
        /// </summary>
        public static string RefundMoneyTemplate
        {
            get
            {
                if (string.IsNullOrEmpty(cachedSettingOne))
                {
                    // Path.Combine keeps the forward slash inside the relative part, and Windows
                    // file APIs accept it as a separator.
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/退款模板.txt");
                    if (!File.Exists(_path))
                        cachedSettingOne = "";
                    else
                        cachedSettingOne = File.ReadAllText(_path);
                    // This also fires when the file exists but is empty: ReadAllText gives "", the
                    // default is chosen, and the empty file is overwritten with it. Setting the
                    // property to "" therefore lasts only until the next read.
                    if (string.IsNullOrEmpty(cachedSettingOne))
                    {
                        cachedSettingOne = "授权码^10^示例商场^2016-07-05 17:01:20   收银员:【{ClerkCode}】{ClerkName}   机号:【{CheckoutCode}】\r\n场次:【{ShiftNo}】 单号:【{SerialNumber}】\r\n======================\r\n支付方式     数量               金额\r\n￥{ItemName}\t{Number}\t\t{Price}\r\n-------------------------------------------------\r\n                         共计: {Sum} 元\r\n\r\n*需要使用原支付渠道的二维码进行退款\r\n如有支付问题,客服不能解决,请联系支付服务商\r\n\r\n\r\n\r\n【整单找零:  {ZhengDanZhaoLing}】\r\n\r\n谢谢惠顾 再见!";
                        // Writes the default back so later reads come from the file, into the
                        // MyTemplate folder that loading the settings makes.
                        File.WriteAllText(_path, cachedSettingOne);
                    }
                }
                return cachedSettingOne;
            }
            set
            {
                // The comparison is against the cache, not the file, so if nothing has been read
                // yet the cache is null and any non-null value is written.
                if (cachedSettingOne != value)
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/退款模板.txt");
                    // The cache is set before the file write, so if WriteAllText throws, readers
                    // still see the new value for the rest of the run.
                    cachedSettingOne = value;
                    File.WriteAllText(_path, value);
                }
            }
        }


        /// <summary>
        /// Loads and seeds its file exactly as RefundMoneyTemplate does, with its own cache field
        /// and default text.
        /// </summary>
        public static string PaySuccessTemplate
        {
            get
            {
                if (string.IsNullOrEmpty(cachedSettingTwo))
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/结账成功模板.txt");
                    if (!File.Exists(_path))
                        cachedSettingTwo = "";
                    else
                        cachedSettingTwo = File.ReadAllText(_path);
                    if (string.IsNullOrEmpty(cachedSettingTwo))
                    {
                        cachedSettingTwo = "授权码^1^示例商场^2017-07-18 11:04:54  收银员:【{ClerkCode}】{ClerkName}  机号:【{CheckoutCode}】\r\n场次:【{ShiftNo}】 已支付单号:【{SerialNumber}】\r\n======================\r\n单号:【{SerialNumberST}】 桌号:{TableNo}   收银员:{ClerkName}\r\n项目        数量   单价     金额    实收    备注\r\n{ItemName}\t{Number}  {Price}      {ThisPay}\t{ThisPayReceive}\t{ZhaoLing}\r\n-------------------------------------------------\r\n会员卡:【无】   会员卡折扣:100.00%   会员卡优免:0.00 \r\n【整单折扣:   100.00%】【节省金额:     0.00】\r\n实收金额:      2.00 元        时间:2017-07-18 11:04:41\r\n-------------------------------------------------\r\n谢谢惠顾 再见!";
                        File.WriteAllText(_path, cachedSettingTwo);
                    }
                }
                return cachedSettingTwo;
            }
            set
            {
                if (cachedSettingTwo != value)
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/结账成功模板.txt");
                    cachedSettingTwo = value;
                    File.WriteAllText(_path, value);
                }
            }
        }


        /// <summary>
        /// Same lazy load, default seeding and write-on-change as the other templates, backed by
        /// cachedSettingThree.
        /// </summary>
        public static string ShiftTemplate
        {
            get
            {
                if (string.IsNullOrEmpty(cachedSettingThree))
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/下班模板.txt");
                    if (!File.Exists(_path))
                        cachedSettingThree = "";
                    else
                        cachedSettingThree = File.ReadAllText(_path);
                    if (string.IsNullOrEmpty(cachedSettingThree))
                    {
                        cachedSettingThree = "打印时间：{PrintTime}    POS终端 V2017.2（2017-07-20 22:58:14）\r\n================ 交班信息 ================\r\n交班收银员：   李明[100001]                                  \r\n机号：{CheckoutCode} 班次：1  交班时间：{InShiftTime} 至{OutShiftTime}\r\n卡充数：{StoredCardsCount} 合计：{StoredCardsTotal} 折扣：{Discount} 利息：{Interest} 找零：{ZhaoLing}\r\n------------------------------------------------\r\n              微信 1笔 -  支付宝 0笔 - \r\n            闪银卡 0笔 - 记账 0笔 - \r\n          银联信用 1笔 - 银联储蓄 0笔 - \r\n              机启动时间  14:46:59                                 \r\n------------------------------------------------\r\n收入金额1笔   实收    2.00元 存入备用金 0.00元 \r\n出库金额3笔                                    按钮木制筷子 \r\n入库金额3笔                                    麻辣牛肉干 \r\n                                               王老吉棒冰\r\n------------------------------------------------\r\n退款金额0笔   实退   0.00元 从备用金找零 0.00元 \r\n废菜0笔       原价   0.00元 多结账  0.00元      \r\n赠送0笔       原价   0.00元 少结账  0.00元      \r\n退菜0笔       原价   0.00元                     \r\n▲现金收入    2.00元 ▲备用金余额   49.99元   ▲账单2张     \r\n▲银行卡收入  0.00元 ▲微信收入    2.00元   ▲优选消费卡  0.00元\r\n▲支付宝收入  0.00元 ▲第三方消费券 0.00元   ▲优选团购券  0.00元\r\n▲闪银卡收入  0.00元 ▲记账挂账    0.00元   ▲优选粉      0.00元\r\n********代表未上传成功********  对不上准备大洗牌吧\r\n电子消费客户积分汇总：共计1顾客，累计2优选粉  \r\n【本班交易】共计1顾客，消费计1笔，金额2.00元 \r\n【本日交易】共计1顾客，消费计1笔，金额2.00元 \r\n上一班次：[21]李明[交班]                      2017-07-20 15:29\r\n台位情况：台位总数：45 使用情况：\r\n销售客数        1 客位        1 翻台率  0.02台/位\r\n================================================\r\n";
                        File.WriteAllText(_path, cachedSettingThree);
                    }
                }
                return cachedSettingThree;
            }
            set
            {
                if (cachedSettingThree != value)
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/下班模板.txt");
                    cachedSettingThree = value;
                    File.WriteAllText(_path, value);
                }
            }
        }

        /// <summary>
        /// Same pattern again, backed by cachedSettingFour and a separate file, so editing one
        /// template never touches another.
        /// </summary>
        public static string SumStasticsTemplate
        {
            get
            {
                if (string.IsNullOrEmpty(cachedSettingFour))
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/下班汇总结算单.txt");
                    if (!File.Exists(_path))
                        cachedSettingFour = "";
                    else
                        cachedSettingFour = File.ReadAllText(_path);
                    if (string.IsNullOrEmpty(cachedSettingFour))
                    {
                        cachedSettingFour = "打印时间：{PrintTime}    POS终端 V2017.2（2017-07-20 22:58:15）\r\n================ 交班信息 ================\r\n交班收银员：   李明[100001]                                  \r\n机号：{CheckoutCode} 班次：1  交班时间：{InShiftTime} 至{OutShiftTime}\r\n卡充数：{StoredCardsCount} 合计：{StoredCardsTotal} 折扣：{Discount} 利息：{Interest} 找零：{ZhaoLing}\r\n------------------------------------------------\r\n              微信 1笔 -  支付宝 0笔 - \r\n            闪银卡 0笔 - 记账 0笔 - \r\n          银联信用 1笔 - 银联储蓄 0笔 - \r\n              机启动时间  14:46:59                                 \r\n------------------------------------------------\r\n                                               按钮木制筷子 \r\n                                               麻辣牛肉干 \r\n                                               王老吉棒冰\r\n------------------------------------------------\r\n▲现金收入    2.00元 ▲备用金余额   49.99元   ▲账单2张     \r\n▲银行卡收入  0.00元 ▲微信收入    2.00元   ▲优选消费卡  0.00元\r\n▲支付宝收入  0.00元 ▲第三方消费券 0.00元   ▲优选团购券  0.00元\r\n▲闪银卡收入  0.00元 ▲记账挂账    0.00元   ▲优选粉      0.00元\r\n********代表未上传成功********  对不上准备大洗牌吧\r\n电子消费客户积分汇总：共计1顾客，累计2优选粉  \r\n【本班交易】共计1顾客，消费计1笔，金额2.00元 \r\n【本日交易】共计1顾客，消费计1笔，金额2.00元 \r\n上一班次：[21]李明[交班]                      2017-07-20 15:29\r\n台位情况：台位总数：45 使用情况：\r\n销售客数        1 客位        1 翻台率  0.02台/位\r\n================================================\r\n";
                        File.WriteAllText(_path, cachedSettingFour);
                    }
                }
                return cachedSettingFour;
            }
            set
            {
                if (cachedSettingFour != value)
                {
                    string _path = Path.Combine((string)GetPrinterTemplatePath(), "MyTemplate/下班汇总结算单.txt");
                    cachedSettingFour = value;
                    File.WriteAllText(_path, value);
                }
            }
        }


        /// <summary>
        /// Returns null when the path is missing or not a string, because `as` gives null and
        /// File.Exists(null) is false. Otherwise it returns a new M_TicketSet that may be only
        /// partly filled, since every exception is swallowed after the object exists.
        /// </summary>
        private static M_TicketSet ReadXmltoTicketSetArrayJson(object Json)
        {
            M_TicketSet _result = null;
            try
            {
                if (!File.Exists(Json as string))
                    return _result;

                // _result is still null on every path that gets here, so a fresh object is always
                // created before the document is parsed.
                if (_result == null)
                {
                    _result = new M_TicketSet();
                }


                XmlDocument _xmlDoc = new XmlDocument();
                // A malformed file throws here and lands in the empty catch, so the caller gets an
                // M_TicketSet with none of the fields below set rather than null.
                _xmlDoc.Load((string)Json);

                // The "//" XPath finds the first matching element at any depth, so files with
                // extra wrapper elements still load.
                XmlNode _Ope_DataJsonNode = _xmlDoc.SelectSingleNode("//Ope_DataJson");
                if (_Ope_DataJsonNode != null)
                {
                    _result.OverContent = _Ope_DataJsonNode.InnerText;
                }

                // The Command element carries PrinterShopName, which WriteTicketSetXml also saves
                // into Command.
                XmlNode _CommandNode = _xmlDoc.SelectSingleNode("//Command");
                if (_CommandNode != null)
                {
                    _result.PrinterShopName = _CommandNode.InnerText;
                }

                XmlNode _PayItemSetArrayJsonNode = _xmlDoc.SelectSingleNode("//PayTicketSetArray");
                if (_PayItemSetArrayJsonNode != null)
                {
                    // foreach with an XmlElement loop variable casts each child, so a comment or
                    // text node inside the array throws. The catch then returns the items added so
                    // far.
                    foreach (XmlElement _temp in _PayItemSetArrayJsonNode.ChildNodes)
                    {
                        // A missing attribute reads as an empty string, so such an item gets an
                        // empty Name and Checked false; only the exact text "1" counts as checked.
                        _result.PayTicketSetArray.Add(new M_PayTicketSetItem()
                        {
                            Name = _temp.GetAttribute("KeyIn"),
                            Checked = _temp.GetAttribute("IsPrintPayTicket") == "1",
                        });
                    }
                }



            }
            catch (Exception)
            {
            }
            // Callers must check for null, which means the file was not found, separately from a
            // returned object with default fields, which means it could not be parsed.
            return _result;
        }

        /// <summary>
        /// Writes the settings in the same layout ReadXmltoTicketSetArrayJson expects. It returns
        /// true only when the whole document was built and saved, and false on any exception, such
        /// as a null ticketSet or a path that is not a string.
        /// </summary>
        private static bool WriteTicketSetXml(object Json, M_TicketSet ticketSet)
        {
            bool _result = false;
            try
            {
                XmlDocument _xmlDoc = new XmlDocument();
                // AppendChild returns the node it added, so the cast gives the new Root element
                // that the three sections hang from.
                XmlElement _xmlRoot = (XmlElement)_xmlDoc.AppendChild(_xmlDoc.CreateElement("Root"));

                XmlElement _Command = (XmlElement)_xmlDoc.CreateElement("Command");
                _Command.InnerText = ticketSet.PrinterShopName;
                _xmlRoot.AppendChild(_Command);

                XmlElement _Ope_DataJsonNode = (XmlElement)_xmlDoc.CreateElement("Ope_DataJson");
                _Ope_DataJsonNode.InnerText = ticketSet.OverContent;
                _xmlRoot.AppendChild(_Ope_DataJsonNode);

                // Each item becomes an Item element with KeyIn and IsPrintPayTicket attributes.
                // The reader takes any element name, so it relies only on these two attribute
                // names.
                XmlElement _keyinSetArray = (XmlElement)_xmlDoc.CreateElement("PayTicketSetArray");
                foreach (M_PayTicketSetItem _emp in ticketSet.PayTicketSetArray)
                {
                    var _item = _xmlDoc.CreateElement("Item");
                    _item.SetAttribute("KeyIn", _emp.Name);
                    _item.SetAttribute("IsPrintPayTicket", _emp.Checked ? "1" : "0");
                    _keyinSetArray.AppendChild(_item);
                }
                _xmlRoot.AppendChild(_keyinSetArray);

                // Save replaces any existing file at the path. If it throws, _result stays false,
                // and the earlier file's state depends on how far the write got.
                _xmlDoc.Save((string)Json);

                _result = true;
            }
            catch (Exception)
            {
            }
            // Returns false without rethrowing, so the exception's details are not passed to the
            // caller.
            return _result;
        }
    }
}
