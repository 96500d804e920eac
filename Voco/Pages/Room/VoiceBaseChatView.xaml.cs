/*
 * Code-behind for a room channel's chat panel. It sends text, room-ticket, image and video
 * messages, and drives the right-click popup that copies or reports a message. Every send first
 * passes IsPostOk, then builds a TRoomMsg carrying the user's uid, nick and avatar. For text,
 * image and video, the message is added to the channel's vTextMsg list straight away, before the
 * server answers. Images and videos are uploaded first and only their URL is sent; a text that
 * IsRoomTicket accepts is resolved to ticket info and sent serialized instead. Each server
 * callback either fills in id, send time and room level and registers the message in MapTextMsg on
 * the UI thread, or stores the server's error text.
 */
using Emoji.Wpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using UICore;
using Voco.Models;
using Voco.ViewModel;
using VocoOss;
using Wup;

namespace Voco.Pages.Room
{
    /// <summary>
    /// VoiceBaseChatView.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceBaseChatView : UserControl
    {
        /// <summary>
        /// Looked up when first used: the list has no template while the room host is still collapsed.
        /// </summary>
        private ScrollViewer scrollViewer => _scrollViewer ??= UIHelper.GetScrollViewer(chatListBox);
        /// <summary>
        /// Backing field for scrollViewer; stays null until the lookup first finds a scroll viewer,
        /// so a failed lookup is retried on the next use.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Main view model, taken from DataContext on the first Loaded event; handlers that run
        /// before that throw inside their own catch blocks.
        /// </summary>
        private MainVM vm;
        /// <summary>
        /// Created on the first IsPostOk call that gets past the permission checks, and kept for
        /// the life of the view, so its rate state carries across sends.
        /// </summary>
        private SpeakFrequencyChecker speakChecker;
        /// <summary>
        /// Set by the host and invoked from HeaderRightUp with the clicked element and null event
        /// arguments.
        /// </summary>
        public Action<object, RoutedEventArgs> ActionShowPopup { get; set; }
        /// <summary>
        /// Matches exactly eight ASCII letters or digits, anchored at both ends; IsRoomTicket
        /// applies it to what is left of a link after the share prefix is removed.
        /// </summary>
        Regex PlaneRegex = new Regex(@"^[a-zA-Z0-9]{8}$");

        public VoiceBaseChatView()
        {      
            InitializeComponent();
            Loaded += VoiceBaseChatView_Loaded;

            // Gives the report popup's bindings an empty message until a right-click in
            // ContentMouseRightButtonUp replaces it with the clicked one.
            ReportPopup.DataContext = new TRoomMsg();
        }

        private void VoiceBaseChatView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (vm == null)
                {
                    // The cast runs only while vm is null, so later Loaded events keep the first
                    // view model; if DataContext is not a MainVM the exception is swallowed and vm
                    // stays null.
                    vm = (MainVM)DataContext;
                }
            }
            catch { }
        }

        private async void Picker_Picked(object sender, EmojiPickedEventArgs e)
        {
            try
            {
                // Re-takes the caret at zero offset with forward direction, then inserts the emoji
                // text into the run at that spot.
                msgText.CaretPosition = msgText.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                msgText.CaretPosition.InsertTextInRun(e.Emoji);

                // Waits 100 ms before giving keyboard focus back to the input, so the user can
                // keep typing after picking.
                await Task.Delay(100);
                Keyboard.Focus(msgText);
            }
            catch { }
            // Reported in its own try block so the event is still sent when the insert above
            // throws.
            try
            {
                vm.ReportEvent("usr/click/room_emoji", "点击房间/发送表情入口");
            }
            catch { }
        }

        private void Input_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter handling is delegated to the helper, with SendTextMsg passed in as the
                // send action.
                Helper.RichTextBoxKeyEventHelper.HandleEnterShortcut(msgText, e, SendTextMsg, null);
            }
            catch { }
        }

        private void SendPictureClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A return inside this try leaves the method, so the click report at the end is
                // skipped whenever the post check fails or no file is picked.
                if (!IsPostOk())
                {
                    return;
                }
                var files = "";
                var dialog = new OpenFileDialog
                {
                    RestoreDirectory = true,
                    Multiselect = false,
                    Filter = "Image files|*.jpg; *.jpeg; *.jpe; *.jfif; *.png"
                };

                if (dialog.ShowDialog() == true)
                {
                    // Multiselect is off, so the loop keeps the single chosen path; if the dialog
                    // is cancelled, files stays empty and the method returns below.
                    foreach (var filename in dialog.FileNames)
                    {
                        files = filename;
                    }
                }
                if (string.IsNullOrEmpty(files))
                {
                    return;
                }

                if (!UploadFile.CheckUploadFileIsOk(files, "Image"))
                {
                    return;
                }

                // The placeholder shows the local file as both thumbnail and picture at opacity
                // 0.1 until the upload reports progress.
                TRoomMsg msg = new TRoomMsg();
                msg.ImageMsg = new TMsgImage();
                msg.iMsgType = (int)TMsgType.TextImg;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;
                msg.ImageMsg.sThumb = files;
                msg.ImageMsg.sPicture = files;
                msg.ImageMsg.IsDone = false;
                msg.ImageMsg.iProgress = 0;
                msg.ImageMsg.dOpacity = 0.1;

                // Added before the upload starts, so the image appears in the list immediately and
                // later property changes update it in place.
                vm.DataVM.CurRoom.CurChannel.TCVoice.vTextMsg.Add(msg);
                ScrollToEndAsync(20);

                // Room and channel are read now, so the message goes to the channel current at
                // click time even if the user switches before the upload finishes.
                var roomid = vm.DataVM.lCurRoomId;
                var channelid = vm.DataVM.CurRoom.lCurChannelId;

                UploadFile.Upload(new List<OssHelper.FileInfo>() { new OssHelper.FileInfo() { FilePath = files } }, null, (result) =>
                {
                    if (result.result.bResult)
                    {
                        // Only the uploaded URL is sent, encoded with the system default code
                        // page.
                        var data = Encoding.Default.GetBytes(result.result.Url).ToList();
                        vm.NetworkServer.SendTemporaryMessage(roomid, channelid, data, (int)TMsgType.TextImg, 0, 0, (rsp) =>
                        {
                            // A null response leaves IsDone false and no error text, so the item
                            // keeps its in-progress look.
                            if (rsp == null)
                            {
                                return;
                            }

                            msg.ImageMsg.dOpacity = 1;
                            msg.ImageMsg.IsDone = true;

                            if (rsp.iRetCode == 0)
                            {
                                msg.lMsgId = rsp.lMsgId;
                                msg.lSendTime = rsp.lSendTime;
                                msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;

                                // Registration by server id is marshalled to the UI thread, since
                                // this callback can arrive off it.
                                UIHelper.InvokeOnUIAsync(() =>
                                {
                                    vm.DataVM.CurRoom.CurChannel.TCVoice.MapTextMsg.Add(msg.lMsgId, msg);
                                });
                                ScrollToEndAsync(20);
                            }
                            else
                            {
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync(20);
                            }
                        });

                        // These run right after SendTemporaryMessage is called, not inside its
                        // callback, so the local paths switch to the uploaded URL whether or not
                        // the send succeeds; the thumbnail uses the same URL with a resize query.
                        msg.ImageMsg.sThumb = result.result.Url + "?x-oss-process=image/resize,w_320/quality,q_100";
                        msg.ImageMsg.sPicture = result.result.Url;
                    }
                    else
                    {
                        // Failed uploads keep the local placeholder in the list and only show this
                        // error text.
                        msg.sErrMsg = "上传失败";
                        ScrollToEndAsync(20);
                    }
                }, (index, maxIndex, percentDone, incrementTransferred, transferredBytes, totalBytes) =>
                {
                    msg.ImageMsg.iProgress = percentDone;
                    // Image opacity follows upload progress directly, for example 0% gives 0 and
                    // 45% gives 0.45. The server's answer then sets it to 1.
                    msg.ImageMsg.dOpacity = (double)(percentDone) / 100;
                }, false);
            }
            catch { }
            try
            {
                vm.ReportEvent("usr/click/room_pic", "点击房间/发送图片入口");
            }
            catch { }
        }

        private void SendVideoClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same gate and early-return behaviour as the image path: failing here also skips
                // the click report.
                if (!IsPostOk())
                {
                    return;
                }
                // Video selection uses the Windows Forms dialog and accepts only .mp4 files.
                var ofd = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = @"Video files (*.mp4) | *.mp4"
                };
                System.Windows.Forms.DialogResult result = ofd.ShowDialog();
                string sFilePath = "";
                // Both OK and Yes count as a chosen file; any other result leaves sFilePath empty
                // and the method returns.
                if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                {
                    sFilePath = ofd.FileName;
                }
                if (string.IsNullOrEmpty(sFilePath))
                {
                    return;
                }

                if (!UploadFile.CheckUploadFileIsOk(sFilePath, "Video"))
                {
                    return;
                }

                TRoomMsg msg = new TRoomMsg();
                msg.VideoMsg = new TMsgVideo();
                msg.iMsgType = (int)TMsgType.TextVideo;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;
                msg.VideoMsg.sVideo = sFilePath;
                msg.VideoMsg.IsDone = false;
                msg.VideoMsg.iProgress = 0;
                // The video placeholder starts at opacity 0.5, and the progress callback lowers it
                // from there.
                msg.VideoMsg.dOpacity = 0.5;

                vm.DataVM.CurRoom.CurChannel.TCVoice.vTextMsg.Add(msg);
                // Scrolls directly instead of through ScrollToEndAsync, so it runs before the new
                // item has been laid out.
                scrollViewer?.ScrollToEnd();

                var roomid = vm.DataVM.lCurRoomId;
                var channelid = vm.DataVM.CurRoom.lCurChannelId;

                UploadFile.Upload(new List<OssHelper.FileInfo>() { new OssHelper.FileInfo() { FilePath = sFilePath, Type = "Video" } }, null, (result) =>
                {
                    if (result.result.bResult)
                    {
                        var data = Encoding.Default.GetBytes(result.result.Url).ToList();
                        // Besides the URL bytes, the send carries the local file's duration from
                        // OssHelper.getVideoFileTime.
                        vm.NetworkServer.SendTemporaryMessage(roomid, channelid, data, (int)TMsgType.TextVideo, OssHelper.getVideoFileTime(sFilePath), 0, (rsp) =>
                        {
                            if (rsp == null)
                            {
                                return;
                            }
                            // Unlike the image path, opacity is not reset to 1 here; only IsDone
                            // changes.
                            msg.VideoMsg.IsDone = true;
                            if (rsp.iRetCode == 0)
                            {
                                msg.lMsgId = rsp.lMsgId;
                                msg.lSendTime = rsp.lSendTime;
                                msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;

                                UIHelper.InvokeOnUIAsync(() =>
                                {
                                    vm.DataVM.CurRoom.CurChannel.TCVoice.MapTextMsg.Add(msg.lMsgId, msg);
                                });
                                ScrollToEndAsync(20);
                            }
                            else
                            {
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync(20);
                            }
                        });

                        // The thumbnail is the uploaded URL with a snapshot query, and the message
                        // now points at the remote video instead of the local file.
                        msg.VideoMsg.sThumb = result.result.Url + "?x-oss-process=video/snapshot,t_1,f_jpg,w_320,m_fast,ar_auto";
                        msg.VideoMsg.sVideo = result.result.Url;
                        ScrollToEndAsync(20);

                    }
                    else
                    {
                        msg.sErrMsg = "上传失败";
                        ScrollToEndAsync(20);
                    }
                }, (index, maxIndex, percentDone, incrementTransferred, transferredBytes, totalBytes) =>
                {
                    msg.VideoMsg.iProgress = percentDone;
                    // Opacity falls as progress rises: 0% gives 0.5, 40% gives 0.3, and 100% gives
                    // 0.
                    msg.VideoMsg.dOpacity = (double)(100 - percentDone) / 200;
                    Trace.WriteLine($"####### done={percentDone}, in={incrementTransferred}, by={transferredBytes}, to={totalBytes}");
                }, false);
            }
            catch { }
            try
            {
                vm.ReportEvent("usr/click/room_video", "点击房间/发送视频入口");
            }
            catch { }
        }


        private void SendMessageClick(object sender, RoutedEventArgs e)
        {
            // SendTextMsg handles its own checks and errors, so the click is reported even when
            // nothing is sent.
            SendTextMsg();
            try
            {
                vm.ReportEvent("usr/click/room_send", "点击房间/发送按钮");
            }
            catch { }
        }

        private void SendTextMsg()
        {
            try
            {
                if (!IsPostOk())
                {
                    return;
                }
                // Whitespace-only input is refused with a message box and the input is kept;
                // otherwise the input is cleared before sending, so a later failure does not
                // restore the text.
                if (msgText.Text.Trim().Length == 0)
                {
                    vm.MessageBox("不能发送空白消息", "提示");
                    return;
                }

                string sMsg = msgText.Text;
                msgText.Text = "";

                var roomid = vm.DataVM.lCurRoomId;
                var channelid = vm.DataVM.CurRoom.lCurChannelId;

                // A text that is a well-formed share link with an eight-character code is sent as
                // a room ticket card instead of plain text.
                if(IsRoomTicket(sMsg))
                {
                    //房间房票            
                    string sCode = sMsg.Replace("https://share.example/plane/", "");
                    // The code left after removing the prefix is resolved by the server; a null
                    // answer ends here, and since the input was already cleared nothing is shown.
                    vm.NetworkServer.GetRoomTicketByShareCode(sCode, (codeRsp) =>
                    {
                        if (codeRsp == null)
                        {
                            return;
                        }

                        TRoomMsg msg = new TRoomMsg();
                        msg.TicketMsg = new TMsgTicket();

                        // Room name and channel name over 20 characters become their first 19 plus
                        // "...", so a 25-character name becomes 22 characters; the description
                        // limit is 40, keeping 39.
                        if (codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName.Length > 20)
                        {
                            codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName.Substring(0, 19) + "...";
                        }
                        if (codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc.Length > 40)
                        {
                            codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc.Substring(0, 39) + "...";
                        }
                        if (codeRsp.tTicketInfo.tChannelInfo.sChannelName.Length > 20) codeRsp.tTicketInfo.tChannelInfo.sChannelName = codeRsp.tTicketInfo.tChannelInfo.sChannelName.Substring(0, 19) + "...";

                        // The truncation above changes the response object itself, so the
                        // serialized ticket info sent here carries the shortened texts.
                        var data = WupHelper.RespToBytes(codeRsp.tTicketInfo).ToList();
                        vm.NetworkServer.SendTemporaryMessage(roomid, channelid, data, (int)TMsgType.Ticket, 0, 0, (rsp) =>
                        {
                            if (rsp == null)
                            {
                                return;
                            }
                            if (rsp.iRetCode == 0)
                            {
                                msg.lMsgId = rsp.lMsgId;
                                msg.lSendTime = rsp.lSendTime;
                                msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;

                                UIHelper.InvokeOnUIAsync(() =>
                                {
                                    vm.DataVM.CurRoom.CurChannel.TCVoice.MapTextMsg.Add(msg.lMsgId, msg);
                                });
                                ScrollToEndAsync(20);
                            }
                            else
                            {
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync(20);
                            }
                        });

                        // The local card is filled from the same shortened ticket info right after
                        // the send is started, and only then added to the list on the UI thread.
                        msg.TicketMsg.iStatus = codeRsp.tTicketInfo.iStatus;
                        msg.TicketMsg.lRoomId = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.lRoomId;
                        msg.TicketMsg.sRoomName = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName;
                        msg.TicketMsg.sRoomImage = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomImage;
                        msg.TicketMsg.sRoomDesc = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc;
                        msg.TicketMsg.lTotalMember = codeRsp.tTicketInfo.tRoomInfo.lTotalMember;
                        msg.TicketMsg.sOwnerAvastar = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sOwnerAvatar;
                        msg.TicketMsg.sShareCode = codeRsp.tTicketInfo.sShareCode;
                        msg.TicketMsg.lChannelID = codeRsp.tTicketInfo.tChannelInfo.lChannelId;
                        msg.TicketMsg.iChannelType = codeRsp.tTicketInfo.tChannelInfo.iChannelType;
                        msg.TicketMsg.sChannelName = codeRsp.tTicketInfo.tChannelInfo.sChannelName;
                        msg.iMsgType = (int)TMsgType.Ticket;
                        msg.lUid = vm.lLoginUid;
                        msg.sNick = vm.sUserNick;
                        msg.sAvatar = vm.sUserIcon;
                        UIHelper.InvokeOnUIAsync(() =>
                        {
                            vm.DataVM.CurRoom.CurChannel.TCVoice.vTextMsg.Add(msg);
                        });
                        ScrollToEndAsync(20);
                    });
                } else
                {
                    //房间消息

                    TRoomMsg msg = new TRoomMsg();
                    // Plain text is sent as default-code-page bytes of the full input, untrimmed.
                    msg.TextMsg = new TMsgText();
                    var data = Encoding.Default.GetBytes(sMsg).ToList();
                    vm.NetworkServer.SendTemporaryMessage(roomid, channelid, data, (int)TMsgType.Text, 0, 0, (rsp) =>
                    {
                        if (rsp == null)
                        {
                            return;
                        }
                        if (rsp.iRetCode == 0)
                        {
                            msg.lMsgId = rsp.lMsgId;
                            msg.lSendTime = rsp.lSendTime;
                            msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;

                            UIHelper.InvokeOnUIAsync(() =>
                            {
                                vm.DataVM.CurRoom.CurChannel.TCVoice.MapTextMsg.Add(msg.lMsgId, msg);
                            });
                            ScrollToEndAsync(20);
                        }
                        else
                        {
                            msg.sErrMsg = rsp.sErrMsg;
                            ScrollToEndAsync(20);
                        }
                    });

                    // The local copy is filled and shown after the send call; lSendTime starts at
                    // 0 until a successful answer sets it.
                    msg.TextMsg.sContent = sMsg;
                    msg.iMsgType = (int)TMsgType.Text;
                    msg.lUid = vm.lLoginUid;
                    msg.lSendTime = 0;
                    msg.lReplyMsgId = 0;
                    msg.sNick = vm.sUserNick;
                    msg.sAvatar = vm.sUserIcon;

                    vm.DataVM.CurRoom.CurChannel.TCVoice.vTextMsg.Add(msg);
                    ScrollToEndAsync(20);
                }
            }
            catch { }
        }

        private bool IsRoomTicket(string txt)
        {
            // Text that is not an absolute, well-formed URI is never a ticket.
            if (!Uri.IsWellFormedUriString(txt, UriKind.Absolute))
            {
                return false;
            }

            if (txt.Contains("https://share.example/plane/"))
            {
                // Every occurrence of the prefix is removed; the anchored regex then needs exactly
                // eight letters or digits to remain, so a link with extra text before or after
                // fails.
                txt = txt.Replace("https://share.example/plane/", "");
                if (PlaneRegex.IsMatch(txt))
                {
                    return true;
                }
            }
            return false;
        }

        private void HeaderRightUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ActionShowPopup?.Invoke(sender, null);
            }
            catch { }
        }

        private void chatListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        private void OnJumpRoomClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's DataContext is the ticket message of its list item, and its share
                // code is handed to DataVM.JumpPlane.
                var btn = sender as Button;
                if (btn != null)
                {
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        vm.DataVM.JumpPlane(msg.TicketMsg.sShareCode);
                    }
                }
            }
            catch { }
        }

        private void VoiceChatView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private bool IsPostOk()
        {
            try
            {
                // Checks run in order: not logged in opens the login window; not in the room and
                // speaking in an admin-only channel as a normal member each show a message box;
                // only then is the rate check asked.
                if (!vm.bLogined)
                {
                    vm.ShowLoginWnd(null);
                    return false;
                }

                if (vm.DataVM.CurRoom.iRoomRole == (int)ERoomAuth.ERA_NOTIN)
                {
                    vm.MessageBox("请先加入当前房间", "提示");
                    return false;
                }
                if (vm.DataVM.CurRoom.CurChannel.bForbidden && vm.DataVM.CurRoom.iRoomRole == (int)ERoomAuth.ERA_NORMAL)
                {
                    vm.MessageBox("当前频道只允许管理员发言", "提示");
                    return false;
                }

                if(speakChecker == null)
                {
                    speakChecker = new SpeakFrequencyChecker(vm);
                }
                // The checker's answer is the final result; any exception in these checks is
                // swallowed and lets the post go ahead.
                return speakChecker.CheckSpeakFrequncy();
            }
            catch { }

            return true;
        }

        private void ScrollToEndAsync(int delay = 20)
        {
            try
            {
                // Posts to the UI thread and waits delay milliseconds there before scrolling, so
                // the scroll runs after the work that added or changed the item; nothing happens
                // while no scroll viewer is found.
                UIHelper.InvokeOnUIAsync(async () =>
                {
                    await Task.Delay(delay);
                    scrollViewer?.ScrollToEnd();
                });
            }
            catch { }
        }

        #region 举报相关
        private void OnJubaoContentClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The popup is closed first; the button inherits the right-clicked message as its
                // DataContext.
                ReportPopup.IsOpen = false;
                var btn = sender as Button;
                if (btn != null)
                {
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        string sUrl = null;
                        List<byte> content = null;
                        // The reported content comes from the first part present, in the order
                        // text, ticket, image, video; only video also passes its URL separately,
                        // and a message with none of these is reported with null content.
                        if (msg.TextMsg != null)
                        {
                            content = WupHelper.RespToBytes(msg.TextMsg.sContent).ToList();
                        }
                        else if (msg.TicketMsg != null)
                        {
                            content = WupHelper.RespToBytes(msg.TicketMsg).ToList();
                        }
                        else if (msg.ImageMsg != null)
                        {
                            content = WupHelper.RespToBytes(msg.ImageMsg.sPicture).ToList();
                        }
                        else if (msg.VideoMsg != null)
                        {
                            content = WupHelper.RespToBytes(msg.VideoMsg.sVideo).ToList();
                            sUrl = msg.VideoMsg.sVideo;
                        }
                        // Reports against the room and channel current now, together with the
                        // message id and type.
                        Pages.Jubao.ChatContentJubao.toShowAudioChatJubao(vm.DataVM.lCurRoomId, vm.DataVM.CurRoom.lCurChannelId,
                            msg.lMsgId, msg.iMsgType, content, sUrl);
                    }
                }
            }
            catch { }
        }

        private void ContentMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var obj = sender as StackPanel;
                if (obj != null)
                {
                    // Copies the clicked item's Tag and message to the popup and anchors the popup
                    // on that item, so the popup's buttons act on the message that was
                    // right-clicked.
                    this.ReportPopup.Tag = obj.Tag;
                    this.ReportPopup.DataContext = obj.DataContext;
                    this.ReportPopup.PlacementTarget = obj;
                    this.ReportPopup.IsOpen = true;
                }
            }
            catch { }
        }

        private void OnCopyTextClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;
                var btn = sender as Button;
                if (btn != null)
                {
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        // A message without a text part throws here and the copy is skipped
                        // silently.
                        Clipboard.SetText(msg.TextMsg.sContent);
                    }
                }
            }
            catch { }
        }

        private void OnCopyTicketClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;
                var btn = sender as Button;
                if (btn != null)
                {
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        // Rebuilds the full share link from the prefix and stored code, the same
                        // form IsRoomTicket accepts, so pasting it back into the input sends it as
                        // a ticket again.
                        Clipboard.SetText("https://share.example/plane/" + msg.TicketMsg.sShareCode);
                    }
                }
            }
            catch { }
        }

        #endregion
    }
}
