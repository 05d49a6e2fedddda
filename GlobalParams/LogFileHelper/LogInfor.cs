using System;
using System.IO;
using System.Xml;
using GlobalParams;

namespace LogFileHelper
{
    public static class LogInfor
    {
        /// <summary>
        /// Settings kept in LogHelper.xml in the per-user settings folder, as
        /// &lt;LogHelper&gt;&lt;item key=".."&gt;value&lt;/item&gt;: keys are free text, not XML names.
        /// </summary>
        public static class LogHelper
        {
            public static void UpdateXml(string key, int value)
            {
                UpdateXml(key, value.ToString());
            }

            /// <summary>
            /// Keys are stored as an attribute value, so any text works. With duplicate items the
            /// last one is updated. A missing file starts a new LogHelper root, and a null value is
            /// saved as empty text.
            /// </summary>
            public static void UpdateXml(string key, string value)
            {
                string path = Path.Combine((string)ConfigInfo.GetAppDataWelbeno(), "LogHelper.xml");
                XmlDocument doc = new XmlDocument();
                if (File.Exists(path))
                    doc.Load(path);
                else
                    doc.AppendChild(doc.CreateElement("LogHelper"));
                XmlElement item = null;
                foreach (XmlElement e in doc.DocumentElement.ChildNodes)
                    if (e.GetAttribute("key") == key)
                        item = e;
                if (item == null)
                {
                    item = doc.CreateElement("item");
                    item.SetAttribute("key", key);
                    doc.DocumentElement.AppendChild(item);
                }
                item.InnerText = value ?? "";
                doc.Save(path);
            }
        }
    }
}
