/*
 * Keeps the floating control panel over the video in step with the shared PlayerModule singleton
 * and with user activity. Keyboard and mouse-button messages reach WndProc through a Win32 hook
 * added once the window has a handle; slider, buttons and mouse events arrive through XAML
 * handlers. Every path that counts as activity shows ControlPannel and restarts the one-shot
 * mouseTimer. When that timer fires and the pointer is idle outside VideoCtrlBase, the panel
 * collapses and the cursor is hidden. Short messages go through showToast, whose single timer
 * hides the toast 1.5 s after the latest call.
 */
using UICore;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace PelbeZa.View
{
    /// <summary>
    /// ToolWin.xaml 的交互逻辑
    /// </summary>
    public partial class ToolWin : Window
    {
        /// <summary>
        /// Tick count of the last accepted item switch. Arrow keys and the page buttons share it,
        /// so a key switch also delays a button switch and the reverse.
        /// </summary>
        private long _lLastSwitchClickTime = 0;
        /// <summary>
        /// Idle timer for hiding the panel: 3000 ms, one-shot, restarted by Stop then Start on each
        /// bit of activity.
        /// </summary>
        private Timer mouseTimer = new Timer(3000);
        /// <summary>
        /// Last pointer position seen as activity. MouseTimerElapsed hides the panel only while the
        /// pointer is still here.
        /// </summary>
        private Point mouseOldPoint = new Point(0, 0);

        public ToolWin()
        {
            // Set before InitializeComponent so the XAML bindings resolve against the player
            // singleton from the start.
            DataContext = module.PlayerModule.Instance;
            InitializeComponent();

            // One-shot, so the timer fires once per activity burst and is never left running on a
            // repeat cycle.
            this.mouseTimer.AutoReset = false;
            this.mouseTimer.Elapsed += MouseTimerElapsed;
            this.Loaded += (s, e) =>
            {
                try
                {
                    // Loaded can fire again, and this check keeps the hook from being added twice.
                    if (null == source)
                    {
                        source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
                        if (null != source)
                        {
                            // From here on, every message sent to this window's handle also passes
                            // through WndProc.
                            source.AddHook(new HwndSourceHook(WndProc));
                        }
                    }
                }
                catch
                {

                }
            };
        }

        private long lProgressValue = 0;
        private HwndSource source;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_LEFT = 0x25;
        private const int VK_RIGHT = 0x27;
        private const int VK_DOWN = 0x28;
        private const int VK_UP = 0x26;
        private const int VK_SPACE = 0x20;
        private const int VK_ESCAPE = 0x1B;
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "UnregisterHotKey")]
        private static extern bool UnregisterHotKey([System.Runtime.InteropServices.In] IntPtr hWnd, [System.Runtime.InteropServices.In] int id);

        /// <summary>
        /// Reacts to WM_KEYDOWN and to left or right button-down before WPF handles them. Any key
        /// that gets past the arrow-key throttle ends with the panel shown and the idle timer
        /// restarted.
        /// </summary>
        public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (WM_KEYDOWN == msg)
            {
                // For WM_KEYDOWN, wParam carries the virtual-key code.
                int code = wParam.ToInt32();
                string toast;
                switch (code)
                {
                    case VK_SPACE:
                        // Space toggles play state only for VIDEO items: Play goes to pause, Pause
                        // goes to resume, Stop goes to replay. Other states and item types are
                        // ignored.
                        if (null != module.PlayerModule.Instance.CurrentItem &&
                            module.PlayerModule.Instance.CurrentItem.iType == module.PlayerHelper.PLAY_TYPE.VIDEO)
                        {
                            if (module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Play)
                            {
                                module.PlayerModule.Instance.ToPause();
                            }
                            else if (module.PlayerModule.Instance.Statu ==
                                module.PlayerModule.PlayerStatu.Pause)
                            {
                                module.PlayerModule.Instance.ToResume();
                            }
                            else if (module.PlayerModule.Instance.Statu ==
                                module.PlayerModule.PlayerStatu.Stop)
                            {
                                module.PlayerModule.Instance.ToReplay();
                            }
                        }
                        break;
                    case VK_LEFT:
                        {
                            // Throttles switching to one per second. The early return also skips
                            // the panel reveal and timer restart below. Example: presses 600 ms
                            // apart switch only once.
                            if (TimeSpan.FromTicks(DateTime.Now.Ticks - _lLastSwitchClickTime)
                                .TotalMilliseconds < 1000)
                            {
                                return IntPtr.Zero;
                            }

                            // Stamped before the switch, so a slow SwitchItem still blocks presses
                            // that arrive during it.
                            _lLastSwitchClickTime = DateTime.Now.Ticks;
                            toast = module.PlayerModule.Instance?.
                                SwitchItem(module.PlayerModule.SWITCH_TYPE.Forword);
                            if (!string.IsNullOrEmpty(toast))
                            {
                                showToast(toast);
                            }
                            // Resets the idle baseline to the current pointer position, so an
                            // unmoved pointer still counts as idle when the timer fires.
                            mouseOldPoint = Mouse.GetPosition(this);
                        }
                        break;
                    case VK_RIGHT:
                        {
                            if (TimeSpan.FromTicks(DateTime.Now.Ticks - _lLastSwitchClickTime)
                                .TotalMilliseconds < 1000)
                            {
                                return IntPtr.Zero;
                            }

                            _lLastSwitchClickTime = DateTime.Now.Ticks;
                            toast = module.PlayerModule.Instance?.
                                SwitchItem(module.PlayerModule.SWITCH_TYPE.Next);
                            if (!string.IsNullOrEmpty(toast))
                            {
                                showToast(toast);
                            }
                            mouseOldPoint = Mouse.GetPosition(this);
                        }
                        break;
                    case VK_UP:
                        if (null != module.PlayerModule.Instance.CurrentItem &&
                            module.PlayerModule.Instance.CurrentItem.iType == module.PlayerHelper.PLAY_TYPE.VIDEO)
                        {
                            // Steps by 5, for example 40 → 45. The toast reads the property back,
                            // so it shows whatever value PlayerModule stored.
                            module.PlayerModule.Instance.iVolume += 5;
                            showToast($"{module.PlayerModule.Instance.iVolume}%");
                        }
                        break;
                    case VK_DOWN:
                        if (null != module.PlayerModule.Instance.CurrentItem &&
                            module.PlayerModule.Instance.CurrentItem.iType == module.PlayerHelper.PLAY_TYPE.VIDEO)
                        {
                            module.PlayerModule.Instance.iVolume -= 5;
                            showToast($"{module.PlayerModule.Instance.iVolume}%");
                        }
                        break;
                    case VK_ESCAPE:
                        {
                            // Escape only leaves full screen and does nothing in windowed mode.
                            if (module.PlayerModule.Instance.bIsFullScreen)
                            {
                                (Application.Current.MainWindow as MainWindow)?.
                                    toExitFullScreenClicked();
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Any key press counts as activity. The panel appears and the 3 s countdown starts
                // over.
                ControlPannel.Visibility = Visibility.Visible;
                mouseTimer.Stop();
                mouseTimer.Start();
            }
            else if(WM_LBUTTONDOWN == msg || WM_RBUTTONDOWN == msg)
            {
                // A click shows the panel and restarts the countdown, the same as a key press.
                if (ControlPannel.Visibility != Visibility.Visible)
                {
                    ControlPannel.Visibility = Visibility.Visible;
                }
                mouseTimer.Stop();
                mouseTimer.Start();
            }
            // handled is never set to true, so WPF still processes every message after this hook.
            return IntPtr.Zero;
        }

        private async void OnClickForwardPage(object sender, RoutedEventArgs e)
        {
            // Buttons use a 1500 ms gate against the shared stamp. Example: a key switch at t
            // followed by a click at t+1200 ms is ignored.
            if (TimeSpan.FromTicks(DateTime.Now.Ticks - _lLastSwitchClickTime).TotalMilliseconds > 1500)
            {
                _lLastSwitchClickTime = DateTime.Now.Ticks;
                // SwitchItem runs on a worker task. showToast wraps its UI work in
                // UIHelper.InvokeOnUIAsync, so it is called from here.
                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var toast = module.PlayerModule.Instance?.
                        SwitchItem(module.PlayerModule.SWITCH_TYPE.Forword);
                    if (!string.IsNullOrEmpty(toast))
                    {
                        showToast(toast);
                    }
                });
            }
        }

        private async void OnClickNextPage(object sender, RoutedEventArgs e)
        {
            if (TimeSpan.FromTicks(DateTime.Now.Ticks - _lLastSwitchClickTime).TotalMilliseconds > 1500)
            {
                _lLastSwitchClickTime = DateTime.Now.Ticks;
                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var toast = module.PlayerModule.Instance?.
                        SwitchItem(module.PlayerModule.SWITCH_TYPE.Next);
                    if (!string.IsNullOrEmpty(toast))
                    {
                        showToast(toast);
                    }
                });
            }
        }

        private void ProgressSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // The cast truncates the slider's double value, for example 12.9 → 12.
                lProgressValue = (long)ProgressSlider.Value;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pushes playback progress into the slider. It skips the update while the user drags or
        /// hovers over the slider, so the thumb does not jump away from the user.
        /// </summary>
        public void UpdateProcess(long lProcess)
        {
            if (bUserPressingSlider || bSliderHover)
            {
                return;
            }
            UIHelper.InvokeOnUIAsync(() =>
            {
                // The state is checked again on the UI side because hover or the button state can
                // change between queuing this work and running it.
                if (Mouse.LeftButton == MouseButtonState.Pressed &&
                    bSliderHover)
                {
                    return;
                }
                ProgressSlider.Value = lProcess;
            });
        }

        private void ProgressSlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Seeks only when the button is released, using the value the slider shows at that
            // moment.
            module.PlayerModule.Instance.SetPosition((long)ProgressSlider.Value);
        }

        /// <summary>
        /// True between DragStarted and DragCompleted on the slider thumb. UpdateProcess reads it.
        /// </summary>
        bool bUserPressingSlider = false;

        private void ProgressSlider_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            bUserPressingSlider = true;
        }

        private void ProgressSlider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            bUserPressingSlider = false;
        }

        /// <summary>
        /// True while the pointer is over the slider. UpdateProcess reads it to hold back progress
        /// updates.
        /// </summary>
        bool bSliderHover = false;
        private void SliderMouseEntryEvent(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bSliderHover = true;
        }

        private void SliderMouseLeaveEvent(object sender, MouseEventArgs e)
        {
            bSliderHover = false;
        }

        /// <summary>
        /// Resumes from Pause or replays from Stop. In any other state the click does nothing.
        /// </summary>
        private void ClickPlay(object sender, RoutedEventArgs e)
        {
            try
            {
                if (module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Pause)
                {
                    module.PlayerModule.Instance?.ToResume();
                }
                else if (module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Stop)
                {
                    module.PlayerModule.Instance?.ToReplay();
                }
            }
            catch
            {
            }
        }

        private void ClickPause(object sender, RoutedEventArgs e)
        {
            try
            {
                module.PlayerModule.Instance?.ToPause();
            }
            catch
            {
            }
        }

        private void ClickStop(object sender, RoutedEventArgs e)
        {
            try
            {
                module.PlayerModule.Instance?.ToStop();
            }
            catch
            {
            }
        }

        private void ClickReplay(object sender, RoutedEventArgs e)
        {
            try
            {
                module.PlayerModule.Instance?.ToReplay();
            }
            catch
            {
            }
        }

        private void ClickReflash(object sender, RoutedEventArgs e)
        {
            try
            {
                module.PlayerModule.Instance?.ToReflash();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tick count of the last speed change that was applied. It is shared by the lower and
        /// higher speed buttons.
        /// </summary>
        private long lChangeSpeedClick = 0;
        private void ClickLowSpeed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Pause ||
                    module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Play)
                {
                    // Speed changes are limited to one per 1500 ms, and only while playing or
                    // paused.
                    if (TimeSpan.FromTicks(DateTime.Now.Ticks - lChangeSpeedClick).TotalMilliseconds > 1500)
                    {
                        // Requires the playback position to be past 1.
                        if (module.PlayerModule.Instance.lPosition > 1)
                        {
                            module.PlayerModule.Instance.SubPlaySpeed();
                            showToast($"{module.PlayerModule.Instance.iPlayCurrentSpeed}倍速");
                            // Stamped only after a change is applied, so a blocked click does not
                            // restart the 1500 ms wait.
                            lChangeSpeedClick = DateTime.Now.Ticks;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void ClickHeightSpeed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Pause ||
                    module.PlayerModule.Instance.Statu == module.PlayerModule.PlayerStatu.Play)
                {
                    if (TimeSpan.FromTicks(DateTime.Now.Ticks - lChangeSpeedClick).TotalMilliseconds > 1500)
                    {
                        if(module.PlayerModule.Instance.lPosition > 1)
                        {
                            module.PlayerModule.Instance.AddPlaySpeed();
                            showToast($"{module.PlayerModule.Instance.iPlayCurrentSpeed}倍速");
                            lChangeSpeedClick = DateTime.Now.Ticks;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the tool window back into place over the main window before showing the panel.
        /// </summary>
        private void Grid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow)?.UpdateToolWndPosition();
            ControlPannel.Visibility = Visibility.Visible;
        }

        private void Grid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hidden keeps the panel's layout space, while the idle timer uses Collapsed.
            ControlPannel.Visibility = Visibility.Hidden;
        }

        private void Grid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Only a real change of position counts as activity, so a MouseMove event at the same
            // point leaves the idle countdown running.
            if (mouseOldPoint != Mouse.GetPosition(this))
            {
                if (ControlPannel.Visibility != Visibility.Visible)
                {
                    ControlPannel.Visibility = Visibility.Visible;
                }
                // Restores the cursor that MouseTimerElapsed hid.
                if (null != Mouse.OverrideCursor)
                {
                    Mouse.OverrideCursor = null;
                }
                // Restarts the one-shot 3 s countdown from this move.
                mouseTimer.Stop();
                mouseTimer.Start();
                mouseOldPoint = Mouse.GetPosition(this);
            }
        }

        /// <summary>
        /// Runs on a timer thread, so all panel and cursor work is queued through
        /// UIHelper.InvokeOnUIAsync.
        /// </summary>
        private void MouseTimerElapsed(object sender, ElapsedEventArgs e)
        {
            mouseTimer.Stop();
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    try
                    {
                        var mousePoint = Mouse.GetPosition(VideoCtrlBase);
                        Rect rc = new Rect(0, 0, VideoCtrlBase.ActualWidth, VideoCtrlBase.ActualHeight);
                        // Hides only when the pointer is outside VideoCtrlBase and has not moved
                        // since the last recorded activity. Otherwise the panel stays as it is
                        // until the next activity restarts the timer.
                        if (!rc.Contains(mousePoint) && mouseOldPoint == Mouse.GetPosition(this))
                        {
                            if (ControlPannel.Visibility == Visibility.Visible)
                            {
                                // Collapsed removes the panel from layout. The cursor is hidden
                                // too, and Grid_MouseMove brings both back.
                                ControlPannel.Visibility = Visibility.Collapsed;
                            }
                            if (Mouse.OverrideCursor != Cursors.None)
                            {
                                Mouse.OverrideCursor = Cursors.None;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });

            }
            catch
            {
            }
        }

        private void toMuteClicked(object sender, RoutedEventArgs e)
        {
            module.PlayerModule.Instance.bMute = true;
        }

        private void toShoundClicked(object sender, RoutedEventArgs e)
        {
            module.PlayerModule.Instance.bMute = false;
        }

        private void volumeCtrl_UserSlideValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            module.PlayerModule.Instance.iVolume = (int)e.NewValue;

            showToast($"{module.PlayerModule.Instance.iVolume}%");
        }

        /// <summary>
        /// Created lazily on the first toast and reused for every later one.
        /// </summary>
        private System.Timers.Timer _toastTimer = null;
        private void showToast(string sToast)
        {
            UIHelper.InvokeOnUIAsync(() =>
            {
                Toast.Text = sToast;

                // The timer is built only once, so its Elapsed handler is attached just once.
                if (null == _toastTimer)
                {
                    _toastTimer = new System.Timers.Timer();
                    _toastTimer.Interval = TimeSpan.FromSeconds(1.5).TotalMilliseconds;
                    _toastTimer.Elapsed += (s, e) =>
                    {
                        // A System.Timers.Timer repeats by default, so the handler stops it to
                        // make each toast hide exactly once.
                        _toastTimer.Stop();
                        UIHelper.InvokeOnUIAsync(() =>
                        {
                            ToastCtrl.Visibility = Visibility.Collapsed;
                        });
                    };
                }
                ToastCtrl.Visibility = Visibility.Visible;
                // Restarting on every call keeps the toast up for 1.5 s after the latest message.
                // Example: toasts at 0 s and 1.0 s are hidden at 2.5 s.
                _toastTimer?.Stop();
                _toastTimer?.Start();
            });
        }

        private void toFullScreenClicked(object sender, RoutedEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow)?.toFullScreenClicked();
        }

        private void toExitFullScreenClicked(object sender, RoutedEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow)?.toExitFullScreenClicked();
        }

        private void toFullScreenClicked(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click toggles full screen.
            if (e.ClickCount == 2)
            {
                var mousePoint = Mouse.GetPosition(VideoCtrlBase);
                Rect rc = new Rect(0, 0, VideoCtrlBase.ActualWidth, VideoCtrlBase.ActualHeight);
                // Double-clicks inside VideoCtrlBase are ignored. Outside it, the click enters or
                // leaves full screen depending on bIsFullScreen.
                if (!rc.Contains(mousePoint))
                {
                    if (module.PlayerModule.Instance.bIsFullScreen)
                    {
                        (Application.Current.MainWindow as MainWindow)?.
                            toExitFullScreenClicked();
                    }
                    else
                    {
                        (Application.Current.MainWindow as MainWindow)?.
                            toFullScreenClicked();
                    }
                }
            }
        }
    }
}
