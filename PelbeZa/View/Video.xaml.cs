/*
 * Binds the video control to the player singleton and passes PlayerHost's handle to the player
 * through SetWnd once initialization finishes.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelbeZa.View
{
    /// <summary>
    /// Video.xaml 的交互逻辑
    /// </summary>
    public partial class Video : UserControl
    {
        public Video()
        {
            DataContext = module.PlayerModule.Instance;
            Initialized += (s, e) =>
            {
                module.PlayerModule.Instance.SetWnd(PlayerHost.Handle);
            };
            InitializeComponent();
        }
    }
}
