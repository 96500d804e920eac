/*
 * Progress view used for both the download and the uncompress steps, bound to the shared UpdateVM
 * instance. Its close button only hides the main window, without calling finish, so the view model
 * is left as it is.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Zenterix.UpdatePlugin.ViewModel;
namespace Zenterix.UpdatePlugin.Update.View
{
    /// <summary>
    /// UnCompress.xaml 的交互逻辑
    /// </summary>
    public partial class UnCompress : UserControl
    {
        public UnCompress()
        {
            this.DataContext = UpdateVM.ins;
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e) { Application.Current.MainWindow.Hide(); }
    }
}
