namespace ZenterixFX.Tool.VideoPlayer
{
    /// <summary>
    /// What the player's button offers: Play while paused or stopped, Pause while playing, Replay
    /// once the video has ended.
    /// </summary>
    public enum PlayerBtnStatus
    {
        Play,
        Pause,
        Replay
    }
}
