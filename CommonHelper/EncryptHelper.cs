using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LogFileHelper;

namespace CommonHelper
{
    public class EncryptHelper
    {
        /// <summary>
        /// 使用C# 公钥加密文本
        /// </summary>
        public static byte[] RSAEncry(string str, string _pemContent)
        {
            RSAParameters parameters = ParseRsaFromPem(_pemContent);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(parameters);
            var result = rsa.Encrypt(Encoding.UTF8.GetBytes(str), false);

            return result;
        }

        /// <summary>
        /// 使用C# 公钥加密文本
        /// </summary>
        public static byte[] RSAEntryFromPem(string str, string _fileName)
        {
            if (!System.IO.File.Exists(_fileName))
            {
                throw new Exception("不存在该文件");
            }

            string pemContent = System.IO.File.ReadAllText(_fileName);

            return RSAEncry(str, pemContent);
        }

        /// <summary>
        /// 使用C# 公钥加密文本
        /// </summary>
        public static byte[] RSAEntryFromByte(string str, byte[] bs)
        {
            string pemContent = Encoding.UTF8.GetString(bs);
            return RSAEncry(str, pemContent);
        }

        /// <summary>
        /// AES解密
        /// </summary>
        public static string AESDecrypt(string str, string key)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return "";
            }

            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Convert.FromBase64String(str);
            RijndaelManaged rDel = new RijndaelManaged();
            try
            {
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = rDel.CreateDecryptor();
                try
                {
                    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                    string r = Encoding.UTF8.GetString(resultArray);

                    if (GlobalParams.GlobalStatic.LogHttpPostRaw)
                    {
                        LogFileHelper.LoggerManagerHelp.AddInfo("解码后:" + r);
                    }

                    return r;
                }
                finally
                {
                    cTransform.Dispose();
                }
            }
            finally
            {
                rDel.Dispose();
            }
        }

        /// <summary>
        /// AES加密
        /// </summary>
        public static string AESEncrypt(string str, string key)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);
            RijndaelManaged rDel = new RijndaelManaged();
            try
            {
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = rDel.CreateEncryptor();
                try
                {
                    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                    return Convert.ToBase64String(resultArray, 0, resultArray.Length);
                }
                finally
                {
                    cTransform.Dispose();
                }
            }
            finally
            {
                rDel.Dispose();
            }
        }

        /// <summary>
        /// PEM格式 获取RSAParameters
        /// 参考：http://stackoverflow.com/questions/19623394/pem-format-to-rsacryptoserviceprovider
        /// </summary>
        private static RSAParameters ParseRsaFromPem(object e)
        {
            byte[] p;
            RSAParameters o = new RSAParameters();
            p = ConvertPemToBytes(e);
            if (p[0] != 0x30)
                throw new Exception("tag v:" + p[0].ToString("x"));
            int x = 1;
            GetLength(p, ref x);
            int y = x + 1;
            x = y + 16;
            GetLength(p, ref x);
            int ao = x + 1;
            x = ao + 2;
            GetLength(p, ref x);
            x = x + 1;
            o.Modulus = GetIntegerBytes(p, ref x);
            o.Exponent = GetIntegerBytes(p, ref x);
            return o;
        }

        /// <summary>
        /// 获得长度
        /// </summary>
        private static int GetLength(object e, ref int o)
        {
            byte[] bytes = (byte[])e;
            int p = bytes[o];
            if (p == 0)
                throw new System.ArgumentOutOfRangeException("x", "该示例不支持为big-endian整数");

            if ((p & 0x80) != 0x80)
                return p;

            p &= 0x7F;

            int result = 0;
            for (int x = p - 1; x >= 0; x--)
            {
                o += 1;
                result += bytes[o] << x * 8;
            }

            return result;
        }

        /// <summary>
        ///  PEM格式 读取Key串并转换为字节
        ///  参考：http://stackoverflow.com/questions/19623394/pem-format-to-rsacryptoserviceprovider
        /// </summary>
        private static byte[] ConvertPemToBytes(object e)
        {
            string o = (string)e;
            string p, r, x;
            r = "-----BEGIN PUBLIC KEY-----";
            x = "-----END PUBLIC KEY-----";
            p = o;
            int y = o.IndexOf(r) + r.Length;
            int ao = o.IndexOf(x, y);
            if (ao > 0 && y > 0 && ao - y > 0)
                p = o.Substring(y, ao - y);

            return Convert.FromBase64String(p);
        }

        /// <summary>
        /// 从二进制区域获取正确的字节以解码大整数.
        /// 见：http://msdn2.microsoft.com/en-us/library/n1z1s9z1(VS.71).aspx 
        /// </summary>
        private static byte[] GetIntegerBytes(object e, ref int o)
        {
            byte[] bytes = (byte[])e;

            if (bytes[o++] != 0x02) // expect integer
                throw new Exception("System.Exception");

            int p = GetLength(bytes, ref o);

            int start = o + 1;
            int end = start + p - 1;
            o = start;

            while (bytes[o] == 0x00)
                o += 1;

            if (bytes[o] > 127)
                start = o;

            byte[] result = bytes.Where((key, index) => index >= start && index <= end).ToArray();
            o = end + 1;
            return result;
        }

        #region 计算MD5

        /// <summary>
        /// 计算MD5值, 注意是32位小写
        /// </summary>
        public static string Md5Hex(string data)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash_byte = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (byte b in hash_byte)
            {
                sb.Append(b.ToString("x2").ToLower());
            }
            return sb.ToString();
        }

        /// <summary>
        /// 计算文件的SHA1值(大写十六进制), 文件不存在或出错时返回空串
        /// </summary>
        public static string GetFileMD5(string filePath)
        {
            string hash;
            try
            {
                if (!File.Exists(filePath))
                {
                    return "";
                }
                SHA1 sha1 = SHA1.Create();
                byte[] bytes = sha1.ComputeHash(File.ReadAllBytes(filePath));
                hash = "";
                foreach (byte b in bytes)
                {
                    hash = hash + b.ToString("X2");
                }
            }
            catch (Exception exception)
            {
                LoggerManagerHelp.AddWarn("md5加密异常", exception);
                hash = "";
            }
            return hash;
        }
        #endregion
    }
}
