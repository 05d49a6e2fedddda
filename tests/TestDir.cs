using System;
using System.IO;

// Mono's Windows Forms and the Windows stand-in's handle tables are not made for several UI
// threads at once, so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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

        /// <summary>A fresh folder that the Windows stand-in writes its device and printer files into.</summary>
        public static string NewStubDir()
        {
            string dir = New();
            Environment.SetEnvironmentVariable("WIN32_STUB_DIR", dir);
            return dir;
        }

    }
}
