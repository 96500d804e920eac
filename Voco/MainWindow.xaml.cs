using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using UICore;
using Voco.Models;
using Voco.ViewModel;

namespace Voco
{
    /// <summary>
    /// The main window. Minimise and close follow appSetting: MinShowMode 1 and CloseShowMode 1
    /// hide it to the tray, whose icon brings it back (double click) or exits the client.
    /// </summary>
    public partial class MainWindow : SWWindow
    {
        private MainVM vm;
        private NotifyIcon trayIcon;

        public MainWindow(MainVM mainvm)
        {
            InitializeComponent();
            DataContext = vm = mainvm;
            TextView.ActionShowPopup = VoiceView.ActionShowPopup = ShowUserPopup;
            StateChanged += MainWindow_StateChanged;
        }

        /// <summary>
        /// The member menu for a message's sender (sender is the avatar button): the room's member
        /// when the member list holds it, otherwise one made from the message.
        /// </summary>
        private void ShowUserPopup(object sender, RoutedEventArgs e)
        {
            var msg = (TRoomMsg)((FrameworkElement)sender).DataContext;
            UserPopup.Tag = vm.DataVM.CurRoom.vRoomUser.FirstOrDefault(x => x.lUid == msg.lUid)
                ?? new TRoomUser() { lUid = msg.lUid, sNick = msg.sNick, sAvatar = msg.sAvatar };
            UserPopup.PlacementTarget = (UIElement)sender;
            UserPopup.IsOpen = true;
        }

        /// <summary>
        /// A channel of the room's list: opens it (a voice channel is joined).
        /// </summary>
        private void OnChannelClick(object sender, RoutedEventArgs e)
        {
            vm.DataVM.JumpRoomChannel(((TChannelData)((FrameworkElement)sender).DataContext).lChannelId);
        }

        /// <summary>
        /// Wheel down at the end of the community post list (newest first) asks the channel for older posts.
        /// </summary>
        private void SocietyList_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            var scrollViewer = UIHelper.GetScrollViewer(SocietyList);
            if (scrollViewer != null && e.Delta < 0 && scrollViewer.VerticalOffset >= scrollViewer.ScrollableHeight)
            {
                vm.DataVM.CurRoom.CurChannel.TCSociety?.IncreameMsg(vm, vm.DataVM.lCurRoomId, vm.DataVM.CurRoom.lCurChannelId);
            }
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized && vm.appSetting?.MinShowMode == 1)
            {
                HideToTray();
            }
        }

        protected override void OnCloseButtonClicked()
        {
            if (vm.appSetting?.CloseShowMode == 1)
                HideToTray();
            else
                Close();
        }

        private void HideToTray()
        {
            if (trayIcon == null)
            {
                trayIcon = new NotifyIcon() { Icon = System.Drawing.SystemIcons.Application, Text = Title };
                trayIcon.ContextMenuStrip = new ContextMenuStrip();
                trayIcon.ContextMenuStrip.Items.Add("退出", null, (s, e) => Close());
                trayIcon.DoubleClick += (s, e) =>
                {
                    trayIcon.Visible = false;
                    Show();
                    WindowState = WindowState.Normal;
                    Activate();
                };
            }
            trayIcon.Visible = true;
            Hide();
        }

        protected override void OnClosed(EventArgs e)
        {
            trayIcon?.Dispose();
            base.OnClosed(e);
        }
    }
}
