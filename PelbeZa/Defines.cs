/*
 * Shared enums for media kind, module commands and play state.
 */
namespace PelbeZa
{
    /// <summary>
    /// Image is 0 and Video is 1; MediaInfo.iType is compared against these integers.
    /// </summary>
    public enum MediaType
    {
        Image,          // 图片
        Video           // 普通视频
    }
    public enum ModuleCommand
    {
        // 切换播放状态
        Command_ChangePlayStatu = 0x0,
        // 批量文件播放          
        Command_Play_Files = 0x1,
    }
    public enum PlayStatu
    {
        Play,
        Pause,
        Stop
    }
}
