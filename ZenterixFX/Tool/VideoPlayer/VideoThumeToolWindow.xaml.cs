using System;
using System.Windows;
using System.Windows.Input;

namespace ZenterixFX.Tool.VideoPlayer
{
    /// <summary>
    /// The control layer laid over a picture/video viewer window (the owner): previous and next
    /// buttons on the sides, the buffering percent, and for a video the progress bar, the play
    /// button and the times, hidden after 3 s without mouse movement. It works on the viewer's
    /// view model (vm, set by the viewer): the media list (CurrentMedia with sThumbUrl and
    /// bIsVideo, GoFowardMedia/GoNextMedia, bIsFirstMedia/bIsLastMedia), the buffering counter
    /// and its player (MPVPlayer). That model lives in the application, so it is reached late-bound.
    /// </summary>
    public partial class VideoThumeToolWindow : Window
    {
        private readonly Window ownerWnd;
        private bool bUserPressingSlider = false;

        public dynamic vm;
        /// <summary>
        /// One-shot idle timer; the viewer may stop and drop it, a mouse move makes a new one.
        /// </summary>
        public System.Timers.Timer mouseTimer;
        public bool bHoveringLeftGrid;
        public bool bHoveringRightGrid;

        public VideoThumeToolWindow(Window owner)
        {
            ownerWnd = owner;
            InitializeComponent();
            Closed += (s, e) => mouseTimer?.Stop();
        }

        private bool bIsVideo
        {
            get
            {
                dynamic media = vm?.CurrentMedia;
                return media != null && media.bIsVideo;
            }
        }

        /// <summary>
        /// Back to the start for the current item: progress and times cleared, side buttons as the
        /// item's place in the list allows, the video bar only for a video.
        /// </summary>
        public void ResetPlayerStyle()
        {
            bUserPressingSlider = false;
            ProgressSlider.Maximum = 0;
            ProgressSlider.Value = 0;
            TimePassedTextBlock.Text = "00:00:00";
            TotalTimeTextBlock.Text = "00:00:00";
            ForwardButton.Visibility = vm == null || vm.bIsFirstMedia ? Visibility.Collapsed : Visibility.Visible;
            NextButton.Visibility = vm == null || vm.bIsLastMedia ? Visibility.Collapsed : Visibility.Visible;
            ShowOrHideControlLayout(true);
        }

        public void SwitchPlayStauts(PlayerBtnStatus status)
        {
            if (vm != null)
            {
                vm.PlayerButtonStat = status;
            }
            PlayButton.Content = status == PlayerBtnStatus.Pause ? "暂停" : status == PlayerBtnStatus.Replay ? "重播" : "播放";
        }

        /// <summary>
        /// Shows or hides the video bar; a picture has none.
        /// </summary>
        public void ShowOrHideControlLayout(bool bShow)
        {
            ControlLayout.Visibility = bShow && bIsVideo ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The played time in seconds; ignored while the user holds the slider.
        /// </summary>
        public void UpdatePlayProgress(double dSeconds)
        {
            if (bUserPressingSlider)
            {
                return;
            }
            ProgressSlider.Value = Math.Min(dSeconds, ProgressSlider.Maximum);
            TimePassedTextBlock.Text = TimeSpan.FromSeconds(dSeconds).ToString("hh\\:mm\\:ss");
        }

        /// <summary>
        /// Plays the current item from the start when it is a video; a picture stops the player.
        /// </summary>
        private void PlayCurrent()
        {
            dynamic player = vm.MPVPlayer;
            if (bIsVideo)
            {
                player.PlaylistClear();
                vm.StartBuffer();
                player.Load((string)vm.CurrentMedia.sThumbUrl, false);
                player.Resume();
                SwitchPlayStauts(PlayerBtnStatus.Pause);
            }
            else
            {
                player.Stop();
                player.PlaylistClear();
                SwitchPlayStauts(PlayerBtnStatus.Play);
            }
        }

        private void SwitchMedia(bool bNext)
        {
            try
            {
                if (vm == null)
                {
                    return;
                }
                if (bNext)
                {
                    vm.GoNextMedia();
                }
                else
                {
                    vm.GoFowardMedia();
                }
                ResetPlayerStyle();
                PlayCurrent();
            }
            catch
            {
            }
        }

        private void OnClickForward(object sender, RoutedEventArgs e)
        {
            SwitchMedia(false);
        }

        private void OnClickNext(object sender, RoutedEventArgs e)
        {
            SwitchMedia(true);
        }

        private void OnClickPlay(object sender, RoutedEventArgs e)
        {
            try
            {
                if (vm == null)
                {
                    return;
                }
                switch ((PlayerBtnStatus)vm.PlayerButtonStat)
                {
                    case PlayerBtnStatus.Pause:
                        vm.MPVPlayer.Pause();
                        SwitchPlayStauts(PlayerBtnStatus.Play);
                        break;
                    case PlayerBtnStatus.Play:
                        vm.MPVPlayer.Resume();
                        SwitchPlayStauts(PlayerBtnStatus.Pause);
                        break;
                    case PlayerBtnStatus.Replay:
                        ResetPlayerStyle();
                        PlayCurrent();
                        break;
                }
            }
            catch
            {
            }
        }

        private void ProgressSlider_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            bUserPressingSlider = true;
        }

        private void ProgressSlider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            bUserPressingSlider = false;
        }

        /// <summary>
        /// Seeks on mouse-up, which covers both a finished drag and a click on the track.
        /// </summary>
        private void ProgressSlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                vm?.MPVPlayer.SeekAsync(ProgressSlider.Value, false);
            }
            catch
            {
            }
        }

        private void LeftGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            bHoveringLeftGrid = true;
        }

        private void LeftGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            bHoveringLeftGrid = false;
        }

        private void RightGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            bHoveringRightGrid = true;
        }

        private void RightGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            bHoveringRightGrid = false;
        }

        /// <summary>
        /// This layer covers the viewer, so a press outside the buttons moves the viewer.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ButtonState == MouseButtonState.Pressed && !bHoveringLeftGrid && !bHoveringRightGrid && !ControlLayout.IsMouseOver)
                {
                    ownerWnd?.DragMove();
                }
            }
            catch
            {
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            ShowOrHideControlLayout(true);
            if (mouseTimer == null)
            {
                mouseTimer = new System.Timers.Timer(3000) { AutoReset = false };
                mouseTimer.Elapsed += (s, a) => Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (!ControlLayout.IsMouseOver)
                    {
                        ShowOrHideControlLayout(false);
                    }
                }));
            }
            mouseTimer.Stop();
            mouseTimer.Start();
        }
    }
}
