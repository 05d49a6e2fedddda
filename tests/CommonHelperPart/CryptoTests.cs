using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using CommonHelper;
using Xunit;

namespace Tests.CommonHelperPart
{
    public class CryptoTests
    {
        static string Run(string file, string args)
        {
            // All output is read before waiting for exit, so the child never blocks on a full
            // output pipe.
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        [Fact]
        public void EncryptsAndDecryptsWithAes()
        {
            string secret = EncryptHelper.AESEncrypt("hello 世界", "1234567890abcdef");
            Assert.Equal("JbEygrhsznPfyDdyHiQikQ==", secret);
            Assert.Equal("hello 世界", EncryptHelper.AESDecrypt(secret, "1234567890abcdef"));
        }

        [Fact]
        public void EncryptsWithAPemPublicKey()
        {
            string dir = TestDir.New();
            string key = Path.Combine(dir, "key.pem"), pub = Path.Combine(dir, "pub.pem"), enc = Path.Combine(dir, "enc.bin");
            Run("openssl", "genrsa -out " + key + " 2048");
            Run("openssl", "rsa -in " + key + " -pubout -out " + pub);
            byte[] secret = EncryptHelper.RSAEntryFromPem("secret-text", pub);
            // A 2048-bit key gives a 256-byte ciphertext.
            Assert.Equal(256, secret.Length);
            File.WriteAllBytes(enc, secret);
            // openssl decrypts with its default RSA padding, so the helper has to encrypt with
            // that same padding.
            Assert.Equal("secret-text", Run("openssl", "pkeyutl -decrypt -inkey " + key + " -in " + enc));
        }

        [Fact]
        public void HashesAStringAndAFile()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", EncryptHelper.Md5Hex("abc"));
            string file = Path.Combine(TestDir.New(), "abc.txt");
            File.WriteAllText(file, "abc");
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", EncryptHelper.GetFileMD5(file));
            // A missing file gives an empty string rather than an exception.
            Assert.Equal("", EncryptHelper.GetFileMD5(file + ".missing"));
        }

        [Fact]
        public void SignsTheMqttLogin()
        {
            var sign = new MqttSign();
            Assert.True(sign.calculate("PK", "DN", "SEC"));
            Assert.Equal("DN&PK", sign.Username);
            Assert.Matches(@"^PK&DN\|timestamp=\d{13},_v=paho-CSharp-1.0.0,securemode=2,signmethod=hmacsha256\|$", sign.Clientid);
            // The prefix "PK&DN|timestamp=" is 16 characters long, so the 13-digit millisecond
            // timestamp starts at index 16.
            string ts = sign.Clientid.Substring(16, 13);
            // The password signs the fields in order clientId, deviceName, productKey and
            // timestamp, each name followed by its value.
            Assert.Equal(MqttSign.hmacSha256("clientIdPK&DNdeviceNameDNproductKeyPKtimestamp" + ts, "SEC"), sign.Password);
            Assert.Equal("9C196E32DC0175F86F4B1CB89289D6619DE6BEE699E4C378E68309ED97A1A6AB", MqttSign.hmacSha256("abc", "key"));
            // A null product key makes the calculation fail and return false.
            Assert.False(sign.calculate(null, "DN", "SEC"));
        }
    }
}
