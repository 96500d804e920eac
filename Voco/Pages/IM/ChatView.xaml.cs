/*
 * Drives the one-to-one chat pane. It validates and sends text, room-ticket, image and video
 * messages, adding each to the current session's list at once and filling in the server id and
 * send time when the reply arrives. A popup bound to the clicked message offers resend, copy,
 * delete, favorite and report actions. The MainVM taken from DataContext on Loaded is shared by
 * the send, history and popup handlers. Its IMVM.CurSession.SessionMsg holds both the displayed
 * list vTextMsg and the id-keyed MapTextMsg that confirmed messages join. Turning the wheel at the
 * top pages in history, gated by bCanScroll so a further query waits until a scroll-to-end sets it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using UICore;
using Microsoft.Win32;
using Emoji.Wpf;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Voco.ViewModel;
using Voco.Models;
using Voco.Pages.Helper;
using Voco.Pages.Jubao;
using VocoOss;
using Voco;
using System.Threading.Tasks;
using System.Windows.Input;
using UICore.Buttons;

namespace Voco.Pages.IM
{
    /// <summary>
    /// ChatView.xaml 的交互逻辑
    /// </summary>
    public partial class ChatView : UserControl
    {
        /// <summary>
        /// Looked up when first used: the list has no template while the IM host is still collapsed.
        /// </summary>
        private ScrollViewer scrollViewer => _scrollViewer ??= UIHelper.GetScrollViewer(imChatListBox);
        /// <summary>
        /// Stays null until the first lookup through the scrollViewer property finds a
        /// ScrollViewer, and is reused after that.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Matches the code left once the share-link prefix is stripped: exactly eight ASCII
        /// letters or digits, so "Ab12Cd34" matches, while a seven-character code or one with
        /// punctuation does not.
        /// </summary>
        private Regex PlaneRegex = new Regex("^[a-zA-Z0-9]{8}$");
        /// <summary>
        /// Set from DataContext in ChatView_Loaded; every send path and popup action reads it, so
        /// they rely on Loaded having run first.
        /// </summary>
        private MainVM vm;
        /// <summary>
        /// Created on the first send attempt and reused afterwards, so one checker sees text, typed
        /// ticket links, picture and video sends from this view.
        /// </summary>
        private SpeakFrequencyChecker speakChecker = null;


        /// <summary>
        /// Gate for history paging: cleared when a history query starts, and set back to true only
        /// by the UIActScrollIMNew handler and by DelayScrollToEnd.
        /// </summary>
        private bool bCanScroll = true;

        public ChatView()
        {
            InitializeComponent();
            Loaded += ChatView_Loaded;
            // Gives the report popup a placeholder message so its bindings have an object before
            // any message has opened it; OnShowReportPopup and ContentMouseRightButtonUp replace
            // it.
            ReportPopup.DataContext = new TRoomMsg();
        }

        private void ChatView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast throws if DataContext is not a MainVM; the catch then leaves vm unset
                // and no scroll handler subscribed.
                vm = (MainVM)DataContext;
                // IMVM raises this with -1 to ask for the newest message, or with an index into
                // vTextMsg to bring that message into view.
                vm.IMVM.UIActScrollIMNew += delegate (int i)
                {
                    if (i == -1)
                    {
                        // scroll to end
                        if (scrollViewer != null)
                        {
                            // Waits 50 ms and then scrolls on the UI thread; DelayScrollToEnd also
                            // sets bCanScroll itself.
                            this.DelayScrollToEnd(50);
                        }
                        else
                        {
                            // Fallback used while the template has no ScrollViewer yet. The guard
                            // requires index - 1 >= 0, so this runs only with at least two
                            // messages; with five messages it shows item 4.
                            var index = vm.IMVM.CurSession.SessionMsg.vTextMsg.Count - 1;
                            if (index -1 >= 0)
                            {
                                imChatListBox.ScrollIntoView(vm.IMVM.CurSession.SessionMsg.vTextMsg[index]);
                            }
                        }
                    }
                    else if (i >= 0 && i < vm.IMVM.CurSession.SessionMsg.vTextMsg.Count)
                    {
                        // Indexes outside 0..Count-1 are ignored, so a stale index after the list
                        // shrank does nothing.
                        imChatListBox.ScrollIntoView(vm.IMVM.CurSession.SessionMsg.vTextMsg[i]);
                    }

                    // Reopens history paging after every request, including ignored indexes.
                    bCanScroll = true;
                };
            }
            catch
            {

            }
        }

        private void SendButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sends whatever text the input box holds; all checks happen in SendMessage.
                SendMessage(msgText.Text);
            }
            catch
            {

            }


        }

        /// <summary>
        /// Shared by the Send button, the Enter key and text resend. It rejects text over 300
        /// characters or text that is blank after trimming, then applies the frequency check. Share
        /// links go to the ticket path and everything else to plain text. The input box is cleared
        /// and the peer's session moved to the top only after a send has been started.
        /// </summary>
        private void SendMessage(string txt)
        {
            try
            {
                // Length counts UTF-16 units before trimming, so exactly 300 passes and 301 is
                // refused; emoji outside the basic plane count as two units each.
                if (txt.Length > 300)
                {
                    vm.SharedServer.MessageBox("发送消息内容过长！", "提示");
                    return;
                }

                // Whitespace-only input such as three spaces trims to empty and is refused.
                if(string.IsNullOrEmpty(txt.Trim()))
                {
                    vm.SharedServer.MessageBox("不能发送空消息！", "提示");
                    return;
                }

                if (speakChecker == null)
                {
                    speakChecker = new SpeakFrequencyChecker(vm);
                }

                // When the checker refuses, the text stays in the box and nothing is added to the
                // chat.
                if (!speakChecker.CheckSpeakFrequncy())
                {
                    return;
                }

                // A bare share link becomes a ticket card instead of text; IsRoomTicket defines
                // the exact accepted form.
                if (IsRoomTicket(txt))
                {
                    // Strips the prefix so only the eight-character code goes to the server
                    // lookup.
                    var sCode = txt.Replace("https://voco-share.example/plane/", "");
                    SendIMTicketMessage(sCode);
                }
                else
                {
                    SendIMTextMessage(txt);
                }
                
                // Cleared right away, before the server has replied on either send path.
                msgText.Text = "";

                // Moves the session up now; the success callbacks move it again once the server
                // confirms.
                this.UIUpdateSessionToTop(vm.IMVM.lIMToUid);
                vm.IMVM.UIActNavViewScrollToTop?.Invoke();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Resolves a share code into room and channel details, builds a ticket card from them,
        /// shows it, then sends the serialized ticket info to the peer. Nothing is shown if the
        /// lookup returns null, unlike text sends, which appear before the server replies.
        /// </summary>
        private void SendIMTicketMessage(string sCode)
        {
            try
            {
                vm.NetworkServer.GetRoomTicketByShareCode(sCode, delegate (LORREVIA.GetRoomTicketByShareCodeRsp codeRsp)
                {
                    if (codeRsp == null)
                    {
                        return;
                    }
                    var msg = new TRoomMsg();
                    msg.TicketMsg = new TMsgTicket();

                    // Shortens the display strings in the response itself, so the serialized
                    // ticket sent below carries the shortened values too. A 25-character name
                    // becomes its first 19 characters plus "...", 22 in all; names of 20 or fewer
                    // stay unchanged.
                    codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName.Length > 20 ? codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName.Substring(0, 19) + "..." : codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName;
                    // Descriptions use a 40-character limit the same way: a 41-character
                    // description becomes 39 characters plus "...".
                    codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc.Length > 40 ? codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc.Substring(0, 39) + "..." : codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc;
                    // Channel names follow the same 20-character rule as the room name.
                    codeRsp.tTicketInfo.tChannelInfo.sChannelName = codeRsp.tTicketInfo.tChannelInfo.sChannelName.Length > 20 ? codeRsp.tTicketInfo.tChannelInfo.sChannelName.Substring(0, 19) + "..." : codeRsp.tTicketInfo.tChannelInfo.sChannelName;

                    // Sender identity comes from the logged-in user and the ticket fields from the
                    // response. lMsgId stays 0 until the send succeeds, which OnDelPostClick uses
                    // to tell unsent messages apart.
                    msg.iMsgType = (int)EMsgType.ROOM_TICKET_MSG;
                    msg.lUid = vm.lLoginUid;
                    msg.sNick = vm.sUserNick;
                    msg.sAvatar = vm.sUserIcon;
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

                    // vTextMsg feeds the bound list, so the addition and the scroll are dispatched
                    // to the UI thread.
                    UIHelper.InvokeOnUIAsync(delegate
                    {
                        vm.IMVM.CurSession.SessionMsg.vTextMsg.Add(msg);
                        scrollViewer?.ScrollToEnd();
                    });

                    // Captured now so the confirmation applies to this peer even if the user
                    // switches sessions before the reply.
                    var touid = vm.IMVM.lIMToUid;

                    // The payload is the ticket info turned into bytes by
                    // Wup.WupHelper.RespToBytes, not the share code.
                    var bytes = Wup.WupHelper.RespToBytes(codeRsp.tTicketInfo).ToList();
                    vm.NetworkServer.SendIMMessage(touid, (int)EMsgType.ROOM_TICKET_MSG, bytes, delegate (LORREVIA.SendMessageRsp rsp)
                    {
                        if (rsp == null)
                        {
                            return;
                        }

                        // On failure the card stays in the list with sErrMsg set and is never
                        // added to MapTextMsg.
                        if (rsp.iRetCode != 0)
                        {
                            msg.sErrMsg = rsp.sErrMsg;
                            ScrollToEndAsync();
                            return;
                        }

                        // A confirmed message is keyed by its server id in MapTextMsg, which
                        // deletion later looks up.
                        msg.lMsgId = rsp.lMsgId;
                        msg.lSendTime = rsp.lSendTime;

                        UIHelper.InvokeOnUIAsync(delegate
                        {
                            vm.IMVM.CurSession.SessionMsg.MapTextMsg.Add(msg.lMsgId, msg);
                            // The session preview uses the fixed ticket description instead of the
                            // room name.
                            vm.IMVM.UpdateSessionMsgDescription(touid, IMVM.kTicketMsgDesc, DateTimeOffset.Now.ToUnixTimeSeconds());

                            // 移动该聊天item到首位
                            UIUpdateSessionToTop(touid);
                            vm.IMVM.UIActNavViewScrollToTop?.Invoke();
                        });
                    });
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Adds the text to the list at once, then sends it. The reply either records the server id
        /// and time or stores the error text on the same object, which the bound bubble reflects.
        /// </summary>
        private void SendIMTextMessage(string txt)
        {
            try
            {
                var msg = new TRoomMsg();
                msg.TextMsg = new TMsgText();

                msg.TextMsg.sContent = txt;
                msg.iMsgType = (int)EMsgType.TEXT_MSG;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;

                // Appended before the network call, so the bubble appears with lMsgId 0 until the
                // reply.
                vm.IMVM.CurSession.SessionMsg.vTextMsg.Add(msg);
                scrollViewer?.ScrollToEnd();

                var touid = vm.IMVM.lIMToUid;
                vm.NetworkServer.SendIMMessage(touid, (int)EMsgType.TEXT_MSG, txt, delegate (LORREVIA.SendMessageRsp rsp)
                {
                    try
                    {
                        if (rsp == null)
                        {
                            return;
                        }

                        // A refused send keeps the bubble, sets its error text and scrolls so the
                        // error is visible; MapTextMsg is left untouched.
                        if (rsp.iRetCode != 0)
                        {
                            UIHelper.InvokeOnUIAsync(delegate
                            {
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync();
                            });
                        }
                        else
                        {
                            msg.lMsgId = rsp.lMsgId;
                            msg.lSendTime = rsp.lSendTime;

                            UIHelper.InvokeOnUIAsync(delegate
                            {
                                vm.IMVM.CurSession.SessionMsg.MapTextMsg.Add(msg.lMsgId, msg);

                                // Preview text for the session list: content over 20 characters
                                // keeps 19 plus "...", so the alphabet becomes
                                // "abcdefghijklmnopqrs...".
                                var sDesc = msg.TextMsg.sContent;
                                if (sDesc.Length > 20)
                                {
                                    sDesc = sDesc.Substring(0, 19) + "...";
                                }
                                // The session time uses the local clock, not rsp.lSendTime.
                                vm.IMVM.UpdateSessionMsgDescription(touid, sDesc, DateTimeOffset.Now.ToUnixTimeSeconds());

                                // 移动该聊天item到首位
                                UIUpdateSessionToTop(touid);
                                vm.IMVM.UIActNavViewScrollToTop?.Invoke();
                            });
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
        /// Second stage of a video send, called after the upload once VideoMsg.sVideo holds the
        /// uploaded URL, and also called directly by OnResendVideoClick. The frequency check runs
        /// here, after the upload, so a refused send leaves the placeholder in the list with IsDone
        /// still false.
        /// </summary>
        private void SendIMVideoMessage(TRoomMsg msg, long lUid)
        {
            try
            {
                if (speakChecker == null)
                {
                    speakChecker = new SpeakFrequencyChecker(vm);
                }

                if (!speakChecker.CheckSpeakFrequncy())
                {
                    return;
                }

                // Only the video URL is passed to the server call; sThumb is not part of this
                // request.
                vm.NetworkServer.SendIMVideoMessage(lUid, msg.VideoMsg.sVideo, delegate (LORREVIA.SendMessageRsp rsp)
                {
                    if (rsp == null)
                    {
                        return;
                    }

                    if (rsp.iRetCode == 0)
                    {
                        msg.lMsgId = rsp.lMsgId;
                        // IsDone is set on both outcomes so the progress display ends whether or
                        // not the send succeeded.
                        msg.VideoMsg.IsDone = true;
                        msg.lSendTime = rsp.lSendTime;

                        UIHelper.InvokeOnUIAsync(delegate
                        {
                            vm.IMVM.CurSession.SessionMsg.MapTextMsg.Add(msg.lMsgId, msg);

                            vm.IMVM.UpdateSessionMsgDescription(lUid, IMVM.kVideoMsgDesc, DateTimeOffset.Now.ToUnixTimeSeconds());

                            // 移动该聊天item到首位
                            UIUpdateSessionToTop(lUid);
                            vm.IMVM.UIActNavViewScrollToTop?.Invoke();
                        });

                        ScrollToEndAsync();
                    }
                    else
                    {
                        try
                        {
                            // Any exception here is swallowed so the scroll below still runs.
                            msg.VideoMsg.IsDone = true;
                            msg.sErrMsg = rsp.sErrMsg;
                        }
                        catch
                        {

                        }

                        ScrollToEndAsync();
                    }
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Second stage of an image send: it sends the stored sPicture, which is the uploaded URL
        /// when called from the upload callback. IsDone and full opacity are applied on both
        /// outcomes once a non-null reply arrives.
        /// </summary>
        void SendIMPictureMessage(TRoomMsg msg, long lToUid)
        {
            try
            {
                if (speakChecker == null)
                {
                    speakChecker = new SpeakFrequencyChecker(vm);
                }

                if (!speakChecker.CheckSpeakFrequncy())
                {
                    return;
                }

                vm.NetworkServer.SendIMImageMessage(lToUid, msg.ImageMsg.sPicture, delegate (LORREVIA.SendMessageRsp rsp)
                {
                    if (rsp == null)
                    {
                        return;
                    }

                    msg.ImageMsg.IsDone = true;
                    msg.ImageMsg.dOpacity = 1;
                    if (rsp.iRetCode == 0)
                    {
                        msg.lMsgId = rsp.lMsgId;
                        msg.lSendTime = rsp.lSendTime;

                        UIHelper.InvokeOnUIAsync(delegate
                        {
                            vm.IMVM.CurSession.SessionMsg.MapTextMsg.Add(msg.lMsgId, msg);

                            vm.IMVM.UpdateSessionMsgDescription(lToUid, IMVM.kImageMsgDesc, DateTimeOffset.Now.ToUnixTimeSeconds());

                            // 移动该聊天item到首位
                            UIUpdateSessionToTop(lToUid);
                            vm.IMVM.UIActNavViewScrollToTop?.Invoke();
                        });

                        // The 200 ms delayed scroll also sets bCanScroll, reopening history
                        // paging.
                        DelayScrollToEnd(200);
                    }
                    else
                    {
                        msg.sErrMsg = rsp.sErrMsg;

                        ScrollToEndAsync();
                    }
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// First stage of a video send. It picks one .mp4 file, checks it with
        /// UploadFile.CheckUploadFileIsOk and shows a half-transparent placeholder. It then uploads
        /// the file and, on upload success, hands the message to SendIMVideoMessage.
        /// </summary>
        private void OnClickSendVideo(object sender, RoutedEventArgs e)
        {
            try
            {
                string videoPath = "";

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = "Video Files|*.mp4;";
                if (openFileDialog.ShowDialog() == true)
                {
                    // With Multiselect off this loop sees at most one name; it keeps the last one
                    // it sees.
                    foreach (string str in openFileDialog.FileNames)
                    {
                        videoPath = str;
                    }
                }

                // Cancelling the dialog leaves the path empty and the method ends here.
                if (String.IsNullOrEmpty(videoPath))
                {
                    return;
                }

                if (!UploadFile.CheckUploadFileIsOk(videoPath, "Video"))
                {
                    return;
                }

                var msg = new TRoomMsg();
                msg.VideoMsg = new TMsgVideo();
                msg.iMsgType = (int)EMsgType.VIDEO_MSG;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;
                msg.VideoMsg.sVideo = videoPath;
                // Starts at 0.5 opacity; the progress callback lowers it toward 0 as the upload
                // proceeds.
                msg.VideoMsg.IsDone = false;
                msg.VideoMsg.iProgress = 0;
                msg.VideoMsg.dOpacity = 0.5;
                vm.IMVM.CurSession.SessionMsg.vTextMsg.Add(msg);
                ScrollToEndAsync();

                // The peer is captured before the upload, so a session switch during the upload
                // still sends to the original peer.
                var lToUid = vm.IMVM.lIMToUid;

                UploadFile.Upload(new List<OssHelper.FileInfo>() { new OssHelper.FileInfo { FilePath = videoPath, Type = "Video" } },
                null,
                (OssHelper.FileInfo result) =>
                {
                    // A failed upload sets no error text and leaves the placeholder unfinished.
                    if (result.result.bResult)
                    {
                        msg.VideoMsg.sVideo = result.result.Url;

                        // The thumbnail URL is the uploaded video URL plus a processing query that
                        // asks for a snapshot frame.
                        msg.VideoMsg.sThumb = result.result.Url + "?x-oss-process=video/snapshot,t_1,f_jpg,w_320,m_fast,ar_auto";

                        SendIMVideoMessage(msg, lToUid);
                    }
                },
               (int index, int maxIndex, int p, long increment, long bytes, long total) =>
               {
                   // (100 - p) / 200 gives 0.5 at p 0, 0.25 at p 50 and 0 at p 100; the image path
                   // instead rises with progress.
                   msg.VideoMsg.dOpacity = (100 - p) / 200.0f;
                   msg.VideoMsg.iProgress = p;

                   Trace.WriteLine($"####### done={p}, in={increment}, by={bytes}, to={total}");
               }, false);
            }
            catch
            {

            }
        }

        /// <summary>
        /// First stage of an image send. It mirrors the video path but uses a Windows Forms file
        /// dialog with an image filter. The placeholder shows the local file until the uploaded URL
        /// replaces it.
        /// </summary>
        private void OnClickSendPicture(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                openFileDialog1.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
                var result = openFileDialog1.ShowDialog();
                var fileName = "";

                // Either OK or Yes counts as a chosen file.
                if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                {
                    fileName = openFileDialog1.FileName;
                }

                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                if (!UploadFile.CheckUploadFileIsOk(fileName, "Image"))
                {
                    return;
                }

                var msg = new TRoomMsg();
                msg.ImageMsg = new TMsgImage();
                msg.iMsgType = (int)EMsgType.IMAGE_MSG;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;
                msg.ImageMsg.sThumb = fileName;
                msg.ImageMsg.sPicture = fileName;
                msg.ImageMsg.IsDone = false;
                msg.ImageMsg.iProgress = 0;
                // Starts nearly transparent at 0.1; the progress callback sets percentDone / 100,
                // so 40% gives 0.4.
                msg.ImageMsg.dOpacity = 0.1;

                vm.IMVM.CurSession.SessionMsg.vTextMsg.Add(msg);

                var lToUid = vm.IMVM.lIMToUid;

                // First scroll right after the placeholder is added; a second one follows once the
                // upload has been started.
                DelayScrollToEnd(200);

                UploadFile.Upload(new List<OssHelper.FileInfo>() { new OssHelper.FileInfo() { FilePath = fileName, Type = "Image" } },
                null,
                (OssHelper.FileInfo result) =>
                {
                    if (result.result.bResult)
                    {
                        msg.ImageMsg.sPicture = result.result.Url;

                        // The thumbnail points at the uploaded image with a resize query to 320
                        // pixels wide.
                        msg.ImageMsg.sThumb = result.result.Url + "?x-oss-process=image/resize,w_320/quality,q_100";

                        SendIMPictureMessage(msg, lToUid);
                    }

                },
               (int index, int maxIndex, int percentDone, long incrementTransferred, long transferredBytes, long totalBytes) =>
               {
                   msg.ImageMsg.iProgress = percentDone;
                   msg.ImageMsg.dOpacity = percentDone / 100.0f;
               }, false);

                // Second delayed scroll; each one also reopens history paging.
                DelayScrollToEnd(200);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Loads older history when the wheel turns while the list is already at the top
        /// (VerticalOffset 0). It does nothing while a query is in flight (bCanScroll false) or
        /// once the session reports no more history (bMsgIsEnd).
        /// </summary>
        private void IMChatListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (scrollViewer == null || scrollViewer.VerticalOffset != 0)
                {
                    return;
                }

                if (!bCanScroll)
                {
                    return;
                }

                if (vm.IMVM.CurSession.SessionMsg.bMsgIsEnd)
                {
                    return;
                }

                // Closed before the query; after a failed or discarded reply it stays closed until
                // a scroll-to-end reopens it.
                bCanScroll = false;

                // Remembers the session so a reply that arrives after the user switched chats is
                // dropped.
                var beginUid = vm.IMVM.CurSession.lUid;
                // Queries backwards from the session's lMsgCursor in history mode; IncreaseMsg
                // merges the reply into the session.
                vm.NetworkServer.QueryIMMessage(vm.IMVM.lIMToUid, vm.IMVM.CurSession.SessionMsg.lMsgCursor, (long)eQueryIMStatus.QUERY_IM_HISTORY_MSG, delegate (LORREVIA.QueryMessageRsp rsp)
                {
                    try
                    {
                        // A null reply throws here and is swallowed the same way as a failure.
                        if (rsp.iRetCode != 0)
                        {
                            return;
                        }

                        if (vm.IMVM.CurSession.lUid != beginUid)
                        {
                            return;
                        }

                        vm.IMVM.CurSession.SessionMsg.IncreaseMsg(vm, rsp);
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
        /// Waits, then scrolls to the end on the UI thread and reopens history paging. It is async
        /// void, so callers do not wait for it and exceptions stay inside.
        /// </summary>
        private async void DelayScrollToEnd(int delay = 200)
        {
            try
            {
                await Task.Delay(delay);
                UIHelper.InvokeOnUIAsync(delegate
                {
                    scrollViewer?.ScrollToEnd();
                    bCanScroll = true;
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Inserts the chosen emoji at the caret of msgText, then returns keyboard focus to the
        /// input after 100 ms.
        /// </summary>
        private async void Picker_Picked(object sender, EmojiPickedEventArgs e)
        {
            try
            {
                // Recreates the caret pointer at the same place with forward direction before the
                // emoji run is inserted there.
                msgText.CaretPosition = msgText.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                msgText.CaretPosition.InsertTextInRun(e.Emoji);
                await Task.Delay(100);
                Keyboard.Focus(msgText);
            }
            catch
            {

            }
        }

        private void Input_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter handling is left to RichTextBoxKeyEventHelper, which receives SendMessage
                // as the callback that takes the text.
                RichTextBoxKeyEventHelper.HandleEnterShortcut(msgText, e, null, new RichTextBoxKeyEventHelper.CallbacakFunWithParam(SendMessage));
            }
            catch
            {

            }
        }

        /// <summary>
        /// True only for an absolute URI that contains the share-link prefix and leaves exactly
        /// eight letters or digits once every occurrence of the prefix is removed. The prefix plus
        /// "Ab12Cd34" passes; the same link with a trailing slash or extra text fails.
        /// </summary>
        private bool IsRoomTicket(string txt)
        {
            if (Uri.IsWellFormedUriString(txt, UriKind.Absolute))
            {
                if (txt.Contains("https://voco-share.example/plane/"))
                {
                    txt = txt.Replace("https://voco-share.example/plane/", "");
                    if (PlaneRegex.IsMatch(txt))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void OnJumpRoomClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as Button;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        // Jumps to the room of a ticket card using its stored share code.
                        vm.DataVM.JumpPlane(roomMsg.TicketMsg.sShareCode);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Moves the first session whose lUid matches to index 0 of vIMSessions by removing and
        /// reinserting it. No match leaves the list unchanged, and a session that is already first
        /// ends up where it was.
        /// </summary>
        void UIUpdateSessionToTop(long lUid)
        {
            try
            {
                IMSessionInfo fromSession = null;
                foreach (var s in vm.IMVM.vIMSessions)
                {
                    if (s.lUid == lUid)
                    {
                        fromSession = s;
                        break;
                    }
                }

                if (fromSession != null)
                {
                    vm.IMVM.vIMSessions.Remove(fromSession);
                    vm.IMVM.vIMSessions.Insert(0, fromSession);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends the message's text again through SendMessage, so all its checks apply and a new
        /// bubble is added. The earlier bubble remains, and the input box is cleared as on any
        /// send.
        /// </summary>
        private void OnResendTextClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as FXLIconButton;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        var txt = roomMsg.TextMsg.sContent;
                        SendMessage(txt);
                    }
                }
            }
            catch
            {

            }
        }

        private void OnResendTicketClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as FXLIconButton;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        // Repeats the share-code lookup and send directly, without SendMessage's
                        // length and frequency checks.
                        SendIMTicketMessage(roomMsg.TicketMsg.sShareCode);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Appends a copy of the image message and sends its stored sPicture as it is, without a
        /// new upload; the original entry stays in the list.
        /// </summary>
        private void OnResendImageClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as FXLIconButton;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        // The copy is a new object, so lMsgId, send time and error text are not
                        // carried over from the original.
                        var newRoomMsg = new TRoomMsg();
                        newRoomMsg.ImageMsg = new TMsgImage();

                        newRoomMsg.iMsgType = roomMsg.iMsgType;
                        newRoomMsg.lUid = roomMsg.lUid;
                        newRoomMsg.sNick = roomMsg.sNick;
                        newRoomMsg.sAvatar = roomMsg.sAvatar;
                        newRoomMsg.ImageMsg.IsDone = roomMsg.ImageMsg.IsDone;
                        newRoomMsg.ImageMsg.sPicture = roomMsg.ImageMsg.sPicture;
                        newRoomMsg.ImageMsg.sThumb = roomMsg.ImageMsg.sThumb;
                        newRoomMsg.ImageMsg.iProgress = roomMsg.ImageMsg.iProgress;
                        newRoomMsg.ImageMsg.dOpacity = roomMsg.ImageMsg.dOpacity;

                        vm.IMVM.CurSession.SessionMsg.vTextMsg.Add(newRoomMsg);

                        SendIMPictureMessage(newRoomMsg, vm.IMVM.lIMToUid);
                    }
                }
            }
            catch
            {

            }
        }

        private void OnResendVideoClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as FXLIconButton;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        // Same copying as the image resend: the stored sVideo is sent again
                        // without a new upload, and the original entry stays.
                        var newRoomMsg = new TRoomMsg();
                        newRoomMsg.VideoMsg = new TMsgVideo();

                        newRoomMsg.iMsgType = roomMsg.iMsgType;
                        newRoomMsg.lUid = roomMsg.lUid;
                        newRoomMsg.sNick = roomMsg.sNick;
                        newRoomMsg.sAvatar = roomMsg.sAvatar;
                        newRoomMsg.VideoMsg.sVideo = roomMsg.VideoMsg.sVideo;
                        newRoomMsg.VideoMsg.sThumb = roomMsg.VideoMsg.sThumb;
                        newRoomMsg.VideoMsg.IsDone = roomMsg.VideoMsg.IsDone;
                        newRoomMsg.VideoMsg.iProgress = roomMsg.VideoMsg.iProgress;
                        newRoomMsg.VideoMsg.dOpacity = roomMsg.VideoMsg.dOpacity;

                        vm.IMVM.CurSession.SessionMsg.vTextMsg.Add(newRoomMsg);

                        SendIMVideoMessage(newRoomMsg, vm.IMVM.lIMToUid);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the shared popup next to the clicked button, carrying the button's Tag and
        /// DataContext as the message the popup actions then read.
        /// </summary>
        private void OnShowReportPopup(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as Button;
                if (btn != null)
                {
                    ReportPopup.Tag = btn.Tag;
                    ReportPopup.DataContext = btn.DataContext;
                    ReportPopup.PlacementTarget = btn;
                    ReportPopup.IsOpen = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Closes the popup and passes the current room and channel from DataVM.CurRoom, the
        /// message id, the sender and the video URL to ChatContentJubao.toShowIMJubao; the URL is
        /// null for non-video messages.
        /// </summary>
        private void OnJubaoContentClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;

                var btn = sender as Button;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        string sVideoUrl = null;
                        if (roomMsg.VideoMsg != null)
                        {
                            sVideoUrl = roomMsg.VideoMsg.sVideo;
                        }

                        var lRoomId = vm.DataVM.CurRoom.lRoomId;
                        var lChannelId = vm.DataVM.CurRoom.lCurChannelId;

                        ChatContentJubao.toShowIMJubao(lRoomId, lChannelId, roomMsg.lMsgId, roomMsg.lUid, sVideoUrl);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Deletes the message in the popup's context. A server-confirmed message (lMsgId not 0) is
        /// withdrawn on the server and then removed from both vTextMsg and MapTextMsg. An
        /// unconfirmed one is removed locally by RemoveMsg.
        /// </summary>
        private void OnDelPostClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;

                var btn = sender as Button;
                if (btn != null)
                {
                    var obj = btn.DataContext;
                    if (obj is TRoomMsg)
                    {
                        TRoomMsg it = (TRoomMsg)obj;
                        if (it.lMsgId != 0)
                        {
                            vm.NetworkServer.ReqIMDeleteMsg(vm.IMVM.lIMToUid, it.lMsgId, delegate (LORREVIA.WithdrawMessageRsp rsp)
                            {
                                if (rsp != null)
                                {
                                    // A server refusal shows its error text in a message box and
                                    // keeps the message.
                                    if (rsp.iRetCode != 0)
                                    {
                                        vm.MessageBox(rsp.sErrMsg, "提示");
                                    }
                                    else
                                    {

                                        UIHelper.InvokeOnUIAsync(delegate
                                        {
                                            var toDeleteMsg = vm.IMVM.CurSession.SessionMsg.MapTextMsg[it.lMsgId];
                                            // Decides whether the session preview is reset: true
                                            // when the deleted message is the last in the list,
                                            // and left true if Last() throws on an empty list.
                                            var isNeedUpdate = true;
                                            try
                                            {
                                                isNeedUpdate = (it.lMsgId != 0 && it.lMsgId == vm.IMVM.CurSession.SessionMsg.vTextMsg.Last().lMsgId);
                                            }
                                            catch
                                            {

                                            }

                                            vm.IMVM.CurSession.SessionMsg.vTextMsg.Remove(toDeleteMsg);
                                            vm.IMVM.CurSession.SessionMsg.MapTextMsg.Remove(it.lMsgId);

                                            if (isNeedUpdate)
                                            {
                                                // Clears the preview text and time to "" and 0
                                                // instead of restoring the previous message.
                                                vm.IMVM.UpdateSessionMsgDescription(vm.IMVM.lIMToUid, "", 0);
                                            }
                                        });
                                    }
                                }
                            });
                        }
                        else
                        {
                            vm.IMVM.CurSession.SessionMsg.RemoveMsg(it);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Dispatches to the UI thread first and waits inside that callback, unlike
        /// DelayScrollToEnd, and leaves bCanScroll untouched.
        /// </summary>
        private void ScrollToEndAsync(int delay = 20)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(async () =>
                {
                    await Task.Delay(delay);
                    scrollViewer?.ScrollToEnd();
                });
            }
            catch
            {

            }
        }
        /// <summary>
        /// Right-clicking a message body opens the same popup as OnShowReportPopup, anchored to the
        /// clicked panel.
        /// </summary>
        private void ContentMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var panel = sender as StackPanel;
            if (panel != null)
            {
                ReportPopup.Tag = panel.Tag;
                ReportPopup.DataContext = panel.DataContext;
                ReportPopup.PlacementTarget = panel;
                ReportPopup.IsOpen = true;
            }
        }

        private void OnCopyTextClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;

                var btn = sender as Button;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        // Copies the plain text content of the message chosen in the popup.
                        Clipboard.SetText(roomMsg.TextMsg.sContent);
                    }
                }
            }
            catch
            {

            }
        }

        private void OnCopyTicketClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;

                var btn = sender as Button;
                if (btn != null)
                {
                    var roomMsg = btn.DataContext as TRoomMsg;
                    if (roomMsg != null)
                    {
                        // Rebuilds the full share link from the prefix and the stored code, the
                        // reverse of the stripping done in SendMessage.
                        Clipboard.SetText("https://voco-share.example/plane/" + roomMsg.TicketMsg.sShareCode);
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Requires a login, opening the login window otherwise, and passes the message with its
        /// sender and send time to FavoriteVM.AddFavorite.
        /// </summary>
        private void OnPostFavoriteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;

                if (!vm.bLogined)
                {
                    vm.ShowLoginWnd(vm.MainWnd);
                    return;
                }

                var btn = sender as Button;
                if (btn != null)
                {
                    var item = btn.DataContext as TRoomMsg;

                    if (item is null)
                    {
                        return;
                    }


                    List<byte> sContts = null;
                    List<string> photoPics = null;
                    List<LORREVIA.VideoData> videoPics = null;

                    // Only the list that matches the type is filled: text as Encoding.Default
                    // bytes, one image URL, or one video URL with its thumbnail as cover. Ticket
                    // messages pass all three as null.
                    if (item.iMsgType == (int)EMsgType.TEXT_MSG)
                    {
                        sContts = System.Text.Encoding.Default.GetBytes(item.TextMsg.sContent).ToList();
                    }
                    else if (item.iMsgType == (int)EMsgType.IMAGE_MSG)
                    {
                        photoPics = new List<string>();
                        photoPics.Add(item.ImageMsg.sPicture);
                    }
                    else if (item.iMsgType == (int)EMsgType.VIDEO_MSG)
                    {
                        videoPics = new List<LORREVIA.VideoData>();
                        videoPics.Add(new LORREVIA.VideoData() { sCover = item.VideoMsg.sThumb, sUrl = item.VideoMsg.sVideo });
                    }

                    vm.FavoriteVM.AddFavorite(item.lUid, item.lSendTime, sContts, photoPics, videoPics, 0.ToString());
                }
            }
            catch
            {

            }
        }
    }
}
