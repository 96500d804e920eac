/*
 * Drives the left navigation strip of rooms and the create-room flow. Clicking a room button
 * enters that room with the data bound to the button and jumps to its default channel.
 * Right-clicking opens a menu whose remove item drops that room. Creating a room collects details
 * in a shared dialog and uploads a local image first when needed. It then asks the server to
 * create the room and, on success, enters it on the UI thread. The view model comes from
 * DataContext when the control loads, so the handlers rely on Loaded having run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Voco.Models;
using Voco.Shared.UIComponent;
using Voco.ViewModel;
using VocoOss;
using LORREVIA;

namespace Voco.Pages.Navigation
{
    /// <summary>
    /// NavigationView.xaml 的交互逻辑
    /// </summary>
    public partial class NavigationView : UserControl
    {
        /// <summary>
        /// Set in NavigationView_Loaded; stays null if DataContext is not a MainVM, and handlers
        /// that use it then end in their catch.
        /// </summary>
        private MainVM vm = null;
        public NavigationView()
        {
            InitializeComponent();

            this.Loaded += NavigationView_Loaded;
        }

        private void NavigationView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.vm = (MainVM)this.DataContext;
            }
            catch { }
        }

        private void VNavButton_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                VNavButton b = sender as VNavButton;
                if (b == null)
                {
                    return;
                }

                // The menu takes the clicked button's room data, so its remove item reads the same
                // TRoomData.
                this.NaviMenu.DataContext = b.DataContext;
                this.NaviMenu.IsOpen = true;
            }
            catch { }
        }

        private void NaviRemoveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                NaviMenu.IsOpen = false;
                // A context that is not TRoomData makes roomData null; the removal then ends in
                // the catch without calling RemoveRoom.
                var roomData = ((Button)sender).DataContext as TRoomData;
                var roomId = roomData.lRoomId;
                this.vm.DataVM.RemoveRoom(roomId);
            }
            catch { }
        }

        private void VNavButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VNavButton b = sender as VNavButton;
                var roomData = b.DataContext as TRoomData;

                // Enters with the data cached in the button's TRoomData, then moves to the room's
                // default channel.
                this.vm.DataVM.EnterRoom(
                                        roomData.lRoomId,
                                        roomData.sRoomName, 
                                        roomData.sRoomImage, 
                                        roomData.sRoomBackImage, 
                                        roomData.lDefaultChannel,
                                        roomData.lRoomUid,
                                        roomData.lRoomTag);

                this.vm.DataVM.JumpRoomChannel(roomData.lDefaultChannel);

                this.vm.ReportEvent("usr/click/left_myroom", "点击左导航/我的房间");
            }
            catch { }
        }

        private void OnCreateRoomClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a login, the login window opens over the main window and the room dialog
                // is not shown.
                if (this.vm.bLogined == false)
                {
                    this.vm.ShowLoginWnd(this.vm.MainWnd);
                    return;
                }
                // A null result, from the dialog or from a missing SharedServer, ends the flow
                // with nothing sent.
                var roomInfo = vm.SharedServer?.CreateRoom(vm.MainWnd, vm.SquareVM.vRoomLabelList, vm);
                if(roomInfo == null)
                {
                    return;
                }

                if (Uri.IsWellFormedUriString(roomInfo.sRoomImage, UriKind.Absolute))
                {
                    _CreateRoom(roomInfo.iAccessType, roomInfo.iRoomLabel, roomInfo.sRoomName, roomInfo.sRoomImage);
                }
                else
                {
                    UploadFile.Upload(new List<VocoOss.OssHelper.FileInfo>()
                    {
                        new VocoOss.OssHelper.FileInfo()
                        {
                            FilePath = roomInfo.sRoomImage,
                            Type = "Image"
                        }
                    }, null, (result) =>
                    {
                        if (result.result.bResult)
                        {
                            _CreateRoom(roomInfo.iAccessType, roomInfo.iRoomLabel, roomInfo.sRoomName, result.result.Url);
                        }
                        else
                        {
                            // The failure message is shown through the UI thread from the upload
                            // callback.
                            UICore.UIHelper.InvokeOnUIAsync(()=> {
                                this.vm.MessageBox("房间创建失败【图片上传失败】", "提示");
                            });
                        }
                        
                    } , null, false);
                }

                // Logged as soon as the request starts, before the upload or creation finishes, so
                // it counts attempts, not successes.
                this.vm.ReportEvent("usr/click/left_createroom", "点击左导航/创建房间");
            }
            catch { }
        }

        /// <summary>
        /// Asks the server to create the room. A null reply is shown as a network timeout, and a
        /// non-zero iRetCode is shown with the server's sErrMsg. On success, the UI thread enters
        /// the new room with the logged-in uid as owner, tag 0 and no background, opens its default
        /// channel, joins it and scrolls the navigation list to its end.
        /// </summary>
        private void _CreateRoom(int iAccessType, int iRoomLabelType, string sRoomName, string sRoomImage)
        {
            try
            {
                
                this.vm.NetworkServer.CreateRoom(iAccessType, iRoomLabelType, sRoomName, sRoomImage, (createRsp) =>
                {
                    if(createRsp == null || createRsp.iRetCode != 0)
                    {
                        UICore.UIHelper.InvokeOnUIAsync(() =>
                        {
                            this.vm.MessageBox(createRsp == null ? "网络超时，请重试！" : createRsp.sErrMsg, "提示");
                        });

                        return;
                    }

                    UICore.UIHelper.InvokeOnUIAsync(() =>
                    {
                        this.vm.DataVM.EnterRoom(createRsp.lRoomId, sRoomName, sRoomImage, "", createRsp.lDefaultChannelId, this.vm.lLoginUid, 0);
                        this.vm.DataVM.JumpRoomChannel(createRsp.lDefaultChannelId);
                        this.vm.DataVM.HandleJoinRoom(createRsp.lRoomId);
                        this.NavScrollView?.ScrollToEnd();
                    });
                });
            }
            catch { }
        }
    }
}
