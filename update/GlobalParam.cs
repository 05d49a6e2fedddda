/*
 * Process-wide static settings for the updater: executable and watched-file paths, a watchdog
 * close flag, proxy host and port, a version string and the server base URL. Each value lives in a
 * static field behind a plain get/set property with no locking. ApplicationStartPath and
 * WatchFileDir derive directories from the stored paths, so ExecutablePath and WatchFileNamePath
 * must be set before those are read.
 */
using System;
using System.IO;



namespace update
{
    public class GlobalParam
    {
        private static string _applicationStartPath = "";
        public static string ApplicationStartPath
        {
            // The directory is recomputed on every read and cached in the field; until
            // ExecutablePath holds a valid file path, constructing FileInfo can throw.
            get
            {
                var file = new FileInfo(_executablePath);
                _applicationStartPath = file.Directory.FullName;
                return _applicationStartPath;
            }
        }

        private static string _executablePath = "";
        public static string ExecutablePath
        {
            get { return _executablePath; }
            set { _executablePath = value; }
        }
        private static bool _isCloseWatchDog = false;
        public static bool IsCloseWatchDog
        {
            get { return _isCloseWatchDog; }
            set { _isCloseWatchDog = value; }
        }
        private static string _watchFileNamePath = "";
        public static string WatchFileNamePath
        {
            get { return _watchFileNamePath; }
            set { _watchFileNamePath = value; }
        }
        public static string WatchFileDir
        {
            get
            {
                // The watched file's directory is used only when that file currently exists on
                // disk.
                if (File.Exists(_watchFileNamePath))
                {
                    var file = new FileInfo(_watchFileNamePath);
                    var dir = file.Directory.FullName;
                    return dir;
                }
                // This falls back to the cached field, which stays at its initial value until
                // ApplicationStartPath has been read at least once.
                return _applicationStartPath;
            }
        }

        private static string _proxyIP = "";
        public static string ProxyIP
        {
            get { return _proxyIP; }
            set { _proxyIP = value; }
        }

        private static int _proxyPort = 0;
        public static int ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }

        private static string _version = "";

        public static string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private static string _urlServer = "http://192.168.100.188/update/SH-Welmenix-JG/";

        public static string UrlServer
        {
            get { return _urlServer; }
            set { _urlServer = value; }
        }
    }
}
