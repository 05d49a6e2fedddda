using System;
using System.IO;
using LogFileHelper;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>The root element of the setup document.</summary>
        public const string ROOT = "ConfigInfo";

        protected internal static string _LastReadText;
        protected internal static IntPtr _FormControlParentHandle;

        /// <summary>
        /// 物联网语音播报类型
        /// </summary>
        public static int IotSoundType
        {
            get { return GlobalStatic._IotSoundType; }
            set
            {
                if (GlobalStatic._IotSoundType != value)
                {
                    LogInfor.LogHelper.UpdateXml("物联网语音播放类型", value);
                    GlobalStatic._IotSoundType = value;
                }
            }
        }

        /// <summary>
        /// 物联网语音播报速度
        /// </summary>
        public static int IotSoundSpeed
        {
            get { return GlobalStatic._IotSoundSpeed; }
            set
            {
                if (GlobalStatic._IotSoundSpeed != value)
                {
                    LogInfor.LogHelper.UpdateXml("物联网语音播报速度", value);
                    GlobalStatic._IotSoundSpeed = value;
                }
            }
        }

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
