/*
 * Holds configuration helpers for a partial class. One reads the payment-way entries from the XML
 * settings and writes three defaults when none are found. One reads an integer setting with a
 * fallback value. One copies a folder tree recursively. One fills in empty in-memory login
 * credentials from the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using System.Xml;
using M_Model;
using System.IO;
using System.Linq;
using LogFileHelper;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// 获取支付方式
        /// </summary>
        /// <returns></returns>
        public static string[] GetPayWays
        {
            // This runs on every access. It collects the inner text of each child of the
            // ScoketPayWay node. If there are none, it writes three default entries through
            // SetSetUpPayWay and reads the document again. If the second read still finds nothing,
            // an empty array is returned.
            get
            {

                List<string> SetUps = new List<string>();
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode xmlNode = xmlDoc.SelectSingleNode("/ConfigInfo/ScoketPayWay");//查询节点
                if (xmlNode != null)
                {
                    foreach (XmlNode node in xmlNode.ChildNodes)
                    {
                        SetUps.Add(node.InnerText);
                    }
                }
                if (SetUps.Count == 0)
                {
                    SetSetUpPayWay("melrinix", "3c6652adccf4c106", "mb_card_pay", "008");
                    SetSetUpPayWay("melrinix", "3c6652adccf4c106", "alipay", "008");
                    SetSetUpPayWay("melrinix", "3c6652adccf4c106", "alipay_f2f", "008");

                    // The document is loaded again so that the second read reflects its state
                    // after the three SetSetUpPayWay calls, not the copy loaded before them.
                    xmlDoc = GetXmlDoc();
                    xmlNode = xmlDoc.SelectSingleNode("/ConfigInfo/ScoketPayWay");//查询节点
                    if (xmlNode != null)
                    {
                        foreach (XmlNode node in xmlNode.ChildNodes)
                        {
                            SetUps.Add(node.InnerText);
                        }
                    }
                }
                return SetUps.ToArray();
            }
        }
        #region 获取xml节点数据
        /// <summary>
        /// 重构 
        /// 获取参数
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static int GetSetUpIni(string nodeName, int _default)
        {
            string strSetUp = "";
            int result = _default;

            strSetUp = GetSetUpIni(nodeName);
            int.TryParse(strSetUp, out result);
            // A stored value of 0 cannot be told apart from a missing one, so zero also falls back
            // to the default; int.TryParse gives 0 for a missing or non-numeric value.
            if (result == 0)
                result = _default;

            return result;
        }

        #endregion
        /// <summary>
        /// 复制文件夹到新路径。包括文件夹下子目录中的文件夹
        /// <param name="strFromPath">要复制的文件夹路径</param>
        /// <param name="strToPath">目的路径</param>
        /// </summary>
        public static void CopyFolder(string strFromPath, string strToPath)
        {
            // A missing source folder returns quietly, without creating anything at the
            // destination.
            if (!Directory.Exists(strFromPath))
            {
                return;
            }
            //取得要复制的文件夹名
            string strFolderName = strFromPath.Substring(strFromPath.LastIndexOf(Path.DirectorySeparatorChar) + 1, strFromPath.Length - strFromPath.LastIndexOf(Path.DirectorySeparatorChar) - 1);

            //如果目的文件夹不存在，则创建
            if (!Directory.Exists(strToPath + Path.DirectorySeparatorChar + strFolderName))
            {
                // The source folder itself is recreated under strToPath, not just its contents.
                // For example, copying C:\src\app to D:\dst gives D:\dst\app.
                Directory.CreateDirectory(strToPath + Path.DirectorySeparatorChar + strFolderName);
            }

            string[] files = System.IO.Directory.GetFiles(strFromPath);
            int k = 0;
            string fileName = "";

            for (k = 0; k < files.Length; k++)
            {
                fileName = files[k].Substring(files[k].LastIndexOf(Path.DirectorySeparatorChar) + 1, files[k].Length - files[k].LastIndexOf(Path.DirectorySeparatorChar) - 1);
                // Passing true lets a file that already exists at the destination be overwritten
                // instead of making the copy throw.
                File.Copy(files[k], strToPath + Path.DirectorySeparatorChar + strFolderName + Path.DirectorySeparatorChar + fileName, true);
            }

            DirectoryInfo di = new DirectoryInfo(strFromPath);
            DirectoryInfo[] rootDirectory = di.GetDirectories();
            int i = 0;
            string sourceFolderPath = "";
            for (i = 0; i < rootDirectory.Length; i++)
            {
                // Each recursive call gets the newly created folder as its destination. That call
                // then appends the subfolder's own name, so C:\src\app\img ends up at
                // D:\dst\app\img and the whole tree is mirrored.
                sourceFolderPath = strFromPath + Path.DirectorySeparatorChar + rootDirectory[i].Name;

                ///递归子实现
                CopyFolder(sourceFolderPath, strToPath + Path.DirectorySeparatorChar + strFolderName);
            }
        }
        /// <summary>
        /// login
        /// </summary>
        public static void InitalLogin()
        {
            // Only empty or null values are filled from the stored settings, so credentials
            // already set in GlobalStatic are left unchanged.
            if (String.IsNullOrEmpty(GlobalStatic._UserName))
                GlobalStatic._UserName = GetSetUpIni("UserName");
            if (String.IsNullOrEmpty(GlobalStatic._UserPwd))
                GlobalStatic._UserPwd = GetSetUpIni("UserPwd");
        }
    }
}
