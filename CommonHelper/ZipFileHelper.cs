/*
 * Extracts an archive into a folder by running the 7z.exe bundled under the application start
 * folder, waiting for it to finish and reporting success from its exit code. The target folder is
 * prepared first, then the command line is built and run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using GlobalParams;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace CommonHelper
{
    public static class ZipFileHelper
    {
        /// <summary>
        /// Returns false without starting anything if the archive is missing, otherwise true only
        /// on exit code 0. When isDeleteDir is true, an existing target folder and all its contents
        /// are removed first.
        /// </summary>
        public static bool Unzip(string UnzipPath, string pathzipFile, bool isDeleteDir = true)
        {
            string extractFilesArgument;
            if (!File.Exists(pathzipFile))
                return false;

            if (Directory.Exists(UnzipPath))
                if (isDeleteDir)
                    Directory.Delete(UnzipPath, true);

            extractFilesArgument = Path.Combine(GlobalStatic.AppStartPath, "7za1.0\\7z.exe");

            if (!Directory.Exists(UnzipPath))
                Directory.CreateDirectory(UnzipPath);

            // Quotes keep spaces intact: archive C:\a b.zip and target D:\out give x "C:\a b.zip"
            // -o"D:\out".
            var args = new[] { "x \"", pathzipFile, "\" -o\"", UnzipPath, "\"" };

            Process process = new Process();
            var proc = new ProcessStartInfo();
            string argument = string.Join("", args);
            proc.FileName = extractFilesArgument;

            proc.Arguments = argument;

            // Redirecting output requires UseShellExecute to be false.
            proc.UseShellExecute = false;
            proc.RedirectStandardOutput = true;
            proc.RedirectStandardError = true;
            process.StartInfo = proc;
            process.Exited += new EventHandler((s, e) => e.ToString());
            process.OutputDataReceived += new DataReceivedEventHandler((s, e) => { string data = e.Data; });
            process.ErrorDataReceived += new DataReceivedEventHandler((s, e) => { string data = e.Data; });
            process.EnableRaisingEvents = true;

            process.Start();
            // Standard output and error are read asynchronously while waiting, so the tool is not
            // held up by a full pipe.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Blocks the caller with no timeout.
            process.WaitForExit();

            bool done = process.ExitCode == 0;
            process.Dispose();
            return done;
        }
    }


}
