/*
 * Steps through a list of media thumbnails and plays video items in an mpv player inside a
 * borderless dialog, with a separate tool window laid over it. The view model holds the current
 * item, its image URL, first/last flags and a buffering counter. InitVideoThumeDialog builds a
 * fresh view model and binds it to both windows. For a video it then starts the buffering counter
 * and loads the file; the player's end-of-buffering event stops the counter. Player events are
 * passed to the UI thread to update the tool window's play button, progress slider and time text,
 * and the tool window is kept sized and placed over ThumbLayout as the dialog moves, resizes,
 * shows or changes DPI.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using UICore;
using System.Diagnostics;
using ZenterixFX.Tool.VideoPlayer;
using Voco.Models;
using System.Windows.Interop;
using System.Windows.Media;
using System.ComponentModel;
using Mpv.NET.Player;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Encodings.Web;
using System.IO;

namespace Voco.Shared.Dialog
{
    public class ThumbViewModel : ViewModelBase
    {

        private MediaThumbItem _CurrentMedia;
        public MediaThumbItem CurrentMedia
        {
            get => _CurrentMedia;
            set
            {
                SetProperty(ref _CurrentMedia, value);
                // Images expose their thumbnail URL as CurrentImageUrl and videos clear it to
                // null; assigning null media leaves the previous URL in place.
                if (value != null && !value.bIsVideo)
                {
                    CurrentImageUrl = value.sThumbUrl;
                }
                else if (value != null && value.bIsVideo)
                {
                    CurrentImageUrl = null;
                }
            }
        }

        private string _CurrentImageUrl;
        public string  CurrentImageUrl
        {
            get => _CurrentImageUrl;
            private set
            {
                SetProperty(ref _CurrentImageUrl, value);
            }
        }


        /// <summary>
        /// Held by reference to the caller's list, so Clear() empties that same list object as
        /// well.
        /// </summary>
        List<MediaThumbItem> vMediaThumbs;
        /// <summary>
        /// The constructor overwrites this with the passed index, which is not range-checked; a
        /// negative value makes both navigation methods return at once.
        /// </summary>
        private int iThumbIndex { get; set; } = 0;
        public bool bIsLastMedia { get; set; } = false;
        public bool bIsFirstMedia { get; set; } = true;

        PlayerBtnStatus _PlayerButtonStat=new PlayerBtnStatus();
        public PlayerBtnStatus PlayerButtonStat { get => _PlayerButtonStat; 
            set {
                SetProperty(ref _PlayerButtonStat, value);
            }
        }
        public MpvPlayer MPVPlayer { get; set; }
        /// <summary>
        /// Moves to the previous item. With 3 items at index 2, the index becomes 1, and both flags
        /// become false because 0 &lt; 1 &lt; 2.
        /// </summary>
        public void GoFowardMedia()
        {
            try
            {

                // The flags are only recomputed after a move attempt, so this early return relies
                // on the values the constructor or the last move left behind.
                if (bIsFirstMedia || iThumbIndex < 0) return;
                if (vMediaThumbs != null && iThumbIndex > 0)
                { iThumbIndex--; CurrentMedia = vMediaThumbs[iThumbIndex]; }
                if (vMediaThumbs == null || iThumbIndex <= 0) bIsFirstMedia = true;
                else bIsFirstMedia = false;

                if (vMediaThumbs == null || iThumbIndex >= vMediaThumbs.Count - 1) bIsLastMedia = true;
                else bIsLastMedia = false;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Moves to the next item. With 3 items at index 1, the index becomes 2, so bIsLastMedia
        /// turns true (2 &gt;= 3 - 1) and bIsFirstMedia false.
        /// </summary>
        public void GoNextMedia()
        {
            try
            {
                if (bIsLastMedia || iThumbIndex < 0) return;
                if (vMediaThumbs != null && (iThumbIndex + 1) < vMediaThumbs.Count)
                { iThumbIndex++; CurrentMedia = vMediaThumbs[iThumbIndex]; }
                if (vMediaThumbs == null || iThumbIndex <= 0) bIsFirstMedia = true;
                else bIsFirstMedia = false;

                if (vMediaThumbs == null || iThumbIndex >= vMediaThumbs.Count - 1) bIsLastMedia = true;
                else bIsLastMedia = false;
            }
            catch
            {

            }
        }
        /// <summary>
        /// An index outside the list leaves CurrentMedia null, but the flags are still derived from
        /// it: index 5 in a 3-item list gives bIsFirstMedia false and bIsLastMedia true. An empty
        /// list at index 0 makes both flags true, since 0 &gt;= -1.
        /// </summary>
        public ThumbViewModel(int index, List<MediaThumbItem> list)
        {
            iThumbIndex = index;
            vMediaThumbs = list;
            if (vMediaThumbs != null && index >= 0 && vMediaThumbs.Count > index) CurrentMedia = vMediaThumbs[iThumbIndex];
            if (vMediaThumbs == null || iThumbIndex <= 0) bIsFirstMedia = true;
            else bIsFirstMedia = false;
            if (vMediaThumbs == null || iThumbIndex >= vMediaThumbs.Count - 1) bIsLastMedia = true;
            else bIsLastMedia = false;
        }
        public void Clear()
        {
            try
            {
                CurrentMedia = null;
                vMediaThumbs?.Clear();
                vMediaThumbs = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// A new command object is built on every read of the property, and executing it has no
        /// effect.
        /// </summary>
        public DelegateCommand AltDoNothingCommand => new DelegateCommand(obj =>
        {
            return;
        });

        System.Timers.Timer timer;

        private bool _bIsBuffering=false;
        private bool _bIsReplayEnabled=false;
        private int _iBuffering;

        /// <summary>
        /// The timer is created once and reused across calls. Every 500 ms tick adds 1 to
        /// iBuffering, so after 5 seconds it reads 10, and the setter holds it at 99 from the 99th
        /// tick on. Elapsed runs on a thread-pool thread by default, so these change notifications
        /// are raised off the UI thread.
        /// </summary>
        public void StartBuffer()
        {
            try
            {
                if (timer == null)
                {
                    timer = new System.Timers.Timer();
                    timer.Interval = 500;
                    timer.Elapsed += (sender, e) => {
                        iBuffering += 1;
                    };
                }
                iBuffering = 0;
                bIsBuffering = true;
                timer.Start();
            }
            catch
            {

            }
        }
        /// <summary>
        /// The 100 written here is stored as 99 by the iBuffering setter; the buffering state is
        /// signalled by bIsBuffering turning false, not by the counter.
        /// </summary>
        public void EndBuffer()
        {
            try
            {
                timer?.Stop();
                iBuffering = 100;
                bIsBuffering = false;
            }
            catch
            {

            }
        }

        public bool bIsBuffering
        {
            get => _bIsBuffering;
            private set
            {
                SetProperty(ref _bIsBuffering, value);
                // Replay is enabled exactly when buffering is off, so every change of buffering
                // state also updates replay.
                bIsReplayEnabled = !value;
            }
        }

  
        public bool bIsReplayEnabled
        {
            get => _bIsReplayEnabled;
            private set
            {
                SetProperty(ref _bIsReplayEnabled, value);
            }
        }

        public int iBuffering
        {
            get => _iBuffering;
            private set
            {
                // Any value of 100 or more is stored as 99.
                if (value >= 100) value = 99;
                SetProperty(ref _iBuffering, value);
            }
        }
    }

    /// <summary>
    /// VideoThumeDialog.xaml 的交互逻辑
    /// </summary>
    public partial class VideoThumeDialog : SWWindow
    {
        /// <summary>
        /// Created on first read of Instance and shared after that; closing the dialog hides it, so
        /// this one object is reused.
        /// </summary>
        private static readonly Lazy<VideoThumeDialog> Lazy = new Lazy<VideoThumeDialog>(() => new VideoThumeDialog());
        public static VideoThumeDialog Instance => Lazy.Value;
        VideoThumeToolWindow toolWnd;
        private ThumbViewModel vm { get; set; }

        public VideoThumeDialog()
        {
            InitializeComponent();
            
            string currentFile = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            string sMPVDLLPath = Path.GetDirectoryName(currentFile);
             sMPVDLLPath = Path.Combine(sMPVDLLPath, "mpv-1.dll");
            // The player renders into PlayerHost's window handle and loads mpv-1.dll from the
            // folder of the running executable.
            player = new MpvPlayer(PlayerHost.Handle, sMPVDLLPath);
            player.AutoPlay = false;
            player.Volume = 50; // 默认音量
            player.Hue = 0;
            player.Hwdec = "auto"; // 启用硬解
            player.MediaLoaded += VideoPlayer_MediaOpened;
            player.MediaFinished += VideoPlayer_MediaEnded;
            player.PositionChanged += VideoPlayer_PosChanged;
            player.MediaEndedBuffering += OnCallMediaEndedBuffering;


            toolWnd = new VideoThumeToolWindow(this);
            var helper = new WindowInteropHelper(toolWnd);
            // Creates the tool window's Win32 handle now without showing it; it is shown once the
            // dialog loads and becomes its owner.
            helper.EnsureHandle();
        }

        private void OnCallMediaEndedBuffering(object? sender, EventArgs e)
        {
            try
            {
                if (player.PlaylistIndex >= 0) vm.EndBuffer();
            }
            catch
            {

            }
        }

        internal MpvPlayer player;
        /// <summary>
        /// Each call replaces the view model, so buffering state and navigation position start
        /// fresh for the new list and index.
        /// </summary>
        public void InitVideoThumeDialog(int iCurrentThumbIndex, List<MediaThumbItem> vThumbList)
        {
            try
            {
                vm = new ThumbViewModel(iCurrentThumbIndex, vThumbList);
                vm.MPVPlayer = player;

                this.DataContext = vm;
                toolWnd.vm = vm;
                toolWnd.DataContext = vm;
                toolWnd.ResetPlayerStyle();
                // The buffering counter starts before the load so it runs until
                // MediaEndedBuffering calls EndBuffer. The overlay-remove command clears mpv
                // overlay 0, and the button is set to Pause because playback is resumed.
                if (vm?.CurrentMedia?.bIsVideo == true)
                {
                    player.PlaylistClear();
                    vm.StartBuffer();
                    player.Load(vm.CurrentMedia.sThumbUrl, false);
                    player.API.Command("overlay-remove", "0");
                    player.Resume();
                    toolWnd.SwitchPlayStauts(PlayerBtnStatus.Pause);
                }
                else
                {
                    // Images need no playback, so the player is stopped and its playlist emptied,
                    // and the button offers Play.
                    player.Stop();
                    toolWnd.SwitchPlayStauts(PlayerBtnStatus.Play);
                    player.PlaylistClear();
                }
                this.Activate();
                this.Focus();
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Player events are forwarded through UIHelper.InvokeOnUIAsync because they change WPF
        /// controls. A 95-second video sets the slider maximum to 95 and the total-time text to
        /// 00:01:35.
        /// </summary>
        private void VideoPlayer_MediaOpened(object sender, EventArgs e)
        {
            UIHelper.InvokeOnUIAsync(() =>
            {
                try
                {
                    toolWnd.SwitchPlayStauts(PlayerBtnStatus.Pause);
                    toolWnd.ShowOrHideControlLayout(true);
                    toolWnd.ProgressSlider.Maximum = player.Duration.TotalSeconds;
                    toolWnd.TotalTimeTextBlock.Text = player.Duration.ToString("hh\\:mm\\:ss");
                }
                catch (Exception ex)
                {
                    
                }
            });
        }
        /// <summary>
        /// Pins the elapsed text and slider to their end values so the display shows the full
        /// length when playback finishes.
        /// </summary>
        private void VideoPlayer_MediaEnded(object sender, EventArgs e)
        {
            UIHelper.InvokeOnUIAsync(() =>
            {
                try
                {
                    toolWnd.SwitchPlayStauts(PlayerBtnStatus.Replay);
                    toolWnd.TimePassedTextBlock.Text = toolWnd.TotalTimeTextBlock.Text;
                    toolWnd.ProgressSlider.Value = toolWnd.ProgressSlider.Maximum;
                }
                catch
                {

                }
            });
        }
        private void VideoPlayer_PosChanged(object sender, MpvPlayerPositionChangedEventArgs e)
        {
            UIHelper.InvokeOnUIAsync(() =>
            {
                try
                {
                    toolWnd.UpdatePlayProgress(e.NewPosition.TotalSeconds);
                }
                catch
                {

                }
            });
        }
        /// <summary>
        /// Hides the dialog instead of closing it so the shared instance can be opened again. The
        /// tool window's mouse timer is stopped and dropped only while it is running, and playback
        /// and the view model are cleared.
        /// </summary>
        protected override void OnCloseButtonClicked()
        {
            try
            {
                this.Hide();
                if (toolWnd.mouseTimer != null && toolWnd.mouseTimer.Enabled)
                {
                    toolWnd.mouseTimer.Stop();
                    toolWnd.mouseTimer = null;
                }
                player.Stop();
                player.PlaylistClear();
                vm?.Clear();
                vm = null;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Device pixels per WPF unit; 1.0 matches 96 DPI, and 1.5 matches 144 DPI.
        /// </summary>
        private double dpiScale = 1.0; // 缓存DPI缩放比例
        private void SWWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                double newDpi = GetDpiFromVisual(this);
                if (Math.Abs(newDpi - dpiScale) > 0.00001)
                {
                    dpiScale = newDpi;
                }

                // Owning the tool window keeps it above the dialog and hides or minimizes it along
                // with the dialog.
                toolWnd.Owner = this;//将控制条作为主窗口的子窗口显示
                toolWnd.Show();

                this.Height -= 1;
                UpdateToolWndPosition();
            }
            catch
            {
                
            }
        }
 
        /// <summary>
        /// Cancelling the close and hiding keeps the window and its player alive for reuse.
        /// </summary>
        private void SWWindow_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                this.Hide();
                e.Cancel = true;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Closes the tool window and clears the view model when the dialog is actually closed.
        /// </summary>
        private void SWWindow_Closed(object? sender, System.EventArgs e)
        {
            try
            {
                toolWnd?.Close();
                vm?.Clear();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Repositioning is skipped while hidden; the visibility handler repositions when the
        /// dialog is shown again.
        /// </summary>
        private void SWWindow_LocationChanged(object? sender, EventArgs e)
        {
            try
            {
                if (this.IsVisible)
                {
                    UpdateToolWndPosition();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Same rule as the move handler: the tool window follows only while the dialog is visible.
        /// </summary>
        private void SWWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (this.IsVisible)
                {
                    UpdateToolWndPosition();
                }
            }
            catch
            {

            }
        }
        
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ButtonState == MouseButtonState.Pressed && !toolWnd.bHoveringLeftGrid && !toolWnd.bHoveringRightGrid)
                    this.DragMove();
            }
            catch (Exception ex)
            {
                
            }
        }

        private void SWWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // NewValue is a boxed bool, read here through its text. The tool window is shown
                // only once SWWindow_Loaded has made this dialog its owner; otherwise it is
                // hidden.
                if (bool.Parse(e.NewValue.ToString() ?? "false") && toolWnd.Owner == this)
                {
                    this.Activate();
                    toolWnd.Show();
                    UpdateToolWndPosition();
                }
                else
                {
                    toolWnd.Hide();
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Refreshes the cached scale and repositions only when the scale actually changed.
        /// </summary>
        private void SWWindow_DpiChanged(object sender, DpiChangedEventArgs e)
        {
            try
            {
                double newDpi = GetDpiFromVisual(this);
                if (Math.Abs(newDpi - dpiScale) < 0.00001) return;
                dpiScale = newDpi;
                UpdateToolWndPosition();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Makes the tool window the same size as ThumbLayout and places its top-left corner at the
        /// layout's screen position. PointToScreen gives device pixels, so the result is divided by
        /// the scale: at 150% a point at (300, 150) px becomes Left 200, Top 100.
        /// </summary>
        public void UpdateToolWndPosition()
        {
            try
            {
                // 若主窗口未加载（如首次启动未完成加载），获取的 Source 为 null，需先判断
                PresentationSource source = PresentationSource.FromVisual(ThumbLayout);
                if (source == null) return;

                // 设置工具窗口宽高（参考当前逻辑，确保视频下方区域对齐）
                toolWnd.Width = ThumbLayout.ActualWidth;
                toolWnd.Height = ThumbLayout.ActualHeight;

                // 计算窗口坐标，确保无边框窗口精准对齐
                if (Math.Abs(dpiScale) > 0.001)
                {
                    Point pointInDevicePixels = ThumbLayout.PointToScreen(new Point(0, 0));
                    toolWnd.Left = pointInDevicePixels.X / dpiScale;
                    toolWnd.Top = pointInDevicePixels.Y / dpiScale;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Uses the X scale (M11) of the device transform; 144 DPI gives M11 1.5, so dpiX is 144
        /// and the method returns 1.5. Without a presentation source it returns 1.0.
        /// </summary>
        private double GetDpiFromVisual(Visual visual)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);
            double dpiX = 96.0;
            if (source?.CompositionTarget != null)
            {
                dpiX = 96.0 * source.CompositionTarget.TransformToDevice.M11;
            }
            return dpiX / 96.0; // 用X轴DPI作为标准（通常X/Y轴缩放一致）
        }
    }
}
