using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GlobalParams;
using M_Model;
using Newtonsoft.Json;
using Xunit;

namespace Tests.GlobalParamsPart
{
    public class KeysAndFilesTests
    {
        /// <summary>
        /// KeyModifier is derived from the real modifier key, so both fields agree.
        /// </summary>
        static M_HotKey Key(Keys modifier, Keys key)
        {
            return new M_HotKey { RealKeyModifier = modifier, KeyModifier = modifier.GetKeyModifier(), Key = key };
        }

        [Fact]
        public void SavesNamedHotKeysAndTheHotKeyMapOnce()
        {
            string dir = Settings.Start();
            GlobalStatic.KeyOpenSet = Key(Keys.ControlKey, Keys.F9);
            Assert.Equal(EnumCommand.OpenSetPage, GlobalStatic.KeyOpenSet.Command);
            // Stored as virtual-key codes: ControlKey is 17 and F9 is 120.
            Assert.Equal("17,120", ConfigInfo.GetSetUpIni("KeyOpenSetPage"));

            GlobalStatic.M_HotKey_Maps = new List<M_HotKey_Map> { new M_HotKey_Map { yuan = Key(0, Keys.A), to1 = Key(0, Keys.B), to2 = Key(0, Keys.C) } };
            // The second assignment replaces the first map list rather than adding to it.
            GlobalStatic.M_HotKey_Maps = new List<M_HotKey_Map> { new M_HotKey_Map { yuan = Key(0, Keys.X), to1 = Key(Keys.ShiftKey, Keys.Y), to2 = Key(0, Keys.Z) } };
            ConfigInfo.SetM_ScanCodeKey_Map(new M_ScanCodeKey_Map { ScanCodeEnable = Key(0, Keys.F1), ScanCodeDisable = Key(0, Keys.F2) });
            // Setting the scan code map twice likewise keeps only the last value.
            ConfigInfo.SetM_ScanCodeKey_Map(new M_ScanCodeKey_Map { ScanCodeEnable = Key(0, Keys.F5), ScanCodeDisable = Key(0, Keys.F6) });
            Settings.Restart();
            var map = Assert.Single(GlobalStatic.M_HotKey_Maps);
            Assert.Equal(Keys.X, map.yuan.Key);
            Assert.Equal(KeyModifiers.Shift, map.to1.KeyModifier);
            Assert.Equal(Keys.F5, ConfigInfo.GetM_ScanCodeKey_Map().enable.Key);
            var doc = new XmlDocument();
            doc.Load(Settings.SetupFile(dir));
            // One element each: saving rewrites the node instead of appending another.
            Assert.Equal(1, doc.SelectNodes("/ConfigInfo/M_HotKey_Maps").Count);
            Assert.Equal(1, doc.SelectNodes("/ConfigInfo/m_ScanCodeKey_Map_node").Count);
        }

        [Fact]
        public void ConvertsHotKeysToTextAndBack()
        {
            var ctrlA = "ControlKey+A".ConvertHotKey();
            Assert.Equal(Keys.ControlKey, ctrlA.RealKeyModifier);
            Assert.Equal(KeyModifiers.Ctrl, ctrlA.KeyModifier);
            Assert.Equal(Keys.A, ctrlA.Key);
            Assert.Equal("ControlKey+A", ctrlA.GetHotKeyChar());
            // Codes are joined by a dash here (17 for ControlKey, 65 for A), unlike the comma in
            // the setup file.
            Assert.Equal("17-65", ctrlA.GetHotKeyCode());
            Assert.Equal(Keys.Enter, "Return".ConvertHotKey().Key);
            // Return and Enter are the same Keys value, so both spellings parse to Enter.
            Assert.Equal(Keys.Enter, "Enter".ConvertHotKey().Key);
            Assert.Equal(KeyModifiers.Alt, "Alt".GetKeyModifiers());
            // A key that is not a modifier maps to KeyModifiers.Null.
            Assert.Equal(KeyModifiers.Null, "Tab".GetKeyModifiers());
            Assert.Equal(ctrlA.ToString(), ConfigInfo.GetHotKeyFromChar(ctrlA.ToString()).ToString());
        }

        [Fact]
        public void ReceiptTemplatesFallBackToTheirDefaultAndSaveChanges()
        {
            string dir = Settings.Start();
            string template = GlobalStatic.RefundMoneyTemplate;
            Assert.Contains("{ClerkName}", template);
            string file = Path.Combine(ConfigInfo.PrinterTemplatePath, "MyTemplate", "退款模板.txt");
            // Reading a template that has no file writes the default out, so the file matches what
            // was returned.
            Assert.Equal(template, File.ReadAllText(file));
            GlobalStatic.PaySuccessTemplate = "paid {Sum}";
            // The setter saves straight to the template file.
            Assert.Equal("paid {Sum}", File.ReadAllText(Path.Combine(ConfigInfo.PrinterTemplatePath, "MyTemplate", "结账成功模板.txt")));
        }

        [Fact]
        public void ReadsAndWritesTicketLayouts()
        {
            // A fresh install: the startup folder (here the test host's) holds the layouts the build ships.
            string config = Path.Combine(Application.StartupPath, "Config");
            if (Directory.Exists(config)) Directory.Delete(config, true);
            Directory.CreateDirectory(config);
            foreach (string file in Directory.GetFiles(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Config"), "*.json"))
                File.Copy(file, Path.Combine(config, Path.GetFileName(file)));
            // The shipped layouts carry an empty shop name and no pay items.
            Assert.Equal("", GlobalStatic.RefundMoenySet.PrinterShopName);
            Assert.Empty(GlobalStatic.TicketJiaojiebanSet.PayTicketSetArray);

            var set = new M_TicketSet { PrinterShopName = "shop", OverContent = "bye" };
            set.PayTicketSetArray.Add(new M_PayTicketSetItem { Name = "alipay", Checked = true });

            GlobalStatic.PayTicketSet = set;
            // The setter writes the layout as plain Json.NET output to PayTickSet.json.
            Assert.Equal(JsonConvert.SerializeObject(set), File.ReadAllText(Path.Combine(config, "PayTickSet.json")));

            string xml = Path.Combine(TestDir.New(), "ticket.xml");
            // AreObjectsEqual writes the object to the XML file and returns true;
            // PassThroughObject reads it back.
            Assert.True(GlobalStatic.AreObjectsEqual(xml, set));
            var back = (M_TicketSet)GlobalStatic.PassThroughObject(xml);
            Assert.Equal("bye", back.OverContent);
            Assert.Equal("alipay", back.PayTicketSetArray.Single().Name);
            // A missing file yields null instead of throwing.
            Assert.Null(GlobalStatic.PassThroughObject(xml + ".missing"));
        }

        [Fact]
        public void WritesThePayWayDefaultsOnce()
        {
            string dir = Settings.Start();
            string[] ways = ConfigInfo.GetPayWays;
            Assert.NotEmpty(ways);
            // The first read writes the defaults. The second must find them and leave the file
            // byte for byte the same.
            string written = File.ReadAllText(Settings.SetupFile(dir));
            Assert.Equal(ways, ConfigInfo.GetPayWays);
            Assert.Equal(written, File.ReadAllText(Settings.SetupFile(dir)));
        }

        [Fact]
        public void StoresClearTables()
        {
            string dir = Settings.Start();
            GlobalStatic.ClearTableWeChat = new List<M_ClearTable> { new M_ClearTable(), new M_ClearTable() };
            GlobalStatic.ClearTablesTongyong = new List<M_ClearTable> { new M_ClearTable() };
            Settings.Restart();
            // Clear tables are read back under their key with a "#111" prefix.
            Assert.Equal(2, ConfigInfo.GetClearTable("#111ClearTableWeChat").Count);
            Assert.Single(ConfigInfo.GetClearTable("#111ClearTablesTongyong"));
        }

        [Fact]
        public void CopiesAFolderWithItsSubfolders()
        {
            string root = TestDir.New();
            string src = Path.Combine(root, "src");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "a");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b");
            string dst = Path.Combine(root, "dst");
            Directory.CreateDirectory(dst);
            // The source folder itself is copied into the target, so its files land under dst/src.
            ConfigInfo.CopyFolder(src, dst);
            Assert.Equal("a", File.ReadAllText(Path.Combine(dst, "src", "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(dst, "src", "sub", "b.txt")));
        }
    }
}
