/*
 * Hosts the update dialog: it shows itself only after the shared images are loaded, paints its
 * background from them, and asks for confirmation before closing during the download step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Zenterix.UpdatePlugin.ViewModel;

namespace Zenterix.UpdatePlugin
{
    public partial class MainWindow : Window
    {
        private UpdateVM _updateVm;
        public string sUpdateBaseInfo { get; set; } = "";
        public string sSrcVersion { get; set; } = "";
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BK_Image.ImageSource = ImageHelper.Instance.QueryImage("ResUpdateBk");

        }


        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Confirmation is asked only while the view model reports the download step; any
                // other step, or no view model, closes at once.
                if (_updateVm != null && _updateVm.curStep == UpdateVM.UpdateStep.UPDATE_STEP_DOWNLOAD)
                {
                    if (MessageBox.Show("当前正在更新客户端，确定需要中断？", "更新提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        return;
                }

                // Any exception from the dialog or from Close is caught and ignored.
                Close();
            }
            catch (Exception)
            {
            }
        }

        internal async void ShowWindow()
        {
            // Awaiting Init before Show means Window_Loaded can find the background image.
            await ImageHelper.Instance.Init();
            Show();

        }
    }
}
