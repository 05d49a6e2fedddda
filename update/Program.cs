using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using update.Log;

namespace update
{
    public class Program
    {
        /// <summary>
        /// update PACKAGE FOLDER PROGRAM: stops PROGRAM, unpacks PACKAGE into FOLDER and starts PROGRAM again.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: update PACKAGE FOLDER PROGRAM");
                // Exit codes: 2 for bad usage, 1 for a failed unpack, 0 for success.
                return 2;
            }
            GlobalParam.ExecutablePath = Assembly.GetEntryAssembly().Location;
            // "app.exe" becomes "app", and KillAll adds ".exe" back. It runs before unpacking, so
            // the program is stopped first.
            ProcessHelper.KillAll(new List<string> { Path.GetFileNameWithoutExtension(args[2]) });
            bool unpacked = false;
            try
            {
                // args[1] is the folder and args[0] the package, in the reverse of their order on
                // the command line.
                unpacked = ZipFileHelper.Unzip(args[1], args[0]);
            }
            catch (Exception ex)
            {
                LogFile.WriteLog("Unzip:", ex);
            }
            // Runs even when unpacking failed, so the program comes back either way.
            ProcessHelper.StartProcess(args[2]);
            return unpacked ? 0 : 1;
        }
    }
}
