/*
 * Code-behind for the title bar. It handles login and logout, the message view, a settings popup
 * with minimize and close behaviour radios, help, about, update refresh and feedback. It also
 * shows a hover popup over the avatar button. The popup uses two 300 ms System.Timers timers that
 * fire on pool threads: entering the avatar starts delayShowTimer, and its tick shows the popup
 * through the dispatcher and starts hidePupupTimer. The bEnterAvatarBtn and bInPopup flags are
 * shared between the UI and timer threads, so they are checked again on the dispatcher before
 * anything changes. The MainVM comes from DataContext on Loaded, so handlers that run earlier see
 * null.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Voco.ViewModel;
using LORREVIA;
using UICore;
using UICore.Buttons;
using Voco.Shared.Log;
using Voco.Shared.UIComponent;
using Voco.Shared;
using System.Security.Principal;

namespace Voco.Pages.Title
{
    /// <summary>
    /// TitleView.xaml 的交互逻辑
    /// </summary>
    public partial class TitleView : UserControl
    {
        private MainVM vm;
        /// <summary>
        /// AutoReset is left on, but its Elapsed handler stops it first, so each start gives one
        /// tick.
        /// </summary>
        private System.Timers.Timer delayShowTimer;
        /// <summary>
        /// Keeps ticking every 300 ms until a tick finds the pointer over neither the avatar nor
        /// the popup.
        /// </summary>
        private System.Timers.Timer hidePupupTimer;
        /// <summary>
        /// Created on the first show and then reused; it is hidden, not closed.
        /// </summary>
        private UserInfoPopupWnd wndPupup = null;

        /// <summary>
        /// Set on mouse enter and cleared on leave on the UI thread; the timer threads read it.
        /// </summary>
        private bool bEnterAvatarBtn = false;

        public TitleView()
        {
            InitializeComponent();

            this.Loaded += TitleView_Loaded;

            try
            {
                this.delayShowTimer = new System.Timers.Timer();
                this.delayShowTimer.Interval = 300;
                this.delayShowTimer.Elapsed += this.DelayShowTimer_Elapsed;

                this.hidePupupTimer = new System.Timers.Timer();
                this.hidePupupTimer.Interval = 300;
                this.hidePupupTimer.Elapsed += this.HidePupupTimer_Elapsed;
            }
            catch { }
            
        }

        private void TitleView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.vm = this.DataContext as MainVM;
            }
            catch
            {
            }
        }


        private void Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Login_Click returns early on a null vm; Logout_Click has no such check, so a
                // null vm there ends in the swallowed exception.
                if (this.vm == null)
                {
                    return;
                }

                this.vm.ShowLoginWnd(Window.GetWindow(this));

                vm.ReportEvent("usr/click/top_login", "点击顶部导航/登录");
            }
            catch
            {
            }

        }


        private void Logout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.vm.DoLogout();
            }
            catch
            {
            }
        }

        private void HidePupupTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // A cheap first check on the timer thread skips dispatching while the popup must
                // stay. The check is repeated inside, because the pointer may come back before the
                // dispatched call runs.
                if (this.bEnterAvatarBtn == false
                    && this.wndPupup != null
                    && this.wndPupup.bInPopup == false)
                {
                    Application.Current.Dispatcher.InvokeAsync(() => {
                        try
                        {
                            if (this.bEnterAvatarBtn == false
                                && this.wndPupup != null
                                && this.wndPupup.bInPopup == false)
                            {
                                if (this.wndPupup != null && this.wndPupup.IsVisible == true)
                                {
                                    this.wndPupup.Visibility = Visibility.Hidden;

                                }

                                // The timer stops only when the hide condition holds, so it keeps
                                // polling while the pointer stays on the avatar or the popup.
                                this.hidePupupTimer.Stop();
                            }
                        }
                        catch { }
                    });
                }
            }
            catch
            { }
            
        }


        private void DelayShowTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopped first so that one mouse enter gives at most one show attempt.
                this.delayShowTimer.Stop();

                // If the pointer left the avatar within the 300 ms and is not over the popup,
                // nothing is shown.
                if (this.bEnterAvatarBtn == true
                    || (this.wndPupup != null && this.wndPupup.bInPopup == true))
                {
                    Application.Current.Dispatcher.InvokeAsync(() => {
                        try
                        {
                            if (this.bEnterAvatarBtn == true || (this.wndPupup != null && this.wndPupup.bInPopup == true))
                            {
                                if (this.wndPupup == null)
                                {
                                    this.wndPupup = new UserInfoPopupWnd();
                                    this.wndPupup.Owner = Window.GetWindow(this);
                                    this.wndPupup.DataContext = this.vm;

                                }

                                if (this.wndPupup.IsVisible == false)
                                {
                                    // The screen point is in device pixels, so it is divided by
                                    // the DPI scale to get WPF units. At scale 1.5, an avatar at
                                    // (1500, 40) gives (1000, 26.67), so Left is 866 and Top is
                                    // 58.67.
                                    Point p = btnAvatar.PointToScreen(new Point(0, 0));
                                    double scale = DPIHelper.GetDpiScale();

                                    this.wndPupup.Left = (p.X / scale) - 134;
                                    this.wndPupup.Top = (p.Y / scale) + 32;
                                    this.wndPupup.Show();

                                    // The user info is refreshed each time the popup becomes
                                    // visible.
                                    this.vm?.CheckUpdateUserInfo();
                                }

                                // Only one hide timer runs at a time, started after the popup is
                                // shown.
                                if (hidePupupTimer.Enabled == false)
                                {
                                    this.hidePupupTimer.Start();
                                }

                            }

                        }
                        catch { }
                    });                
                }
            }
            catch
            { }
        }

        private void btnAvatar_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                this.bEnterAvatarBtn = true;
                // Entering again during the pending 300 ms does not restart the delay.
                if (this.delayShowTimer.Enabled == false)
                {
                    this.delayShowTimer.Start();
                }

            }
            catch
            { }

            
        }

        private void btnAvatar_MouseLeave(object sender, MouseEventArgs e)
        {
            // No timer is started here; the hide timer's next tick picks up the cleared flag.
            this.bEnterAvatarBtn = false;
        }


        private void FXLIconButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.ReportEvent("usr/click/top_mess", "点击顶部导航/消息");
                vm.iViewMode = (int)ViewModeType.IMView;
            }
            catch { }
            
        }

        private void OnSettingClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opening the popup raises SettingPopUp_OnOpened, which syncs the radios; the
                // title red point is cleared on the first open.
                SettingPopUp.IsOpen = true;
                //主面板红点显示
                if (vm.UpdateVM.bTitleShowRedPoint)
                {
                    vm.UpdateVM.bTitleShowRedPoint = false;
                }
            }catch { }
           
        }

        private void SettingPopUp_OnOpened(object sender, EventArgs e)
        {
            try
            {
                // Mode 0 maps to the taskbar or exit radio and 1 to the tray radio; any other
                // value leaves both radios unchecked.
                this.MinTaskBarRadio.IsChecked = vm.appSetting.MinShowMode == 0;
                this.MinTrayRadio.IsChecked = vm.appSetting.MinShowMode == 1;
                this.CloseExitRadio.IsChecked = vm.appSetting.CloseShowMode == 0;
                this.CloseTrayRadio.IsChecked = vm.appSetting.CloseShowMode == 1;
            }
            catch { }
        }

        /// <summary>
        /// A chosen radio is written back and saved; OnOpened checking the current one saves the
        /// same value again.
        /// </summary>
        private void MinShowRadio_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tray radio stores 1; any other sender stores 0.
                vm.appSetting.MinShowMode = sender == this.MinTrayRadio ? 1 : 0;
                vm.appSetting.Save();
            }
            catch { }
        }

        private void CloseShowRadio_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.appSetting.CloseShowMode = sender == this.CloseTrayRadio ? 1 : 0;
                vm.appSetting.Save();
            }
            catch { }
        }

        private void OnHelpClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SettingPopUp.IsOpen = false;

                ProcessStartInfo processStartInfo = new ProcessStartInfo() { FileName = "https://help.example/guide/pc/index.html#diySetTab=7", UseShellExecute = true };
                Process.Start(processStartInfo);
            }
            catch (Exception ex)
            {

            }
        }

        private void OnAboutClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SettingPopUp.IsOpen = false;
                // The about dialog is modal and owned by the main window.
                Window dialog = new AboutDialog();
                dialog.Owner = vm.MainWnd;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {

            }
        }

        private void RefreshItemCtrl_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SettingPopUp.IsOpen = false;

                //主面板红点隐藏
                if (vm.UpdateVM.bShowRedPoint)
                {
                    // The red point is cleared before the update request, so it stays hidden even
                    // if the request fails.
                    vm.UpdateVM.bShowRedPoint = false;
                }

                vm.UpdateVM.ReqUpdateInfo(true);
            }
            catch { }
        }

        private void OnFeedbackClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SettingPopUp.IsOpen = false;
                // The dialog gets the same MainVM and blocks until it closes; the feedback request
                // itself finishes on its own thread.
                Window dialog = new FeedbackDialog(vm);
                dialog.Owner = vm.MainWnd;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {

            }
        }
      


        private void Grid_MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clicking empty title space moves focus onto focusBtn, so focus leaves whatever
                // element held it.
                if (focusBtn.IsFocused == false && focusBtn.IsKeyboardFocused == false)
                    focusBtn.Focus();
            }
            catch { }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.vm == null)
                {
                    return;
                }

                // The URL opens through the shell; a failure is logged at Info level instead of
                // being shown.
                if(string.IsNullOrEmpty(this.vm.sYOWAUrl) == false)
                {
                    Process.Start(new ProcessStartInfo() { FileName = this.vm.sYOWAUrl, UseShellExecute = true });
                }
            }
            catch (Exception err)
            {
                Voco.Shared.Log.Utils.Info("MainWindow", err.Message, Voco.Shared.Log.Utils.LogCategory.YYGuanJia);

            }
             
        }

    }
}
