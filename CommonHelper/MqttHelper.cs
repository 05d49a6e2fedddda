/*
 * Builds MQTT connection credentials from a product key, device name and device secret, and finds
 * the notification-area icon under the mouse cursor. MqttSign.calculate fills Username, Password
 * and Clientid in one pass, and the signed text and the client id share a single millisecond
 * timestamp. hmacSha256 turns that signed text into the password as a hex digest.
 * NotifyIconRectangle sets a border offset when it is constructed. GetIconInfo then reads the
 * cursor, asks the toolbar window under it for its button size, and snaps the cursor to a
 * button-sized grid, writing into the shared IconInfo that InIconRect tests points against.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace CommonHelper
{
    /// <summary>
    /// 阿里云MQTT签名验证
    /// 
    /// 官网文档:http://help.aliyun.com/knowledge_detail.htm?spm=a3142.7711936.2.18.kESL75&knowledgeId=48709
    /// </summary>
    public class MqttSign
    {
        /// <summary>
        /// Username
        /// </summary>
        public string Username
        {
            get;
            private set;
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get;
            private set;
        }

        /// <summary>
        /// ClientID
        /// </summary>
        public string Clientid
        {
            get;
            private set;
        }

        /// <summary>
        /// 签名计算方法
        /// </summary>
        /// <param name="productKey"></param>
        /// <param name="deviceName"></param>
        /// <param name="deviceSecret"></param>
        /// <returns></returns>
        public bool calculate(string productKey, string deviceName, string deviceSecret)
        {
            // Null input returns false before any property is set, so Username, Password and
            // Clientid keep whatever values an earlier call left.
            if (productKey == null || deviceName == null) { return false; }
            if (deviceSecret == null) { return false; }

            // The username puts the device name first, while Clientid below puts the product key
            // first.
            Username = deviceName + "&" + productKey;
            // This is the time since the Unix epoch; Convert.ToInt64 rounds the milliseconds, so
            // 1.5 seconds after the epoch becomes "1500".
            TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1);

            string timestamp = Convert.ToInt64(timeSpan.TotalMilliseconds).ToString();

            string[] content;
            content = new string[10];
            content[1] = productKey;
            content[3] = deviceName;
            content[5] = deviceName;
            content[7] = productKey;
            content[9] = timestamp;
            content[0] = "clientId";
            content[2] = "&";
            content[4] = "deviceName";
            content[6] = "productKey";
            content[8] = "timestamp";
            // Joined by array index: the signed text is
            // "clientId" + PK + "&" + DN + "deviceName" + DN + "productKey" + PK + "timestamp" + ts.
            var mqttSignStr = string.Concat(content);
            // The password signs the same timestamp that goes into Clientid, so both must come
            // from this single call to stay consistent.
            Password = hmacSha256(mqttSignStr, deviceSecret);
            // The fixed tail declares signmethod hmacsha256, which matches how Password is
            // computed above.
            Clientid = string.Concat(new string[]{
                productKey,
                "&",
                deviceName,
                "|timestamp=",
                timestamp,
                ",_v=paho-CSharp-1.0.0,securemode=2,signmethod=hmacsha256|"
            });

            return true;
        }

        /// <summary>
        /// hmacsha256法的哈希运算
        /// </summary>
        /// <param name="plainText">明文</param>
        /// <param name="key">密钥</param>
        /// <returns></returns>
        public static string hmacSha256(string plainText, string key)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] data = encoding.GetBytes(plainText);
            byte[] keyBytes = encoding.GetBytes(key);
            HMACSHA256 myHmacsha256 = new HMACSHA256(keyBytes);
            byte[] myHashData = myHmacsha256.ComputeHash(data);
            // BitConverter yields text like "AB-01-…", so dropping the dashes leaves 64 uppercase
            // hex characters for the 32-byte digest.
            return BitConverter.ToString(myHashData).Replace("-", string.Empty);
        }
    }

    /// <summary>
    /// NotifyIcon区域信息
    /// </summary>
    public class IconInfo
    {
        public IntPtr WindowHandle;
        public Int32 PositionX;
        public Int32 PositionY;
        public Int32 Width;
        public Int32 Height;

        /// <summary>
        /// 鼠标是否落在NotifyIcon区域
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool InIconRect(Point p)
        {
            // Both bounds are inclusive, so Width 16 at PositionX 100 accepts X from 100 through
            // 116.
            return p.X >= PositionX && p.X <= PositionX + Width && p.Y >= PositionY && p.Y <= PositionY + Height;
        }

        /// <summary>
        /// 字符串输出
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "hWnd=" + WindowHandle + ", X=" + PositionX + ",Y=" + PositionY + ",Width=" + Width + ",Height=" + Height;
        }
    }

    /// <summary>
    /// NotifyIcon区域查找类
    /// </summary>
    public class NotifyIconRectangle
    {
        // SendMessage 
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// DELTA stays 0 unless the platform is NT with major version 6 or later.
        /// </summary>
        private int DELTA;
        public IconInfo MyIcon;

        public NotifyIconRectangle()
        {
            // MyIcon is created once here, and each GetIconInfo call overwrites it in place.
            MyIcon = new IconInfo();
            OperatingSystem os = Environment.OSVersion;
            //Vista及以上
            if (os.Platform == System.PlatformID.Win32NT && os.Version.Major >= 6)
            {

                DELTA = 2;
            }
        }

        /// <summary>
        /// 获取面图标信息
        /// </summary>
        public void GetIconInfo()
        {
            //鼠标位置
            Point Pt = Cursor.Position;

            //鼠标落在的区域
            MyIcon.WindowHandle = WinAPI.WindowFromPoint(Pt);

            //获取图标方块大小
            Int32 size = SendMessage(MyIcon.WindowHandle, WinAPI.TB_GETBUTTONSIZE, IntPtr.Zero, IntPtr.Zero);
            // The result packs the height in the high word and the width in the low word;
            // 0x00180018 gives 24 by 24, and dividing by 65536 shifts the high word down.
            MyIcon.Height = (size / 65536) & 0xffff;
            MyIcon.Width = size & 0xffff;

            //Toolbar区域
            WinAPI.RECT ParentRect = new WinAPI.RECT();
            // If this fails, the handle and size are already updated but the position still holds
            // the previous call's values.
            if (!WinAPI.GetWindowRect(MyIcon.WindowHandle, out ParentRect)) { return; }

            //定位图标区域
            if (MyIcon.Width == 0) { return; }
            if (MyIcon.Height == 0) { return; }
            // Integer division snaps the cursor offset down to a multiple of the button width:
            // with Left 1000, DELTA 2 and Width 24, cursor X 1060 gives 58/24 = 2, then 48, so
            // PositionX = 1050.
            MyIcon.PositionX = ((Pt.X - ParentRect.Left - DELTA) / MyIcon.Width * MyIcon.Width) + ParentRect.Left + DELTA;
            MyIcon.PositionY = ((Pt.Y - ParentRect.Top - DELTA) / MyIcon.Height * MyIcon.Height) + ParentRect.Top + DELTA;
        }
    }
}
