/*
 * Hosts the player's main window and keeps a separate tool window laid exactly over the
 * toolWinBase element. The constructor binds to PlayerModule, shares the tool window with it,
 * loads the startup playlist and connects the pipe. SWWindow_Loaded then hooks the raw window
 * procedure, makes the tool window owned by this one and positions it. Moves, resizes, DPI changes
 * and full-screen switches all end in UpdateToolWndPosition, while show and hide messages are
 * mirrored onto the tool window. Size, position and state persist through Settings, saved on
 * closing and restored in the constructor.
 */
using System;
using System.Windows;
using UICore;
using PelbeZa.View;
using PelbeZa.module;
using PelbeZa.module.Pipe;
using System.Threading.Tasks;
using Lorrevia.Shared.Log;
using Lorrevia.Shared;
using Mpv.NET.Player;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace PelbeZa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(StartupEx startup)
        {
            this.DataContext = PlayerModule.Instance;
            toolWin = new View.ToolWin();
            PlayerModule.Instance.toolWin = toolWin;
            // Subscribed before InitializeComponent, which raises Initialized; Show is routed
            // through a background task and UICore.UIHelper.InvokeOnUIAsync rather than being
            // called inside the constructor.
            this.Initialized += (s, e) => 
            {
                var task = Task.Factory.StartNew(() =>
                {
                    UICore.UIHelper.InvokeOnUIAsync(() =>
                    {
                        this.Show();
                    });
                });
            };
            restoneWindowsState();
            InitializeComponent();
            if (!string.IsNullOrEmpty(startup.wndInfo.sTittle))
            {
                this.Title = startup.wndInfo.sTittle;
            }
            PlayerModule.Instance.SetPlayList(startup.vPlayFile, false);
            PipeModule.Instance.Connect(startup.sPipeName);
        }

        #region api
        [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern long GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

        [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool AttachThreadInput(long idAttach, long idAttachTo, bool fAttach);

        #endregion
        #region windows生命周期
        /// <summary>
        /// Last measured DPI scale, 1.0 at 96 DPI; it starts at 0, so the check in SWWindow_Loaded
        /// always records the first real value.
        /// </summary>
        double dpiScale = 0;
        private ToolWin? toolWin = null;
        // get DPI value of the current scren 
        /// Receives a Visual parameter and returns the Scaling factor
        /// for the the current DPI
        /// Visual Element from the main UI
        /// Scale factor
        private double GetDpiFromVisual(System.Windows.Media.Visual visual)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);

            // Falls back to 96 DPI, a scale of 1.0, when the visual has no presentation source
            // yet. At 144 DPI, M11 is 1.5, DpiX becomes 144 and the method returns 1.5.
            double DpiX = 96;
            if (source?.CompositionTarget != null)
            {
                DpiX = 96 * source.CompositionTarget.TransformToDevice.M11;
            }

            return DpiX / 96.0;
        }

        private void SWWindow_DpiChanged(object sender, DpiChangedEventArgs e)
        {
            double newDpi = GetDpiFromVisual(this);
            // Changes under 0.00001 count as floating-point noise and skip repositioning.
            if (Math.Abs(newDpi - dpiScale) < 0.00001)
            {
                return; 
            }
            
            dpiScale = newDpi;
            UpdateToolWndPosition();
        }

        /// <summary>
        /// WM_SHOWWINDOW carries 1 in wParam when the window is being shown and 0 when it is being
        /// hidden.
        /// </summary>
        const int WM_WINDOWPOSCHANGED = 0x0047;
        const int WM_SHOWWINDOW = 0x18;
        const int WM_SIZE = 0x0005;
        /// <summary>
        /// Installed on this window's HwndSource in SWWindow_Loaded; it mirrors position and
        /// visibility onto the tool window, then forwards every message to toolWin.WndProc even
        /// when the mirroring threw.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                if (msg == WM_WINDOWPOSCHANGED || msg == WM_SIZE)
                {
                    UpdateToolWndPosition();
                }
                else if (msg == WM_SHOWWINDOW)
                {
                    if ((int)wParam == 0x01)
                    {
                        toolWin.Show();
                    }
                    else
                    {
                        toolWin.Hide();
                    }
                }
            }
            catch { }
            toolWin?.WndProc(hwnd, msg, wParam, lParam, ref handled);
            return IntPtr.Zero;
        }

        private HwndSource? source = null;
        private void SWWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (source == null)
                {
                    source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
                    source?.AddHook(WndProc); //使用增加窗口消息处理函数
                }
                double newDpi = GetDpiFromVisual(this);
                if (Math.Abs(newDpi - dpiScale) > 0.00001)
                {
                    dpiScale = newDpi;
                }
                // As owner, this window keeps the tool window above it and takes it along when
                // minimized or closed.
                toolWin.Owner = this;
                toolWin.Show();
                UpdateToolWndPosition();
            }
            catch { }
        }
        #region 窗体状态记录
        public void saveWindowState()
        {
            try
            {
                // The int casts truncate fractional values; WindowState is stored as its enum
                // integer.
                Settings.Default.window_size = new System.Drawing.Size((int)Width, (int)Height);
                Settings.Default.window_pos = new System.Drawing.Point((int)Left, (int)Top);
                Settings.Default.window_state = (int)WindowState;
                Settings.Default.Save();
            }
            catch { }
        }

        public void restoneWindowsState()
        {
            Width = Settings.Default.window_size.Width;
            Height = Settings.Default.window_size.Height;
            // Position is applied only when both coordinates are non-zero, so the default 0, 0
            // keeps the system placement, and a saved point such as (0, 200) is ignored too.
            if (Settings.Default.window_pos.X != 0 && Settings.Default.window_pos.Y != 0)
            {
                Left = Settings.Default.window_pos.X;
                Top = Settings.Default.window_pos.Y;
            }
            WindowState = (WindowState)Settings.Default.window_state;
        }

        #endregion

        private void SWWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The window is hidden before the player is disposed and the state saved;
                // Environment.Exit(0) then ends the process. A throw in any step skips every later
                // one, the exit included.
                this.Hide();
                PlayerModule.Instance?.Dispose();
                saveWindowState();
                toolWin.Close();
                toolWin = null;
                Environment.Exit(0);
            }
            catch { }
        }

        private void SWWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateToolWndPosition();
        }

        public void UpdateToolWndPosition()
        {
            try
            {
                // toolWinBase is the layout element whose screen area the tool window covers;
                // until it has a presentation source, PointToScreen would throw, so nothing moves.
                if (PresentationSource.FromVisual(toolWinBase) == null)
                {
                    return;
                }
                var source = PresentationSource.FromVisual(toolWin);
                if (source != null)
                {
                    // scW and scH reduce to the tool window's device scale factors M11 and M22.
                    // PointToScreen gives device pixels while Left and Top are device-independent,
                    // so at 150% a corner at pixel (300, 150) gives Left 200 and Top 100.
                    // ActualWidth and ActualHeight are already device-independent and are copied
                    // unchanged.
                    double scW = 96.0 * source.CompositionTarget.TransformToDevice.M11 / 96.0;
                    double scH = 96.0 * source.CompositionTarget.TransformToDevice.M22 / 96.0;
                    var pos = toolWinBase.PointToScreen(new System.Windows.Point(0, 0));
                    toolWin.Left = pos.X / scW;
                    toolWin.Top = pos.Y / scH;
                    toolWin.Width = toolWinBase.ActualWidth;
                    toolWin.Height = toolWinBase.ActualHeight;
                }
            }
            catch { }
        }

        #endregion
        #region 工具窗体
        private void toolWinBase_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (!toolWin.IsVisible)
                {
                    toolWin.Show();
                }
            }
            catch { }
        }

        #endregion

        public static void SetWindowToForegroundWithAttachThreadInput()
        {
            UICore.UIHelper.InvokeOnUIAsync(() =>
            {
                // Windows limits which threads may activate a window, so the foreground window's
                // thread input is attached to the main window's thread around Show and Activate,
                // then detached. As the arguments show, foreThread is the main window's thread and
                // appThread the foreground window's.
                var hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                var foreThread = GetWindowThreadProcessId(hWnd, IntPtr.Zero);
                var appThread = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
                AttachThreadInput(appThread, foreThread, true);
                if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Normal;
                }
                Application.Current.MainWindow.Show();
                Application.Current.MainWindow.Activate();
                AttachThreadInput(appThread, foreThread, false);

                // Switching Topmost on and straight off raises the window to the top of the
                // z-order without leaving it topmost.
                Application.Current.MainWindow.Topmost = true;
                Application.Current.MainWindow.Topmost = false;
            });
        }

        private void OnMiniClicked(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void OnMaxClicked(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private void OnRestoneClicked(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        private void OnCloseed(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Tittle_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Tittle_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double click on the title area toggles between maximized and normal; a minimized
            // window is left alone.
            if (e.ClickCount == 2)
            {
                if (WindowState == WindowState.Maximized)
                {
                    WindowState = WindowState.Normal;
                }
                else if(WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
            }
        }

        public void toFullScreenClicked()
        {
            if(!PlayerModule.Instance.bIsFullScreen)
            {
                PlayerModule.Instance.bIsFullScreen = true;
                this.ResizeMode = ResizeMode.NoResize;
                this.WindowStyle = WindowStyle.None;
                AllClientArea.Margin = new System.Windows.Thickness(0);
                // With the style now None, an already maximized window is set to Normal and then
                // maximized again, so the maximized bounds are recomputed for the borderless
                // style.
                if (WindowState == WindowState.Maximized)
                {
                    WindowState = WindowState.Normal;
                }
                WindowState = WindowState.Maximized;
                UpdateToolWndPosition();
            }
        }

        public void toExitFullScreenClicked()
        {
            if (PlayerModule.Instance.bIsFullScreen)
            {
                PlayerModule.Instance.bIsFullScreen = false;
                // Restores the 3-unit side and bottom margin and the bordered, resizable style
                // removed on entry, and always returns to Normal rather than to any earlier
                // maximized state.
                AllClientArea.Margin = new System.Windows.Thickness(3, 0, 3, 3);
                WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
                ResizeMode = System.Windows.ResizeMode.CanResize;
                WindowState = System.Windows.WindowState.Normal;
                Focus();
                UpdateToolWndPosition();
            }
        }
    }
}
