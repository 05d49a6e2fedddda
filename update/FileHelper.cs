using System;
using System.Security.Cryptography;
using System.IO;

using update.Log;
using System.Runtime.CompilerServices;
namespace update
{
    public class FileHelper
    {
        /// <summary>
        /// 文件的 SHA1 值
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetFileMD5(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    SHA1 sha1 = SHA1.Create();
                    // Reads the whole file into memory at once.
                    byte[] hashValue = sha1.ComputeHash(File.ReadAllBytes(filePath));
                    string strRes = "";
                    // Each of the 20 bytes becomes two lowercase hex digits, 40 characters in all.
                    foreach (byte b in hashValue)
                    {
                        strRes += b.ToString("x2");
                    }
                    return strRes;
                }
                // A missing or unreadable file gives "", so two such files compare equal.
                return "";
            }
            catch (Exception ex)
            {
                LogFile.WriteLog("GetFileMD5:", ex);
                return "";
            }
        }

    }
}
