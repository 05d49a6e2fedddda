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
			// A missing archive returns false before the old folder is deleted.
			if (!File.Exists(pathzipFile))
			{
				return false;
			}
			try
			{
				// A failed delete is ignored, so extraction can go ahead on top of leftover files.
				if (Directory.Exists(UnzipPath))
				{
					Directory.Delete(UnzipPath, true);
				}
			}
			catch
			{
			}
			string text2 = Path.Combine(GlobalParam.ApplicationStartPath, "7za.exe");
			// The bundled tool is rewritten beside the application on every call, replacing any
			// existing copy.
			File.WriteAllBytes(text2, Properties.Resources.aYnqeKEjX());
			Directory.CreateDirectory(UnzipPath);
			Process process = new Process();
			string[] args = new string[5];
			args[0] = "\"";
			args[1] = pathzipFile;
			args[2] = (string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(394);
			args[3] = UnzipPath;
			args[4] = (string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(408);
			string arguments = string.Concat(args);
			ProcessStartInfo processStartInfo2 = new ProcessStartInfo();
			processStartInfo2.FileName = Path.Combine(GlobalParam.ApplicationStartPath, "7za.exe");
			processStartInfo2.Arguments = arguments;
			processStartInfo2.UseShellExecute = false;
			processStartInfo2.RedirectStandardOutput = true;
			processStartInfo2.RedirectStandardError = true;
			process.StartInfo = processStartInfo2;
			process.Exited += delegate(object o, EventArgs x)
			{
			};
			process.OutputDataReceived += delegate(object o, DataReceivedEventArgs x)
			{
				string str = x.Data;
				Console.WriteLine((string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(434) + str);
			};
			process.ErrorDataReceived += delegate(object o, DataReceivedEventArgs x)
			{
				string str = x.Data;
			};
			process.EnableRaisingEvents = true;
			process.Start();
			process.BeginOutputReadLine();
			process.WaitForExit();
			Console.WriteLine((string)PSQRDkJLjxa3qTLtlk.vrrgt4VIFEjfO5ITUY.RQIb2yCVY1(414));
			// Success depends only on exit code zero; the echoed output is never inspected.
			return process.ExitCode == 0;
		}
    }
}
