/*
 * Holds the play list, the index and item being shown, and the mpv player, and publishes each
 * change through PropertyChanged for bindings. SetPlayList, SwitchItem, ChangeStatu and ToReflash
 * take listLock and all lead to PlayIndex, which sets the index and item and calls PlayCurrent.
 * PlayCurrent resets time and speed, loads a video or stops mpv for a picture, and sets Statu to
 * Play. Every Statu assignment is also sent over PipeModule. mpv events set the duration, the
 * position and the end of buffering after a load. Volume comes from Settings in SetWnd and is
 * saved back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Mpv.NET.Player;
using PelbeZa.module.Pipe;

namespace PelbeZa.module
{
    /// <summary>
    /// The play list and the player: videos play through mpv on the window Video hands over with
    /// SetWnd, pictures show in ImageCtrl through the CurrentItem binding. The list rules touch no
    /// window, so they run before SetWnd and without one.
    /// </summary>
    public class PlayerModule : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// One shared instance, created on the first read of Instance.
        /// </summary>
        private static readonly Lazy<PlayerModule> lazy = new Lazy<PlayerModule>(() => new PlayerModule());
        public static PlayerModule Instance => lazy.Value;

        public enum PlayerStatu
        {
            /// <summary>
            /// Values are taken from PlayStatu so the casts between the two enums, as in the Statu
            /// setter and ChangeStatu, keep their meaning.
            /// </summary>
            Play = PlayStatu.Play,
            Pause = PlayStatu.Pause,
            Stop = PlayStatu.Stop
        }

        public enum SWITCH_TYPE
        {
            /// <summary>
            /// SwitchItem tests only for Next; any other value moves back.
            /// </summary>
            Forword,
            Next
        }

        /// <summary>
        /// SwitchItem returns one of these for the caller to show; an empty string means the move
        /// happened.
        /// </summary>
        public const string FIRST_ITEM_NOTICE = "已经是第一个了";
        public const string LAST_ITEM_NOTICE = "已经是最后一个了";
        /// <summary>
        /// ChangePlaySpeed steps through this array by index, so the values must stay in ascending
        /// order.
        /// </summary>
        private static readonly double[] PLAY_SPEEDS = { 0.5, 1.0, 1.5, 2.0 };

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Guards vPlayList and iCurrentIndex in the list methods; the pause, resume, stop and seek
        /// controls run without it.
        /// </summary>
        private readonly object listLock = new object();
        /// <summary>
        /// Null until SetWnd; the public controls check it, so calls before SetWnd change state and
        /// notify without touching mpv.
        /// </summary>
        private MpvPlayer player = null;

        public View.ToolWin toolWin { get; set; }

        /// <summary>
        /// Replace mode assigns a new list, so bindings only see it through the PropertyChanged
        /// raised for vPlayList.
        /// </summary>
        public List<MediaInfo> vPlayList { get; private set; } = new List<MediaInfo>();
        /// <summary>
        /// -1 means nothing has been shown yet; SetPlayList's add path starts playback only in that
        /// case.
        /// </summary>
        public int iCurrentIndex { get; private set; } = -1;
        public PlayerHelper.PlayItem CurrentItem { get; private set; }

        private PlayerStatu _statu = PlayerStatu.Stop;
        public PlayerStatu Statu
        {
            get { return _statu; }
            private set
            {
                _statu = value;
                OnPropertyChanged(nameof(Statu));
                // Each assignment notifies and sends, even when the value is unchanged;
                // PlayCurrent therefore reports Play again on every item change.
                PipeModule.Instance.SendStatu(CurrentItem?.Media?.sUrl, (PlayStatu)value);
            }
        }

        private int _iVolume = 50;
        public int iVolume
        {
            get { return _iVolume; }
            set
            {
                // Clamped to 0..100: 150 becomes 100 and -5 becomes 0. While muted, the value is
                // only stored and reaches mpv when unmuted.
                _iVolume = Math.Min(100, Math.Max(0, value));
                if (player != null && !bMute)
                {
                    player.Volume = _iVolume;
                }
                OnPropertyChanged(nameof(iVolume));
            }
        }

        private bool _bMute = false;
        public bool bMute
        {
            get { return _bMute; }
            set
            {
                _bMute = value;
                if (player != null)
                {
                    // Muting sets mpv to 0 but keeps _iVolume, so unmuting restores the earlier
                    // level.
                    player.Volume = _bMute ? 0 : _iVolume;
                }
                OnPropertyChanged(nameof(bMute));
            }
        }

        private bool _bIsFullScreen = false;
        public bool bIsFullScreen
        {
            get { return _bIsFullScreen; }
            set
            {
                _bIsFullScreen = value;
                OnPropertyChanged(nameof(bIsFullScreen));
            }
        }

        /// <summary>
        /// Position and length of the current video in seconds.
        /// </summary>
        public long lPosition { get; private set; }
        /// <summary>
        /// Whole seconds from mpv's Duration at load time, truncated; 0 until a video has loaded.
        /// </summary>
        public long lDuration { get; private set; }
        /// <summary>
        /// True from loading a video until mpv ends buffering; the time shows as placeholders meanwhile.
        /// </summary>
        public bool bIsBuffering { get; private set; }
        /// <summary>
        /// Always one of PLAY_SPEEDS; PlayCurrent resets it to 1.0 for each item.
        /// </summary>
        public double iPlayCurrentSpeed { get; private set; } = 1.0;

        /// <summary>
        /// Creates the mpv player on the window handle of the video panel.
        /// </summary>
        public void SetWnd(IntPtr hWnd)
        {
            // The handlers subscribed below are the only way position, duration and buffering
            // change after a load.
            player = new MpvPlayer(hWnd, PlayerHelper.GetMpvDllPath());
            player.AutoPlay = true;
            player.MediaLoaded += Player_MediaLoaded;
            player.MediaEndedBuffering += Player_MediaEndedBuffering;
            player.MediaFinished += Player_MediaFinished;
            player.PositionChanged += Player_PositionChanged;
            // Assigning through iVolume clamps the saved setting and, now that the player exists,
            // applies it unless muted.
            iVolume = Settings.Default.volume;
        }

        /// <summary>
        /// Replaces the list and shows its default item, or adds to it (showing the first added item
        /// when nothing was shown yet).
        /// </summary>
        public void SetPlayList(List<MediaInfo> vList, bool bAddToList)
        {
            // A null or empty list changes nothing: the list and the item shown stay as they were.
            if (vList == null || vList.Count == 0)
            {
                return;
            }
            lock (listLock)
            {
                int index;
                if (bAddToList)
                {
                    // The first added entry gets the old count as its index. Showing index 1 of 3
                    // and adding 2 gives 5 entries with index 1 still shown; adding 2 when nothing
                    // is shown plays index 0.
                    index = vPlayList.Count;
                    vPlayList.AddRange(vList);
                    if (iCurrentIndex >= 0)
                    {
                        OnPropertyChanged(nameof(vPlayList));
                        return;
                    }
                }
                else
                {
                    vPlayList = new List<MediaInfo>(vList);
                    // Selects the entry whose iIndex equals the first entry's iDefaultSelectIndex.
                    // With iIndex 0, 1 and 2 and a default of 2, index 2 plays; with a default of
                    // 7, FindIndex gives -1 and Max makes it 0.
                    index = Math.Max(0, vPlayList.FindIndex(m => m.iIndex == vPlayList[0].iDefaultSelectIndex));
                }
                OnPropertyChanged(nameof(vPlayList));
                // PlayIndex runs inside the lock, so the index and item are set before another
                // list call can read them.
                PlayIndex(index);
            }
        }

        /// <summary>
        /// Moves to the previous or next item; returns the notice to show when there is none that way.
        /// </summary>
        public string SwitchItem(SWITCH_TYPE type)
        {
            lock (listLock)
            {
                // At index 0, a move back gives -1 and the first notice; at the last index, Next
                // gives Count and the last notice. With an empty list and index -1, Next gives 0
                // >= 0, so the last notice.
                int index = type == SWITCH_TYPE.Next ? iCurrentIndex + 1 : iCurrentIndex - 1;
                if (index < 0)
                {
                    return FIRST_ITEM_NOTICE;
                }
                if (index >= vPlayList.Count)
                {
                    return LAST_ITEM_NOTICE;
                }
                PlayIndex(index);
                return "";
            }
        }

        /// <summary>
        /// Shows the item with this url, or applies the state to it when it is already shown.
        /// </summary>
        public void ChangeStatu(string sUrl, PlayStatu statu)
        {
            lock (listLock)
            {
                // Matches on exact url; with duplicates the first match wins, and an unknown url
                // is ignored.
                int index = vPlayList.FindIndex(m => m.sUrl == sUrl);
                if (index < 0)
                {
                    return;
                }
                // For an item not being shown, only Play acts, switching to it; Pause or Stop for
                // it is dropped.
                if (index != iCurrentIndex)
                {
                    if (statu == PlayStatu.Play)
                    {
                        PlayIndex(index);
                    }
                    return;
                }
            }
            // The lock is released first; the state calls below read Statu and CurrentItem without
            // it.
            if (statu == PlayStatu.Pause)
            {
                ToPause();
            }
            else if (statu == PlayStatu.Stop)
            {
                ToStop();
            }
            else if (Statu == PlayerStatu.Pause)
            {
                ToResume();
            }
            else if (Statu == PlayerStatu.Stop)
            {
                ToReplay();
            }
        }

        private void PlayIndex(int index)
        {
            iCurrentIndex = index;
            // The index must be in range; every caller checks it or derives it from the list, and
            // a new PlayItem is made on each call.
            CurrentItem = PlayerHelper.ToPlayItem(vPlayList[index]);
            OnPropertyChanged(nameof(CurrentItem));
            PlayCurrent();
        }

        private bool IsVideo()
        {
            // False when nothing is shown, so every video control does nothing before the first
            // item.
            return CurrentItem?.iType == PlayerHelper.PLAY_TYPE.VIDEO;
        }

        /// <summary>
        /// A video is loaded from its start at normal speed; a picture stops the video player.
        /// </summary>
        private void PlayCurrent()
        {
            // Time shows 0/0 until Player_MediaLoaded supplies the real duration.
            SetTime(0, 0);
            iPlayCurrentSpeed = 1.0;
            OnPropertyChanged(nameof(iPlayCurrentSpeed));
            if (IsVideo())
            {
                bIsBuffering = true;
                OnPropertyChanged(nameof(bIsBuffering));
                if (player != null)
                {
                    player.Speed = iPlayCurrentSpeed;
                    player.Load(CurrentItem.Media.sUrl, true);
                    player.Resume();
                }
            }
            else
            {
                // For a picture mpv is stopped, so a video shown before it stops playing behind
                // the image.
                player?.Stop();
            }
            // Set for pictures too, so the pipe reports Play for an image.
            Statu = PlayerStatu.Play;
        }

        public void ToPause()
        {
            // Pictures, and videos already paused or stopped, are left as they are.
            if (IsVideo() && Statu == PlayerStatu.Play)
            {
                player?.Pause();
                Statu = PlayerStatu.Pause;
            }
        }

        public void ToResume()
        {
            if (IsVideo() && Statu == PlayerStatu.Pause)
            {
                player?.Resume();
                Statu = PlayerStatu.Play;
            }
        }

        public void ToReplay()
        {
            if (IsVideo())
            {
                // Restarting goes through PlayCurrent, so position returns to 0 and speed to 1.0.
                PlayCurrent();
            }
        }

        public void ToStop()
        {
            if (IsVideo())
            {
                player?.Stop();
                // Position resets to 0 and the known duration is kept, so the length still shows
                // while stopped.
                SetTime(0, lDuration);
                Statu = PlayerStatu.Stop;
            }
        }

        /// <summary>
        /// Loads the current item again: a video from its start, a picture through a new binding value.
        /// </summary>
        public void ToReflash()
        {
            lock (listLock)
            {
                if (iCurrentIndex >= 0)
                {
                    // Reusing the index keeps the place in the list while PlayIndex rebuilds the
                    // item and starts it over.
                    PlayIndex(iCurrentIndex);
                }
            }
        }

        public void SetPosition(long lPos)
        {
            // Seeking is ignored for pictures and while stopped.
            if (IsVideo() && Statu != PlayerStatu.Stop)
            {
                player?.SeekAsync(lPos);
            }
        }

        public void AddPlaySpeed()
        {
            ChangePlaySpeed(1);
        }

        public void SubPlaySpeed()
        {
            ChangePlaySpeed(-1);
        }

        private void ChangePlaySpeed(int step)
        {
            // At 1.5 (index 2), +1 gives 2.0 and a further +1 stays at 2.0 by the clamp; at 0.5,
            // -1 stays at 0.5. A speed missing from the array gives IndexOf -1, so +1 lands on
            // 0.5.
            int index = Math.Min(PLAY_SPEEDS.Length - 1, Math.Max(0, Array.IndexOf(PLAY_SPEEDS, iPlayCurrentSpeed) + step));
            iPlayCurrentSpeed = PLAY_SPEEDS[index];
            if (player != null)
            {
                player.Speed = iPlayCurrentSpeed;
            }
            OnPropertyChanged(nameof(iPlayCurrentSpeed));
        }

        private void SetTime(long lPos, long lDur)
        {
            lPosition = lPos;
            lDuration = lDur;
            OnPropertyChanged(nameof(lPosition));
            OnPropertyChanged(nameof(lDuration));
        }

        private void Player_MediaLoaded(object sender, EventArgs e)
        {
            // Truncates to whole seconds, so 125.9 s shows as 125.
            SetTime(0, (long)player.Duration.TotalSeconds);
        }

        private void Player_MediaEndedBuffering(object sender, EventArgs e)
        {
            bIsBuffering = false;
            OnPropertyChanged(nameof(bIsBuffering));
        }

        private void Player_MediaFinished(object sender, EventArgs e)
        {
            // At the end, position is set to the duration so the time shows as complete before
            // Statu becomes Stop.
            SetTime(lDuration, lDuration);
            UpdateToolWinProcess();
            Statu = PlayerStatu.Stop;
        }

        private void Player_PositionChanged(object sender, MpvPlayerPositionChangedEventArgs e)
        {
            // Only the position changes here; the duration set at load stays.
            lPosition = (long)e.NewPosition.TotalSeconds;
            OnPropertyChanged(nameof(lPosition));
            UpdateToolWinProcess();
        }

        /// <summary>
        /// Kept apart so that the list rules do not load the window types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateToolWinProcess()
        {
            // Without a tool window the update is skipped; the position is still published by
            // property.
            toolWin?.UpdateProcess(lPosition);
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public void Dispose()
        {
            // The pipe closes first, so the stops below send no more status; any exception ends
            // the sequence without being raised.
            try
            {
                PipeModule.Instance.Close();
                player?.Stop();
                player?.Dispose();
                player = null;
                // Saves iVolume, the level without mute, so a muted session still stores its last
                // audible volume.
                Settings.Default.volume = iVolume;
            }
            catch { }
        }
    }
}
