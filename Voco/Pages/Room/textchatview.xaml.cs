/*
 * Drives the room's text-chat panel. It composes and sends text, @-mention, room-invite, image and
 * video messages, keeps the message list scrolled, and runs the right-click popup actions: copy,
 * reply, withdraw, report and favorite. Loaded hooks the view model's scroll callbacks and the
 * text service's @-insert callback to this view, so those paths only work after that handler has
 * run. Text, image and video sends first pass IsPostOk, add a local TRoomMsg to the current
 * channel's vTextMsg and scroll to it. The server callback then fills lMsgId and lSendTime, or
 * sErrMsg, and on success registers the message in MapTextMsg under its id.
 */
using Emoji.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using UICore;
using UICore.Buttons;
using Voco.Models;
using Voco.Pages.Helper;
using Voco.Pages.Jubao;
using Voco.ViewModel;
using Wup;
using TextBlock = System.Windows.Controls.TextBlock;

namespace Voco.Pages.Room
{
    public partial class TextChatView : UserControl
    {
        /// <summary>
        /// Prefix of a room-invite share link. IsRoomTicket strips it to get the share code, and
        /// the copy, reply and quote paths rebuild a link by appending a TicketMsg.sShareCode to
        /// it.
        /// </summary>
        private const string sRoomPlaneUrl = "https://rooms.example/plane/";
        /// <summary>
        /// True while the list should follow new messages. The wheel handler clears it when the
        /// user scrolls away from the bottom, and ChatPushToScroll only scrolls while it is set. It
        /// starts true so a fresh view follows incoming messages.
        /// </summary>
        public bool bScrollToEnd { set; get; } = true;
        /// <summary>
        /// Looked up when first used: the list has no template while the room host is still collapsed.
        /// </summary>
        private ScrollViewer scrollViewer => _scrollViewer ??= UIHelper.GetScrollViewer(chatListBox);
        /// <summary>
        /// Backing field for scrollViewer; a null lookup result is simply retried on the next
        /// access.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Taken from DataContext in Loaded. Almost every handler dereferences it, so before
        /// Loaded, or with a DataContext that is not a MainVM, those handlers throw inside their
        /// try blocks and do nothing.
        /// </summary>
        private MainVM vm = null;
        /// <summary>
        /// Created on first use in IsPostOk and then reused, so its frequency state carries over
        /// from one send to the next.
        /// </summary>
        private SpeakFrequencyChecker speakChecker;
        /// <summary>
        /// Set by the hosting page; the right-click handler forwards the clicked element here,
        /// passing null event args.
        /// </summary>
        public Action<object, RoutedEventArgs> ActionShowPopup { set; get; }
        /// <summary>
        /// Matches exactly eight ASCII letters or digits: "aB3dE6gH" matches, while a 7-character
        /// code or one containing "-" does not.
        /// </summary>
        Regex PlaneRegex = new Regex(@"^[a-zA-Z0-9]{8}$");

        public TextChatView()
        {
            // The popup needs a TRoomMsg DataContext before any right-click has assigned the real
            // message, so it gets an empty one here.
            InitializeComponent();
            ReportPopup.DataContext = new TRoomMsg();
        }

        void TextChatView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the DataContext is not a MainVM, vm is null, the next line throws, and the
                // catch leaves every hook below unset.
                vm = this.DataContext as MainVM;
                // NewMsgAction passes a message index, with -1 meaning the end, to ChatViewScroll;
                // TextScrollAction triggers the conditional auto-scroll.
                vm.DataVM.NewMsgAction = ChatViewScroll;
                vm.DataVM.TextScrollAction = ChatPushToScroll;

                // Lets code outside this view insert an @-mention into this view's input box
                // through ChatAtUser.
                TChannelText.TextServiceInstance.InsertAtUserNameAction = ChatAtUser;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Auto-scrolls for pushed messages only when the user is already at the bottom; the 100 ms
        /// delay gives the list time to lay out the new item first.
        /// </summary>
        void ChatPushToScroll()
        {
            try
            {
                if (scrollViewer == null || !bScrollToEnd) return;
                ScrollToEndAsync(100);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Index -1 scrolls to the end, but only when the channel has at least two messages: Count
        /// 2 gives 2-1-1 = 0 and scrolls, while Count 1 gives -1 and does nothing. Any other index
        /// inside the list brings that message into view, and an index outside it is ignored.
        /// </summary>
        async void ChatViewScroll(int i)
        {
            try
            {
                if (i == -1)
                {
                    if (vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg.Count - 1 - 1 >= 0)
                    {
                        // The short pause lets the list create containers for the new items before
                        // ScrollToEnd measures the height.
                        await Task.Delay(50);
                        scrollViewer?.ScrollToEnd();
                    }
                }
                else if (i >= 0 && i < vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg.Count)
                {
                    chatListBox.ScrollIntoView(vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg[i]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Preview wheel events arrive before the list scrolls, so the offsets read here describe
        /// the position before this wheel step.
        /// </summary>
        private void chatListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {


                if (scrollViewer == null) return;
                // At the very top with the wheel turned up (Delta > 0), older messages are
                // requested for the current room and channel through IncreameMsg.
                if (scrollViewer.VerticalOffset == 0 && e.Delta > 0)
                {
                    var roomid = vm.DataVM.lCurRoomId;
                    var channelid = vm.DataVM.CurRoom.lCurChannelId;
                    vm.DataVM.CurRoom.CurChannel.TCText?.IncreameMsg(vm, roomid, channelid);
                }
                bScrollToEnd = false;
                // Both values are cast to long, which drops fractions: offset 812.6 against
                // scrollable height 812.2 compares 812 with 812 and counts as the bottom, so
                // auto-scroll turns back on.
                if ((long)scrollViewer.VerticalOffset == (long)scrollViewer.ScrollableHeight)
                {
                    bScrollToEnd = true;
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Picks one image, shows it at once from the local path, uploads it, then sends the
        /// uploaded URL as a TextImg message. The progress callback updates the placeholder while
        /// the result callback finalizes it.
        /// </summary>
        private void SendPictureClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsPostOk()) return;

                string sFilePath = "";
                // With Multiselect off, the loop keeps the single chosen file. Cancelling leaves
                // the path empty, and the method returns below.
                Microsoft.Win32.OpenFileDialog path = new Microsoft.Win32.OpenFileDialog();
                path.RestoreDirectory = true;
                path.Multiselect = false;
                path.Filter = "Image files|*.jpg; *.jpeg; *.jpe; *.jfif; *.png";
                if (path.ShowDialog().Value)
                {
                    foreach (var fileName in path.FileNames)
                    {
                        sFilePath = fileName;
                    }
                }
                if (String.IsNullOrEmpty(sFilePath)) return;
                // Files rejected by CheckUploadFileIsOk for the "Image" type return before
                // anything is shown or uploaded.
                if (!UploadFile.CheckUploadFileIsOk(sFilePath, "Image")) return;



                //插入UI1
                TRoomMsg msg = new TRoomMsg();
                // The local file path serves as both thumbnail and picture, so the image is
                // visible before the upload; it starts at 10% opacity and IsDone false.
                msg.ImageMsg = new TMsgImage();
                msg.iMsgType = (int)TMsgType.TextImg;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;
                msg.ImageMsg.sThumb = sFilePath;
                msg.ImageMsg.sPicture = sFilePath;
                msg.ImageMsg.IsDone = false;
                msg.ImageMsg.iProgress = 0; //  上传进度
                msg.ImageMsg.dOpacity = 0.1;//未开始，透明度10%，开始显示100%
                vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg.Add(msg);
                // The 300 ms delay lets the new image item lay out before scrolling to it.
                ScrollToEndAsync(300);

                // Room and channel are captured now, so the message still goes to the channel it
                // was started in if the user switches channels during the upload.
                var roomid = vm.DataVM.lCurRoomId;
                var channelid = vm.DataVM.CurRoom.lCurChannelId;
                UploadFile.Upload(new List<VocoOss.OssHelper.FileInfo>() { new VocoOss.OssHelper.FileInfo() { FilePath = sFilePath, Type = "Image" } }, null, (VocoOss.OssHelper.FileInfo result) =>
                {
                    if (result.result.bResult)
                    {
                        // Sends the uploaded URL as the content with type TextImg; the numeric
                        // argument is 0 here, while the video path passes the clip duration in
                        // this position.
                        vm.NetworkServer.SendRoomMessage(roomid, channelid, result.result.Url, (int)TMsgType.TextImg, 0, (LORREVIA.SendRoomMessageRsp rsp) =>
                        {
                            // A null response returns without touching the message, so the
                            // placeholder keeps its upload-state fields.
                            if (rsp == null) return;
                            msg.ImageMsg.dOpacity = 1;
                            msg.ImageMsg.IsDone = true;
                            if (rsp.iRetCode == 0)
                            {
                                msg.lMsgId = rsp.lMsgId;
                                msg.lSendTime = rsp.lSendTime;

                                msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;
                                // The id-to-message map is updated on the UI thread. Reply quoting
                                // in _SendTextMessage looks messages up in it by lMsgId.
                                UIHelper.InvokeOnUIAsync(() =>
                                {
                                    vm.DataVM.CurRoom.CurChannel.TCText.MapTextMsg.Add(msg.lMsgId, msg);
                                });

                            }
                            else
                            {
                                // A failed send leaves lMsgId at 0 with sErrMsg set.
                                // OnDelPostClick relies on that pair to let the user remove the
                                // message locally.
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync(20);
                            }
                        }, null, 0);

                        // After the send is issued, sPicture switches to the uploaded URL while
                        // sThumb keeps the local path. Reply quoting later builds its thumbnail
                        // from sPicture.
                        msg.ImageMsg.sPicture = result.result.Url;
                    }
                    else
                    {
                        // A failed upload marks the placeholder with an error and never calls the
                        // server, so lMsgId stays 0.
                        msg.sErrMsg = "上传失败";
                        ScrollToEndAsync(20);
                    }
                },
                (int index, int maxIndex, int percentDone, long incrementTransferred, long transferredBytes, long totalBytes) =>
                {
                    // Opacity follows progress: 40% done gives 0.4.
                    msg.ImageMsg.iProgress = percentDone;
                    msg.ImageMsg.dOpacity = percentDone / 100f;
                }, false);

            }
            catch
            {
            }
            try
            {
                // A return inside the first try exits the method, so this event is only reported
                // after an upload started or an exception was swallowed.
                vm.ReportEvent("usr/click/room_pic", "点击房间/发送图片入口");
            }
            catch (Exception ee)
            {
            }
        }

        /// <summary>
        /// Same flow as SendPictureClick for a single .mp4 file. It also sends the clip's duration
        /// and derives a thumbnail URL from the uploaded video.
        /// </summary>
        private void SendVideoClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsPostOk()) return;

                string sFilePath = "";
                Microsoft.Win32.OpenFileDialog path = new Microsoft.Win32.OpenFileDialog();
                path.RestoreDirectory = true;
                path.Multiselect = false;
                path.Filter = "Video Files|*.mp4;";
                if (path.ShowDialog().Value)
                {
                    foreach (var fileName in path.FileNames)
                    {
                        sFilePath = fileName;
                    }
                }
                if (String.IsNullOrEmpty(sFilePath)) return;
                if (!UploadFile.CheckUploadFileIsOk(sFilePath, "Video")) return;


                //插入UI1                
                TRoomMsg msg = new TRoomMsg();
                msg.VideoMsg = new TMsgVideo();
                msg.iMsgType = (int)TMsgType.TextVideo;
                msg.lUid = vm.lLoginUid;
                msg.sNick = vm.sUserNick;
                msg.sAvatar = vm.sUserIcon;
                msg.VideoMsg.sVideo = sFilePath;
                msg.VideoMsg.IsDone = false;
                msg.VideoMsg.iProgress = 0;//  上传进度
                // The placeholder starts at 50% opacity with no thumbnail yet.
                msg.VideoMsg.dOpacity = 0.5;//未开始，透明度50%
                vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg.Add(msg);
                // Scrolls immediately rather than after a delay, as the picture path does.
                scrollViewer?.ScrollToEnd();

                var roomid = vm.DataVM.lCurRoomId;
                var channelid = vm.DataVM.CurRoom.lCurChannelId;
                UploadFile.Upload(new List<VocoOss.OssHelper.FileInfo>() { new VocoOss.OssHelper.FileInfo() { FilePath = sFilePath, Type = "Video" } }, null, (VocoOss.OssHelper.FileInfo result) =>
                {
                    if (result.result.bResult)
                    {
                        // The duration read from the local file goes in the numeric argument that
                        // the image path sets to 0.
                        vm.NetworkServer.SendRoomMessage(roomid, channelid, result.result.Url, (int)TMsgType.TextVideo, VocoOss.OssHelper.getVideoFileTime(sFilePath), (LORREVIA.SendRoomMessageRsp rsp) =>
                        {
                            if (rsp == null) return;
                            msg.VideoMsg.IsDone = true;
                            if (rsp.iRetCode == 0)
                            {
                                msg.lMsgId = rsp.lMsgId;
                                msg.lSendTime = rsp.lSendTime;

                                msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;
                                UIHelper.InvokeOnUIAsync(() =>
                                {
                                    vm.DataVM.CurRoom.CurChannel.TCText.MapTextMsg.Add(msg.lMsgId, msg);
                                });
                                ScrollToEndAsync(20);
                            }
                            else
                            {
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync(20);
                            }
                        }, null, 0);
                        // The thumbnail is the uploaded URL plus OSS video-snapshot parameters
                        // that request a 320-pixel-wide JPEG frame.
                        msg.VideoMsg.sThumb = result.result.Url + "?x-oss-process=video/snapshot,t_1,f_jpg,w_320,m_fast,ar_auto";
                        msg.VideoMsg.sVideo = result.result.Url;
                        ScrollToEndAsync(200);
                    }
                    else
                    {
                        msg.sErrMsg = "上传失败";
                        ScrollToEndAsync(20);
                    }
                },
                (int index, int maxIndex, int percentDone, long incrementTransferred, long transferredBytes, long totalBytes) =>
                {
                    msg.VideoMsg.iProgress = percentDone;
                    // The opacity is (100 - percent) / 200: 0% gives 0.5, 50% gives 0.25, and 100%
                    // gives 0.
                    msg.VideoMsg.dOpacity = (100 - percentDone) / 200f;
                }, false);
            }
            catch (Exception ee)
            {
            }
            try
            {
                vm.ReportEvent("usr/click/room_video", "点击房间/发送视频入口");
            }
            catch (Exception ee)
            {
            }
        }
        private void TextChatView_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// The report below runs even when SendTextMsg returns early, because that return only
        /// leaves SendTextMsg.
        /// </summary>
        private void SendMessageClick(object sender, RoutedEventArgs e)
        {
            SendTextMsg();
            try
            {
                vm.ReportEvent("usr/click/room_send", "点击房间/发送按钮");
            }
            catch (Exception ee)
            {
            }
        }
        /// <summary>
        /// Flattens the rich-text input into one string plus a list of mentioned user ids, clears
        /// the box, and sends. It attaches the pending reply only if that reply belongs to the
        /// current room and channel.
        /// </summary>
        private void SendTextMsg()
        {
            try
            {

                if (!IsPostOk()) return;
                if (msgText.Text.Trim().Length == 0)
                {
                    vm.MessageBox("不能发送空白消息", "提示");
                    return;
                }

                StringBuilder sb = new StringBuilder();
                List<long> atUid = null;

#pragma warning disable CS0612 // 类型或成员已过时

                // Only Paragraph blocks are read, and paragraphs are joined with no separator: two
                // lines "ab" and "cd" are sent as "abcd".
                foreach (Block block in msgText.Document.Blocks)
                {
                    Paragraph p = block as Paragraph;
                    if (p != null)
                    {
                        foreach (Inline inline in p.Inlines)
                        {
                            // Plain text runs are appended as typed.
                            Run run = inline as Run;
                            if (run != null)
                            {
                                sb.Append(run.Text);
                                continue;
                            }
                            // Emoji inlines contribute their Text value.
                            EmojiInline emi = inline as EmojiInline;
                            if (emi != null)
                            {
                                sb.Append(emi.Text);
                                continue;
                            }
                            // A TextBlock inside an InlineUIContainer is a mention chip made by
                            // ChatAtUser; its Tag holds the user id.
                            InlineUIContainer inlineUI = inline as InlineUIContainer;
                            if (inlineUI != null)
                            {
                                if (inlineUI != null && inlineUI.Child != null)
                                {
                                    TextBlock block1 = inlineUI.Child as TextBlock;
                                    if (block1 != null)
                                    {
                                        try
                                        {
                                            // The list is only created once a chip is found, so a
                                            // message without mentions passes null for atUid.
                                            if (atUid == null)
                                                atUid = new List<long>();
                                            // A Tag that does not convert to a long throws into
                                            // the inner catch, which drops that chip from both the
                                            // text and the id list.
                                            var uid = Convert.ToInt64(block1.Tag.ToString());
                                            // Id -1 is the mention of all members. For anyone but
                                            // an admin or founder, that chip is skipped entirely,
                                            // both its id and its text.
                                            if (uid == -1)
                                            {
                                                if (vm.DataVM.CurRoom.iRoomRole != (int)ERoomAuth.ERA_ADMIN && vm.DataVM.CurRoom.iRoomRole != (int)ERoomAuth.ERA_FOUNDER)
                                                    continue;
                                            }

                                            // Repeated mentions of one user add the id once, but
                                            // each chip's text is still appended.
                                            if (!atUid.Contains(uid))
                                                atUid.Add(uid);
                                            sb.Append(block1.Text.ToString());
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                continue;
                            }
                        }
                    }
                }
#pragma warning restore CS0612 // 类型或成员已过时
                // The box is cleared before the send starts, whatever the server answers later.
                msgText.Text = "";
                long replyMsgId = 0;
                // A reply chosen in another room or channel is ignored, and the message goes out
                // with replyMsgId 0.
                if (vm.DataVM.ReplyingMsg.lRoomId == vm.DataVM.lCurRoomId && vm.DataVM.ReplyingMsg.lChannelId == vm.DataVM.CurRoom.lCurChannelId)
                {
                    replyMsgId = vm.DataVM.ReplyingMsg.lMsgId;
                }
                _SendTextMessage(sb.ToString(), atUid, replyMsgId);

                // The pending reply is cleared after every send that gets this far.
                vm.DataVM.ReplyingMsg.ClearReply();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Inserts the picked emoji as text at the caret, then gives keyboard focus back to the
        /// input after 100 ms so typing can continue.
        /// </summary>
        private async void Picker_Picked(object sender, EmojiPickedEventArgs e)
        {
            try
            {
                // Resets the caret at the same spot with forward direction before inserting into
                // the run.
                msgText.CaretPosition = msgText.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                msgText.CaretPosition.InsertTextInRun(e.Emoji);
                await Task.Delay(100);
                Keyboard.Focus(msgText);//表情框有时会夺走键盘焦点，导致无法输入文字
            }
            catch
            {
            }
            try
            {
                vm.ReportEvent("usr/click/room_emoji", "点击房间/发送表情入口");
            }
            catch (Exception ee)
            {
            }
        }

        /// <summary>
        /// Two paths. Text that is exactly an invite link, when it is not a reply, is resolved into
        /// a room card and sent as a Ticket message. That card is only shown after the lookup
        /// answers. Anything else is sent as Text and shown at once, with the id filled in by the
        /// server callback.
        /// </summary>
        void _SendTextMessage(string txt, List<long> atUid = null, long replyMsgId = 0)
        {
            try
            {
                var roomid = vm.DataVM.lCurRoomId;
                var channelid = vm.DataVM.CurRoom.lCurChannelId;
                // A reply that is an invite link is sent as ordinary text.
                if (IsRoomTicket(txt) && replyMsgId == 0)
                {
                    // Removing the prefix leaves the eight-character share code that IsRoomTicket
                    // already checked.
                    var code = txt.Replace(sRoomPlaneUrl, "");
                    vm.NetworkServer.GetRoomTicketByShareCode(code, (LORREVIA.GetRoomTicketByShareCodeRsp codeRsp) =>
                    {
                        // If the lookup returns null, nothing is sent or shown, and the text the
                        // user typed is already gone from the box.
                        if (codeRsp == null) return;
                        #region 发频道邀请
                        TRoomMsg msg = new TRoomMsg();
                        msg.TicketMsg = new TMsgTicket();

                        //取缺省值-名称/描述-用于频道卡片显示
                        codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName.Length > 20 ? codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName.Substring(0, 19) + "..." : codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName;
                        // These lines shorten the card's text in codeRsp itself, so the sent
                        // ticket bytes carry the shortened text. A room name over 20 characters
                        // keeps 19 plus "...": a 25-character name becomes 22 characters. A
                        // description over 40 keeps 39 plus "...".
                        codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc = codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc.Length > 40 ? codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc.Substring(0, 39) + "..." : codeRsp.tTicketInfo.tRoomInfo.tBaseInfo.sDesc;
                        // Channel names use the same 20-character rule as room names.
                        codeRsp.tTicketInfo.tChannelInfo.sChannelName = codeRsp.tTicketInfo.tChannelInfo.sChannelName.Length > 20 ? codeRsp.tTicketInfo.tChannelInfo.sChannelName.Substring(0, 19) + "..." : codeRsp.tTicketInfo.tChannelInfo.sChannelName;

                        //插入UI1                        
                        //发送至频道
                        var lst = codeRsp.tTicketInfo.RespToBytes().ToList();
                        // The whole ticket info is serialized with RespToBytes and sent as the
                        // message body with type Ticket.
                        vm.NetworkServer.SendRoomMessage(roomid, channelid, lst, (int)TMsgType.Ticket, 0, (LORREVIA.SendRoomMessageRsp rsp) =>
                        {
                            if (rsp == null) return;
                            if (rsp.iRetCode == 0)
                            {
                                msg.lMsgId = rsp.lMsgId;
                                msg.lSendTime = rsp.lSendTime;

                                msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;
                                UIHelper.InvokeOnUIAsync(() =>
                                {
                                    vm.DataVM.CurRoom.CurChannel.TCText.MapTextMsg.Add(msg.lMsgId, msg);
                                });
                                ScrollToEndAsync(20);
                            }
                            else
                            {
                                msg.sErrMsg = rsp.sErrMsg;
                                ScrollToEndAsync(20);
                            }
                        }, null, 0);

                        // The card fields are copied after the send is issued; the callback fills
                        // lMsgId and lSendTime independently of this.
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
                        // This code runs in the lookup callback, so the card is added and scrolled
                        // to on the UI thread.
                        UIHelper.InvokeOnUIAsync(() =>
                        {
                            vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg.Add(msg);
                            scrollViewer?.ScrollToEnd();
                        });
                        #endregion
                    });
                }
                else
                {
                    //插入UI1

                    TRoomMsg msg = new TRoomMsg();
                    // Local copy of the text message, shown right away while the send is pending.
                    msg.TextMsg = new TMsgText();

                    //发送到服务器
                    vm.NetworkServer.SendRoomMessage(roomid, channelid, txt, (int)TMsgType.Text, 0, (LORREVIA.SendRoomMessageRsp rsp) =>
                    {
                        if (rsp == null) return;
                        // On a server error, the message keeps lMsgId 0 and gets sErrMsg, which
                        // makes it removable through OnDelPostClick.
                        if (rsp.iRetCode != 0)
                        {
                            msg.sErrMsg = rsp.sErrMsg;
                            ScrollToEndAsync(20);

                            return;
                        }
                        // The server's id and time replace the local values; lSendTime stays 0
                        // until this point.
                        msg.lMsgId = rsp.lMsgId;
                        msg.lSendTime = rsp.lSendTime;

                        msg.iRoomLevel = rsp.tUserInfo == null ? -1 : rsp.tUserInfo.iRoomLevel;
                        UIHelper.InvokeOnUIAsync(() =>
                        {
                            vm.DataVM.CurRoom.CurChannel.TCText.MapTextMsg.Add(msg.lMsgId, msg);
                        });
                        ScrollToEndAsync(20);
                    }, atUid, replyMsgId);

                    // These fields are set after the send is issued but before the message is
                    // added to the list.
                    msg.TextMsg.sContent = txt;
                    msg.iMsgType = (int)TMsgType.Text;
                    msg.lUid = vm.lLoginUid;
                    msg.lSendTime = 0;
                    msg.sNick = vm.sUserNick;
                    msg.sAvatar = vm.sUserIcon;
                    msg.lReplyMsgId = replyMsgId;
                    // The quote is built from MapTextMsg. If the replied message is not there,
                    // ReplyMsg stays empty while lReplyMsgId is still set.
                    if (msg.lReplyMsgId > 0)
                    {
                        msg.ReplyMsg = new TReplyMsg();
                        // Only messages registered in MapTextMsg by id can be quoted.
                        if (vm.DataVM.CurRoom.CurChannel.TCText.MapTextMsg.ContainsKey(replyMsgId))
                        {
                            var reply = vm.DataVM.CurRoom.CurChannel.TCText.MapTextMsg[replyMsgId];
                            msg.ReplyMsg.lMsgId = reply.lMsgId;
                            msg.ReplyMsg.iMsgType = reply.iMsgType;
                            msg.ReplyMsg.lUid = reply.lUid;
                            msg.ReplyMsg.lSendTime = reply.lSendTime;
                            msg.ReplyMsg.sNick = reply.sNick;
                            switch (reply.iMsgType)
                            {
                                case (int)TMsgType.Text:
                                    msg.ReplyMsg.sContent = reply.TextMsg.sContent;
                                    break;
                                case (int)TMsgType.TextImg:
                                    msg.ReplyMsg.sMediaUrl = reply.ImageMsg.sPicture;
                                    // The quoted image uses the full picture URL with an OSS
                                    // resize to width 160 as its thumbnail.
                                    msg.ReplyMsg.sThumb = reply.ImageMsg.sPicture + "?x-oss-process=image/resize,w_160/quality,q_100";
                                    break;
                                case (int)TMsgType.TextVideo:
                                    msg.ReplyMsg.sMediaUrl = reply.VideoMsg.sVideo;
                                    // The quoted video gets a 160-pixel-wide snapshot built from
                                    // the video URL.
                                    msg.ReplyMsg.sThumb = reply.VideoMsg.sVideo + "?x-oss-process=video/snapshot,t_1,f_jpg,w_160,m_fast,ar_auto";
                                    break;
                                case (int)TMsgType.Ticket:
                                    // Invite cards are quoted as a Text message holding the share
                                    // link.
                                    msg.ReplyMsg.iMsgType = (int)TMsgType.Text;
                                    msg.ReplyMsg.sContent = sRoomPlaneUrl + reply.TicketMsg.sShareCode;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // The message appears before the server replies; the callback later fills in
                    // its id and time.
                    vm.DataVM.CurRoom.CurChannel.TCText.vTextMsg.Add(msg);
                    scrollViewer?.ScrollToEnd();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// True only for a well-formed absolute URI that contains the prefix and leaves exactly
        /// eight letters or digits once every copy of the prefix is removed. The prefix plus
        /// "aB3dE6gH" passes; the same link with "/x" added after the code does not.
        /// </summary>
        private bool IsRoomTicket(string txt)
        {
            // 判断是否是频道邀请链接，且后面跟的是8位随机数字、字母混合
            if (!Uri.IsWellFormedUriString(txt, UriKind.Absolute)) return false;
            if (txt.Contains(sRoomPlaneUrl))
            {
                txt = txt.Replace(sRoomPlaneUrl, "");
                if (PlaneRegex.IsMatch(txt))
                {
                    return true;//符合格式要求
                }
            }
            return false;
        }

        //加入频道
        private void OnJumpRoomClick(object sender, RoutedEventArgs e)
        {
            // Reads the share code from the clicked card's message and asks the data model to jump
            // to that room.
            try
            {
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
            catch
            {
            }
        }

        /// <summary>
        /// Backspace with nothing before the caret in its paragraph cancels a pending reply. Enter
        /// handling is passed to RichTextBoxKeyEventHelper, with SendTextMsg as the send action.
        /// </summary>
        private void Input_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Back)
                {
                    // 判断是否需要清除引用
                    if (vm.DataVM.ReplyingMsg.lRoomId != 0 || vm.DataVM.ReplyingMsg.lChannelId != 0 || vm.DataVM.ReplyingMsg.lMsgId != 0)
                    {
                        // The range from the paragraph start to the caret is empty when the caret
                        // sits at the start of its paragraph, including an empty box.
                        if (new TextRange(msgText.CaretPosition, msgText.CaretPosition.Paragraph.ContentStart).IsEmpty)
                        {
                            vm.DataVM.ReplyingMsg.ClearReply();
                        }
                    }
                }
                // This runs for every key, including Backspace after the reply check above.
                RichTextBoxKeyEventHelper.HandleEnterShortcut(msgText, e, this.SendTextMsg, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gatekeeper for every send. Checks run in order: logged in, member of the room, not a
        /// normal member in a forbidden channel, then frequency. The first failure shows a prompt
        /// or the login window and returns false.
        /// </summary>
        bool IsPostOk()
        {
            try
            {
                if (!vm.bLogined)
                {
                    vm.ShowLoginWnd(null);
                    return false;
                }


                // Users who have not joined the room are stopped before any other role check.
                if (vm.DataVM.CurRoom.iRoomRole == (int)ERoomAuth.ERA_NOTIN)
                {
                    vm.MessageBox("请先加入当前房间", "提示");
                    return false;
                }

                // In a forbidden channel only ERA_NORMAL is blocked; any other role at this point
                // may post.
                if (vm.DataVM.CurRoom.CurChannel.bForbidden)
                {
                    if (vm.DataVM.CurRoom.iRoomRole == (int)ERoomAuth.ERA_NORMAL)
                    { 
                        vm.MessageBox("当前频道只允许管理员发言", "提示");
                        return false;
                    }
                }

                if (speakChecker == null)
                {
                    speakChecker = new SpeakFrequencyChecker(vm);
                }
                // The frequency check runs last, so it only applies to sends that passed the
                // permission checks.
                return speakChecker.CheckSpeakFrequncy();
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Closes the popup, then acts on the clicked message. A message the server accepted
        /// (lMsgId set) is withdrawn on the server, and only an error is shown from the reply. A
        /// local message that failed (id 0 with an error) is removed from the list. A send still in
        /// flight (id 0, no error) is left alone.
        /// </summary>
        private void OnDelPostClick(object sender, RoutedEventArgs e)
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
                        if (msg.lMsgId != 0)
                        {
                            var roomid = vm.DataVM.lCurRoomId;
                            var channelid = vm.DataVM.CurRoom.lCurChannelId;
                            vm.NetworkServer.WithdrawRoomMessage(roomid, channelid, msg.lMsgId, (LORREVIA.WithdrawRoomMessageRsp rsp) =>
                            {
                                if (rsp == null)
                                {
                                    return;
                                }
                                if (rsp.iRetCode != 0)
                                {
                                    vm.MessageBox(rsp.sErrMsg, "提示");
                                }
                            });
                        }
                        else if (msg.lMsgId == 0 && !string.IsNullOrEmpty(msg.sErrMsg))
                        {
                            // Failed messages exist only locally, so they are removed without a
                            // server call.
                            vm.DataVM.CurRoom.CurChannel.TCText?.RemoveMsg(msg);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void Button_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Passes the clicked element to the hosting page's popup handler.
                ActionShowPopup?.Invoke(sender, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the report flow for the clicked message. It passes the room id, the current
        /// channel id and the message id. Content is passed as the video URL for a video message
        /// and stays null for the other types.
        /// </summary>
        private void OnJubaoContentClicked(object sender, RoutedEventArgs e)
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
                        string content = null;
                        if (msg.TextMsg != null)
                        {

                            msg.TextMsg.sContent.RespToBytes().ToList();

                        }
                        else if (msg.TicketMsg != null)
                        {
                            msg.TicketMsg.RespToBytes().ToList();
                        }

                        else if (msg.ImageMsg != null)
                        {

                            msg.ImageMsg.sPicture.RespToBytes().ToList();
                        }
                        else if (msg.VideoMsg != null)
                        {
                            msg.VideoMsg.sVideo.RespToBytes().ToList();
                            content = msg.VideoMsg.sVideo;
                        }


                        //取聊天记录
                        var roomid = vm.DataVM.CurRoom.lRoomId;//当前房间
                        var channelid = vm.DataVM.CurRoom.lCurChannelId; //当前频道 
                        // The room id here comes from CurRoom.lRoomId, while the send paths use
                        // DataVM.lCurRoomId.
                        ChatContentJubao.toShowChatJubao(roomid, channelid, msg.lMsgId, content);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fire-and-forget scroll to the bottom. It runs on the UI thread so network callbacks can
        /// call it. It ignores bScrollToEnd, so the user's own sends always scroll.
        /// </summary>
        void ScrollToEndAsync(int delay = 20)
        {
            try
            {
                // The delay and the scroll both run inside the UI-thread callback, so the scroll
                // happens after layout catches up.
                UIHelper.InvokeOnUIAsync(async () =>
                {
                    await Task.Delay(delay);//增加延时20毫秒，否则会发生小范围滚动不到底部的情况
                    scrollViewer?.ScrollToEnd();
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reuses one popup for every message. It closes it, points it at the clicked panel, and
        /// reopens it there. The popup takes the panel's DataContext, and its buttons' DataContext
        /// is what the copy, reply, withdraw, report and favorite handlers cast to TRoomMsg.
        /// </summary>
        private void ContentMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ReportPopup.IsOpen = false;
            var sp = sender as StackPanel;
            if (sp != null)
            {
                // The panel's Tag is copied to the popup too, so the popup's bindings can use it.
                ReportPopup.Tag = sp.Tag;
                ReportPopup.DataContext = sp.DataContext;
                ReportPopup.PlacementTarget = sp;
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
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        // Copies the message's TextMsg content as it was sent.
                        Clipboard.SetText(msg.TextMsg.sContent);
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
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        // Copies a full invite link: the prefix followed by the card's share code.
                        Clipboard.SetText($"{sRoomPlaneUrl}{msg.TicketMsg.sShareCode}");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the clicked message in the shared ReplyingMsg, with the room and channel ids that
        /// SendTextMsg compares against. Replying to another user also inserts an @-mention of
        /// them. Replying to one's own message only refocuses the input.
        /// </summary>
        private async void OnReplyClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportPopup.IsOpen = false;
                // Logged-out users get the login window instead of a reply.
                if (!vm.bLogined)
                {
                    vm.ShowLoginWnd(vm.MainWnd);
                    return;
                }

                // In a forbidden channel only admins and founders can start a reply.
                if (vm.DataVM.CurRoom.CurChannel.bForbidden && vm.DataVM.CurRoom.iRoomRole != (int)ERoomAuth.ERA_ADMIN && vm.DataVM.CurRoom.iRoomRole != (int)ERoomAuth.ERA_FOUNDER)
                {
                    return;
                }

                var btn = sender as Button;
                if (btn != null)
                {
                        var msg = btn.DataContext as TRoomMsg;
                        if (msg != null)
                        {
                            // ReplyingMsg is one shared object that is overwritten in place; a
                            // reply started earlier is replaced.
                            TReplyMsg rm = vm.DataVM.ReplyingMsg;
                            rm.lRoomId = vm.DataVM.lCurRoomId;
                            rm.lChannelId = vm.DataVM.CurRoom.lCurChannelId;
                            rm.lMsgId = msg.lMsgId;
                            rm.sNick = msg.sNick;
                            rm.iMsgType = msg.iMsgType;
                            switch (msg.iMsgType)
                            {
                                case (int)TMsgType.Text:
                                    // Text quotes are trimmed; image and video quotes keep the
                                    // thumbnail instead.
                                    rm.sContent = msg.TextMsg.sContent.Trim();
                                    break;
                                case (int)TMsgType.TextImg:
                                    rm.sThumb = msg.ImageMsg.sThumb;
                                    break;
                                case (int)TMsgType.TextVideo:
                                    rm.sThumb = msg.VideoMsg.sThumb;
                                    break;
                                case (int)TMsgType.Ticket:
                                    rm.iMsgType = (int)TMsgType.Text;
                                    rm.sContent = sRoomPlaneUrl + msg.TicketMsg.sShareCode;
                                    break;
                                default:
                                    break;
                            }
                            if (vm.bLogined)
                            {
                                // ChatAtUser also refocuses the input and moves the caret to the
                                // end, so this branch returns right after it.
                                if (vm.lLoginUid != msg.lUid)
                                {
                                    ChatAtUser(msg.lUid, msg.sNick);
                                    return;
                                }
                                else if (vm.lLoginUid == msg.lUid)
                                {
                                    // Waits briefly before taking focus back, as in the emoji
                                    // handler, then moves the caret to the end of the text.
                                    await Task.Delay(100);
                                    Keyboard.Focus(msgText);//表情框有时会夺走键盘焦点，导致无法输入文字
                                    msgText.CaretPosition = msgText.CaretPosition.DocumentEnd;
                                }
                            }
                        }
                }
            }
            catch
            {
            }
            }

        private void OnUserClick(object sender, MouseButtonEventArgs e)
        {
        }
 

        void HandleSelectAtUser(string nick)
        {
        }

        private void AtPopup_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        async void ChatAtUser(long uid, string nick)
        {
            try
            {
                if (vm.DataVM.CurRoom.CurChannel.bForbidden && vm.DataVM.CurRoom.iRoomRole != (int)ERoomAuth.ERA_ADMIN && vm.DataVM.CurRoom.iRoomRole != (int)ERoomAuth.ERA_FOUNDER)
                {
                    return;
                }

                // A TextBlock, not a text run, so the mention moves and deletes as one unit and
                // carries its uid.
                TextBlock tb = new TextBlock();
                tb.Text = $"@{nick} ";
                tb.FontSize = 14;
                tb.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 124, 186));
                // The uid is stored as a long; SendTextMsg turns it back with ToString and
                // Convert.ToInt64.
                tb.Tag = uid;

                msgText.CaretPosition = msgText.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                // This InlineUIContainer constructor inserts the chip into the document at the
                // given position, so no other insert call is needed.
                InlineUIContainer ic = new InlineUIContainer(tb, msgText.Selection.End);

                await Task.Delay(100);
                Keyboard.Focus(msgText);//表情框有时会夺走键盘焦点，导致无法输入文字
                // The caret goes to the end of the whole document, not just past the chip.
                msgText.CaretPosition = msgText.CaretPosition.DocumentEnd;
            }
            catch
            {
            }
        }
 

        /// <summary>
        /// Mentions everyone with id -1; SendTextMsg drops this chip unless the sender is an admin
        /// or founder.
        /// </summary>
        private void AtAllClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // "全体成员" is the chip text that appears in the box and in the sent message.
                ChatAtUser(-1, "全体成员");
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Cancels the pending reply, as Backspace at the start of the input does.
        /// </summary>
        private void FXIconButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.DataVM.ReplyingMsg.ClearReply();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the clicked message as a favorite, filling just the list that matches its type.
        /// Text fills content, images fill imgs and videos fill video; other types, such as invite
        /// cards, send all three as null.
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
                    var msg = btn.DataContext as TRoomMsg;
                    if (msg != null)
                    {
                        if (msg == null) return;
                        List<byte> content = null;
                        List<string> imgs = null;
                        List<LORREVIA.VideoData> video = null;
                        // The branches are exclusive, so each message fills at most one of the
                        // three lists.
                        if (msg.iMsgType == (int)TMsgType.Text)
                        {
#pragma warning disable CS0618 // 类型或成员已过时
                            // Encoding.Default is the system ANSI code page on .NET Framework and
                            // UTF-8 on .NET Core and later, so the bytes depend on the runtime.
                            content = System.Text.Encoding.Default.GetBytes(msg.TextMsg.sContent).ToList();
#pragma warning restore CS0618 // 类型或成员已过时
                        }
                        else if (msg.iMsgType == (int)TMsgType.TextImg)
                        {
                            imgs = new List<string>();
                            imgs.Add(msg.ImageMsg.sPicture);
                        }
                        else if (msg.iMsgType == (int)TMsgType.TextVideo)
                        {
                            video = new List<LORREVIA.VideoData>();
                            video.Add(new LORREVIA.VideoData()
                            {
                                sCover = msg.VideoMsg.sThumb,
                                sUrl = msg.VideoMsg.sVideo
                            });
                        }

                        // The author id and send time identify the message; the last argument is
                        // the string "0".
                        vm.FavoriteVM.AddFavorite(msg.lUid, msg.lSendTime, content, imgs, video, 0.ToString());

                    }
                }
            }
            catch
            {
            }
        }
    }
}
