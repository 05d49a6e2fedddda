// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which exists only on
// Windows: a managed WshShell whose shortcut object saves its fields in a file at the shortcut's
// path (one "Name=value" line a field) and reads them back from there. Not the .lnk format.
using System.Collections.Generic;
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string Description { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShellClass : WshShell
    {
        /// <summary>A shortcut at the path; an existing one is read back.</summary>
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

            public Shortcut(string path)
            {
                FullName = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int at = line.IndexOf('=');
                        if (at > 0)
                            fields[line.Substring(0, at)] = line.Substring(at + 1);
                    }
            }

            public string FullName { get; private set; }
            public string TargetPath { get { return Get("TargetPath"); } set { fields["TargetPath"] = value; } }
            public string Arguments { get { return Get("Arguments"); } set { fields["Arguments"] = value; } }
            public string Description { get { return Get("Description"); } set { fields["Description"] = value; } }
            public int WindowStyle { get { int v; return int.TryParse(Get("WindowStyle"), out v) ? v : 1; } set { fields["WindowStyle"] = value.ToString(); } }
            public string WorkingDirectory { get { return Get("WorkingDirectory"); } set { fields["WorkingDirectory"] = value; } }

            public void Save()
            {
                var lines = new List<string>();
                foreach (var field in fields)
                    lines.Add(field.Key + "=" + field.Value);
                File.WriteAllLines(FullName, lines.ToArray());
            }

            private string Get(string name)
            {
                string value;
                return fields.TryGetValue(name, out value) ? value : "";
            }
        }
    }
}
