using System;
using System.IO;

namespace Voco.ViewModel
{
    /// <summary>
    /// The client's settings, one Name=Value line each in a plain text file. A missing file, line
    /// or unreadable value keeps the default.
    /// </summary>
    public class AppSetting
    {
        public static string sDefaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VocoPc", "Voco", "setting.ini");

        public string sPath { get; private set; }

        /// <summary>
        /// Minimise: 0 to the taskbar, 1 to the tray.
        /// </summary>
        public int MinShowMode { get; set; } = 0;

        /// <summary>
        /// Close: 0 exits, 1 hides to the tray.
        /// </summary>
        public int CloseShowMode { get; set; } = 0;

        /// <summary>
        /// The first load writes the file with the defaults, so there is one to edit.
        /// </summary>
        public static AppSetting Load(string sPath)
        {
            AppSetting setting = new AppSetting() { sPath = sPath };
            try
            {
                if (!File.Exists(sPath))
                {
                    setting.Save();
                    return setting;
                }
                foreach (string sLine in File.ReadAllLines(sPath))
                {
                    string[] vPart = sLine.Split('=', 2);
                    int iValue;
                    if (vPart.Length != 2 || !int.TryParse(vPart[1].Trim(), out iValue))
                    {
                        continue;
                    }
                    switch (vPart[0].Trim())
                    {
                        case nameof(MinShowMode):
                            setting.MinShowMode = iValue;
                            break;
                        case nameof(CloseShowMode):
                            setting.CloseShowMode = iValue;
                            break;
                    }
                }
            }
            catch { }
            return setting;
        }

        public void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                File.WriteAllLines(sPath, new string[] { nameof(MinShowMode) + "=" + MinShowMode, nameof(CloseShowMode) + "=" + CloseShowMode });
            }
            catch { }
        }
    }
}
