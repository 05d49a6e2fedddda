/*
 * Copies configuration values into static fields on GlobalStatic, and reads or writes the enable
 * and disable hot keys of an M_ScanCodeKey_Map and the key parts of an M_HotKey. It also reads
 * attributes from an XmlNode. Most members take their arguments as object and cast them to the
 * concrete type, so callers can pass values they hold only as object. A value of the wrong type
 * throws InvalidCastException at the cast, while a null passed to a string setter is stored as
 * null.
 */
using System.Net.NetworkInformation;
using System.Xml;
using M_Model;
using System.Windows.Forms;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// Each string setter below casts with (string), so only a string or null is accepted; any
        /// other boxed type throws instead of being converted.
        /// </summary>
        internal static void SetLedSerialPortMoney(object value)
        {
            GlobalStatic.LedSerialPortMoney = (string)value;
        }

        internal static void SetFormClassName(object value)
        {
            GlobalStatic.FormclassName = (string)value;
        }

        internal static void SetFormLocation(object value)
        {
            GlobalStatic.FormLoaction = (string)value;
        }

        internal static void SetFormText(object value)
        {
            GlobalStatic.FormText = (string)value;
        }

        internal static void SetFormCIndex(object value)
        {
            GlobalStatic.FormCindex = (string)value;
        }

        /// <summary>
        /// The int and bool setters store the value as given, with no range check, so zero or
        /// negative numbers reach GlobalStatic unchanged.
        /// </summary>
        internal static void SetFormErrorRange(int value)
        {
            GlobalStatic.FormErrorRange = value;
        }

        internal static void SetFormErrorRangeVertical(int value)
        {
            GlobalStatic.FormErrorRangeVertical = value;
        }

        internal static void SetFormWindowDisplay(object value)
        {
            GlobalStatic.FormWindowDisplay = (string)value;
        }

        internal static void SetFormTimeRead(int value)
        {
            GlobalStatic.FormTimeRead = value;
        }

        internal static void SetVirtualPortNameIn(object value)
        {
            GlobalStatic.VirtualPortNameIn = (string)value;
        }

        internal static void SetVirtualPortBaurateIn(int value)
        {
            GlobalStatic.VirtualPortBaurateIn = value;
        }

        internal static void SetVirtualPortNameOut(object value)
        {
            GlobalStatic.VirtualPortNameOut = (string)value;
        }

        internal static void SetVirtualPortBaurateOut(int value)
        {
            GlobalStatic.VirtualPortBaurateOut = value;
        }

        internal static void SetReceiveMoneyVisible(bool value)
        {
            GlobalStatic.ReceiveMoenyVisable = value;
        }

        internal static void SetPaidSendKeyTimeout(int value)
        {
            GlobalStatic.Paid_sendkey_timeout = value;
        }

        internal static void SetKeyBoardScanJiaqiangRegex(object value)
        {
            GlobalStatic.KeyBoardScanJiaqiangRegex = (string)value;
        }

        internal static void SetKeyBoardType(M_KeyBoardType value)
        {
            GlobalStatic.KeyBoardType = value;
        }

        internal static void SetRefundMoneyTemplate(object value)
        {
            GlobalStatic.RefundMoneyTemplate = (string)value;
        }

        internal static void SetPaySuccessTemplate(object value)
        {
            GlobalStatic.PaySuccessTemplate = (string)value;
        }

        internal static void SetShiftTemplate(object value)
        {
            GlobalStatic.ShiftTemplate = (string)value;
        }

        internal static void SetKeyBoardDebug(bool value)
        {
            GlobalStatic.KeyBoardDebug = value;
        }

        internal static void SetIsPayEnable(bool value)
        {
            GlobalStatic.IsPayEnable = value;
        }

        /// <summary>
        /// Returns the map's enable hot key as object; the argument must be an M_ScanCodeKey_Map or
        /// the cast throws.
        /// </summary>
        internal static object GetScanCodeEnable(object map)
        {
            return ((M_ScanCodeKey_Map)map).enable;
        }

        /// <summary>
        /// Returns RealKeyModifier rather than any other modifier member of M_HotKey, so callers
        /// get that member's modifier flags.
        /// </summary>
        internal static Keys GetHotKeyModifier(object hotKey)
        {
            return ((M_HotKey)hotKey).RealKeyModifier;
        }

        internal static Keys GetHotKeyKey(object hotKey)
        {
            return ((M_HotKey)hotKey).Key;
        }

        internal static object GetScanCodeDisable(object map)
        {
            return ((M_ScanCodeKey_Map)map).disable;
        }

        /// <summary>
        /// XmlNode.Attributes is null for node kinds that cannot carry attributes, so the result
        /// may be null.
        /// </summary>
        internal static object GetXmlAttributes(object node)
        {
            return ((XmlNode)node).Attributes;
        }

        /// <summary>
        /// The XmlAttributeCollection string indexer returns null when no attribute has that name,
        /// so a missing attribute comes back as null, not an exception.
        /// </summary>
        internal static object GetXmlAttributeValue(object attributes, object name)
        {
            return ((XmlAttributeCollection)attributes)[(string)name];
        }

        /// <summary>
        /// Casts the text to string and forwards it to GetHotKeyFromChar, returning that result
        /// boxed as object.
        /// </summary>
        internal static object GetHotKeyFromString(object text)
        {
            return GetHotKeyFromChar((string)text);
        }

        /// <summary>
        /// Replaces the map's enable hot key; a null hotKey is stored as null.
        /// </summary>
        internal static void SetScanCodeEnable(object map, object hotKey)
        {
            ((M_ScanCodeKey_Map)map).enable = (M_HotKey)hotKey;
        }

        internal static void SetScanCodeDisable(object map, object hotKey)
        {
            ((M_ScanCodeKey_Map)map).disable = (M_HotKey)hotKey;
        }
    }
}
