// Stand-in for the Windows Script Host COM interop library IWshRuntimeLibrary (WshShell, IWshShortcut),
// used by NorleVio's ZenterixShortcut. A shortcut is kept as a small text file at its path: one
// "Name=value" line per property, written by Save and read back by a later CreateShortcut of that path.
using System.Collections.Generic;
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string Arguments { get; set; }
        string Description { get; set; }
        string Hotkey { get; set; }
        string IconLocation { get; set; }
        string RelativePath { set; }
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        // Opens the shortcut file if it exists, else makes an empty one in memory; nothing is written until Save.
        public object CreateShortcut(string PathLink)
        {
            var link = new WshShortcut(Path.GetFullPath(PathLink));
            if (File.Exists(link.FullName))
                link.Load();
            return link;
        }
    }

    class WshShortcut : IWshShortcut
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public WshShortcut(string fullName) { FullName = fullName; }

        public string FullName { get; }
        public string Arguments { get => Get(nameof(Arguments)); set => values[nameof(Arguments)] = value; }
        public string Description { get => Get(nameof(Description)); set => values[nameof(Description)] = value; }
        public string Hotkey { get => Get(nameof(Hotkey)); set => values[nameof(Hotkey)] = value; }
        public string IconLocation { get => Get(nameof(IconLocation)); set => values[nameof(IconLocation)] = value; }
        public string RelativePath { set => values[nameof(RelativePath)] = value; }
        public string TargetPath { get => Get(nameof(TargetPath)); set => values[nameof(TargetPath)] = value; }
        public int WindowStyle { get => int.TryParse(Get(nameof(WindowStyle)), out int v) ? v : 0; set => values[nameof(WindowStyle)] = value.ToString(); }
        public string WorkingDirectory { get => Get(nameof(WorkingDirectory)); set => values[nameof(WorkingDirectory)] = value; }

        string Get(string name) => values.TryGetValue(name, out string v) ? v : "";

        public void Load()
        {
            foreach (string line in File.ReadAllLines(FullName))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    values[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }

        public void Save()
        {
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FullName, lines);
        }
    }
}
