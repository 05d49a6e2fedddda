using System.IO;
using GlobalParams;

namespace Tests.GlobalParamsPart
{
    /// <summary>Starts the settings as the client does, in a fresh folder: program file, data folder, saving on.</summary>
    public static class Settings
    {
        public static string Start(string seed = null)
        {
            string dir = TestDir.New();
            if (seed != null)
                File.WriteAllText(Path.Combine(dir, "S876"), seed);
            GlobalStatic.AppStartFile = Path.Combine(dir, "app.exe");
            GlobalStatic.AppData = Path.Combine(dir, "data");
            ConfigInfo.IsSave = true;
            ConfigInfo.InitalParm();
            return dir;
        }

        /// <summary>The per-user setup file.</summary>
        public static string SetupFile(string dir)
        {
            return Path.Combine(dir, "data", "Welbeno", "S876");
        }

        /// <summary>Loads the settings again from the same files, as a restart does.</summary>
        public static void Restart()
        {
            ConfigInfo.InitalParm();
        }
    }
}
