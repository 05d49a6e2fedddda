/*
 * Extension methods for WinForms timers, string-keyed dictionaries, images, strings, numbers,
 * dates, DataTables, concurrent queues and raw struct bytes. Most conversions parse with TryParse
 * or catch the exception, and fall back to zero, DateTime.MinValue or a default the caller passes
 * instead of throwing. Several helpers reuse ToInt, ToByte or ToStringNew, so those helpers'
 * handling of null and blank input carries through. The image helpers move pictures between Image,
 * byte arrays and Base64 through a MemoryStream that is disposed in finally. The struct helpers
 * copy through unmanaged memory that is released in finally, and the class keeps no state of its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Threading;
using System.Collections.Concurrent;
using System.Security.AccessControl;
using System.Security.Principal;
using LogFileHelper;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
namespace CommonHelper
{
    public static class Exetension
    {
        /// <summary>
        /// Calling Stop and then Start restarts the countdown, so the next Tick comes a full
        /// Interval after this call rather than at the end of the interval already running.
        /// </summary>
        public static void ReStart(this System.Windows.Forms.Timer timer)
        {
            timer.Stop();
            timer.Start();
        }

        #region//文字排序

        /// <summary>
        /// Returns a new dictionary whose keys are inserted in ordinal order, compared one UTF-16
        /// code unit at a time, and leaves the source unchanged. Because of this, "B" (66) sorts
        /// before "a" (97). When one key is a prefix of the other, the shorter key comes first, so
        /// "ab" goes before "abc".
        /// </summary>
        public static Dictionary<string, string> OrderByNew(this Dictionary<string, string> dcKey) 
        {
            // The keys are copied into a separate list so that sorting never touches the source
            // dictionary.
            var keys = new List<string>();
            foreach (var item in dcKey)
            {
                keys.Add(item.Key);
            }
            keys.Sort(delegate(string x, string y)
            {
                try
                {
                    if (string.IsNullOrEmpty(x))  //如果前面一个值为空，则返回-1
                        return -1;
                    else if (string.IsNullOrEmpty(y))  //如果前面的值不为空，后面的值为空,则第一个值大于第二个值
                        return 1;
                    else //最后的情况就是两个值都不为空,当发现两个字符相等时，则通过其下一个字符大小进行排序
                    {
                        // The first characters are checked here first, and the loop below checks
                        // them again before it walks the rest of the shorter length.
                        if (x[0] > y[0])
                            return 1;
                        else if (x[0] < y[0])
                            return -1;
                        // intLen is the length of the shorter key, which keeps x[i] and y[i]
                        // inside both strings.
                        int intLen = 0;
                        if (x.Length > y.Length)
                            intLen = y.Length;
                        else
                            intLen = x.Length;
                        for (int i = 0; i < intLen; i++)
                        {
                            if (x[i] > y[i])
                            {
                                return 1;
                            }
                            else if (x[i] < y[i])
                            {
                                return -1;
                            }
                        }
                        // All shared characters are equal at this point, so the longer key sorts
                        // after the shorter one. For example, "abc" compared with "ab" returns 1.
                        if (x.Length > y.Length)
                            return 1;
                        else if (x.Length < y.Length)
                            return -1;
                        return 0;
                    }
                }
                catch { return 0; }
            });
            // Each key came from the source's own key set, so every lookup succeeds and Add never
            // meets a duplicate key.
            Dictionary<string, string> dcSortKey = new Dictionary<string, string>();
            foreach (var item in keys)
            {
                dcSortKey.Add(item, dcKey[item]);
            }
            return dcSortKey;
        }
        #endregion
        #region//图片转成base64
        /// <summary>
        /// Encodes the image as JPEG and then as Base64, replacing every '+' with '-'; any '/' and
        /// '=' padding stay as they are. A null image, or a failure while saving or encoding, gives
        /// an empty string.
        /// </summary>
        public static string ToBase64String(this Image bmp)
        {
            try
            {
                if (bmp == null)
                {
                    return "";
                }
                System.IO.MemoryStream ms = null;
                byte[] arr = null;
                string strbaser64 = "";
                try
                {
                    ms = new System.IO.MemoryStream();
                    // JPEG is lossy, so decoding the string later does not give back the exact
                    // original pixels.
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    arr = new byte[ms.Length];
                    // Save leaves the stream position at the end, so it is rewound before Read;
                    // without this, Read would copy nothing into arr.
                    ms.Position = 0;
                    ms.Read(arr, 0, (int)ms.Length);
                    ms.Close();
                    strbaser64 = Convert.ToBase64String(arr);
                    // For example, "ab+c/=" becomes "ab-c/=". A receiver must turn '-' back into
                    // '+' before Convert.FromBase64String can read the text.
                    strbaser64 = strbaser64.Replace("+", "-");

                }
                catch
                {


                }
                finally
                {
                    if (ms != null)
                        ms.Dispose();
                }
                return strbaser64;
            }
            catch (Exception ex)
            {
                return "";

            }
        }
        #endregion
        #region//数据格式转换
        /// <summary>
        /// 将 String 类型转换成 bool 类型。
        /// </summary>
        /// <param name="str"></param>;
        /// <returns></returns>
        public static bool ParseBool(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return false;
            }

            bool b = false;
            if (bool.TryParse(str, out b))
            {
                return b;
            }
            else
            {
                b = false;
            }

            return b;
        }
        /// <summary>
        /// GZip-compresses the whole array. The leaveOpen value of true keeps memoryStream usable
        /// after the GZipStream is disposed. Disposing the GZipStream is what writes the last block
        /// and the footer, so ToArray must run after the inner using block ends.
        /// </summary>
        public static byte[] Compress(this byte[] bArray)
        {
            byte[] bytes;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                {
                    gZipStream.Write(bArray, 0, bArray.Length);
                }
                bytes = memoryStream.ToArray();
            }
            return bytes;
        }
        /// <summary>
        /// Inflates GZip data in 4096-byte chunks and returns the decompressed bytes. Any exception
        /// returns null, including data that is not GZip or a null array.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            try
            {
                byte[] bytes;
                List<byte> listByte = new List<byte>();
                using (MemoryStream memoryStream = new MemoryStream(data))
                {
                    using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress, true))
                    {
                        byte[] buffer = new byte[4096];
                        int count;
                        // A Read that returns 0 marks the end of the decompressed data.
                        while ((count = gZipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                listByte.Add(buffer[i]);
                            }
                        }
                    }
                }
                bytes = listByte.ToArray();
                return bytes;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 将 String 类型转换成 int 类型。
        /// </summary>
        /// <param name="_default">默认值</param>
        public static int ToInt(this string str , int _default = 0)
        {
            var dest = 0;
            bool b = string.IsNullOrWhiteSpace(str);
            if (b)
            {
                dest = _default;
                return dest;
            }

            // TryParse sets dest to 0 when it fails, so the default has to be assigned again
            // below.
            b = int.TryParse(str, out dest);
            if (!b)
                dest = _default;

            return dest;
        }

        /// <summary>
        /// 将 String 类型转换成 short 类型。
        /// </summary>
        public static short ToShort(this string str, short _default= 0)
        {
            var dest = (short)0;
            bool b = string.IsNullOrWhiteSpace(str);
            if (b)
            {
                dest = _default;
                return dest;
            }

            b = short.TryParse(str, out dest);
            if (!b)
                dest = _default;

            return dest;
        }


        /// <summary>
        /// 将 Object 类型转换成 int 类型。
        /// </summary>
        public static int ObjectToInt(this object obj, int _default = 0)
        {
            if(obj == null) return _default;

            return ToInt(obj.ToString() , _default);
        }

        /// <summary>
        /// 将 Object 类型转换成 long 类型。
        /// </summary>
        public static long ObjectToLong(this object obj)
        {
            long pDest = 0;
            if (obj == null)
            {
                return 0;
            }
            else
            {
                pDest = 0;
            }

            bool b = long.TryParse(obj.ToStringNew(), out pDest);
            if (!b)
            {
                return 0;
            }

            return pDest;
        }

        /// <summary>
        /// 将 DataTable 类型复制成 一样类型。
        /// </summary>
        public static DataTable CopyDataTable(this DataTable dt)
        {
            DataTable dtNew = null;
            dtNew = new DataTable();
            foreach (DataColumn dc in dt.Columns)
            {
                // Columns keep their names and types; constraints and keys are not carried over.
                dtNew.Columns.Add(dc.ColumnName, dc.DataType);
            }

            return dtNew;
        }
        /// <summary>
        /// 将 DataTable 类型复制成 一样类型和数据 not thread-safe 
        /// </summary>
        public static DataTable CopyDataTableAll(this DataTable dt)
        {
            DataTable dtNew = null;
            dtNew = new DataTable();
            foreach (DataColumn dc in dt.Columns)
            {
                dtNew.Columns.Add(dc.ColumnName, dc.DataType);
            }
            foreach (DataRow item in dt.Rows)
            {
                dtNew.Rows.Add(item.ItemArray);
            }
            return dtNew;
        }
        /// <summary>
        /// 将 Object 类型转换成 Decimal 类型。
        /// </summary>
        public static decimal ToDecimal(this object obj)
        {
            decimal temp = new Decimal();
            string str = null;
            if (obj == null)
            {
                return (new Decimal(0));
            }
            else
            {
                Decimal result = new Decimal(0);
                str = obj.ToString();
            }

            bool b = decimal.TryParse(str, out temp);
            if (!b)
            {
                return (new Decimal(0));
            }

            return temp;
        }

        /// <summary>
        /// 将 Object 类型转换成 Decimal 类型。
        /// </summary>
        public static decimal ToDecimal(this object obj, decimal _default)
        {
            decimal temp = new Decimal();
            string str = null;
            bool b;
            if (obj == null)
            {
                return _default;
            }
            else
            {
                temp = new Decimal(0);
                str = obj.ToString();
            }

            b = decimal.TryParse(str, out temp);
            if (!b)
            {
                temp = _default;
            }

            return temp;
        }

        /// <summary>
        /// 将 Object 类型转换成 Datetime 类型。
        /// </summary>
        public static DateTime ToDateTime(this object obj)
        {
            string str = null;
            var temp = new DateTime();
            bool b;
            if (obj == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                temp = DateTime.MinValue;
                str = obj.ToStringNew();
            }

            b = DateTime.TryParse(str, out temp);
            if (!b)
            {
                temp = DateTime.MinValue;
            }

            return temp;
        }

        /// <summary>
        /// 将 Object 类型转换成 double 类型。
        /// </summary>
        public static double ToDouble(this object obj, double _default = double.MinValue)
        {
            string str = null;
            var temp = 0d;
            bool b;
            if (obj == null)
            {
                return _default;
            }
            str = obj.ToStringNew();
            temp = double.MinValue;

            b = double.TryParse(str, out temp);
            if (!b)
            {
                temp = _default;
            }

            return temp;
        }

        /// <summary>
        /// ParseBool。
        /// </summary>
        public static bool ToBool(this string str)
        {
            return ParseBool(str);
        }

        /// <summary>
        /// 将 String 类型转换成 System.UInt32 类型。
        /// </summary>
        public static uint ToUint(this string str)
        {
            uint temp = 0;
            bool b;

            if (string.IsNullOrWhiteSpace(str))
            {
                temp = (uint)0;

            }



            b = uint.TryParse(str, out temp);
            return temp;
        }
        #endregion

        /// <summary>
        /// 一个对象实例的深拷贝 (序列化)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T CopyClone<T>(this T obj)
        {
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter
                     = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                     (null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    binaryFormatter.Serialize(memStream, obj);
                    // The stream is rewound so that Deserialize reads from the first byte that was
                    // written.
                    memStream.Position = 0;
                    var copy = binaryFormatter.Deserialize(memStream);

                    memStream.Close();
                    return (T)copy;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }
        /// <summary>
        /// 将 Object 类型转换成 string 类型。
        /// </summary>
        public static string ToStringNew(this object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return obj.ToString();
        }

        /// <summary>
        /// 将 String 类型转换成 long 类型。 互相转化
        /// </summary>
        public static long ToLong(this string str, int format)
        {
            long tem = 0;
            try
            {
                tem = System.Convert.ToInt64(str, format);
            }
            catch (Exception ex)
            {
                tem = 0;
            }

            return tem;
        }

        /// <summary>
        /// A call that passes only the string binds to this overload rather than to the one whose
        /// format parameter is optional, because C# prefers the candidate that needs no default
        /// arguments. Null or unparsable text gives DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(this string str)
        {
            DateTime pDesc;
            bool b = DateTime.TryParse(str, out pDesc);
            if (!b)
            {
                pDesc = DateTime.MinValue;
            }

            return pDesc;
        }
        #region//转图片的函数
        //Image转换为Byte[] 
        public static byte[] ImageToBytes(this Image image)
        {

            MemoryStream ms = null;
            byte[] byteData = null;
            try
            {
                ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

                // Save leaves the stream position at the end, so it is rewound before the bytes
                // are read back.
                ms.Position = 0;
                byteData = new Byte[ms.Length];
                ms.Read(byteData, 0, byteData.Length);
                ms.Flush(); ;
            }
            finally
            {
                if (ms != null)
                    ms.Dispose();
            }

            return byteData;
        }

        /// <summary>
        /// 将byte[]转换为Image
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static Image BytesToImage(this Byte[] buffer)
        {
            MemoryStream ms = null;
            try
            {
                // A null array, or an array of three bytes or fewer, returns null instead of
                // throwing. Data that is not a valid image makes the Bitmap constructor throw to
                // the caller; only the stream is released by finally.
                if (buffer == null) return null;
                ms = new MemoryStream(buffer, true);
                if (buffer.Length <= 3) return null;
                ms.Write(buffer, 0, buffer.Length);

                Bitmap btm = new Bitmap(ms);
                Bitmap dummyBitmap;
                // The decoded image is redrawn onto a new bitmap of its size so the result no
                // longer depends on the stream, which is disposed in finally.
                dummyBitmap = new Bitmap(btm.Width, btm.Height);

                Graphics graphics = Graphics.FromImage(dummyBitmap);

                graphics.DrawImage(btm, 0, 0);
                return dummyBitmap;
            }
            finally
            {
                if (ms != null)
                    ms.Dispose();
            }
        }

        #endregion
        #region//时间转换
        /// <summary>
        /// 以yyyy-MM-dd来转换
        /// </summary>;
        /// <param name="dt"></param>;
        /// <returns></returns>
        public static string ToDateFormat(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 以yyyy-MM-dd HH:mm:ss来转换
        /// </summary>;
        /// <param name="dt"></param>;
        /// <returns></returns>
        public static string ToDateTimeFormat(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 获取某天开始时间
        /// </summary>;
        /// <param name="dt"></param>;
        /// <returns></returns>
        public static DateTime GetStartTime(this DateTime dt)
        {
            DateTime dtTemp = new DateTime(dt.Year, dt.Month, dt.Day, 00, 00, 00);
            return dtTemp;
        }

        /// <summary>
        /// 获取某天结束时间
        /// </summary>;
        /// <param name="dt"></param>;
        /// <returns></returns>
        public static DateTime GetEndTime(this DateTime dt)
        {
            DateTime dtTemp = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);
            return dtTemp;
        }

        /// <summary>
        /// 按指定格式将字符串转换成DateTime类型，未指定格式时按默认方式转换
        /// </summary>;
        /// <param name="str"></param>
        /// <param name="format">转换格式</param>
        /// <returns></returns>
        public static DateTime ToDateTime(this string str, string format = null)
        {
            DateTime dt;
            bool b;
            if (string.IsNullOrWhiteSpace(str))
            {
                return DateTime.MinValue;
            }
            else
            {
                dt = DateTime.MinValue;
            }

            // The culture object is used only for the exact parse; passing true lets user
            // overrides of zh-CN settings apply.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("zh-cn", true);
            if (string.IsNullOrWhiteSpace(format))
            {
                b = DateTime.TryParse(str, out dt);
            }
            else
            {
                b = DateTime.TryParseExact(str, format, ci, DateTimeStyles.None, out dt);
            }

            if (!b)
            {
                dt = DateTime.MinValue;
            }

            return dt;
        }
        #endregion
        #region//ip验证

        public static bool CheckIPValidate(this string str)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                string[] ipPart = str.Split(new string[1] { "." }, StringSplitOptions.None);
                if (ipPart.Length == 4)
                {
                    // The first octet must be 1–255, so "0.x.x.x" is rejected; a non-numeric part
                    // reads as -1 and is rejected.
                    if (ipPart[0].ToInt(-1) > 0 && ipPart[0].ToInt(-1) <= 255)
                    {
                        if (ipPart[1].ToInt(-1) >= 0 && ipPart[1].ToInt(-1) <= 255)
                        {
                            if (ipPart[2].ToInt(-1) >= 0 && ipPart[2].ToInt(-1) <= 255)
                            {
                                if (ipPart[3].ToInt(-1) >= 0 && ipPart[3].ToInt(-1) <= 255)
                                {
                                    return true;
                                }

                            }

                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        #endregion
        #region//数据转换方式
        /// <summary>
        /// 将 DataRow 数组转换为 DataTable 数组。
        /// </summary>
        public static DataTable ToDataTable(this DataRow[] rows)
        {
            DataTable dt = null;
            DataRow r;
            if (rows == null)
            {
                return null;
            }

            if (rows.Length == 0)
            {
                return null;
            }

            dt = rows[0].Table.Clone();
            foreach (DataRow item in rows)
            {
                dt.ImportRow(item);
            }

            return dt;
        }
        /// <summary>
        ///  获取指定时间毫秒数
        /// </summary>
        /// <param name="_dateTime"></param>
        /// <returns></returns>
        public static long GetDateSpanMillSec(this DateTime _dateTime)
        {
            DateTime start = new DateTime(1970, 01, 01);
            DateTime dtThen = TimeZone.CurrentTimeZone.ToLocalTime(start);
            TimeSpan tsSpan = _dateTime - dtThen;
            return (long)(tsSpan.TotalMilliseconds);
        }
        /// <summary>
        /// 数字转换成时间
        /// </summary>
        /// <param name="_Milliseconds">时间的数字 毫秒越过1970年</param>
        /// <returns></returns>
        public static DateTime GetDateTimeFromMill(this long _Milliseconds)
        {
            DateTime start = new DateTime(1970, 01, 01);
            DateTime dtThen = TimeZone.CurrentTimeZone.ToLocalTime(start);
            DateTime tes = dtThen.AddMilliseconds(_Milliseconds);
            return tes;
        }

        /// <summary>
        /// 位图转换为图标
        /// </summary>
        /// <param name="_map"></param>
        /// <returns></returns>
        public static Icon BitMapToIcon(this Bitmap _map)
        {
            if (_map == null) return null;
            IntPtr hIcon = _map.GetHicon();
            Icon _icon = Icon.FromHandle(hIcon);

            return _icon;
        }
        /// <summary>
        /// 热键转换成String
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public static string KeyToString(this Keys _key)
        {
            return KeysHelp.KeyToString(_key);
        }
        /// <summary>
        /// 清空当前并发队列
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void ClearConcurrentQueue<T>(this ConcurrentQueue<T> list)
        {
            while (!list.IsEmpty)
            {
                T temp;
                list.TryDequeue(out temp);
            }
        }
        /// <summary>
        /// 获取并发队列的元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T GetConcurrentIndex<T>(this ConcurrentQueue<T> list, int index)
        {
            if (index >= list.Count)
            {
                return default(T);
            }
            else
            {
                int i = 0;
                foreach (var item in list)
                {
                    if (i == index)
                    {
                        return item;
                    }
                    else
                    {
                        i++;
                        continue;
                    }
                }
                //理论上走不到这里
                return default(T);
            }


        }
        /// <summary>
        /// 出队列元素 直到成功 需要注意死循环
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="_item"></param>
        public static void TryDequeueNew<T>(this ConcurrentQueue<T> list, T _item)
        {
            while (true)
            {
                bool b = list.TryDequeue(out _item);
                if (b)
                {
                    break;
                }
                else
                {
                    Thread.Sleep(1);
                }
            }
        }
        /// <summary>
        /// 出队列此元素  直到成功
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="list">队列</param>
        /// <param name="_index">元素下标</param>
        /// <returns></returns>
        public static void TryDequeueNew<T>(this ConcurrentQueue<T> list, int _index)
        {

            // Every element goes round the queue once; the one at the index is not put back.
            int count = list.Count;
            // count is read once, so elements that are put back are not visited a second time. For
            // example, A,B,C with _index 1 ends as A,C in the same order, and an out-of-range
            // index leaves the queue unchanged.
            for (int i = 0; i < count; i++)
            {
                T obj;
                if (list.TryDequeue(out obj) && i != _index) list.Enqueue(obj);
            }

        }

        /// <summary>
        /// 将 String 类型转换成 byte 类型。
        /// </summary>
        public static byte ToByte(this object obj, bool isHexNumber = true)
        {
            if (obj == null) return 0;
            string str = obj.ToString();

            if (string.IsNullOrWhiteSpace(str)) return 0;

            Byte dest = 0;
            bool b = false;
            if (isHexNumber)
                b = byte.TryParse(str, System.Globalization.NumberStyles.AllowHexSpecifier, null, out dest);
            else
                b = byte.TryParse(str, out dest);
            if (!b) dest = 0;

            return dest;
        }

        /// <summary>
        /// 将字符串转换为字节
        /// </summary>
        public static List<byte> BytesToString(this string strTxt, bool isHexNumber = true)
        {
            var temps = strTxt.Trim().Split(new string[] { ",", "+" }, StringSplitOptions.RemoveEmptyEntries);
            var list = new List<byte>();
            byte b;
            foreach (var item in temps)
            {
                if (string.IsNullOrWhiteSpace(item)) continue;
                b = item.ToByte(isHexNumber);
                list.Add(b);
            }
            return list;
        }

        /// <summary>
        /// 将字符串转换为字节
        /// </summary>
        public static List<byte> StringToBytes(this string strTxt, bool isHexNumber = true)
        {
            var temps = strTxt.Trim().Split(new string[] { ",", "+" }, StringSplitOptions.RemoveEmptyEntries);
            var list = new List<byte>();
            byte b;
            foreach (var item in temps)
            {
                if (string.IsNullOrWhiteSpace(item)) continue;
                b = item.ToByte(isHexNumber);
                list.Add(b);
            }
            return list;
        }

        /// <summary>
        /// Writes uppercase hex without padding, separated by commas, so {0x0A, 0xFF} gives "A,FF"
        /// and an empty array gives "". StringToBytes in hex mode reads this text back into the
        /// same bytes.
        /// </summary>
        public static string ByteToString(this byte[] bsArray)
        {
            var str = "";
            foreach (var b in bsArray)
            {
                if (string.IsNullOrWhiteSpace(str))
                    str = str + b.ToString("X");
                else
                    str = str + ",".ToString() + b.ToString("X");
            }
            return str;
        }

        /// <summary>
        /// 判断一个 Char 数组中的元素是否都等于某个值。
        /// </summary>
        /// <param name="cArray">Char 数组</param>
        /// <param name="target">要判断的值</param>
        /// <param name="firstIndex">开始判断的位置</param>
        /// <param name="count">要判断的元素个数</param>
        /// <returns></returns>
        public static bool IsCharAll(this char[] cArray, char target, int firstIndex, int count)
        {
            // A range that runs past the array's end returns false.
            if (firstIndex + count > cArray.Length)
                return false;

            var list = new List<char>();
            for (int i = firstIndex; i < firstIndex + count; i++)
            {
                list.Add(cArray[i]);
            }

            foreach (var item in list)
            {
                if (item != target) return false;
            }

            return true;
        }

        /// <summary>
        /// 将结构体序列化为Byte[]类型
        /// </summary>
        /// <param name="structObj"></param>
        /// <returns></returns>
        public static byte[] StructToBytes(this object structObj)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(structObj);
            //分配结构体大小的内存空间
            IntPtr buffer = Marshal.AllocHGlobal(size);
            // StructureToPtr is given false for fDeleteOld because the buffer is freshly allocated
            // and holds no earlier structure whose fields would need freeing.
            try
            {
                //将结构体拷到分配好的内存空间
                Marshal.StructureToPtr(structObj, buffer, false);
                //创建byte数组
                byte[] bytes = new byte[size];

                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            finally
            {
                //释放内存空间
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// 将结构体反序列化为Object类型
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="strcutType"></param>
        /// <returns></returns>
        public static Object BytesToStruct(this byte[] bytes, Type strcutType)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(strcutType);
            //分配结构体大小的内存空间
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                //将byte数组拷到分配好的内存空间
                Marshal.Copy(bytes, 0, buffer, size);
                //将内存空间转换为目标结构体
                return Marshal.PtrToStructure(buffer, strcutType);
            }
            finally
            {
                //释放内存空间
                Marshal.FreeHGlobal(buffer);
            }
        }
        /// <summary>
        /// 颜色类型数据转换字符
        /// </summary>
        public static string ColorToString(this Color? _color)
        {
            if (_color == null)
            {
                return "";
            }
            else
            {
                Color _clr = (Color)_color;
                return _clr.R + "," + _clr.G + "," + _clr.B;
            }

        }

        /// <summary>
        /// 字符串转颜色
        /// </summary>
        public static Color? ToColor(this string _str)
        {
            if (string.IsNullOrWhiteSpace(_str)) return null;
            var temps = _str.Split(new string[] { "，", ",", "," }, StringSplitOptions.RemoveEmptyEntries);
            if (temps.Length != 3) return null;
            int[] temps1 = new int[3];
            for (int i = 0; i < temps.Length; i++)
            {
                temps1[i] = (byte)temps[i].ToInt();

            }
            return Color.FromArgb(temps1[0], temps1[1], temps1[2]);

        }

        #endregion

    }
}
