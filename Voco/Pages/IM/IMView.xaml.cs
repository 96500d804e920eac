/*
 * Code-behind for the IM page, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Voco.Pages.IM
{
    /// <summary>
    /// IMView.xaml 的交互逻辑
    /// </summary>
    public partial class IMView : UserControl
    {
        public IMView()
        {
            InitializeComponent();
        }
    }
}
