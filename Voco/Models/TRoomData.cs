/*
 * Holds one room's state and keeps it in step with the server. Init must run first: the requests
 * and several handlers read vm, and before Init they throw inside their try blocks and quietly do
 * nothing. Requests go out through vm.NetworkServer, and their callbacks post the results to the
 * UI thread. The channel list connects the parts: ReqChannel rebuilds MapChannel and opens any
 * channel FirstJumpChannel left pending. JumpChannel then resets unread counts and starts the load
 * or join for the channel's type. The notice handlers change MapChannel, the member list and the
 * role in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORREVIA;
using UICore;
using Voco.ViewModel;

namespace Voco.Models
{
    /// <summary>
    /// A room the client holds (joined, or open for browsing): its base info, the user's role, its
    /// channels and members. AllDataVM hands it the server's notices on the UI thread; answers to
    /// its own requests come back off it and are applied on it.
    /// </summary>
    public class TRoomData : ViewModelBase
    {
        /// <summary>
        /// Set by Init. The network calls, the login uid checks and the voice join all go through
        /// it.
        /// </summary>
        private MainVM vm;

        private long _lRoomId;
        private long _lRoomTag;
        private long _lRoomUid;
        private long _lDefaultChannel;
        private long _lRoomUnread;
        private long _lCurChannelId;
        private string _sRoomName = "";
        private string _sRoomImage = "";
        private string _sRoomBackImage = "";
        private bool _bMentionedMe;
        /// <summary>
        /// Never null. It starts as an empty TChannelData, and HandleDeleteChannelNotice puts a
        /// fresh empty one back when the shown channel is deleted.
        /// </summary>
        private TChannelData _CurChannel = new TChannelData();
        private int _iRoomRole = (int)UserRoomRole.NoneRole;
        /// <summary>
        /// Holds at most one entry per lUid, because AddUser updates a matching entry instead of
        /// adding a second one.
        /// </summary>
        private ObservableCollection<TRoomUser> _vRoomUser = new ObservableCollection<TRoomUser>();

        public long lRoomId { get => _lRoomId; set => SetProperty(ref _lRoomId, value); }
        /// <summary>
        /// The room's label type (ERoomLabelType).
        /// </summary>
        public long lRoomTag { get => _lRoomTag; set => SetProperty(ref _lRoomTag, value); }
        /// <summary>
        /// The owner.
        /// </summary>
        public long lRoomUid { get => _lRoomUid; set => SetProperty(ref _lRoomUid, value); }
        public long lDefaultChannel { get => _lDefaultChannel; set => SetProperty(ref _lDefaultChannel, value); }
        /// <summary>
        /// The sum of the channels' unread counts as kept here. JumpChannel subtracts a channel's
        /// count and clamps the result at zero.
        /// </summary>
        public long lRoomUnread { get => _lRoomUnread; set => SetProperty(ref _lRoomUnread, value); }
        /// <summary>
        /// The channel shown (0 none), CurChannel its data.
        /// </summary>
        public long lCurChannelId { get => _lCurChannelId; set => SetProperty(ref _lCurChannelId, value); }
        public string sRoomName { get => _sRoomName; set => SetProperty(ref _sRoomName, value); }
        public string sRoomImage { get => _sRoomImage; set => SetProperty(ref _sRoomImage, value); }
        public string sRoomBackImage { get => _sRoomBackImage; set => SetProperty(ref _sRoomBackImage, value); }
        /// <summary>
        /// A message not read yet names the user (or everyone).
        /// </summary>
        public bool bMentionedMe { get => _bMentionedMe; set => SetProperty(ref _bMentionedMe, value); }
        public TChannelData CurChannel { get => _CurChannel; set => SetProperty(ref _CurChannel, value); }
        /// <summary>
        /// The user's role (ERoomAuth); NoneRole until the server answers ReqUserRole.
        /// </summary>
        public int iRoomRole { get => _iRoomRole; set => SetProperty(ref _iRoomRole, value); }
        public ObservableCollection<TRoomUser> vRoomUser { get => _vRoomUser; set => SetProperty(ref _vRoomUser, value); }

        /// <summary>
        /// The channels by id, filled by ReqChannel and the channel notices; a change puts in a new
        /// dictionary, so the channel list bound to it is redrawn.
        /// </summary>
        public Dictionary<long, TChannelData> MapChannel { get => _MapChannel; set => SetProperty(ref _MapChannel, value); }
        private Dictionary<long, TChannelData> _MapChannel = new Dictionary<long, TChannelData>();

        /// <summary>
        /// A channel to open once the channel list has come (FirstJumpChannel before ReqChannel's
        /// answer).
        /// </summary>
        private long lFirstJumpChannel = 0;

        /// <summary>
        /// Sets no handlers and sends no request. RegisterRoom, ReqChannel and the others are
        /// called separately after it.
        /// </summary>
        public void Init(MainVM m, long roomid)
        {
            vm = m;
            lRoomId = roomid;
        }

        /// <summary>
        /// The push group of the room: its notices reach this client while it is registered.
        /// </summary>
        private List<string> GroupIds()
        {
            // For room 42 this gives "room_42". RegisterRoom and UnregisterRoom build the same
            // list, so they act on the same group.
            return new List<string>() { "room_" + lRoomId };
        }

        public void RegisterRoom()
        {
            try
            {
                vm.NetworkServer.RegisterGroups(GroupIds());
            }
            catch { }
        }

        public void UnregisterRoom()
        {
            try
            {
                vm.NetworkServer.UnregisterGroups(GroupIds());
            }
            catch { }
        }

        /// <summary>
        /// Asks for the channel list; channels already held keep their data (messages, voice users).
        /// </summary>
        public void ReqChannel()
        {
            try
            {
                // The callback may run off the UI thread. A null answer or a null channel list
                // changes nothing, and a pending first jump stays pending.
                vm.NetworkServer.GetChannelList(lRoomId, (GetChannelListRsp rsp) =>
                {
                    if (rsp == null || rsp.vChannel == null)
                        return;
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        // The map is built fresh, so channels missing from the answer are dropped.
                        // Duplicate ids in the answer are skipped, and the first one wins.
                        // Channels already held are reused rather than remade, so their message
                        // lists and voice users survive a reload.
                        Dictionary<long, TChannelData> mapTemp = new Dictionary<long, TChannelData>();
                        foreach (UserChannelInfo info in rsp.vChannel)
                        {
                            if (info.tBaseInfo == null || mapTemp.ContainsKey(info.tBaseInfo.lChannelId))
                                continue;
                            TChannelData channel;
                            if (!MapChannel.TryGetValue(info.tBaseInfo.lChannelId, out channel))
                                channel = MakeChannel(info.tBaseInfo);
                            SetChannel(channel, info.tBaseInfo);
                            if (info.tMsgInfo != null)
                            {
                                // The server's unread count and mention id overwrite the local
                                // ones, which may have grown from notices.
                                channel.Unreade = info.tMsgInfo.lUnreadMsgCount;
                                channel.lLastMentionMeMsgId = info.tMsgInfo.lMentionMsgId;
                            }
                            // AddUser skips uids already present. Voice users missing from this
                            // answer are not removed here.
                            if (channel.TCVoice != null && info.vMediaUser != null)
                            {
                                foreach (MediaChannelUser user in info.vMediaUser)
                                    channel.TCVoice.AddUser(user.lUid, user.sNickname, user.sAvatar);
                            }
                            mapTemp.Add(channel.lChannelId, channel);
                        }
                        // The whole dictionary is swapped in one assignment, so one property
                        // change covers the reload.
                        MapChannel = mapTemp;

                        // The pending id is cleared before the jump, so it is used once. If the
                        // new list lacks it, the default channel is opened instead, and
                        // JumpChannel does nothing if that is missing too.
                        if (lFirstJumpChannel != 0)
                        {
                            long channelid = lFirstJumpChannel;
                            lFirstJumpChannel = 0;
                            JumpChannel(MapChannel.ContainsKey(channelid) ? channelid : lDefaultChannel);
                        }
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// Asks for the user's role. onMember gets the room id, and only when the user is a member.
        /// </summary>
        public void ReqUserRole(Action<long> onMember)
        {
            try
            {
                vm.NetworkServer.GetUserRole(lRoomId, (GetUserRoleRsp rsp) =>
                {
                    if (rsp == null)
                        return;
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        // The role is stored even when it is NoneRole, which undoes a role from an
                        // earlier answer.
                        iRoomRole = rsp.iRole;
                        if (rsp.iRole != (int)UserRoomRole.NoneRole)
                            onMember?.Invoke(lRoomId);
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// Asks for all members, page by page.
        /// </summary>
        public void ReqRoomUser()
        {
            ReqRoomUser(0);
        }

        private void ReqRoomUser(long cursor)
        {
            try
            {
                // Pages of 100 members, starting at cursor 0 (the first page).
                vm.NetworkServer.GetRoomMemberList(lRoomId, cursor, 100, (GetRoomMemberListRsp rsp) =>
                {
                    if (rsp == null || rsp.vMember == null)
                        return;
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        // Only the answer to the first page clears the list. Later pages add or
                        // update through AddUser, so a member seen twice is updated, not repeated.
                        if (cursor == 0)
                            vRoomUser.Clear();
                        foreach (RoomMemberInfo member in rsp.vMember)
                            AddUser(member);
                    });
                    // The next page is requested from the callback at once, without waiting for
                    // this page to reach the UI. The chain stops at a nonzero end flag or an empty
                    // page, so an empty page with end flag 0 cannot loop forever.
                    if (rsp.iEndFlag == 0 && rsp.vMember.Count > 0)
                        ReqRoomUser(rsp.lPageCursor);
                });
            }
            catch { }
        }

        /// <summary>
        /// Opens the channel now if it is known, otherwise once the channel list has come (the
        /// default channel if the list does not hold it).
        /// </summary>
        public void FirstJumpChannel(long channelid)
        {
            try
            {
                // A known channel opens now. Otherwise the id waits for ReqChannel, and a later
                // call replaces an earlier pending id.
                if (MapChannel.ContainsKey(channelid))
                {
                    JumpChannel(channelid);
                    return;
                }
                lFirstJumpChannel = channelid;
            }
            catch { }
        }

        /// <summary>
        /// Shows the channel: it is read, a text channel loads its messages, a community its posts,
        /// and a voice channel is joined.
        /// </summary>
        private void JumpChannel(long channelid)
        {
            // An unknown id changes nothing, including CurChannel.
            if (!MapChannel.TryGetValue(channelid, out TChannelData channel))
                return;
            CurChannel = channel;
            lCurChannelId = channelid;

            // Example: room unread 5 and channel unread 7 give max(0, -2) = 0. Room unread 9 and
            // channel unread 4 give 5.
            lRoomUnread = Math.Max(0, lRoomUnread - channel.Unreade);
            channel.Unreade = 0;
            channel.lLastMentionMeMsgId = 0;
            // Recomputed over all channels after clearing this one. The flag stays set if another
            // channel still holds a mention.
            bMentionedMe = MapChannel.Values.Any(x => x.lLastMentionMeMsgId != 0);

            switch (channel.iChannelType)
            {
                case (int)EChannelType.CHANNEL_TYPE_TEXT:
                    // Made here as well as in MakeChannel, so a channel whose container was lost
                    // still gets one before use.
                    if (channel.TCText == null)
                        channel.TCText = new TChannelText();
                    channel.TCText.ReqMsg(vm, lRoomId, channelid);
                    // Marks read up to the highest server id held at this moment. Messages that
                    // ReqMsg loads later are not covered by this call.
                    if (channel.TCText.MapTextMsg.Count > 0)
                        vm.NetworkServer.MarkRoomMessage(lRoomId, channelid, channel.TCText.MapTextMsg.Keys.Max(), (r) => { });
                    break;
                case (int)EChannelType.CHANNEL_TYPE_VOICE:
                    if (channel.TCVoice == null)
                        channel.TCVoice = new TChannelVoice();
                    // JoinMediaChannel returns early when the user is already in this room and
                    // channel, so reopening the shown voice channel sends nothing.
                    TChannelVoice.JoinMediaChannel(vm, lRoomId, channelid);
                    break;
                case (int)EChannelType.CHANNEL_TYPE_COMMUNITY:
                    if (channel.TCSociety == null)
                        channel.TCSociety = new TChannelSociety();
                    channel.TCSociety.ReqMsg(vm, lRoomId, channelid, 0, 20);
                    break;
            }
        }

        /// <summary>
        /// Only the container that matches the type is created. Any other type gets none, and
        /// JumpChannel's switch skips it too. Name and flags are set apart by SetChannel.
        /// </summary>
        private TChannelData MakeChannel(ChannelBaseInfo info)
        {
            TChannelData channel = new TChannelData();
            channel.lRoomId = lRoomId;
            channel.lChannelId = info.lChannelId;
            channel.iChannelType = info.iChannelType;
            switch (info.iChannelType)
            {
                case (int)EChannelType.CHANNEL_TYPE_TEXT:
                    channel.TCText = new TChannelText();
                    break;
                case (int)EChannelType.CHANNEL_TYPE_VOICE:
                    channel.TCVoice = new TChannelVoice();
                    break;
                case (int)EChannelType.CHANNEL_TYPE_COMMUNITY:
                    channel.TCSociety = new TChannelSociety();
                    break;
            }
            return channel;
        }

        private void SetChannel(TChannelData channel, ChannelBaseInfo info)
        {
            channel.sChannelName = info.sChannelName;
            // Only the value 1 counts as true, for both flags.
            channel.bForbidden = info.iChatForbidden == 1;
            channel.IsHasPassword = info.iNeedPassword == 1;
        }

        private TRoomUser FindUser(long uid)
        {
            return vRoomUser.FirstOrDefault(x => x.lUid == uid);
        }

        private void AddUser(RoomMemberInfo member)
        {
            // Works as an upsert: a new member is added once, and an existing one gets its role,
            // nick, avatar and online state overwritten.
            TRoomUser user = FindUser(member.lUid);
            if (user == null)
            {
                user = new TRoomUser() { lUid = member.lUid };
                vRoomUser.Add(user);
            }
            user.iRole = member.iRole;
            user.sNick = member.sNickname;
            user.sAvatar = member.sAvatar;
            user.iOnline = member.iOnline;
        }

        public void HandleUpdateRoomNotice(UpdateRoomNotice notice)
        {
            try
            {
                // A null tRoomInfo throws before any field is set, so the room is left unchanged.
                RoomBaseInfo info = notice.tRoomInfo;
                sRoomName = info.sRoomName;
                sRoomImage = info.sRoomImage;
                sRoomBackImage = info.sBackgroundImage;
                lDefaultChannel = info.lDefaultChannelId;
                lRoomUid = info.lOwnerUid;
                // Without a label the old tag is kept.
                if (info.tLabel != null)
                    lRoomTag = info.tLabel.iType;
            }
            catch { }
        }

        public void HandleCreateChannelNotice(CreateChannelNotice notice)
        {
            try
            {
                // A create notice for a channel already held is ignored, so a notice that races
                // with ReqChannel does not replace its data.
                if (notice.tChannelInfo == null || MapChannel.ContainsKey(notice.tChannelInfo.lChannelId))
                    return;
                TChannelData channel = MakeChannel(notice.tChannelInfo);
                SetChannel(channel, notice.tChannelInfo);
                // A copy plus the new entry. A new dictionary triggers the property change, where
                // adding to the old one would not.
                MapChannel = new Dictionary<long, TChannelData>(MapChannel) { { channel.lChannelId, channel } };
            }
            catch { }
        }

        public void HandleUpdateChannelNotice(UpdateChannelNotice notice)
        {
            try
            {
                if (notice.tChannelInfo != null && MapChannel.TryGetValue(notice.tChannelInfo.lChannelId, out TChannelData channel))
                    SetChannel(channel, notice.tChannelInfo);
            }
            catch { }
        }

        /// <summary>
        /// A deleted channel that is shown is closed, and left if the user is in its voice.
        /// </summary>
        public void HandleDeleteChannelNotice(DeleteChannelNotice notice)
        {
            try
            {
                // A new dictionary is built even when the id is absent, so the property change
                // fires either way.
                MapChannel = MapChannel.Where(x => x.Key != notice.lChannelId).ToDictionary(x => x.Key, x => x.Value);
                if (lCurChannelId == notice.lChannelId)
                {
                    CurChannel = new TChannelData();
                    lCurChannelId = 0;
                }
                // The voice channel is left only when both the room and the channel match the one
                // the user is in. No tip is shown for this exit.
                if (TChannelVoice.VoiceServiceInstance.lVoiceRoomId == lRoomId && TChannelVoice.VoiceServiceInstance.lVoiceChannelId == notice.lChannelId)
                    TChannelVoice.ExitMediaChannel(vm, false);
            }
            catch { }
        }

        public void HandleJoinRoomNotice(JoinRoomNotice notice)
        {
            try
            {
                if (notice.tMember != null)
                    AddUser(notice.tMember);
            }
            catch { }
        }

        public void HandleExitRoomNotice(ExitRoomNotice notice)
        {
            try
            {
                TRoomUser user = FindUser(notice.lUid);
                if (user != null)
                    vRoomUser.Remove(user);
                // Leaving or being removed from the room drops the user's own role back to
                // NoneRole.
                if (notice.lUid == vm.lLoginUid)
                    iRoomRole = (int)UserRoomRole.NoneRole;
            }
            catch { }
        }

        public void HandelRoomMemberRoleChangeNotice(RoomMemberRoleChangeNotice notice)
        {
            try
            {
                TRoomUser user = FindUser(notice.lUid);
                if (user != null)
                    user.iRole = notice.iRole;
                // The user's own role follows the notice even when the user is not in vRoomUser.
                if (notice.lUid == vm.lLoginUid)
                    iRoomRole = notice.iRole;
            }
            catch { }
        }

        public void HandelRoomMemberInfoChangeNotice(RoomMemberInfoChangeNotice notice)
        {
            try
            {
                TRoomUser user = FindUser(notice.lUid);
                // Members not in the list are ignored, not added.
                if (user == null)
                    return;
                user.sNick = notice.sNickname;
                user.sAvatar = notice.sAvatar;
            }
            catch { }
        }

        /// <summary>
        /// A new message of another user goes to its channel. 1 when it is unread (its channel is not
        /// the one shown; AllDataVM then counts it for the room), otherwise 0.
        /// </summary>
        public int HandleRoomMessageNotice(RoomMessageNotice notice)
        {
            try
            {
                // A message for an unknown channel is not stored and counts as 0.
                if (!MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel))
                    return 0;
                // The user's own messages are already shown by the view that sent them.
                if (notice.tMsg.lSendUid == vm.lLoginUid)
                    return 0;
                if (channel.TCText == null)
                    channel.TCText = new TChannelText();
                // A null result (nothing added) counts as 0 and leaves the unread state alone.
                TRoomMsg msg = channel.TCText.AddMsg(notice);
                if (msg == null)
                    return 0;

                // The message is in the channel being shown in the current room. It is marked read
                // on the server at once and is not counted.
                if (vm.DataVM.CurRoom == this && lCurChannelId == notice.lChannelId)
                {
                    vm.NetworkServer.MarkRoomMessage(lRoomId, notice.lChannelId, msg.lMsgId, (r) => { });
                    return 0;
                }
                // For example, three such messages in a hidden channel raise its Unreade by 3, and
                // the caller receives 1 for each.
                channel.Unreade++;
                // -1 names everyone.
                if (notice.vMentionUid != null && (notice.vMentionUid.Contains(vm.lLoginUid) || notice.vMentionUid.Contains(-1)))
                {
                    // Only the latest mentioning message id is kept. JumpChannel clears it when
                    // the channel is opened.
                    channel.lLastMentionMeMsgId = msg.lMsgId;
                    bMentionedMe = true;
                }
                return 1;
            }
            catch { }
            return 0;
        }

        public void HandleRoomMessageWithdrawNotice(RoomMessageWithdrawNotice notice)
        {
            try
            {
                if (MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel) && channel.TCText != null
                    && channel.TCText.MapTextMsg.TryGetValue(notice.lMsgId, out TRoomMsg msg))
                {
                    channel.TCText.RemoveMsg(msg);
                }
            }
            catch { }
        }

        public void HandleCommunityPostNotice(CommunityPostNotice notice)
        {
            // These community handlers have no try block. An unknown channel, or a channel with no
            // TCSociety, is skipped.
            if (MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel))
                channel.TCSociety?.AddPost(notice);
        }

        public void HandleCommunityCommentNotice(CommunityCommentNotice notice)
        {
            if (MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel))
                channel.TCSociety?.AddPostComment(notice);
        }

        public void HandleCommunityLikeNotice(CommunityLikeNotice notice)
        {
            if (MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel))
                channel.TCSociety?.PostLike(notice);
        }

        public void HandleDelPostCommentNotice(DeleteCommentNotice notice)
        {
            if (MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel))
                channel.TCSociety?.RemovePostComment(notice);
        }

        public void HandleDelPostNotice(DeletePostNotice notice)
        {
            if (MapChannel.TryGetValue(notice.lChannelId, out TChannelData channel))
                channel.TCSociety?.RemovePost(notice);
        }
    }
}
