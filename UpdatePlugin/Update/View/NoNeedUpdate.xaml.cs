/*
 * Step view shown when no update is needed. It binds to the shared UpdateVM instance, and its
 * close button ends the flow with finish(0).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Zenterix.UpdatePlugin.ViewModel;
namespace Zenterix.UpdatePlugin.Update.View
{
    /// <summary>
    /// NoNeedUpdate.xaml 的交互逻辑
    /// </summary>
    public partial class NoNeedUpdate : UserControl
    {
        public NoNeedUpdate()
        {
            this.DataContext = UpdateVM.ins;
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateVM.ins.finish(0);
        }
    }
}
