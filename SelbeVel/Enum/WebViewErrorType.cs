/*
 * Categories of web view failure; Unknown is 0, the default.
 */
namespace SelbeVel.Enum
{
    public enum WebViewErrorType
    {
        Unknown,
        LaunchProcessFailure,
        CreateWindowFailure,
        ProcessCrashed,
        GuiFailure
    }
}
