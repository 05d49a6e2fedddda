using System.Drawing;
using System.IO;
using System.Xml;
using GlobalParams;
using Xunit;

namespace Tests.GlobalParamsPart
{
    public class LoadTests
    {
        static XmlDocument Load(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        [Fact]
        public void LoadsAllSettingsAtStartAndWritesBackBlankEntries()
        {
            // The file uses the loader's hidden names: S924 for the proxy IP, S942 for the port,
            // S1230 for the scan timeout, and S1836 for the open-settings key as "17,80"
            // (ControlKey, P).
            string dir = Settings.Start("<ConfigInfo><S924>10.1.2.3</S924><S942>8080</S942><S1230></S1230><S1836>17,80</S1836></ConfigInfo>");
            Assert.True(File.Exists(Settings.SetupFile(dir)));
            Assert.Equal("10.1.2.3", GlobalStatic.ProxyIP);
            Assert.Equal(8080, GlobalStatic.ProxyPort);
            // The blank S1230 falls back to 50, and that default is written back into the file.
            Assert.Equal(50, GlobalStatic.ScanCodeTimeOut);
            Assert.Equal("50", Load(Settings.SetupFile(dir)).SelectSingleNode("/ConfigInfo/S1230").InnerText);
            Assert.Equal(System.Windows.Forms.Keys.P, GlobalStatic.KeyOpenSet.Key);
            Assert.Equal(System.Windows.Forms.Keys.ControlKey, GlobalStatic.KeyOpenSet.RealKeyModifier);
        }

        [Fact]
        public void ADamagedSetupFileIsRestoredFromItsBackup()
        {
            string dir = Settings.Start();
            GlobalStatic.ProxyIP = "10.9.9.9";
            // The file is corrupted after a save. The restart must recover the value from the
            // backup copy and rewrite the file.
            File.WriteAllText(Settings.SetupFile(dir), "<ConfigInfo><broken");
            Settings.Restart();
            Assert.Equal("10.9.9.9", ConfigInfo.GetSetUpIni("ProxyIP"));
            Assert.Equal("10.9.9.9", Load(Settings.SetupFile(dir)).SelectSingleNode("/ConfigInfo/ProxyIP").InnerText);
        }

        [Fact]
        public void SettingsTouchedBeforeTheLoadStillComeFromTheFile()
        {
            // The static constructor reads the setup document before InitalParm sets its path.
            Assert.NotNull(GlobalStatic.URLHost);
            string dir = Settings.Start("<ConfigInfo><ProxyIP>10.4.4.4</ProxyIP></ConfigInfo>");
            Assert.Equal("10.4.4.4", ConfigInfo.GetSetUpIni("ProxyIP"));
        }

        [Fact]
        public void AnIntegerSettingFallsBackToItsDefault()
        {
            Settings.Start("<ConfigInfo><Bad>abc</Bad><Zero>0</Zero><Good>7</Good></ConfigInfo>");
            // A missing, non-numeric or zero entry each give the caller's default; zero counts as
            // unset.
            Assert.Equal(5, ConfigInfo.GetSetUpIni("Missing", 5));
            Assert.Equal(5, ConfigInfo.GetSetUpIni("Bad", 5));
            Assert.Equal(5, ConfigInfo.GetSetUpIni("Zero", 5));
            Assert.Equal(7, ConfigInfo.GetSetUpIni("Good", 5));
        }

        [Fact]
        public void PersistsAChangedSettingInEachStore()
        {
            string dir = Settings.Start();
            GlobalStatic.ProxyIP = "10.2.2.2";
            bool autoRun = !GlobalStatic.IsAutoRun;
            GlobalStatic.IsAutoRun = autoRun;
            int printTimes = GlobalStatic.PayPrinterTime + 3;
            GlobalStatic.PayPrinterTime = printTimes;
            GlobalStatic.URLHost = "http://127.0.0.1:1/";
            GlobalStatic.LPTNumber = "LPT" + printTimes;
            GlobalStatic.PrinterPort = 9100 + printTimes;
            // A value of 500 reads back as 1000.
            GlobalStatic.FormTimeRead = 500;
            Assert.Equal(1000, GlobalStatic.FormTimeRead);
            Settings.Restart();
            Assert.Equal("10.2.2.2", ConfigInfo.GetSetUpIni("ProxyIP"));
            // Read back under the names they were written with: the loader reads hidden keys.
            Assert.Equal(autoRun ? "启用" : "停用", ConfigInfo.GetSetUpIni("IsAutoRun"));

            // Some settings go to other stores: the print count and LPT port to LogHelper.xml,
            // URLHost to Options.ini.
            string welbeno = Path.Combine(dir, "data", "Welbeno");
            var log = Load(Path.Combine(welbeno, "LogHelper.xml"));
            Assert.Equal(printTimes.ToString(), log.SelectSingleNode("/LogHelper/item[@key='支付打印次数：']").InnerText);
            Assert.Equal("LPT" + printTimes, log.SelectSingleNode("/LogHelper/item[@key='打印端口']").InnerText);
            Assert.Contains("URLHost=http://127.0.0.1:1/", File.ReadAllLines(Path.Combine(welbeno, "Options.ini")));
            GlobalStatic.IsPayEnable = false;
            // Options.ini is rewritten with both of its keys, and a false flag is written as 0.
            Assert.Equal(new[] { "[Options]", "URLHost=http://127.0.0.1:1/", "IsPayEnable=0" }, File.ReadAllLines(Path.Combine(welbeno, "Options.ini")));
        }

        [Fact]
        public void RemembersTheLogin()
        {
            string dir = Settings.Start();
            GlobalStatic.IsRecordPWD = true;
            GlobalStatic.UserName = "bob";
            GlobalStatic.UserPwd = "pw";
            // Forget them in memory only, then load again as a restart does.
            ConfigInfo.IsSave = false;
            GlobalStatic.UserName = "";
            GlobalStatic.UserPwd = "";
            ConfigInfo.IsSave = true;
            Settings.Restart();
            // InitalLogin restores the remembered name and password from the file.
            ConfigInfo.InitalLogin();
            Assert.Equal("bob", GlobalStatic.UserName);
            Assert.Equal("pw", GlobalStatic.UserPwd);

            GlobalStatic.IsRecordPWD = false;
            GlobalStatic.UserPwd = "pw";
            // With remembering off, setting the password stores an empty one.
            Assert.Equal("", Load(Settings.SetupFile(dir)).SelectSingleNode("/ConfigInfo/UserPwd").InnerText);
        }

        [Fact]
        public void KeepsWindowPositionsOnTheScreen()
        {
            string dir = Settings.Start();
            ConfigInfo.StartPoint = new Point(100, 200);
            ConfigInfo.MoneyReceivePoint = new Point(-5000, 30);
            // An x of -5000 lies off every screen and is pulled in to 0, while y is kept.
            Assert.Equal(new Point(0, 30), ConfigInfo.MoneyReceivePoint);
            var doc = Load(Settings.SetupFile(dir));
            Assert.Equal("100,200", doc.SelectSingleNode("/ConfigInfo/Point").InnerText);
            Assert.Equal("0,30", doc.SelectSingleNode("/ConfigInfo/PayPoint").InnerText);
            // A point far off on both axes comes back as the origin.
            Assert.Equal(new Point(0, 0), ScreenHelper.GetScreenPoint(new Point(100000, -100000)));
        }

        [Fact]
        public void ResetsToDefaults()
        {
            string dir = Settings.Start();
            GlobalStatic.FormTimeRead = 4000;
            ConfigInfo.SaveDefault();
            // SaveDefault resets the value in memory as well as in the file.
            Assert.Equal(1000, GlobalStatic.FormTimeRead);
            var doc = Load(Settings.SetupFile(dir));
            Assert.Equal("300", doc.SelectSingleNode("/ConfigInfo/TimeOut").InnerText);
            // No modifier and key 27 (Escape).
            Assert.Equal("0,27", doc.SelectSingleNode("/ConfigInfo/CloseHotKey").InnerText);
            Assert.Equal("1", doc.SelectSingleNode("/ConfigInfo/PrintType").InnerText);
        }
    }
}
