/*
 * Step view shown after a failed update. Its start button calls toUpdate again, here without the
 * killProcess call that the first step makes, and its close button ends the flow with finish(0).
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
    /// Retry.xaml 的交互逻辑
    /// </summary>
    public partial class Retry : UserControl
    {
        public Retry()
        {
            this.DataContext = UpdateVM.ins;
            InitializeComponent();
        }

        private void _onStartUpdateBtnClick(object sender, RoutedEventArgs e)
        {
            UpdateVM.ins.toUpdate();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateVM.ins.finish(0);
        }
    }
}
