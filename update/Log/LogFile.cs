using System;
using System.IO;

namespace update.Log
{
    /// <summary>
    /// The updater's log: one time-stamped line a call, appended to update.log beside the program; never throws.
    /// </summary>
    public static class LogFile
    {
        public static void WriteLog(string label, Exception ex)
        {
            try
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + label + ex + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
