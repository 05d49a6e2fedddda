using System;
using System.IO;

namespace LogFileHelper
{
    /// <summary>
    /// The client's log: time-stamped lines in Log/yyyy-MM-dd.log beside the program. Never throws.
    /// </summary>
    public static class LoggerManagerHelp
    {
        private static readonly object logLock = new object();

        public static void AddInfo(string message) { Write("INFO", message, null); }
        public static void AddInfo(string message, Exception ex) { Write("INFO", message, ex); }
        public static void AddWarn(string message) { Write("WARN", message, null); }
        public static void AddWarn(string message, Exception ex) { Write("WARN", message, ex); }
        public static void AddFatal(string message) { Write("FATAL", message, null); }
        public static void AddFatal(string message, Exception ex) { Write("FATAL", message, ex); }

        /// <summary>
        /// Every failure, including an unwritable folder, is swallowed, so logging never reaches
        /// the caller as an exception. The lock serializes writers in this process only. The
        /// exception is appended through its ToString, stack trace included.
        /// </summary>
        private static void Write(string level, string message, Exception ex)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                Directory.CreateDirectory(dir);
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message
                    + (ex == null ? "" : " " + ex) + Environment.NewLine;
                lock (logLock)
                {
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), line);
                }
            }
            catch
            {
            }
        }
    }
}
