/*
 * Wraps a Windows Script Host shortcut object so callers can read and change a .lnk file's fields
 * without exceptions reaching them. Load builds the shell and shortcut objects, and the other
 * members act only after it succeeds. Until then, getters return null (WindowStyle returns 0) and
 * setters do nothing. Property changes stay in memory until Save writes them.
 */
namespace NorleVio
{
    /// <summary>
    /// 快捷方式接口。
    /// 此类中的所有方法，虽未设置异常的抛出，且调用不会有任何问题，
    /// 但在方法内部可能出现的错误是不会传出上层的。
    /// 建议自行处理错误情况，而不是依赖此类的异常抛出处理。
    /// </summary>
    public class ZenterixShortcut
    {
        private IWshRuntimeLibrary.WshShell shell;
        /// <summary>
        /// Null until a Load succeeds. Every property and Save checks it before use.
        /// </summary>
        private IWshRuntimeLibrary.IWshShortcut link;

        /// <summary>
        /// 加载快捷方式。
        /// 此方法会不返回加载错误的原因信息，只返回成功与否。
        /// 加载成功后，后续才可执行其他任意方法。
        /// </summary>
        /// <param name="PathLink">需要加载的快捷方式路径。</param>
        /// <returns>加载成功返回true，失败返回false。</returns>
        public bool Load(string PathLink)
        {
            try
            {
                shell = new IWshRuntimeLibrary.WshShell();
                // CreateShortcut opens the .lnk if it exists or builds one in memory if not;
                // nothing is written to disk until Save. The result is cast because the interop
                // method's return type is not IWshShortcut.
                link = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(PathLink);
            }
            catch
            {
                // An error from creating the COM object or opening the path becomes false. Because
                // link is assigned only after CreateShortcut returns, a failed Load leaves any
                // shortcut loaded earlier in place.
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 保存修改的快捷方式内容。
        /// 加载未成功，或没进行过修改直接调用是没有任何意义的。
        /// </summary>
        public void Save()
        {
            try
            {
                // The null-conditional makes Save a no-op before a successful Load. Any exception
                // from writing the file is discarded by the empty catch.
                link?.Save();
            }
            catch { }
        }

        public string FullName
        {
            // Read-only: gives the path of the loaded shortcut file.
            get => link?.FullName;
        }

        public string Arguments
        {
            get => link?.Arguments;
            set
            {
                if (link != null)
                    link.Arguments = value;
            }
        }

        public string Description
        {
            get => link?.Description;
            set
            {
                if (link != null)
                    link.Description = value;
            }
        }

        public string Hotkey
        {
            get => link?.Hotkey;
            set
            {
                if (link != null)
                    link.Hotkey = value;
            }
        }

        public string IconLocation
        {
            get => link?.IconLocation;
            set
            {
                if (link != null)
                    link.IconLocation = value;
            }
        }

        /// <summary>
        /// Setter only, so the stored value cannot be read back through this class.
        /// </summary>
        public string RelativePath
        {
            set
            {
                if (link != null)
                    link.RelativePath = value;
            }
        }

        public string TargetPath
        {
            get => link?.TargetPath;
            set
            {
                if (link != null)
                    link.TargetPath = value;
            }
        }

        /// <summary>
        /// Private, so only code inside this class can reach it.
        /// </summary>
        private int WindowStyle
        {
            get => link == null ? 0 : link.WindowStyle;
            set
            {
                if (link != null)
                    link.WindowStyle = value;
            }
        }

        public string WorkingDirectory
        {
            get => link?.WorkingDirectory;
            set
            {
                if (link != null)
                    link.WorkingDirectory = value;
            }
        }
    }
}
