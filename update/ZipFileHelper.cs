/*
 * Extracts an archive into a folder by writing a bundled 7za.exe next to the application and
 * running it as a child process. Success is reported as a zero exit code. Any existing target
 * folder is deleted first, so extraction normally starts from an empty directory.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace update
{
    public class ZipFileHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Unzip(string UnzipPath, string pathzipFile)
		{
			// A missing archive returns false before anything is deleted or written.
			if (!File.Exists(pathzipFile))
			{
				return false;
			}
			// Deletion errors are swallowed, and extraction still proceeds into whatever remains.
			try
			{
				if (Directory.Exists(UnzipPath))
				{
					Directory.Delete(UnzipPath, true);
				}
			}
			catch
			{
			}
			string toolPath = Path.Combine(GlobalParam.ApplicationStartPath, "7za.exe");
			// The tool file is rewritten on every call, replacing any earlier copy.
			File.WriteAllBytes(toolPath, Properties.Resources.aYnqeKEjX());
			Directory.CreateDirectory(UnzipPath);
			Process process = new Process();
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.FileName = toolPath;
			startInfo.Arguments = "\"" + pathzipFile + (string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(394)
				+ UnzipPath + (string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(408);
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			process.StartInfo = startInfo;
			process.Exited += delegate(object o, EventArgs x)
			{
			};
			process.OutputDataReceived += delegate(object o, DataReceivedEventArgs x)
			{
				Console.WriteLine((string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(434) + x.Data);
			};
			process.ErrorDataReceived += delegate(object o, DataReceivedEventArgs x)
			{
			};
			process.EnableRaisingEvents = true;
			process.Start();
			// Output events fire only after this call, and WaitForExit then blocks until the tool
			// finishes.
			process.BeginOutputReadLine();
			process.WaitForExit();
			Console.WriteLine((string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(414));
			// Any nonzero exit code returns false.
			return process.ExitCode == 0;
		}
    }
}
