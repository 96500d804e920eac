namespace Voco.Shared.Audio
{
    /// <summary>
    /// What an AudioState reports: the audio process logged into the room (kInitOk) or was refused
    /// (kInitFailed), the mic volume (KVolume) and link statistics (kLinkStatics), both with data.
    /// </summary>
    public enum StateType
    {
        kInitOk,
        kInitFailed,
        KVolume,
        kLinkStatics
    }
}
