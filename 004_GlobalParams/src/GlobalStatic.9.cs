using System;
using System.IO;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>The root element of the setup document.</summary>
        public const string ROOT = "ConfigInfo";

        protected internal static string _LastReadText;
        protected internal static IntPtr _FormControlParentHandle;

        /// <summary>The folder of log images, under AppDataHulu.</summary>
        public static string AppLogImagePath
        {
            get { return Path.Combine(AppDataHulu, "LogImage"); }
        }

        /// <summary>Hidden key names: the same placeholder as ConfigInfo.LookupText for the same id.</summary>
        internal static object LookupResourceValue(int id)
        {
            return ConfigInfo.LookupText(id);
        }
    }
}
