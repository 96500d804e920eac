/*
 * First step view, bound to the shared UpdateVM instance. The start button calls killProcess
 * before toUpdate, and the close button ends the flow with finish(0).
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
    /// Prepare.xaml 的交互逻辑
    /// </summary>
    public partial class Prepare : UserControl
    {
        public Prepare()
        {
            this.DataContext = UpdateVM.ins;
            InitializeComponent();
        }

        private void _onStartUpdateBtnClick(object sender, RoutedEventArgs e)
        {
            // Keep this order: killProcess has to run before toUpdate begins the update.
            UpdateVM.ins.killProcess();
            UpdateVM.ins.toUpdate();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateVM.ins.finish(0);
        }
    }
}
