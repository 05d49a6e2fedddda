using System.Drawing;
using System.IO;
using GlobalParams;
using Xunit;

namespace Tests.GlobalParamsPart
{
    public class StateTests
    {
        [Fact]
        public void DerivesTheApplicationPaths()
        {
            string dir = Settings.Start();
            Assert.Equal(dir, GlobalStatic.AppStartPath);
            // Data folders hang off the start path: data/Hulu, with DataExchange inside it.
            Assert.Equal(Path.Combine(dir, "data", "Hulu"), GlobalStatic.AppDataHulu);
            Assert.True(Directory.Exists(ConfigInfo.DataSavePath));
            Assert.Equal(Path.Combine(dir, "data", "Hulu", "DataExchange"), ConfigInfo.DataSavePath);
        }

        [Fact]
        public void TurningUpdatesOnClearsTheSkippedVersion()
        {
            Settings.Start();
            GlobalStatic.IgnoreVersion = "2.0.0";
            GlobalStatic.IsUpdateNext = true;
            // Turning updates on clears the skipped version both in memory and in the file.
            Assert.Equal("", GlobalStatic.IgnoreVersion);
            Assert.Equal("", ConfigInfo.GetSetUpIni("IgnoreVersion"));
            // The version is the name of the folder the library runs from.
            Assert.Equal(new DirectoryInfo(Path.GetDirectoryName(typeof(GlobalStatic).Assembly.Location)).Name, GlobalStatic.Version);
        }

        [Fact]
        public void EncryptsAndDecryptsAString()
        {
            string secret = EncryptApp.MD5Encrypt("abc 123");
            // The output is uppercase hex: 16 digits for this 7-character input.
            Assert.Matches("^[0-9A-F]{16}$", secret);
            Assert.Equal("abc 123", EncryptApp.MD5Decrypt(secret));
            // Text that does not decrypt gives an empty string instead of throwing.
            Assert.Equal("", EncryptApp.MD5Decrypt("zz"));
        }

        [Fact]
        public void CanPayOnlyWhenLoggedInWithAStore()
        {
            GlobalStatic.IsLogin = true;
            GlobalStatic.IsSelectedStore = false;
            Assert.False(GlobalStatic.IsCanPayAndShow);
            GlobalStatic.IsSelectedStore = true;
            Assert.True(GlobalStatic.IsCanPayAndShow);
            GlobalStatic.IsLogin = false;
            Assert.False(GlobalStatic.IsCanPayAndShow);
        }

        [Fact]
        public void ConvertsValues()
        {
            Assert.Equal(12, "12".ToIntGlobal(5));
            Assert.Equal(5, "x".ToIntGlobal(5));
            // A full-width comma and a colon also separate the three parts, while two parts give
            // null.
            Assert.Equal(Color.FromArgb(10, 20, 30), "10，20:30".ToColor());
            Assert.Null("1,2".ToColor());
            Assert.Equal(2.5m, ((object)"2.5").ObjectToDecimal());
            // Null converts to 0.
            Assert.Equal(0, ((object)null).ObjectToInt());
        }
    }
}
