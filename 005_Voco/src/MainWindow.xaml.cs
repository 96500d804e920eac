using System;
using System.Windows;
using System.Windows.Forms;
using UICore;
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
            StateChanged += MainWindow_StateChanged;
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
