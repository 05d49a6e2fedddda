using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Collections.Generic;


using update.Log;
namespace update
{
    /// <summary>
    /// Static helpers for the updater that stop, check and start processes and edit the per-user
    /// logon start entry; every method logs failures instead of throwing.
    /// </summary>
    public class ProcessHelper
    {
        static string run_path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"; //自动启动路径
        static string run_key = "dralatix"; //自启动键名
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void KillAll(List<string> listProcess)
        {
            //启动CMD进程
            Process process = null;

            string strCMD;
            foreach (var key in listProcess)
            {

                try
                {
                    //CMD运行窗口之前判断相关进程是否已经结束
                    if (!ProcessIsExist(key))
                    {
                        continue;
                    }
                    // The name is spliced into a cmd line, so names holding shell control
                    // characters or line breaks are skipped rather than run.
                    if (key.IndexOfAny(new[] { '"', '&', '|', '<', '>', '^', '\r', '\n' }) >= 0)
                    {
                        continue;
                    }
                    process = new Process();
                    process.StartInfo.FileName = "cmd.exe";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();

                    // With &&, TASKKILL runs only when Find matches a tasklist line; /F forces the
                    // kill and the ".exe" suffix is added here.
                    strCMD = string.Format("tasklist | Find \"{0}\" && TASKKILL /IM {0} /F", (key + ".exe"));

                    process.StandardInput.WriteLine(strCMD);
                    process.StandardInput.AutoFlush = true;
                    process.StandardInput.Close();

                    // Standard output is drained before waiting so a full pipe buffer cannot stall
                    // the child.
                    process.StandardOutput.ReadToEnd();

                    process.WaitForExit();
                    process.Close();

                }
                catch (Exception ex)
                {
                    LogFile.WriteLog("KillProcesses:", ex);
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void ExcuteCMD(string command, bool waitExit = false)
        {
            try
            {
                Process p = new Process();

                p.StartInfo.FileName = "cmd.exe"; //确定程序名

                p.StartInfo.UseShellExecute = false; //Shell的使用

                p.StartInfo.RedirectStandardInput = true; //重定向输入

                p.StartInfo.RedirectStandardOutput = true; //重定向输出

                p.StartInfo.RedirectStandardError = true;

                p.StartInfo.CreateNoWindow = true; //不创建窗口

                p.Start();
                // The appended "&exit" makes cmd end after the command; without waitExit this
                // returns at once and the command keeps running.
                p.StandardInput.WriteLine(command + "&exit");
                p.StandardInput.AutoFlush = true;
                if (waitExit)
                {
                    // Both redirected pipes are drained so a command's output cannot fill them and stall it.
                    p.BeginErrorReadLine();
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
                p.Close();
            }
            catch (Exception ex)
            {
                LogFile.WriteLog("ExcuteCMD:", ex);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool ProcessIsExist(string processName)
        {
            try
            {
                // Matching ignores case and a trailing ".exe", so "App", "app.exe" and "APP" all
                // find the process "app".
                processName = processName.ToLower();
                if (processName.EndsWith(".exe"))
                {
                    processName = processName.Substring(0, processName.Length - 4);
                }
                // A running "<name>.alt" also counts as a match.
                string otherName = processName + ".alt";
                Process[] processes = Process.GetProcesses();
                string name = "";

                foreach (var process in processes)
                {
                    name = process.ProcessName.ToLower();
                    if (name.EndsWith(".exe"))
                    {
                        name = name.Substring(0, name.Length - 4);
                    }
                    if (name == processName || name == otherName)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                LogFile.WriteLog("ProcessIsExist:", ex);
                // Any failure reads as "not running".
                return false;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void StartProcess(string path, string runas = "")
        {
            try
            {
                // A missing file does nothing and logs nothing.
                if (File.Exists(path))
                {
                    FileInfo fi = new FileInfo(path);
                    ProcessStartInfo info = new ProcessStartInfo();
                    // Shell execute is left at its default, so the bare file name is resolved in
                    // WorkingDirectory and a Verb such as "runas" applies.
                    info.FileName = fi.Name;
                    info.WorkingDirectory = fi.DirectoryName;
                    if (!string.IsNullOrWhiteSpace(runas))
                    {
                        info.Verb = runas;
                    }
                    Process process = new Process();
                    process.StartInfo = info;
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteLog($"{path}启动失败:", ex);
            }
        }


        /// <summary>
        /// 禁用自动开机启动
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool DisableAutoRun(string name = "dralatix")
        {
            try
            {
                // A missing subkey or value throws, which is caught and gives false.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(run_path, true);

                key.DeleteValue(name);

                key.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                LogFile.WriteLog("DisableAutoRun:", ex);
                return false;
            }
        }

        /// <summary>
        /// 设置开机启动
        /// </summary>
        /// <param name="path">启动程序</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool SetAutoRun(string path, string name = "dralatix")
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(run_path, true);

                // Writes the path as a string value, replacing any earlier value of that name.
                key.SetValue(name, path);

                key.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                LogFile.WriteLog("DisableAutoRun:", ex);

                return false;
            }
        }
    }
}
