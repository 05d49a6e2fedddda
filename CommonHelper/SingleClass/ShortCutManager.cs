/*
 * Finds Windows shortcut (.lnk) files on the current user's desktop, the start menu and the
 * all-users desktop, reads each target through the Windows Script Host COM object, and can create
 * or delete shortcuts. The public finders choose folders and pass each one to the path-based
 * GetAllShortCut, which lists the .lnk files and hands each to the private overload. That overload
 * filters by the search strings and appends to the caller's list, skipping a target already in
 * that list. Creation first deletes any file with the same name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using IWshRuntimeLibrary;

namespace CommonHelper.SingleClass
{
    public class ShortCutManager
    {
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken,
            int dwFlags, StringBuilder lpszPath);

        /// <summary>
        /// Return desktop path for all users
        /// </summary>
        /// <returns>All users desktop path</returns>
        public static string GetAllUsersDesktopFolderPath()
        {
            // A 260-character buffer matches the Windows MAX_PATH limit that SHGetFolderPath
            // writes into.
            StringBuilder sb = new StringBuilder(260);
            SHGetFolderPath(IntPtr.Zero, (int)Environment.SpecialFolder.CommonDesktopDirectory, IntPtr.Zero, 0, sb);
            return sb.ToString();
        }

        /// <summary>
        /// 获取桌面和开始菜单符合条件的快捷方式
        /// </summary>
        /// <param name="pars">选择包含一个或者多个任意字符串快捷方式，为空，则返回所有快捷方式</param>
        /// <returns></returns>
        public static List<ShortCutModel> GetAllShortCut(string[] pars)
        {
            // Duplicates are removed only inside each folder's own list, so the same target found
            // on both the desktop and the start menu appears twice in the result.
            List<ShortCutModel> lstNeedShortCut = GetDesktopShortCut(pars);
            lstNeedShortCut.AddRange(GetStartMenuShortCut(pars));

            lstNeedShortCut.AddRange(GetAllShortCut(GetAllUsersDesktopFolderPath(), pars));

            return lstNeedShortCut;
        }

        public static List<ShortCutModel> GetWelbenoShortCut()
        {
            // These are fixed filter strings, and unlike GetAllShortCut this method does not
            // search the all-users desktop.
            string[] _pars = new[] {"虎鲁网络", "小虎"};
            List<ShortCutModel> lstNeedShortCut = GetDesktopShortCut(_pars);
            lstNeedShortCut.AddRange(GetStartMenuShortCut(_pars));

            return lstNeedShortCut;
        }

        /// <summary>
        /// 获取桌面符合条件的快捷方式
        /// </summary>
        /// <param name="parsms">选择包含一个或者多个任意字符串快捷方式，为空，则返回所有快捷方式</param>
        /// <returns></returns>
        public static List<ShortCutModel> GetDesktopShortCut(string[] parsms = null)
        {
            // This reads the current user's desktop only; the shared desktop is read through
            // GetAllUsersDesktopFolderPath.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            return GetAllShortCut(path, parsms);
        }

        /// <summary>
        /// 获取开始菜单符合条件的快捷方式
        /// </summary>
        /// <param name="parsms">选择包含一个或者多个任意字符串快捷方式，为空，则返回所有快捷方式</param>
        /// <returns></returns>
        public static List<ShortCutModel> GetStartMenuShortCut(string[] parsms = null)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            List<ShortCutModel> lstNeedShortCut = GetAllShortCut(path, parsms);

            //获取当前目录下的所有目录
            DirectoryInfo workingDirectory = new DirectoryInfo(path);
            // Searches two levels below the start menu root, each subfolder and its direct
            // children, and nothing deeper is visited.
            foreach (DirectoryInfo subDirectory in workingDirectory.GetDirectories())
            {
                if (Directory.Exists(subDirectory.FullName))
                {
                    // An ordinal, case-sensitive test on the full path, so a folder whose path
                    // contains "\applications" is skipped together with its children.
                    if (!subDirectory.FullName.Contains("\\applications"))
                    {
                        lstNeedShortCut.AddRange(GetAllShortCut(subDirectory.FullName, parsms));
                        foreach (DirectoryInfo subDirectory2 in subDirectory.GetDirectories())
                        {
                            lstNeedShortCut.AddRange(GetAllShortCut(subDirectory2.FullName, parsms));
                        }
                    }
                }
            }


            return lstNeedShortCut;
        }


        public static List<ShortCutModel> GetAllShortCut(string path, string[] parsms = null)
        {
            List<ShortCutModel> lstNeedShortCut = new List<ShortCutModel>();
            // Only the top level of path is read, and a missing folder makes Directory.GetFiles
            // throw.
            string[] files = Directory.GetFiles(path, "*.lnk");
            foreach (string item in files)
            {
                GetAllShortCut(item, parsms, lstNeedShortCut);
            }

            return lstNeedShortCut;
        }

        private static void GetAllShortCut(string path,
            string[] parsms,
            List<ShortCutModel> lstNeedShortCut)
        {
            ShortCutModel temp = new ShortCutModel
            {
                Name = Path.GetFileNameWithoutExtension(path),
                Filepath = path
            };

            // A new WSH shell is created per file, and CreateShortcut on an existing .lnk loads it
            // so its TargetPath can be read.
            WshShell shell = new WshShellClass();
            IWshShortcut link = (IWshShortcut)shell.CreateShortcut(path);
            temp.FileTargetPath = link.TargetPath;
            string icon = link.FullName;

            // A null or empty filter accepts every shortcut.
            if (null != parsms &&
                parsms.Length > 0)
            {
                // Case-insensitive substring match against the name, the .lnk path or the target;
                // for example, filter "tool" keeps "MyTools.lnk" because "MYTOOLS" contains
                // "TOOL", and a shortcut with no match returns without being added.
                if (parsms.Where(p => (temp.Name.ToUpper().Contains(p.ToUpper()) ||
                                       temp.Filepath.ToUpper().Contains(p.ToUpper()) ||
                                       temp.FileTargetPath.ToUpper().Contains(p.ToUpper())))
                       .Count() < 1)
                {
                    return;
                }
            }

            // The first shortcut seen for a target wins, and later ones with the same TargetPath
            // are dropped.
            if (lstNeedShortCut.Where(x => x.FileTargetPath == temp.FileTargetPath).Count() <= 0)
            {
                lstNeedShortCut.Add(temp);
            }
        }

        /// <summary>
        /// 创建桌面快捷方式
        /// </summary>
        /// <param name="shortName"></param>
        /// <param name="exePath"></param>
        /// <returns></returns>
        public static bool CreateDesktopShortCut(string shortName, string exePath)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            return CreateShortCut(desktop, shortName, exePath);
        }


        /// <summary>
        ///     创建快捷方式
        /// </summary>
        /// <param name="filePath">存放快捷方式路径</param>
        /// <param name="shortName">快捷方式名</param>
        /// <param name="targetPath">目标路径</param>
        /// <returns></returns>
        public static bool CreateShortCut(string filePath, string shortName, string targetPath)
        {
            // Any exception from the delete, the COM creation or the save is caught and reported
            // only as false.
            try
            {
                // The .lnk extension is appended, so the desktop folder with shortName "App"
                // writes "<desktop>\App.lnk".
                filePath = Path.Combine(filePath, shortName + ".lnk");
                //桌面快捷方式保存路径
                //删除已有文件
                System.IO.File.Delete(filePath);

                //创建快捷方式
                WshShell shell = new WshShellClass();
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(filePath);
                shortcut.TargetPath = targetPath; //指向的目标路径
                shortcut.Arguments = ""; //添加启动参数
                shortcut.Description = shortName; //备注
                shortcut.WindowStyle = 1; //目标应用程序的窗口状态分为普通、最大化、最小化【1,3,7】
                // The working directory is this process's current directory, not the target's
                // folder.
                shortcut.WorkingDirectory = Environment.CurrentDirectory; //快捷方式的起始位置
                shortcut.Save(); //必须保存
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        ///     创建快捷方式
        /// </summary>
        /// <param name="filePath">存放快捷方式路径</param>
        /// <param name="targetPath">目标路径</param>
        /// <returns></returns>
        public static bool CreateShortCut(string filePath, string targetPath)
        {
            // Splits at the last backslash, so "C:\Links\App.lnk" gives folder "C:\Links" and name
            // "App", and .lnk is added back; a path with no backslash makes Substring throw before
            // the other overload's try is reached.
            return CreateShortCut(filePath.Substring(0, filePath.LastIndexOf('\\')), Path.GetFileNameWithoutExtension(filePath), targetPath);
        }

        /// <summary>
        /// 删除桌面快捷方式
        /// </summary>
        /// <param name="_path"></param>
        /// <returns></returns>
        public static bool DeleteDesktopShortCut(ShortCutModel _path)
        {
            // Deletes whatever .lnk path the model holds, which need not be on the desktop.
            string desktop =
                _path.Filepath;
            string name =
                _path.Name;
            // Filepath from GetAllShortCut already holds the full .lnk path. The result is true
            // whether or not anything was deleted.
            string filepath = desktop;

            //桌面快捷方式保存路径
            if (System.IO.File.Exists(filepath))
            {
                //如果文件存在，删除文件
                System.IO.File.Delete(filepath);
            }

            return true;
        }
    }
}
