/*
 * Holds the code-behind for three popups in a room's member list. UploadPicturePopup is only its
 * constructor, and UserInfoCard adds a reset of its bound data. UserInfoPopup is the per-member
 * action menu. Each of its handlers closes the menu and most report a click event through the
 * MainVM taken from DataContext when the popup loads. The clicked member reaches a handler as the
 * TRoomUser set as the DataContext of the button that was pressed. The info action creates one
 * UserInfoCard, shows it empty, and fills it when the network callback returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Voco.ViewModel;
using Voco.Shared.Dialog;
using Voco.Models;
using Voco.Shared.Log;

namespace Voco.Pages.Room
{
    /// <summary>
    /// UploadPicturePopup.xaml 的交互逻辑
    /// </summary>
    public partial class UploadPicturePopup : Popup
    {
        public UploadPicturePopup()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// 看用户资料的弹窗
    /// </summary>
    public partial class UserInfoCard : Popup
    {
        public UserInfoCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the bound data with a new, empty UserCardInfo, so a reused card does not show
        /// the previous member's details while a new request is pending; OnClickInfo calls it just
        /// before opening the card.
        /// </summary>
        public void ResetUserCardInfo()
        {
            try
            {
                DataUIElement.DataContext = new LORREVIA.UserCardInfo();
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// 点击用户列表时弹出的窗口
    /// </summary>
    public partial class UserInfoPopup : Popup
    {
        /// <summary>
        /// Created on the first OnClickInfo and reused afterwards, so this popup adds at most one
        /// card to its parent grid.
        /// </summary>
        private UserInfoCard UserInfoCardPop;
        public UserInfoPopup()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
        }

        public MainVM vm { get; set; }
        /// <summary>
        /// vm is assigned only here, from DataContext; if DataContext is not a MainVM the cast
        /// throws, the catch discards it, and vm keeps its earlier value.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                vm = (MainVM)this.DataContext;
            }
            catch
            { }
        }

        private void PopupClose_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
            }
            catch
            {

            }
        }
        /// <summary>
        /// 加好友
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickAccFriend(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu closes first, so it is gone whether the action then proceeds, asks for
                // login or is cancelled.
                this.IsOpen = false;
                vm.ReportEvent("usr/click/room_mem_addfri", "点击房间/成员列表/加好友");
                // When the user is not logged in, only the login window is shown and the request
                // is dropped; the user has to click again after logging in.
                if (vm.bLogined == false)
                {
                    vm.ShowLoginWnd(null);
                    return;
                }
                InviteFriendDialog viewOJB = new InviteFriendDialog();
                viewOJB.Owner = Window.GetWindow(this);
                viewOJB.ShowDialog();
                // Only iRet 0 continues; any other value is treated as the dialog being cancelled.
                if (viewOJB.iRet != 0)
                {
                    return;
                }
                // The row's TRoomUser comes from the button's DataContext, so the sender must be a
                // Button bound to a TRoomUser.
                var userInfo = (TRoomUser)((Button)sender).DataContext;
                var sInviteText = viewOJB.sInviteText;

                // In the response, null is ignored, and a nonzero iRetCode shows sErrMsg only when
                // it is non-empty; success shows nothing.
                vm.NetworkServer.ReqIMAction(userInfo.lUid, sInviteText, LORREVIA.ESettleUserRelationType.SETTLE_RELATION_ADD_FRIEND, (rsp) =>
                {
                    try
                    {
                        if (rsp == null)
                        {
                            return;
                        }
                        if (rsp.iRetCode != 0)
                        {
                            if (!string.IsNullOrEmpty(rsp.sErrMsg))
                            {
                                vm.MessageBox(rsp.sErrMsg, "提示");
                            }
                        }
                    }
                    catch
                    {

                    }
                });
            }
            catch
            {

            }
        }
        /// <summary>
        /// 私聊
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickToIM(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
                vm.ReportEvent("usr/click/room_mem_chat", "点击房间/成员列表/私聊");
                if (vm.bLogined == false)
                {
                    vm.ShowLoginWnd(null);
                    return;
                }
                var userInfo = (TRoomUser)((Button)sender).DataContext;
                // Switches the main view to the IM view before opening the session with this
                // member.
                vm.iViewMode = (int)ViewModeType.IMView;
                vm.IMVM.JumpToSession(userInfo);
            }
            catch
            {

            }
        }
        /// <summary>
        /// 踢人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickRemoveMember(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
                vm.ReportEvent("usr/click/room_mem_del", "点击房间/成员列表/移除房间");
            }
            catch
            {

            }
        }

        private void OnClickSetAdmin(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
                vm.ReportEvent("usr/click/room_mem_addadmin", "点击房间/成员列表/设为管理员");
            }
            catch
            {

            }
        }

        /// <summary>
        /// 禁言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickBanMember(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 查看成员的资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickInfo(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
                var userInfo = (TRoomUser)((Button)sender).DataContext;
                // The card is added to the parent's Children, so this popup's Parent must be a
                // Grid; otherwise the cast throws and the handler ends without showing the card.
                if (UserInfoCardPop == null)
                {
                    UserInfoCardPop = new UserInfoCard();
                    ((Grid)this.Parent).Children.Add(UserInfoCardPop);

                }

                // Opens below the same target as this menu, shifted 15 to the right; StaysOpen
                // false lets a click elsewhere close it.
                UserInfoCardPop.PlacementTarget = this.PlacementTarget;
                UserInfoCardPop.Placement = PlacementMode.Bottom;
                UserInfoCardPop.DataContext = vm;
                UserInfoCardPop.HorizontalOffset = 15;
                UserInfoCardPop.AllowsTransparency = true;
                UserInfoCardPop.StaysOpen = false;
                // Reset before opening, so the card shows empty fields until the new data arrives.
                UserInfoCardPop.ResetUserCardInfo();
                UserInfoCardPop.IsOpen = true;

                // If rsp or its tCardInfo is null, an error is logged and the card stays empty;
                // otherwise the card info is set through InvokeOnUIAsync, so the binding changes
                // on the UI thread.
                vm.NetworkServer.GetUserCardInfo(userInfo.lUid, (rsp) =>
                {
                    Utils.Info("Room", $"getting user card info: uid={ userInfo.lUid}", 2);
                    if (rsp == null || rsp.tCardInfo == null)
                    {
                        Utils.Error("Room", $"GetUserCardInfo failed, rsp is null:{rsp == null}, rsp.tCardInfo is null:{rsp?.tCardInfo == null}", 2);
                        return;
                    }
                    UICore.UIHelper.InvokeOnUIAsync(() =>
                    {
                        UserInfoCardPop.DataUIElement.DataContext = rsp.tCardInfo;
                    });

                });
            }
            catch
            {

            }
        }
        /// <summary>
        /// 在房间禁言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickBanMemberTotally(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
            }
            catch
            {

            }
        }
        /// <summary>
        /// at某人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickAt(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsOpen = false;
                if (vm.bLogined == false)
                {
                    // Unlike the other handlers, this one passes vm.MainWnd to the login window
                    // instead of null.
                    vm.ShowLoginWnd(vm.MainWnd);
                    return;
                }
                var userInfo = (TRoomUser)((Button)sender).DataContext;
                // The uid and nickname go to InsertAtUserNameAction; if no action is registered,
                // the null-conditional call does nothing.
                TChannelText.TextServiceInstance.InsertAtUserNameAction?.Invoke(userInfo.lUid, userInfo.sNick);
            }
            catch
            {

            }
        }
    }
}
