/*
 * Resets the stored configuration to a fixed set of defaults, and reads and writes two key-mapping
 * sections of the settings XML. SaveDefault calls one setter per setting in turn, so each default
 * is stored by that setting's own setter. The key-map writers each load the document from
 * GetAllSetUpIni and find or create their section under the GlobalStatic.ROOT node. They fill it
 * with attributes holding "modifier,key" integer pairs, call Save, and log the outcome with the
 * current process id. The readers fetch the same sections through GetSetUpNode, parse each pair
 * with GetHotKeyFromChar, and return empty or default objects when a section is absent.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using M_Model;
using LogFileHelper;

namespace GlobalParams
{
    /**
     * 系统配置信息，包含修改和读取对应的值
    **/
    public partial class ConfigInfo
    {
        /// <summary>
        /// Only three hotkeys get an explicit key here: Other gets Tab, Close gets Escape and
        /// TakeFoods gets Return. Every other hotkey is stored as a freshly constructed M_HotKey
        /// with that type's default values.
        /// </summary>
        public static void SaveDefault()
        {
            SetUserAndPassWord("");
            SetCORP_CODE("");
            SetMDM_CODE("");
            SetKeyBoard(false);
            SetIsPrintClient(false);
            SetPrintWin10(true);
            SetForbidGuadan(false);
            SetIsPrintWeChat(true);
            SetTimeOut(300);
            SetIsShowMessageBox(false);
            SetKeyLineText("");
            SetLineUpHotKey(new M_Model.M_HotKey());

            SetKeyJiaJiHotKey(new M_Model.M_HotKey());

            SetScanPayHotKey(new M_Model.M_HotKey());

            M_HotKey otherHotKey = new M_Model.M_HotKey();
            otherHotKey.Key = Keys.Tab;
            SetOtherHotKey(otherHotKey);

            SetCashPayHotKey(new M_Model.M_HotKey());

            SetRefundHotKey(new M_Model.M_HotKey());

            M_HotKey closeHotKey = new M_Model.M_HotKey();
            closeHotKey.Key = Keys.Escape;
            SetCloseHotKey(closeHotKey);

            M_HotKey takeFoodsHotKey = new M_Model.M_HotKey();
            takeFoodsHotKey.Key = Keys.Return;
            SetTakeFoodsHotKey(takeFoodsHotKey);

            SetShiftHotKey(new M_Model.M_HotKey());

            SetReprintHotKey(new M_Model.M_HotKey());

            SetMemberHotKey(new M_Model.M_HotKey());

            SetIsPrintZhiFuBao(true);
            SetPrintWeChat(2);
            SetIsPrintYunShanFu(true);
            SetPrintDelay(0);
            SetIsPrintTongyong(true);
            SetPrintType(M_PrinterType.NetPrinter);
            SetLocalSocketIP("");
            SetLocalSocketPort(9600);
            SetPrintName("");
            SetPrintZhiFuBao(1);
            SetIsPrintYuyin(true);
            SetSoftWorkMode(1);

            SetRecMoneyRate(2);
            SetFontColor(GetColorFromString(""));
            SetLeTaoGuieShow(true);

            SetRecMoneyType(M_Model.M_RecoginzeMoneyType.newFixBug);

            SetOffsetX(0);
            SetOffsetY(0);
            SetRetryCount(10);
            SetRetryInterval(10);
            SetPrintOverTime(1000);

            SetLedSerialPortMoney("");
            SetFormClassName("");
            SetFormLocation("");
            SetFormText("");
            SetFormCIndex("");
            SetFormErrorRange(20);
            SetFormErrorRangeVertical(20);
            SetFormWindowDisplay("");
            SetFormTimeRead(1000);

            // The clear-table lists are reset through GlobalStatic's setters, each of which stores
            // its list.
            GlobalStatic.ClearTablesTongyong = new List<M_ClearTable>();
            GlobalStatic.ClearTableZhifubao = new List<M_ClearTable>();
            GlobalStatic.ClearTableWeChat = new List<M_ClearTable>();
            GlobalStatic.ClearTableYunshanfu = new List<M_ClearTable>();

            SetVirtualPortNameIn("");
            SetVirtualPortBaurateIn(9600);
            SetVirtualPortNameOut("");
            SetVirtualPortBaurateOut(9600);
            SetReceiveMoneyVisible(false);
            SetPaidSendKeyTimeout(100);
            SetKeyBoardScanJiaqiangRegex("");
            SetKeyBoardType(M_KeyBoardType.Alt);
            SetRefundMoneyTemplate("");
            SetPaySuccessTemplate("");
            SetShiftTemplate("");
            SetKeyBoardDebug(false);
            SetIsPayEnable(true);
            SetIsAutoStart(false);
        }

        /// <summary>
        /// Replaces the whole M_HotKey_Maps section with the given list rather than merging into
        /// it. A null list leaves the section present but empty, and the document is still saved.
        /// </summary>
        public static void SetM_HotKey_Maps(List<M_HotKey_Map> list)
        {
            XmlDocument doc = GetAllSetUpIni;
            XmlNode root = doc.SelectSingleNode(GlobalStatic.ROOT);
            XmlNode m_HotKey_maps_node = root.SelectSingleNode("M_HotKey_Maps");

            if (m_HotKey_maps_node == null)
            {
                m_HotKey_maps_node = doc.CreateElement("M_HotKey_Maps");
                root.AppendChild(m_HotKey_maps_node);
            }
            else
            {
                // Removes the first child repeatedly until none remain, because ChildNodes is a
                // live list that would change underneath a foreach that removed items while
                // enumerating it.
                while (m_HotKey_maps_node.ChildNodes != null && m_HotKey_maps_node.ChildNodes.Count > 0)
                {
                    XmlNode o = m_HotKey_maps_node.ChildNodes[0];
                    m_HotKey_maps_node.RemoveChild(o);
                }
            }

            if (list != null)
                foreach (M_HotKey_Map hkm in list)
                {
                    XmlElement e = doc.CreateElement("M_HotKey_Map_ITEM");
                    // Each attribute stores the modifier and key as integers joined by a comma.
                    // For example, a source key with modifier value 0 and Keys.Tab (9) is written
                    // as "0,9", the same text GetHotKeyFromChar is given when reading.
                    e.SetAttribute("Key", ((int)hkm.yuan.RealKeyModifier).ToString() + "," + ((int)hkm.yuan.Key).ToString());
                    e.SetAttribute("Value1", ((int)hkm.to1.RealKeyModifier).ToString() + "," + ((int)hkm.to1.Key).ToString());
                    e.SetAttribute("Value2", ((int)hkm.to2.RealKeyModifier).ToString() + "," + ((int)hkm.to2.Key).ToString());
                    m_HotKey_maps_node.AppendChild(e);
                }
            // The Save result only decides which log line is written; the caller is not told
            // whether saving succeeded.
            if (Save(doc))
                LoggerManagerHelp.AddInfo("【" + Process.GetCurrentProcess().Id + "】" + "SetM_HotKey_Maps" + "Save" + "OK" + ".注意读卡器是否需要重新启动");
            else
                LoggerManagerHelp.AddInfo("【" + Process.GetCurrentProcess().Id + "】" + "SetM_HotKey_Maps" + "Save" + "Failed" + ".注意读卡器是否需要重新启动");
        }

        /// <summary>
        /// Returns an empty list when the section does not exist. Every child element must carry
        /// Key, Value1 and Value2 attributes; if one is missing, the Attributes indexer yields null
        /// and reading InnerText throws.
        /// </summary>
        public static List<M_HotKey_Map> GetM_HotKey_Maps()
        {
            List<M_HotKey_Map> List = new List<M_HotKey_Map>();
            XmlNode root = GetSetUpNode("M_HotKey_Maps");

            if (root != null)
            {
                foreach (XmlNode i in root.ChildNodes)
                {
                    M_HotKey_Map key = new M_HotKey_Map();
                    key.yuan = GetHotKeyFromChar(i.Attributes["Key"].InnerText);
                    key.to1 = GetHotKeyFromChar(i.Attributes["Value1"].InnerText);
                    key.to2 = GetHotKeyFromChar(i.Attributes["Value2"].InnerText);
                    List.Add(key);
                }
            }
            return List;

        }

        /// <summary>
        /// Unlike the hotkey maps, this section is a single element whose AddKey and MinusKey
        /// attributes are overwritten in place. Existing attributes remain and nothing is cleared
        /// first. map must be non-null, since its properties are read without a check.
        /// </summary>
        public static void SetM_ScanCodeKey_Map(M_ScanCodeKey_Map map)
        {
            XmlDocument doc = GetAllSetUpIni;
            XmlNode root = doc.SelectSingleNode(GlobalStatic.ROOT);
            XmlNode m_ScanCodeKey_Map_node = root.SelectSingleNode("m_ScanCodeKey_Map_node");
            if (m_ScanCodeKey_Map_node == null)
            {
                m_ScanCodeKey_Map_node = doc.CreateElement("m_ScanCodeKey_Map_node");
                root.AppendChild(m_ScanCodeKey_Map_node);
            }
            XmlElement e = m_ScanCodeKey_Map_node as XmlElement;
            if (e != null)
            {
                // Concatenating the int casts produces the same "modifier,key" text as the
                // explicit ToString calls used in SetM_HotKey_Maps.
                e.SetAttribute("AddKey", ((int)map.ScanCodeEnable.RealKeyModifier) + "," + ((int)map.ScanCodeEnable.Key));
                e.SetAttribute("MinusKey", ((int)map.ScanCodeDisable.RealKeyModifier) + "," + ((int)map.ScanCodeDisable.Key));
            }

            bool doSaveSuccess = Save(doc);
            LoggerManagerHelp.AddInfo("【" + Process.GetCurrentProcess().Id + "】" + "SetM_ScanCodeKey_Map" + "Save" + ((doSaveSuccess) ? "OK" : "Failed") + ".注意读卡器是否需要重新启动");
        }
        /// <summary>
        /// 快捷键转换
        /// </summary>
        /// <returns></returns>
        public static M_ScanCodeKey_Map GetM_ScanCodeKey_Map()
        {
            // When the node is missing, the map keeps the defaults set by its constructor. When
            // the node is present, both the AddKey and MinusKey attributes must exist, or reading
            // InnerText throws.
            M_ScanCodeKey_Map map = new M_Model.M_ScanCodeKey_Map();
            XmlNode a = GetSetUpNode("m_ScanCodeKey_Map_node");
            if (a != null)
            {
                map.ScanCodeEnable = GetHotKeyFromChar(a.Attributes["AddKey"].InnerText);
                map.ScanCodeDisable = GetHotKeyFromChar(a.Attributes["MinusKey"].InnerText);
            }
            return map;
        }
    }
}
