using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GlobalParams
{
    /// <summary>
    /// Writes keys of the INI file Options.ini in the per-user settings folder ("[section]" lines
    /// and "key=value" lines), as the Win32 private-profile functions do.
    /// </summary>
    public static class IniHelper
    {
        public static void WriteInt(string section, string key, int value)
        {
            WriteString(section, key, value.ToString());
        }

        /// <summary>
        /// Reads and rewrites the whole file on each call. Section and key names match exactly
        /// after trimming, and only the first match counts. A missing section is appended, and a
        /// missing key goes just before the next "[" header. For example, "[A]","x=1","[B]" with
        /// ("A","y","2") becomes "[A]","x=1","y=2","[B]".
        /// </summary>
        public static void WriteString(string section, string key, string value)
        {
            string path = Path.Combine((string)ConfigInfo.GetAppDataWelbeno(), "Options.ini");
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
            int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
            if (end < 0)
                end = lines.Count;
            int at = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim() == key);
            if (at < 0)
                lines.Insert(end, key + "=" + value);
            else
                lines[at] = key + "=" + value;
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }
    }
}
