/*
 * Encrypts and decrypts strings with DES, exchanging the ciphertext as uppercase hexadecimal text.
 * Both methods use one static key, set once in the static constructor, as both the DES key and the
 * IV, so only text encrypted by MD5Encrypt decrypts here. On any exception, each method logs it as
 * fatal and returns an empty string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace GlobalParams
{
    public class EncryptApp
    {
        private static string sKey;

        #region DES加密
        /// <summary>
        /// DES解密
        /// </summary>
        public static string MD5Decrypt(string pToDecrypt)
        {
            try
            {

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                // Each pair of hex digits becomes one byte, so "0AFF" gives 0x0A and 0xFF. An odd
                // final character is dropped by the integer division.
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }

                DES.Key = Encoding.UTF8.GetBytes(sKey);
                DES.IV = Encoding.UTF8.GetBytes(sKey);

                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                // Decodes with Encoding.Default, matching the encoding MD5Encrypt uses, so text
                // round-trips on the same machine.
                return System.Text.Encoding.Default.GetString(ms.ToArray());
            }
            catch (Exception Err)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("错误", Err);
                return "";
            }
        }
        static EncryptApp()
        {
            // DES needs an eight-byte key. The first eight ASCII characters of the literal encode
            // to exactly eight bytes in UTF-8.
            sKey = "2IPFwz&9KeH37".Substring(0, 8);
        }

        /// <summary>
        /// DES加密
        /// </summary>
        public static string MD5Encrypt(string pToEncrypt)
        {
            try
            {
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

                DES.Key = Encoding.UTF8.GetBytes(sKey);
                DES.IV = Encoding.UTF8.GetBytes(sKey);

                // DES pads the plaintext to a multiple of eight bytes, so five input bytes give
                // eight cipher bytes and 16 hex characters.
                byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                StringBuilder sb2 = new StringBuilder();

                byte[] by = ms.ToArray();
                for (int i = 0; i < by.Length; i++)
                {
                    // X2 writes two uppercase digits per byte, the format that MD5Decrypt parses
                    // back.
                    sb2.AppendFormat("{0:X2}", by[i]);

                }
                return sb2.ToString();
            }
            catch (Exception Err)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("错误", Err);
                return "";
            }
        }
        #endregion
    }
}
