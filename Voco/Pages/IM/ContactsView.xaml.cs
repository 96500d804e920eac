/*
 * Code-behind for the contacts panel. Filter buttons switch the IM mode, and per-user buttons
 * forward friend actions to the contact logic under MainVM.IMVM. The MainVM is taken from
 * DataContext on Loaded, and each handler goes through it. A handler that runs before Loaded, or
 * gets a DataContext that is not the expected type, throws, and its empty catch swallows the
 * error.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Voco.Models;
using Voco.ViewModel;

namespace Voco.Pages.IM
{
    /// <summary>
    /// ContactsView.xaml 的交互逻辑
    /// </summary>
    public partial class ContactsView : UserControl
    {
        /// <summary>
        /// Assigned with a hard cast in Loaded, so a DataContext of any other type leaves this
        /// null.
        /// </summary>
        MainVM vm;
        public ContactsView()
        {
            InitializeComponent();
            this.Loaded += ContactsView_Loaded;

        }

        private void ContactsView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                vm = (MainVM)this.DataContext;
            }
            catch { }
        }

        private void OnAllFriendClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The mode is set before ShowContact is called, so the refresh reads the new mode.
                // The other three filter handlers follow the same order.
                vm.IMVM.eIMMode = IMVM.EIMModeType.IMMode_All;
                vm.IMVM.ShowContact();
            }
            catch { }
        }

        private void OnOnlineClick(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.IMVM.eIMMode = IMVM.EIMModeType.IMMode_OnLine;
                vm.IMVM.ShowContact();
            }
            catch { }
        }

        private void OnFriendApplyClick(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.IMVM.eIMMode = IMVM.EIMModeType.IMMode_Stranger;
                vm.IMVM.ShowContact();
            }
            catch { }
        }

        private void OnBlackListClick(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.IMVM.eIMMode = IMVM.EIMModeType.IMMode_BlackList;
                vm.IMVM.ShowContact();
            }
            catch { }
        }

        private void btnAgreeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each action button's DataContext must be a TIMUser. Any other type makes the
                // cast throw, and the action is skipped.
                TIMUser user = (TIMUser)((Button)sender).DataContext;
                vm.IMVM.IMContact.DoAcceptStranger(user);
            }
            catch { }
        }

        private void btnRefuseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TIMUser user = (TIMUser)((Button)sender).DataContext;
                vm.IMVM.IMContact.DoRefuseStranger(user);
            }
            catch { }
        }

        private void btnDelFriendClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TIMUser user = (TIMUser)((Button)sender).DataContext;
                vm.IMVM.IMContact.DoDeleteFriend(user);
            }
            catch { }
        }

        private void btnAddBlackListClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TIMUser user = (TIMUser)((Button)sender).DataContext;
                vm.IMVM.IMContact.DoAddBlackList(user);
            }
            catch { }
        }

        private void btnRemoveBlackListClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TIMUser user = (TIMUser)((Button)sender).DataContext;
                vm.IMVM.IMContact.DoRemoveBlackList(user);

            }
            catch { }
        }

        private void FreindBGMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Border src = (sender as Border);
                if (src == null)
                {
                    return;
                }

                // This handler reads the user from the border's Tag rather than its DataContext,
                // and silently ignores a Tag of any other type.
                var obj = src.Tag;

                if (obj is TIMUser)
                {

                    var dataModel = obj as TIMUser;
                    vm.IMVM.JumpToSession(dataModel);
                }
            }
            catch { }
        }
    }
}
