/*
 * Exposes small static wrappers that cast object or plain-value arguments to hot key, ticket set,
 * pay item, XML, encoding, string, file and geometry types, and perform one operation on each.
 * Callers chain these wrappers into larger steps. For example, they load an XmlDocument, select a
 * node, walk its ChildNodes through an enumerator with MoveNext and then Current, and copy
 * attributes into pay items. Later they create elements, append them and save. A few methods read
 * or write shared static state on this class and on ConfigInfo. Every cast is a direct cast, so an
 * argument of the wrong type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LogFileHelper;
using M_Model;
using System.Xml;
using System.Drawing;

namespace GlobalParams
{
    /// <summary>
    /// 启动加载静态属性，一次加载，多次使用
    /// </summary>
    public partial class GlobalStatic
    {
        internal static Keys GetHotKeyKey(object hotKey)
        {
            return ((M_HotKey)hotKey).Key;
        }

        internal static object ConcatThreeObjects(object first, object second, object third)
        {
            // string.Concat treats a null argument as an empty string, so arguments (null, 5, "a")
            // yield "5a".
            return string.Concat(first, second, third);
        }

        internal static void SetHotKeyTag(object hotKey, object tag)
        {
            ((M_HotKey)hotKey).Tag = (string)tag;
        }

        internal static void SetHotKeyCommand(object hotKey, EnumCommand command)
        {
            ((M_HotKey)hotKey).Cmd = command;
        }

        internal static object GetHotKeyCodeObject(object hotKey)
        {
            // Forwards to GetHotKeyCode after the cast and returns that result boxed as object.
            return GetHotKeyCode((M_HotKey)hotKey);
        }

        internal static bool IsDecimalLessOrEqual(decimal left, decimal right)
        {
            // Decimal comparison ignores scale, so 1.0m and 1.00m count as equal here and in
            // IsDecimalNotEqual.
            return left <= right;
        }

        internal static bool IsDecimalNotEqual(decimal left, decimal right)
        {
            return left != right;
        }

        internal static object ConcatObject(object value)
        {
            // Returns the argument's ToString text, or an empty string when the argument is null.
            return string.Concat(value);
        }

        internal static object GetEncodingBodyName(object encoding)
        {
            // BodyName is the name used for a mail body; for Encoding.UTF8 it is "utf-8".
            return ((Encoding)encoding).BodyName;
        }

        internal static bool IsPointNotEqual(Point left, Point right)
        {
            return left != right;
        }

        internal static bool IsRectangleNotEqual(Rectangle left, Rectangle right)
        {
            // Rectangle inequality compares location and size; Point inequality compares X and Y.
            return left != right;
        }

        internal static object ConcatObjectArray(object values)
        {
            // The argument must be an object[]; a null array throws ArgumentNullException, while
            // null elements add nothing.
            return string.Concat((object[])values);
        }

        internal static object GetPrinterTemplatePath()
        {
            return ConfigInfo.PrinterTemplatePath;
        }

        internal static bool FileExists(object path)
        {
            // File.Exists returns false instead of throwing for a null, empty or invalid path, or
            // when access is denied.
            return System.IO.File.Exists((string)path);
        }

        internal static object ReadFileText(object path)
        {
            // ReadAllText detects the encoding from a byte order mark and otherwise reads the file
            // as UTF-8.
            return System.IO.File.ReadAllText((string)path);
        }

        internal static void WriteFileText(object path, object contents)
        {
            // WriteAllText creates the file or overwrites an existing one entirely.
            System.IO.File.WriteAllText((string)path, (string)contents);
        }

        internal static void LoadXmlDocument(object document, object path)
        {
            XmlDocument xmlDocument = (XmlDocument)document;
            // Clearing the resolver stops Load from fetching external DTDs or entities that the
            // file references, so it has to be set before Load runs.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load((string)path);
        }

        internal static object SelectSingleXmlNode(object node, object xpath)
        {
            // Returns the first matching node, or null when nothing matches; a malformed XPath
            // throws XPathException.
            return ((XmlNode)node).SelectSingleNode((string)xpath);
        }

        internal static object GetXmlNodeInnerText(object node)
        {
            // InnerText joins the text of every descendant node, not only the direct text child.
            return ((XmlNode)node).InnerText;
        }

        internal static void SetTicketSetOverContent(object ticketSet, object content)
        {
            ((M_TicketSet)ticketSet).OverContent = (string)content;
        }

        internal static void SetTicketSetPrinterShopName(object ticketSet, object shopName)
        {
            ((M_TicketSet)ticketSet).PrinterShopName = (string)shopName;
        }

        internal static object GetXmlNodeChildNodes(object node)
        {
            return ((XmlNode)node).ChildNodes;
        }

        internal static object GetXmlNodeListEnumerator(object nodeList)
        {
            // The enumerator starts before the first node; Current is valid only after
            // EnumeratorMoveNext has returned true.
            return ((XmlNodeList)nodeList).GetEnumerator();
        }

        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        internal static object GetXmlElementAttribute(object element, object name)
        {
            // GetAttribute returns an empty string, not null, when the attribute is absent.
            return ((XmlElement)element).GetAttribute((string)name);
        }

        internal static void SetPayItemName(object payItem, object name)
        {
            ((M_PayTicketSetItem)payItem).Name = (string)name;
        }

        internal static bool AreStringsEqual(object left, object right)
        {
            // Casting both sides to string makes == an ordinal, case-sensitive value comparison;
            // two nulls compare equal.
            return (string)left == (string)right;
        }

        internal static void SetPayItemChecked(object payItem, bool isChecked)
        {
            ((M_PayTicketSetItem)payItem).Checked = isChecked;
        }

        internal static bool EnumeratorMoveNext(object enumerator)
        {
            // A false result means the list is exhausted, and Current must not be read after that.
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static object CreateXmlElement(object document, object name)
        {
            // The new element belongs to the document but stays detached until AppendXmlChild
            // places it in the tree.
            return ((XmlDocument)document).CreateElement((string)name);
        }

        internal static object GetTicketSetPrinterShopName(object ticketSet)
        {
            return ((M_TicketSet)ticketSet).PrinterShopName;
        }

        internal static void SetXmlNodeInnerText(object node, object text)
        {
            ((XmlNode)node).InnerText = (string)text;
        }

        internal static object AppendXmlChild(object parent, object child)
        {
            // Returns the appended child; a node created by a different document makes AppendChild
            // throw ArgumentException.
            return ((XmlNode)parent).AppendChild((XmlNode)child);
        }

        internal static object GetTicketSetOverContent(object ticketSet)
        {
            return ((M_TicketSet)ticketSet).OverContent;
        }

        internal static object GetPayItemName(object payItem)
        {
            return ((M_PayTicketSetItem)payItem).Name;
        }

        /// <summary>
        /// SetAttribute adds the attribute or replaces an existing value of the same name.
        /// </summary>
        internal static void SetXmlElementAttribute(object element, object name, object value)
        {
            ((XmlElement)element).SetAttribute((string)name, (string)value);
        }

        internal static bool GetPayItemChecked(object payItem)
        {
            return ((M_PayTicketSetItem)payItem).Checked;
        }

        internal static void SaveXmlDocument(object document, object path)
        {
            ((XmlDocument)document).Save((string)path);
        }

        internal static object GetDataSavePath()
        {
            return ConfigInfo.DataSavePath;
        }

        internal static object PassThroughObject(object value)
        {
            // Forwards the value to ReadXmltoTicketSetArrayJson and returns that method's result,
            // not the value itself.
            return ReadXmltoTicketSetArrayJson(value);
        }

        internal static bool AreObjectsEqual(object first, object second)
        {
            // Makes no comparison here: it passes the first argument unchanged and the second cast
            // to M_TicketSet to WriteTicketSetXml, and returns that method's bool.
            return WriteTicketSetXml(first, (M_TicketSet)second);
        }

        internal static void SetIgnoreVersion(object version)
        {
            // Writes the shared static IgnoreVersion, which every later reader of the class sees.
            IgnoreVersion = (string)version;
        }

        internal static object GetProductVersion()
        {
            return Application.ProductVersion;
        }

        internal static object GetAppStartPath()
        {
            return AppStartPath;
        }

        internal static object GetAppLogImagePath()
        {
            return AppLogImagePath;
        }

        internal static DateTime GetNow()
        {
            // Local time, not UTC.
            return DateTime.Now;
        }

        internal static object PadLeftString(object value, int totalWidth, char paddingChar)
        {
            // Pads on the left up to totalWidth, so ("7", 3, '0') gives "007"; a string already
            // that long comes back unchanged.
            return ((string)value).PadLeft(totalWidth, paddingChar);
        }

        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object SplitByChars(object value, object separators)
        {
            // A null or empty separator array makes Split break on whitespace.
            return ((string)value).Split((char[])separators);
        }

        internal static object ReplaceString(object value, object oldValue, object newValue)
        {
            // A null newValue removes each occurrence; an empty oldValue throws ArgumentException.
            return ((string)value).Replace((string)oldValue, (string)newValue);
        }

        internal static object SplitByStrings(object value, object separators, StringSplitOptions options)
        {
            // With separators {","} and RemoveEmptyEntries, "a,,b" splits into "a" and "b".
            return ((string)value).Split((string[])separators, options);
        }

        internal static void SetScanCodeKeyMap(object keyMap)
        {
            ConfigInfo.SetM_ScanCodeKey_Map((M_ScanCodeKey_Map)keyMap);
        }

        internal static void SetHotKeyKey(object hotKey, Keys key)
        {
            ((M_HotKey)hotKey).Key = key;
        }

        internal static void SetHotKeyModifier(object hotKey, KeyModifiers modifier)
        {
            ((M_HotKey)hotKey).KeyModifier = modifier;
        }

        internal static object GetEncodingByName(object name)
        {
            // Throws ArgumentException when no encoding has the given name.
            return Encoding.GetEncoding((string)name);
        }
    }
}
