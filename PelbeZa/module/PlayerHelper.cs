using System.Diagnostics;
using System.IO;

namespace PelbeZa.module
{
    /// <summary>
    /// What the player shows for one play list entry.
    /// </summary>
    public class PlayerHelper
    {
        /// <summary>
        /// MediaInfo.iType: 0 a picture, 1 a video.
        /// </summary>
        public enum PLAY_TYPE
        {
            IMAGE = MediaType.Image,
            VIDEO = MediaType.Video
        }

        public class PlayItem
        {
            public PLAY_TYPE iType { get; set; }
            public MediaInfo Media { get; set; }
        }

        public static PlayItem ToPlayItem(MediaInfo info)
        {
            return new PlayItem() { iType = (PLAY_TYPE)info.iType, Media = info };
        }

        /// <summary>
        /// mpv-1.dll is expected beside the running executable.
        /// </summary>
        public static string GetMpvDllPath()
        {
            string currentFile = Process.GetCurrentProcess().MainModule.FileName;
            return Path.Combine(Path.GetDirectoryName(currentFile), "mpv-1.dll");
        }
    }
}
