using System;
using System.IO;



namespace update
{
    public class GlobalParam
    {
        private static string _applicationStartPath = "";
        public static string ApplicationStartPath
        {
            // Recomputed from ExecutablePath on every read, so ExecutablePath must be set first,
            // because FileInfo rejects an empty path. Each read also refreshes the cached field
            // that WatchFileDir falls back on.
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
        private static bool _isCWatchDog = false;
        public static bool IsCloseWatchDog
        {
            get { return _isCWatchDog; }
            set { _isCWatchDog = value; }
        }
        private static string _watchFN = "";
        public static string WatchFileNamePath
        {
            get { return _watchFN; }
            set { _watchFN = value; }
        }
        public static string WatchFileDir
        {
            get
            {
                // A missing or unset watch file falls back to the cached start folder, which stays
                // empty until ApplicationStartPath has been read once.
                if (File.Exists(_watchFN))
                {
                    var file = new FileInfo(_watchFN);
                    var dir = file.Directory.FullName;
                    return dir;
                }
                return _applicationStartPath;
            }
        }

        private static string _ProxyIP = "";
        public static string ProxyIP
        {
            get { return _ProxyIP; }
            set { _ProxyIP = value; }
        }

        private static int _ProxyPort = 0;
        public static int ProxyPort
        {
            get { return _ProxyPort; }
            set { _ProxyPort = value; }
        }

        private static string _version = "";

        public static string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private static string _updateServer = "http://192.168.100.188/update/SH-Welmenix-JG/";

        public static string UrlServer
        {
            get { return _updateServer; }
            set { _updateServer = value; }
        }
    }
}
