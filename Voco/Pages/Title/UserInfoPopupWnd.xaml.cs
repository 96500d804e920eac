/*
 * Popup window shown over the avatar by the title bar. It records in bInPopup whether the pointer
 * is inside, and the title bar's timers read that flag to decide whether to keep the window
 * visible. Its logout button hides the window and logs out through the MainVM in its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Voco.ViewModel;
using Voco.Shared;
using UICore;
using Voco.Shared.Log;

using LORREVIA;

namespace Voco.Pages.Title
{
    /// <summary>
    /// UserInfoPopupWnd.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfoPopupWnd : Window
    {
        /// <summary>
        /// Written on the UI thread by the mouse handlers and read from the title bar's timer
        /// threads.
        /// </summary>
        public bool bInPopup = false;

        public UserInfoPopupWnd()
        {
            InitializeComponent();
        }

        #region Event handle
        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                bInPopup = true;
            }
            catch
            { }          
        }


        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                bInPopup = false;
            }
            catch
            { }
        }


        private void LoginOutButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hidden rather than closed, so the title bar can show the same instance again;
                // logout is skipped if the DataContext is not a MainVM.
                this.Hide();

                MainVM vm = this.DataContext as MainVM;

                if (vm != null)
                {
                    vm.DoLogout();
                }
            }
            catch
            {

            }
            
        }
        #endregion //Event handle
    }
}
