using System;
using System.IO;

namespace Tests
{
    /// <summary>A fresh temporary folder for one test.</summary>
    public static class TestDir
    {
        public static string New()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
