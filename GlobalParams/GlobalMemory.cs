/*
 * Holds process-wide values in static fields, each read and written directly through a static
 * property with no checks, so every caller sees the last value assigned anywhere.
 */
namespace GlobalParams
{
    public class GlobalMemory
    {
        /// <summary>
        /// Starts as false, so code that reads IotEnable before any assignment sees it off.
        /// </summary>
        private static bool _IotEnable = false;
        public static bool IotEnable { get => _IotEnable; set => _IotEnable = value; }

        /// <summary>
        /// Like the other string fields, this stays null until its setter runs, and it stores any
        /// value unchanged, including null or empty.
        /// </summary>
        private static string _DeviceSecret;
        public static string DeviceSecret
        {
            get
            {
                return _DeviceSecret;
            }

            set
            {
                _DeviceSecret = value;
            }
        }
        private static string _DeviceName;
        public static string DeviceName
        {
            get
            {
                return _DeviceName;
            }

            set
            {
                _DeviceName = value;
            }
        }
        private static string _ProductKey;
        public static string ProductKey
        {
            get
            {
                return _ProductKey;
            }

            set
            {
                _ProductKey = value;
            }
        }

        private static string _IotStatusName;
        public static string IotStatusName
        {
            get
            {
                return _IotStatusName;
            }

            set
            {
                _IotStatusName = value;
            }
        }
        private static string _ChajianDeviceName;
        public static string ChajianDeviceName
        {
            get
            {
                return _ChajianDeviceName;
            }

            set
            {
                _ChajianDeviceName = value;
            }
        }
        /// <summary>
        /// Does nothing: all state is static, so creating an instance neither resets nor separates
        /// the stored values.
        /// </summary>
        public GlobalMemory()
        {
        }
    }
}
