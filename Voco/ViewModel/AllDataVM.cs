/*
 * Keeps the signed-in user's rooms and routes live server notices to them. Rooms are held twice:
 * MapRoomData maps each room id to its TRoomData, and the bindable vMyRoomData lists the rooms
 * shown to the user. The code below only adds a room to that list when it is already in the map,
 * and the removal paths drop it from both. Init points the network layer's notice callbacks at the
 * private handlers here. Each handler queues its work through UIHelper.InvokeOnUIAsync, looks the
 * room up by id when the lambda runs, and forwards the notice to that TRoomData; notices for
 * unknown rooms are ignored. DoUserInit, EnterRoom, RemoveRoom, HandleJoinRoom, HandleExitRoom and
 * JumpPlane rebuild or change the map, the list, CurRoom and the voice channel together.
 */
using ZENTERIX;
using System;
using System.Linq;
using UICore;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Channels;
using Voco.Models;
using LORREVIA;

namespace Voco.ViewModel
{
    /// <summary>
    /// Per-user room, channel, voice and badge state for the main window, fed by server notices
    /// through the handlers that Init registers.
    /// </summary>
    public class AllDataVM : ViewModelBase
    {
        /// <summary>
        /// Set only by Init. Every handler and public method dereferences it, so Init must run
        /// before any of them is used.
        /// </summary>
        private MainVM vm;

        /// <summary>
        /// 数据来自给HP的文件attend接口
        /// key=主播ui32Uid，value=头衔等级，0没有头衔，可通过getBadgeInfoList拿到头衔等级详细信息
        /// </summary>
        public Dictionary<long, long> MapMyFans { get; set; } = new Dictionary<long, long>();

        /// <summary>
        /// Rooms shown in the room list. EnterRoom can put a room into MapRoomData without adding
        /// it here; AddTOMyRoomData, HandleJoinRoom and DoUserInit add it later.
        /// </summary>
        public ObservableCollection<TRoomData> vMyRoomData
        {
            get { return _vMyRoomData; }
            set => SetProperty(ref _vMyRoomData, value);
        }
        /// <summary>
        /// Every live TRoomData, keyed by room id. It can hold a room that is only being viewed and
        /// is not in vMyRoomData. It is a plain Dictionary, so the UI does not see changes to it
        /// directly.
        /// </summary>
        public Dictionary<long, TRoomData> MapRoomData { get; set; } = new Dictionary<long, TRoomData>();

        private ObservableCollection<TRoomData> _vMyRoomData = new ObservableCollection<TRoomData>();

        /// <summary>
        /// EnterRoom sets this before it picks CurRoom. HandleJoinRoom's role callback compares
        /// against it to drop responses for a room the user has already left.
        /// </summary>
        private long _lCurRoomId;
        public long lCurRoomId { get => _lCurRoomId; set => SetProperty(ref _lCurRoomId, value); }

        /// <summary>
        /// Starts as an empty TRoomData rather than null, so checks such as CurRoom.lRoomId == id
        /// need no null guard. EnterRoom treats an lRoomId of 0 as "no previous room".
        /// </summary>
        private TRoomData _curRoom = new TRoomData();
        public TRoomData CurRoom { get => _curRoom; set => SetProperty(ref _curRoom, value); }

        /// <summary>
        /// 当前语音服务状态
        /// </summary>
        private TVoiceService _voiceService = new TVoiceService();
        /// <summary>
        /// Init replaces this with TChannelVoice.VoiceServiceInstance. The handlers compare its
        /// lVoiceRoomId and lVoiceChannelId with incoming notices to decide whether to leave voice.
        /// </summary>
        public TVoiceService VoiceService
        { 
            get => _voiceService; 
            set => SetProperty(ref _voiceService, value); 
        }

        /// <summary>
        /// 发送消息设置
        /// </summary>
        public int iSendMsgCooldown
        {
            get;
            set;
        } = 10;
        /// <summary>
        /// Like iSendMsgCooldown and iSendMsgDuration, this is a plain auto-property without
        /// SetProperty, so bindings are not told when it changes. The defaults are 10, 4 and 6.
        /// </summary>
        public int iSendMsgCount
        {
            get;
            set;
        } = 4;
        public int iSendMsgDuration
        {
            get;
            set;
        } = 6;

        /// <summary>
        /// 文本消息回复相关
        /// </summary>
        private TReplyMsg _ReplyingMsg = TChannelText.TextServiceInstance.ReplyMsg;
        /// <summary>
        /// The field initializer reads TChannelText.TextServiceInstance.ReplyMsg when this view
        /// model is constructed. The setter is private, so only this class can swap it.
        /// </summary>
        public TReplyMsg ReplyingMsg { get => _ReplyingMsg; private set => SetProperty(ref _ReplyingMsg, value); }

        //new message
        public Action<int> NewMsgAction;

        //new  society message
        public Action<int> NewSocietyMsgAction;
        /// <summary>
        /// Connects this instance to the main view model. Each callback is assigned with =, so any
        /// handler registered earlier on NetworkServer is replaced, not added to. The voice
        /// singleton is initialized with vm before it is exposed through VoiceService.
        /// </summary>
        internal void Init(MainVM m)
        {
            vm = m;

            vm.NetworkServer.OnCallDismissRoomNotice = OnCallDismissRoomNotice;
            vm.NetworkServer.OnCallUpdateRoomNotice = OnCallUpdateRoomNotice;
            vm.NetworkServer.OnCallCreateChannelNotice = OnCallCreateChannelNotice;
            vm.NetworkServer.OnCallDeleteChannelNotice = OnCallDeleteChannelNotice;
            vm.NetworkServer.OnCallUpdateChannelNotice = OnCallUpdateChannelNotice;
            vm.NetworkServer.OnCallChannelNotice = OnCallChannelNotice;
            vm.NetworkServer.OnCallRoomMessageNotice = OnCallRoomMessageNotice;
            vm.NetworkServer.OnCallRoomMessageWithdrawNotice = OnCallRoomMessageWithdrawNotice;
            vm.NetworkServer.OnCallJoinRoomNotice = OnCallJoinRoomNotice;
            vm.NetworkServer.OnCallExitRoomNotice = OnCallExitRoomNotice;
            vm.NetworkServer.OnCallRoomMemberRoleChangeNotice = OnCallRoomMemberRoleChangeNotice;
            vm.NetworkServer.OnCallRoomMemberInfoChangeNotice = OnCallRoomMemberInfoChangeNotice;
            vm.NetworkServer.OnCallJoinMediaChannelNotice = OnCallJoinMediaChannelNotice;
            vm.NetworkServer.OnCallExitMediaChannelNotice = OnCallExitMediaChannelNotice;
            vm.NetworkServer.OnCallTemporaryMessageNotice = OnCallTemporaryMessageNotice;
            // The heartbeat callback is registered with the other notice callbacks, but
            // VoiceRoomHeart does not go through the UI thread.
            vm.NetworkServer.VoiceChannelHeartAction = VoiceRoomHeart;

            vm.NetworkServer.OnCallDeletePostNotice = OnCallDeletePostNotice;
            vm.NetworkServer.OnCallDeleteCommentNotice = OnCallDeletePostCommentNotice;
            vm.NetworkServer.OnCallCommunityPostNotice = OnCallCommunityPostNotice;
            vm.NetworkServer.OnCallCommunityCommentNotice = OnCallCommunityCommentNotice;
            vm.NetworkServer.OnCallCommunityLikeNotice = OnCallCommunityLikeNotice;
            // Init must be called on the voice instance before it is published, so bindings that
            // read VoiceService see an instance that already has vm.
            TChannelVoice.VoiceServiceInstance.Init(vm);
            VoiceService = TChannelVoice.VoiceServiceInstance;
        }

        /// <summary>
        /// 子线程
        /// </summary>
        private void VoiceRoomHeart()
        {
            // Runs on a worker thread (per its summary) and reads VoiceService without
            // marshalling. A heartbeat is sent only while lVoiceChannelId is non-zero. The
            // response is ignored, and any exception is swallowed so it does not reach the
            // caller's thread.
            try
            {
                if(VoiceService.lVoiceChannelId!=0)
                {
                    vm.NetworkServer?.OnMediaChannelHeartbeat(VoiceService.lVoiceRoomId, VoiceService.lVoiceChannelId, (rsp) => { });
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 房间修改通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallUpdateRoomNotice(UpdateRoomNotice notice)
        {
            // The null checks run before queuing, so the lambda can safely read
            // notice.tRoomInfo.lRoomId.
            try
            {
                if (notice == null || notice.tRoomInfo == null)
                {
                    return;
                }

                // The room lookup happens when the lambda runs on the UI thread. A room removed
                // between the notice arriving and the lambda running is then skipped.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.tRoomInfo.lRoomId))
                        MapRoomData[notice.tRoomInfo.lRoomId].HandleUpdateRoomNotice(notice);
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 解散房间通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallDismissRoomNotice(DismissRoomNotice notice)
        {
            // Dismissal tears the room down fully: it is unregistered, removed from the map and
            // the list, the view is closed if it was the current room, and voice is left if the
            // voice session is in that room. Unlike the community handlers, the notice itself is
            // not null-checked.
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        TRoomData room = MapRoomData[notice.lRoomId];
                        room.UnregisterRoom();
                        MapRoomData.Remove(notice.lRoomId);
                        vMyRoomData.Remove(room);

                        if (CurRoom.lRoomId == notice.lRoomId)
                        {
                            vm.iViewMode = (int)ViewModeType.NoneView;
                            // The name is read before CurRoom is replaced, so the message box
                            // shows the dismissed room's name, not the empty placeholder's.
                            string name = CurRoom.sRoomName;
                            CurRoom = new TRoomData();
                            vm.MessageBox(name + "房间已解散", "提示");
                        }
                        // This is checked separately from CurRoom, because the user can be in
                        // voice in a room other than the one being viewed.
                        if(VoiceService.lVoiceRoomId == notice.lRoomId)
                        {
                            TChannelVoice.ExitMediaChannel(vm, false);
                        }
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 社区点赞通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallCommunityLikeNotice(CommunityLikeNotice notice)
        {
            try
            {
                // Likes whose sender is the logged-in user are dropped here and never reach the
                // room.
                if (notice == null||notice.lSendUid==vm.lLoginUid)
                {
                    return;
                }

                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                        MapRoomData[notice.lRoomId].HandleCommunityLikeNotice(notice);
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 社区评论通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallCommunityCommentNotice(CommunityCommentNotice notice)
        {
            try
            {
                // A comment notice without tComment is discarded before anything is queued.
                if (notice == null||notice.tComment==null)
                {
                    return;
                }

                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                        MapRoomData[notice.lRoomId].HandleCommunityCommentNotice(notice);
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 社区发帖通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallCommunityPostNotice(CommunityPostNotice notice)
        {
            try
            {
                // Unlike the other community handlers, this one does not null-check the notice; a
                // null notice throws inside the queued lambda.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                        MapRoomData[notice.lRoomId].HandleCommunityPostNotice(notice);
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 社区删评论通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallDeletePostCommentNotice(DeleteCommentNotice notice)
        {
            try
            {
                if (notice == null)
                {
                    return;
                }

                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                        MapRoomData[notice.lRoomId].HandleDelPostCommentNotice(notice);
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 社区删帖通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallDeletePostNotice(DeletePostNotice notice)
        {
            try
            {
                if (notice == null)
                {
                    return;
                }

                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                        MapRoomData[notice.lRoomId].HandleDelPostNotice(notice);
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 临时消息通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallTemporaryMessageNotice(TemporaryMessageNotice notice)
        {
            try
            {
                // A temporary message goes to the channel's TCVoice. If that channel has no
                // TCVoice, the ?. drops the message silently.
                if (notice == null||notice.tMsg==null)
                {
                    return;
                }

                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        if(MapRoomData[notice.lRoomId].MapChannel.ContainsKey(notice.lChannelId))
                        {
                            MapRoomData[notice.lRoomId].MapChannel[notice.lChannelId].TCVoice?.AddMsg(notice);
                        }
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 退出语音通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallExitMediaChannelNotice(ExitMediaChannelNotice notice)
        {
            try
            {
                // Two separate effects. If the logged-in user left a channel in the room where
                // their voice session is, the current channel is cleared, voice is left for that
                // channel, and any server text is shown. Then, for any user, that user is removed
                // from the channel's voice member list.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if(VoiceService.lVoiceRoomId==notice.lRoomId&& notice.lUid == vm.lLoginUid)
                    {
                        // The current channel is reset only when it is the channel named in the
                        // notice. Viewing another channel in the same room is left alone.
                        if (vm.DataVM.CurRoom.lCurChannelId == notice.lChannelId)
                        {
                            vm.DataVM.CurRoom.CurChannel = new TChannelData();
                            vm.DataVM.CurRoom.lCurChannelId = 0;
                        }
                        if (notice.lChannelId == vm.DataVM.VoiceService.lVoiceChannelId)
                        {
                            TChannelVoice.ExitMediaChannel(vm, false);
                        }

                        // Only non-empty server text is shown. An empty sNotice exits quietly.
                        if(!string.IsNullOrEmpty(notice.sNotice))
                        {
                            vm.MessageBox(notice.sNotice, "提示");
                        }
                    }
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        if (MapRoomData[notice.lRoomId].MapChannel.ContainsKey(notice.lChannelId))
                        {
                            MapRoomData[notice.lRoomId].MapChannel[notice.lChannelId].TCVoice?.RemoveUser(notice.lUid);
                        }
                    }
                });
            }
            catch
            { }
        }
        /// <summary>
        /// 加入语音通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallJoinMediaChannelNotice(JoinMediaChannelNotice notice)
        {
           
           
            try
            {
                // The channel's TCVoice is created on demand. A join notice that arrives before
                // the channel set up its voice object then still records the user. notice.tUser is
                // not null-checked.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        if (MapRoomData[notice.lRoomId].MapChannel.ContainsKey(notice.lChannelId))
                        {
                            TChannelData tcData = MapRoomData[notice.lRoomId].MapChannel[notice.lChannelId];
                            if (tcData.TCVoice == null)
                            {
                                tcData.TCVoice = new TChannelVoice();
                            }
                            //回调有时候会太早，这里设置为均可操作
                            tcData.TCVoice?.AddUser(notice.tUser.lUid, notice.tUser.sNickname,notice.tUser.sAvatar);
                        }
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 成员职务改变通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallRoomMemberRoleChangeNotice(RoomMemberRoleChangeNotice notice)
        {
            try
            {
                // The role change is forwarded only for rooms in MapRoomData. The room's own
                // handler decides what changes.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandelRoomMemberRoleChangeNotice(notice);
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 成员信息改变通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallRoomMemberInfoChangeNotice(RoomMemberInfoChangeNotice notice)
        {
            try
            {
                // The member info change is forwarded only for rooms in MapRoomData.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandelRoomMemberInfoChangeNotice(notice);
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// The room first updates its member list for the leaving user. Only when that user is the
        /// logged-in user is the room torn down and voice left, in the same way as a dismissal.
        /// </summary>
        private void OnCallExitRoomNotice(ExitRoomNotice notice)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandleExitRoomNotice(notice);
                        // The exit notice is treated as removal by an admin, so the message box
                        // here names the room from sRoomName in the notice.
                        if (notice.lUid == vm.lLoginUid)
                        {
                            TRoomData tRoom = MapRoomData[notice.lRoomId];
                            tRoom.UnregisterRoom();
                            vMyRoomData.Remove(tRoom);
                            MapRoomData.Remove(notice.lRoomId);
                            if (CurRoom.lRoomId == notice.lRoomId)
                            {
                                vm.iViewMode = (int)ViewModeType.NoneView;
                                CurRoom = new TRoomData();
                                vm.MessageBox(notice.sRoomName + "消息：您已被管理员移出房间~", "提示");
                            }
                            if (VoiceService.lVoiceRoomId == notice.lRoomId)
                            {
                                TChannelVoice.ExitMediaChannel(vm,false);
                            }
                        }
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 加入房间通知
        /// </summary>
        /// <param name="notice"></param>
        private void OnCallJoinRoomNotice(JoinRoomNotice notice)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandleJoinRoomNotice(notice);
                    }
                });
            }
            catch
            { }
        }


        /// <summary>
        /// Invoked after every room message notice, including notices for rooms not in MapRoomData.
        /// </summary>
        public Action TextScrollAction { get;set; }

        /// <summary>
        /// Messages without tMsg are dropped before anything is queued.
        /// </summary>
        private void OnCallRoomMessageNotice(RoomMessageNotice notice)
        {
            try
            {
                if (notice == null || notice.tMsg == null)
                {
                    return;
                }
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        // lRoomUnread is bumped only when HandleRoomMessageNotice returns exactly
                        // 1. Any other return value leaves the unread count unchanged.
                        int count = MapRoomData[notice.lRoomId].HandleRoomMessageNotice(notice);
                        if (count == 1)
                        {
                            MapRoomData[notice.lRoomId].lRoomUnread++;
                        }
                    }
                    TextScrollAction?.Invoke();
                });
            }
            catch
            { }
        }
        /// <summary>
        /// The withdraw notice is passed to the room, which handles the message removal.
        /// </summary>
        private void OnCallRoomMessageWithdrawNotice(RoomMessageWithdrawNotice notice)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandleRoomMessageWithdrawNotice(notice);
                    }
                });
            }
            catch
            { }
        }
        /// <summary>
        /// The channel update is forwarded only for rooms in MapRoomData.
        /// </summary>
        private void OnCallUpdateChannelNotice(UpdateChannelNotice notice)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandleUpdateChannelNotice(notice);
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// 房间频道内容更新通知：重新拉取该房间的频道列表
        /// </summary>
        private void OnCallChannelNotice(ChannelUpdateNotice notice)
        {
            // The notice content is not used; the room's whole channel list is fetched again.
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].ReqChannel();
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// Channel creation is forwarded only for rooms in MapRoomData.
        /// </summary>
        private void OnCallCreateChannelNotice(CreateChannelNotice notice)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandleCreateChannelNotice(notice);
                    }
                });
            }
            catch
            { }
        }
        /// <summary>
        /// Channel deletion is forwarded only for rooms in MapRoomData.
        /// </summary>
        private void OnCallDeleteChannelNotice(DeleteChannelNotice notice)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(notice.lRoomId))
                    {
                        MapRoomData[notice.lRoomId].HandleDeleteChannelNotice(notice);
                    }
                });
            }
            catch
            { }
        }
        /// <summary>
        /// A uid of 0 clears MapMyFans. Otherwise the badge list is fetched and each lBadgeId is
        /// stored with its iBadgeLevel. The map is not cleared first, and an existing key keeps its
        /// earlier level; for example, a badge already stored at level 2 stays at 2 even if the
        /// response says 3.
        /// </summary>
        private void InitFans(long uid = 0)
        {
            if (uid == 0)
            {
                UIHelper.InvokeOnUIAsync(() =>
                 {
                     MapMyFans.Clear();
                 });
                return;
            }
            //获取该用户得头衔列表信息
            vm.NetworkServer.GetMyFansList((rsp) =>
            {
                if (rsp==null)
                {
                    return;
                }

                // Writes go through the UI thread, like the clearing branch. An exception here,
                // such as a null vBadgeInfo, is swallowed and leaves the map as it was.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    try
                    {
                        foreach (var info in rsp.vBadgeInfo)
                        {
                            if (!MapMyFans.ContainsKey(info.lBadgeId))
                            {
                                MapMyFans.Add(info.lBadgeId, info.iBadgeLevel);
                            }
                        }
                    }
                    catch
                    {}
                });
            });
        }

        /// <summary>
        /// 从服务器获取房间列表、创建房间频道输入列表
        /// 前提是已经登录了
        /// </summary>
        public void DoUserInit(long uid = 0)
        {
            // uid 0 tears down the loaded rooms. Any other uid rebuilds them from the server. Both
            // paths run inside one UI lambda that ends with InitFans(uid).
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (uid == 0)
                    {
                        // When no rooms are loaded, this return leaves the whole lambda, so the
                        // InitFans call at its end is also skipped and MapMyFans is not cleared.
                        if (MapRoomData.Count == 0)
                        {
                            return;
                        }
                        // This unregisters the rooms in vMyRoomData, then empties both
                        // collections.
                        foreach (TRoomData tData in vMyRoomData)
                        {
                            tData.UnregisterRoom();
                        }
                        MapRoomData.Clear();
                        vMyRoomData.Clear();

                        // If a room was open, its fields are copied before CurRoom is reset.
                        // EnterRoom then builds a new TRoomData for it, because the map is now
                        // empty, and JumpRoomChannel returns to the previous channel when there
                        // was one.
                        if (vm.iViewMode == (int)ViewModeType.RoomView && CurRoom.lRoomId != 0)
                        {
                            long roomuid = CurRoom.lRoomUid;
                            long roomid = CurRoom.lRoomId;
                            long channelid = CurRoom.lCurChannelId;
                            string name = CurRoom.sRoomName;
                            string icon = CurRoom.sRoomImage;
                            long defaultid = CurRoom.lDefaultChannel;
                            string roomBackImage = CurRoom.sRoomBackImage;
                            long roomtag = CurRoom.lRoomTag;

                            // CurRoom is reset before EnterRoom, so EnterRoom records the
                            // placeholder's id as the old room, not the torn-down room.
                            CurRoom = new TRoomData();
                            EnterRoom(roomid, name, icon,roomBackImage,defaultid, roomuid, roomtag);
                            if(channelid!=0)
                            {
                                JumpRoomChannel(channelid);
                            }
                        }
                    }
                    else
                    {
                        // The room list arrives in a callback and is applied in a second UI
                        // lambda. The InitFans call below runs without waiting for it.
                        vm.NetworkServer.GetRoomList((rsp) =>
                        {
                            if (rsp == null || rsp.vUserRoom == null)
                            {
                                return;
                            }
                            UIHelper.InvokeOnUIAsync(() =>
                            {
                                foreach (TRoomData tData in MapRoomData.Values)
                                {
                                    tData.UnregisterRoom();
                                }
                                MapRoomData.Clear();
                                vMyRoomData.Clear();

                                // The current room's fields are captured before the map is
                                // rebuilt. Here CurRoom is not reset, so EnterRoom sees the same
                                // id as both old and new room and skips its old-room cleanup. With
                                // no open room the id is 0, and EnterRoom returns at once.
                                long roomtag = vm.DataVM.CurRoom.lRoomTag;
                                long roomuid = vm.DataVM.CurRoom.lRoomUid;
                                long roomid = vm.DataVM.CurRoom.lRoomId;
                                string name = vm.DataVM.CurRoom.sRoomName;
                                string icon = vm.DataVM.CurRoom.sRoomImage;
                                long defaultid = vm.DataVM.CurRoom.lDefaultChannel;
                                long channelid = vm.DataVM.CurRoom.lCurChannelId;
                                string roomBackImage = vm.DataVM.CurRoom.sRoomBackImage;

                                foreach (UserRoomInfo room in rsp.vUserRoom)
                                {
                                    TRoomData roomData = new TRoomData();
                                    roomData.Init(vm, room.tBaseInfo.lRoomId);
                                    roomData.lRoomTag = room.tBaseInfo.tLabel.iType;
                                    roomData.lRoomUid = room.tBaseInfo.lOwnerUid;
                                    roomData.lDefaultChannel = room.tBaseInfo.lDefaultChannelId;
                                    roomData.sRoomName = room.tBaseInfo.sRoomName;
                                    roomData.sRoomImage = room.tBaseInfo.sRoomImage;
                                    roomData.lRoomUnread = room.lUnreadMsgCount;
                                    // Only an iMention of 1 counts as a mention; every other value
                                    // clears bMentionedMe.
                                    roomData.bMentionedMe = room.iMention == 1;
                                    roomData.sRoomBackImage = room.tBaseInfo.sBackgroundImage;
                                    // A room id that appears twice in the response keeps its first
                                    // entry, and only that instance is registered.
                                    if (!MapRoomData.ContainsKey(roomData.lRoomId))
                                    {
                                        MapRoomData.Add(roomData.lRoomId, roomData);
                                        vMyRoomData.Add(roomData);
                                        roomData.RegisterRoom();
                                    }
                                }
                                if (vm.iViewMode == (int)ViewModeType.RoomView)
                                {
                                    EnterRoom(roomid, name, icon, roomBackImage, defaultid, roomuid, roomtag);
                                    if (channelid != 0)
                                    {
                                        JumpRoomChannel(channelid);
                                    }
                                }
                            });
                        });
                    }
                    // Runs after both branches: uid 0 clears the fan map, and any other uid
                    // fetches it again.
                    InitFans(uid);
                });
            }
            catch
            { }
        }
        /// <summary>
        /// 登录后才去注册房间，为直接到注册房间事后，用于热修复充电
        /// </summary>
        public void DoUserInitForZenterixLogin(long uid = 0)
        {
            // A uid of 0 does nothing. Unlike DoUserInit, existing rooms are neither cleared nor
            // unregistered; only rooms missing from MapRoomData are created, registered and
            // listed. InitFans starts right away, without waiting for the room list.
            try
            {
                if (uid == 0)
                {
                    return;
                }
                vm.NetworkServer.GetRoomList((rsp) =>
                {
                    if (rsp == null || rsp.vUserRoom == null)
                    {
                        return;
                    }
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        foreach (UserRoomInfo room in rsp.vUserRoom)
                        {
                            TRoomData roomData = new TRoomData();
                            roomData.Init(vm, room.tBaseInfo.lRoomId);
                            roomData.lRoomTag = room.tBaseInfo.tLabel.iType;
                            roomData.lRoomUid = room.tBaseInfo.lOwnerUid;
                            roomData.lDefaultChannel = room.tBaseInfo.lDefaultChannelId;
                            roomData.sRoomName = room.tBaseInfo.sRoomName;
                            roomData.sRoomImage = room.tBaseInfo.sRoomImage;
                            roomData.lRoomUnread = room.lUnreadMsgCount;
                            roomData.bMentionedMe = room.iMention == 1;
                            roomData.sRoomBackImage = room.tBaseInfo.sBackgroundImage;
                            if (!MapRoomData.ContainsKey(roomData.lRoomId))
                            {
                                MapRoomData.Add(roomData.lRoomId, roomData);
                                vMyRoomData.Add(roomData);
                                roomData.RegisterRoom();
                            }
                        }
                    });
                });

                InitFans(uid);
            }
            catch
            { }
        }

        /// <summary>
        /// Makes roomid the current room and fetches its channels, the user's role and its members.
        /// A roomid of 0 or less returns before the view mode changes. A room not yet in
        /// MapRoomData is created and registered, but goes into vMyRoomData only through the
        /// AddTOMyRoomData callback.
        /// </summary>
        public void EnterRoom(long roomid, string name, string roomicon, string roomBackImage, long defaultchannel, long roomuid,long tag)
        {
            try
            {
                if (roomid <= 0)
                {
                    return;
                }
                vm.iViewMode = (int)ViewModeType.RoomView;

                // The previous id is saved before CurRoom changes, so the room being left can be
                // cleaned up once the new one is set.
                long oldRoomId = CurRoom.lRoomId;
                lCurRoomId = roomid;

                //检查房间是否有创建
                if (MapRoomData.ContainsKey(roomid))
                {
                    CurRoom = MapRoomData[roomid];
                }
                else
                {
                    CurRoom = new TRoomData();
                    CurRoom.Init(vm, roomid);

                    CurRoom.lRoomTag = tag;
                    CurRoom.lRoomUid = roomuid;
                    CurRoom.lDefaultChannel = defaultchannel;
                    CurRoom.sRoomName = name;
                    CurRoom.sRoomImage = roomicon;
                    CurRoom.sRoomBackImage = roomBackImage;
                    MapRoomData.Add(roomid, CurRoom);
                    CurRoom.RegisterRoom();
                }
                CurRoom.ReqChannel();
                CurRoom.ReqUserRole(AddTOMyRoomData);
                CurRoom.ReqRoomUser();
                // A previous room that is still in the map but not in vMyRoomData is dropped. For
                // example, if room 5 was opened from a share code and never listed, entering room
                // 7 unregisters room 5 and removes it from the map. Listed rooms stay registered.
                if (oldRoomId != 0 && oldRoomId != CurRoom.lRoomId)
                {
                    if(MapRoomData.ContainsKey(oldRoomId))
                    {
                        TRoomData oldroom = MapRoomData[oldRoomId];
                        if (!vMyRoomData.Contains(oldroom))
                        {
                            oldroom.UnregisterRoom();
                            MapRoomData.Remove(oldRoomId);
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Adds a room to the list on the UI thread, but only if it is in MapRoomData and not
        /// already listed, so repeated calls create no duplicates.
        /// </summary>
        public void AddTOMyRoomData(long roomid)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    if (MapRoomData.ContainsKey(roomid))
                    {
                        TRoomData room = MapRoomData[roomid];
                        if (!vMyRoomData.Contains(room))
                        {
                            vMyRoomData.Add(room);
                        }
                    }
                });
            }
            catch
            { }
        }

        /// <summary>
        /// For the current room, the view is closed first, and the map entry is removed using
        /// CurRoom.lRoomId before CurRoom is replaced. A non-current room is removed from the map
        /// and the list. An unknown id changes nothing.
        /// </summary>
        public void RemoveRoom(long roomid)
        {
            try
            {
                if (CurRoom.lRoomId == roomid)
                {
                    vm.iViewMode = (int)ViewModeType.NoneView;
                    CurRoom.UnregisterRoom();
                    vMyRoomData.Remove(CurRoom);

                    MapRoomData.Remove(CurRoom.lRoomId);
                    CurRoom = new TRoomData();
                }
                else if (MapRoomData.ContainsKey(roomid))
                {
                    TRoomData room = MapRoomData[roomid];
                    room.UnregisterRoom();
                    vMyRoomData.Remove(room);

                    MapRoomData.Remove(room.lRoomId);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// The role is saved before it is fetched again, so the callback can compare the old role
        /// with the new one. The room is added to vMyRoomData right away, without waiting for that
        /// callback.
        /// </summary>
        public void HandleJoinRoom(long roomid)
        {
            try
            {
                if (MapRoomData.ContainsKey(roomid))
                {
                    TRoomData roomInfo = MapRoomData[roomid];
                    int iCurRoomRole = roomInfo.iRoomRole;
                    MapRoomData[roomid].ReqUserRole((type) =>
                    {
                        try
                        {
                            //数据校验
                            if (roomInfo.lRoomId!=vm.DataVM.lCurRoomId)
                            {
                                // The response is discarded if the user has since moved to another
                                // room, which is checked by comparing against lCurRoomId.
                                return;
                            }
                            // Only in a voice channel does a role change affect voice membership.
                            if (roomInfo.CurChannel != null && roomInfo.CurChannel.iChannelType == (int)EChannelType.CHANNEL_TYPE_VOICE) //如果当前是语音频 
                            {
                                // Voice is rejoined only when the old role was the sentinel -222,
                                // or when the old role was NoneRole and the new one is not. A user
                                // who already had a role keeps their voice state unchanged.
                                if (iCurRoomRole == -222 || (iCurRoomRole == (int)UserRoomRole.NoneRole && type != (int)UserRoomRole.NoneRole)) //封禁 或 加入角色
                                {
                                    TChannelVoice.JoinMediaChannel(vm, roomInfo.lRoomId, roomInfo.CurChannel.lChannelId);
                                }
                            }
                        }
                        catch
                        { }
                    });

                    if (!vMyRoomData.Contains(MapRoomData[roomid]))
                    {
                        vMyRoomData.Add(MapRoomData[roomid]);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Voice is left first, whenever it is in this room, even if the room is not in
        /// MapRoomData. The room is then unregistered and removed. CurRoom is reset when it
        /// matches, while vm.iViewMode is left as it is.
        /// </summary>
        public void HandleExitRoom(long roomid)
        {
            try
            {
                if(vm.DataVM.VoiceService.lVoiceRoomId==roomid)
                {
                    TChannelVoice.ExitMediaChannel(vm, false);
                }
                if (MapRoomData.ContainsKey(roomid))
                {
                    TRoomData room = MapRoomData[roomid];
                    room.UnregisterRoom();
                    MapRoomData.Remove(roomid);

                    if (vMyRoomData.Contains(room))
                    {
                        vMyRoomData.Remove(room);
                    }
                    if (room.lRoomId == CurRoom.lRoomId)
                    {
                        CurRoom = new TRoomData();
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Delegates to the current room's FirstJumpChannel. Callers use it right after EnterRoom,
        /// so it acts on the room just entered.
        /// </summary>
        public void JumpRoomChannel(long channelid)
        {
            try
            {
                CurRoom?.FirstJumpChannel(channelid);
            }
            catch
            { }
        }

        /// <summary>
        /// Turns a share code into a room and channel to enter. A null response does nothing. A
        /// ticket whose status is not Ticket_Valid is reported as expired, which is checked before
        /// room info is validated. A missing room or room id 0 is reported as invalid. Being in
        /// RoomView with that channel already current is also reported.
        /// </summary>
        public void JumpPlane(string code)
        {
            try
            {
                vm.NetworkServer.GetRoomTicketByShareCode(code, (rsp) =>
                {
                    if (rsp == null)
                    {
                        return;
                    }

                    if(rsp.tTicketInfo != null && rsp.tTicketInfo.iStatus!=(int)RoomTicketStaus.Ticket_Valid)
                    {
                        vm.MessageBox("分享房间已经过期，无法加入房间", "提示");
                        return;
                    }

                    if (rsp.tTicketInfo==null|| rsp.tTicketInfo.tRoomInfo == null|| rsp.tTicketInfo.tRoomInfo.tBaseInfo.lRoomId==0)
                    {
                        vm.MessageBox("分享房间无效", "提示");
                        return;
                    }

                    // Only the channel id is compared with the current room's lCurChannelId; the
                    // room id is not part of this check. tChannelInfo is not null-checked here.
                    if(rsp.tTicketInfo.tChannelInfo.lChannelId == vm.DataVM.CurRoom.lCurChannelId&& vm.iViewMode == (int)ViewModeType.RoomView)
                    {
                        vm.MessageBox("已经在当前频道", "提示");
                        return;
                    }
                    long roomtag = rsp.tTicketInfo.tRoomInfo.tBaseInfo.tLabel.iType;
                    long roomuid = rsp.tTicketInfo.tRoomInfo.tBaseInfo.lOwnerUid;
                    long roomid = rsp.tTicketInfo.tRoomInfo.tBaseInfo.lRoomId;
                    string name = rsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomName;
                    string icon = rsp.tTicketInfo.tRoomInfo.tBaseInfo.sRoomImage;
                    long defaultid = rsp.tTicketInfo.tRoomInfo.tBaseInfo.lDefaultChannelId;
                    long channelid = rsp.tTicketInfo.tChannelInfo.lChannelId;

                    // The fields are read in the network callback, but entering the room and
                    // jumping to the channel happen on the UI thread, in that order, so the jump
                    // targets the newly entered room.
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        EnterRoom(roomid, name, icon, rsp.tTicketInfo.tRoomInfo.tBaseInfo.sBackgroundImage, defaultid, roomuid, roomtag);
                        JumpRoomChannel(channelid);
                    });
                });
            }
            catch
            { }
        }
    }
}
