using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using update;
using Xunit;
using static Tests.Ui;

namespace Tests.Update
{
    public class UpdateTests
    {
        static Process Sleep(string seconds)
        {
            return Process.Start(new ProcessStartInfo("sleep", seconds) { UseShellExecute = false });
        }

        [Fact]
        public void HashesAFileAndGivesEmptyForAMissingOne()
        {
            string file = Path.Combine(TestDir.New(), "a.txt");
            File.WriteAllText(file, "hello");
            // 40 hex digits: the SHA-1 of the five bytes of "hello".
            Assert.Equal("aaf4c61ddcc5e8a2dabede0f3b482cd9aea9434d", FileHelper.GetFileMD5(file));
            // A missing file gives an empty string and throws nothing.
            Assert.Equal("", FileHelper.GetFileMD5(file + ".missing"));
        }

        [Fact]
        public void TellsWhetherAProgramRunsWhateverItsCaseAndSuffix()
        {
            var p = Sleep("30");
            try
            {
                Assert.True(ProcessHelper.ProcessIsExist("SLEEP.exe"));
                Assert.True(ProcessHelper.ProcessIsExist("sleep"));
            }
            finally { p.Kill(); p.WaitForExit(); }
            // A random name, so no such process can be running.
            Assert.False(ProcessHelper.ProcessIsExist("no-such-program-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void StartsAProgramInItsFolder()
        {
            string dir = TestDir.New();
            string script = Path.Combine(dir, "app.sh");
            File.WriteAllText(script, "#!/bin/sh\necho started > marker\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Mono's shell execute finds a bare file name in the current folder, Windows' in WorkingDirectory.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { ProcessHelper.StartProcess(script); }
            finally { Environment.CurrentDirectory = cwd; }
            // StartProcess does not wait for the script, so the marker is polled for.
            Assert.True(WaitFor(() => File.Exists(Path.Combine(dir, "marker"))));
        }

        [Fact]
        public void SetsAndRemovesTheLogonStartEntry()
        {
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // Makes sure the Run key exists, so OpenSubKey below does not return null.
            Registry.CurrentUser.CreateSubKey(run).Dispose();
            string name = "test-" + Guid.NewGuid().ToString("N");
            Assert.True(ProcessHelper.SetAutoRun("/opt/app/app.exe", name));
            using (var key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Equal("/opt/app/app.exe", key.GetValue(name));
            Assert.True(ProcessHelper.DisableAutoRun(name));
            using (var key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Null(key.GetValue(name));
            // Removing an entry that is already gone returns false.
            Assert.False(ProcessHelper.DisableAutoRun(name));
        }

        [Fact]
        public void RunsAShellCommand()
        {
            string file = Path.Combine(TestDir.New(), "out.txt");
            ProcessHelper.ExcuteCMD("echo done > " + file, true);
            Assert.True(WaitFor(() => File.Exists(file) && File.ReadAllText(file).Trim() == "done"));
            // A command whose output is more than a pipe holds still ends.
            var many = new Thread(() => ProcessHelper.ExcuteCMD("seq 1 200000", true));
            many.Start();
            Assert.True(many.Join(10000));
        }

        [Fact]
        public void StoppingProgramsReturnsWhenAListedProgramRuns()
        {
            var p = Sleep("30");
            try
            {
                var kill = new Thread(() => ProcessHelper.KillAll(new List<string> { "sleep" }));
                kill.Start();
                // cmd's input is closed, so the call ends; the tasklist/taskkill line itself is Windows'.
                Assert.True(kill.Join(10000));
            }
            finally { p.Kill(); p.WaitForExit(); }
        }

        [Fact]
        public void TheUpdaterStopsTheProgramByItsName()
        {
            string dir = TestDir.New();
            // A copy of sleep, so a process named app is running.
            File.Copy("/bin/sleep", Path.Combine(dir, "app"));
            Process.Start("chmod", "+x " + Path.Combine(dir, "app")).WaitForExit();
            // A cmd.exe first on PATH that keeps the line it is handed.
            File.WriteAllText(Path.Combine(dir, "cmd.exe"), "#!/bin/sh\ncat >> " + Path.Combine(dir, "cmd.log") + "\n");
            Process.Start("chmod", "+x " + Path.Combine(dir, "cmd.exe")).WaitForExit();
            var app = Process.Start(new ProcessStartInfo(Path.Combine(dir, "app"), "30") { UseShellExecute = false });
            try
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update.exe");
                var update = new ProcessStartInfo("mono", "\"" + exe + "\" missing.zip out app.exe") { UseShellExecute = false, WorkingDirectory = dir };
                // Put first on PATH, so the fake cmd.exe is found before any other.
                update.EnvironmentVariables["PATH"] = dir + ":" + update.EnvironmentVariables["PATH"];
                var run = Process.Start(update);
                run.WaitForExit();
                // The package does not exist, so the updater exits with 1.
                Assert.Equal(1, run.ExitCode);
            }
            finally { app.Kill(); app.WaitForExit(); }
            // The updater passes "app" to KillAll, and the line sent to cmd carries "app.exe"
            // again.
            Assert.Contains("tasklist | Find \"app.exe\" && TASKKILL /IM app.exe /F", File.ReadAllText(Path.Combine(dir, "cmd.log")));
        }

        [Fact]
        public void AMissingPackageReturnsFalseAndLeavesTheFolderAlone()
        {
            string dir = TestDir.New();
            string kept = Path.Combine(dir, "kept.txt");
            File.WriteAllText(kept, "x");
            // The folder comes first and the package second.
            Assert.False(ZipFileHelper.Unzip(dir, Path.Combine(dir, "missing.zip")));
            Assert.True(File.Exists(kept));
        }
    }
}
