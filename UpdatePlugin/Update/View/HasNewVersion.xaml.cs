/*
 * Step view for an update that succeeded or a new version that is ready, bound to the shared
 * UpdateVM instance. Its close button ends the flow with finish(0). Its start button calls
 * killProcess and then startNewVersion, in that order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Zenterix.UpdatePlugin.Ui;
using Zenterix.UpdatePlugin.ViewModel;
namespace Zenterix.UpdatePlugin.Update.View
{
    /// <summary>
    /// HasNewVersion.xaml 的交互逻辑
    /// </summary>
    public partial class HasNewVersion : UserControl
    {
        public HasNewVersion()
        {
            // Setting DataContext before InitializeComponent lets the markup's bindings see the
            // view model as soon as they are created.
            this.DataContext = UpdateVM.ins;
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateVM.ins.finish(0);
        }

        private void _onStartUpdateBtnClick(object sender, RoutedEventArgs e)
        {
            UpdateVM.ins.killProcess();

            UpdateVM.ins.startNewVersion();
        }
    }
}
