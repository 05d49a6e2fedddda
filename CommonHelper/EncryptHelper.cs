/*
 * Wraps RSA public-key encryption, AES string encryption and decryption, and hex digests of
 * strings and files behind static helpers. The RSA path takes PEM text, directly, from a file or
 * from UTF-8 bytes, into RSAEncry. RSAEncry runs ParseRsaFromPem, which strips the PEM markers in
 * ConvertPemToBytes and then walks the DER bytes with GetLength and GetIntegerBytes to pull out
 * the modulus and exponent. The AES pair shares one scheme: a UTF-8 key, ECB mode, PKCS7 padding
 * and Base64 ciphertext, so text from AESEncrypt decrypts with AESDecrypt under the same key.
 */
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
            // Only the modulus and exponent are filled in, so this can import a public key only.
            RSAParameters parameters = ParseRsaFromPem(_pemContent);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(parameters);
            // Passing false selects PKCS#1 v1.5 padding, which caps the plaintext at the key size
            // minus 11 bytes, for example 245 UTF-8 bytes with a 2048-bit key. The result is
            // always as long as the modulus.
            var result = rsa.Encrypt(Encoding.UTF8.GetBytes(str), false);

            return result;
        }

        /// <summary>
        /// 使用C# 公钥加密文本
        /// </summary>
        public static byte[] RSAEntryFromPem(string str, string _fileName)
        {
            // A missing file fails here with a plain Exception rather than inside ReadAllText.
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
            // The bytes must hold PEM text, not binary DER, because they are decoded as UTF-8 and
            // handed to the same text parser.
            string pemContent = Encoding.UTF8.GetString(bs);
            return RSAEncry(str, pemContent);
        }

        /// <summary>
        /// AES解密
        /// </summary>
        public static string AESDecrypt(string str, string key)
        {
            // Null, empty or whitespace input returns an empty string before the key or Base64 is
            // touched.
            if (string.IsNullOrWhiteSpace(str))
            {
                return "";
            }

            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            // Input that is not valid Base64 throws a FormatException here.
            byte[] toEncryptArray = Convert.FromBase64String(str);
            RijndaelManaged rDel = new RijndaelManaged();
            try
            {
                // The UTF-8 key must come to 16, 24 or 32 bytes, or setting Key throws.
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = rDel.CreateDecryptor();
                try
                {
                    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                    string r = Encoding.UTF8.GetString(resultArray);

                    // When the global raw-post flag is set, the decrypted plaintext is written to
                    // the info log.
                    if (GlobalParams.GlobalStatic.LogHttpPostRaw)
                    {
                        LogFileHelper.LoggerManagerHelp.AddInfo("解码后:" + r);
                    }

                    return r;
                }
                finally
                {
                    // The nested finally blocks dispose the transform and then the algorithm, even
                    // when decryption throws, for example on bad padding from a wrong key.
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
                    // PKCS7 always adds padding, so 5 input bytes become 16 and exactly 16 become
                    // 32, which Base64 renders as 24 and 44 characters.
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
        private static RSAParameters ParseRsaFromPem(object pem)
        {
            byte[] der;
            RSAParameters parameters = new RSAParameters();
            der = ConvertPemToBytes(pem);
            // The outer element must be a SEQUENCE (tag 0x30), or the parse stops with the tag in
            // the message.
            if (der[0] != 0x30)
                throw new Exception("tag v:" + der[0].ToString("x"));
            int index = 1;
            GetLength(der, ref index);
            int algorithmStart = index + 1;
            // Jumps a fixed 16 bytes past the start of the first inner element, so only keys laid
            // out exactly this way parse correctly.
            index = algorithmStart + 16;
            GetLength(der, ref index);
            int bitStringStart = index + 1;
            index = bitStringStart + 2;
            GetLength(der, ref index);
            // GetLength leaves index on the last length byte, so the +1 moves to the tag of the
            // next element.
            index = index + 1;
            parameters.Modulus = GetIntegerBytes(der, ref index);
            parameters.Exponent = GetIntegerBytes(der, ref index);
            return parameters;
        }

        /// <summary>
        /// 获得长度
        /// </summary>
        private static int GetLength(object data, ref int index)
        {
            byte[] bytes = (byte[])data;
            // A first byte below 0x80 is the length itself. Otherwise its low 7 bits count the
            // big-endian length bytes that follow: 0x82 0x01 0x0F gives 2 bytes and 0x01<<8 + 0x0F
            // = 271.
            int length = bytes[index];
            if (length == 0)
                throw new System.ArgumentOutOfRangeException("x", "该示例不支持为big-endian整数");

            if ((length & 0x80) != 0x80)
                return length;

            length &= 0x7F;

            int result = 0;
            for (int shift = length - 1; shift >= 0; shift--)
            {
                index += 1;
                // Each step advances index, so on return it points at the last length byte. In
                // short form it stays on the single length byte.
                result += bytes[index] << shift * 8;
            }

            return result;
        }

        /// <summary>
        ///  PEM格式 读取Key串并转换为字节
        ///  参考：http://stackoverflow.com/questions/19623394/pem-format-to-rsacryptoserviceprovider
        /// </summary>
        private static byte[] ConvertPemToBytes(object key)
        {
            string pem = (string)key;
            string base64, header, footer;
            header = "-----BEGIN PUBLIC KEY-----";
            footer = "-----END PUBLIC KEY-----";
            base64 = pem;
            // If the footer is not found after the computed start, the whole input is decoded as
            // Base64. Convert.FromBase64String skips the line breaks inside the body.
            int start = pem.IndexOf(header) + header.Length;
            int end = pem.IndexOf(footer, start);
            if (end > 0 && start > 0 && end - start > 0)
                base64 = pem.Substring(start, end - start);

            return Convert.FromBase64String(base64);
        }

        /// <summary>
        /// 从二进制区域获取正确的字节以解码大整数.
        /// 见：http://msdn2.microsoft.com/en-us/library/n1z1s9z1(VS.71).aspx 
        /// </summary>
        private static byte[] GetIntegerBytes(object data, ref int position)
        {
            byte[] bytes = (byte[])data;

            // Position is advanced past the tag byte even when the tag check fails.
            if (bytes[position++] != 0x02) // expect integer
                throw new Exception("System.Exception");

            int length = GetLength(bytes, ref position);

            int start = position + 1;
            int end = start + length - 1;
            position = start;

            // Leading zero bytes are skipped only to test the first significant byte. If that byte
            // is above 127, the slice starts there, so 02 81 81 00 C3 ... yields 128 bytes without
            // the sign byte.
            while (bytes[position] == 0x00)
                position += 1;

            if (bytes[position] > 127)
                start = position;

            byte[] result = bytes.Where((key, index) => index >= start && index <= end).ToArray();
            // Leaves position on the tag of the next element, so the exponent read can follow the
            // modulus read directly.
            position = end + 1;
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
            // The 16-byte MD5 hash becomes 32 two-digit hex characters.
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
                // The digest is SHA-1, giving 20 bytes and 40 uppercase hex characters, and the
                // whole file is read into memory first.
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
                // Any read or hash failure is logged as a warning and turns into an empty string,
                // the same result as a missing file.
                LoggerManagerHelp.AddWarn("md5加密异常", exception);
                hash = "";
            }
            return hash;
        }
        #endregion
    }
}
