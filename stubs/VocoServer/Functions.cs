// A stand-in for the product's backend, used by DalraTra.NetworkServer (Lorrevia) and its tests: the functions.
// Each function name NetworkServer sends is answered with the response struct its caller decodes, filled
// from the request where they share fields, with ids handed out here. Kept in memory: rooms, channels and
// their passwords, messages, where each user has read in each channel (its unread count), 8-character share
// codes, and each community channel's posts, comments and likes (Community.cs); favourites (Collections.cs);
// contacts and private-chat read marks (Contacts.cs); voice channels, reports and feedback (Media.cs); the room
// labels are a fixed list, and a nickname is "user" and the uid. Changes to rooms and channels, and community
// posts, comments, likes and deletions, push their notices to the room's members; sending a room, temporary or
// IM message and withdrawing a room or IM message push the matching notice (IM notices only to their parties).
// getOssToken points uploads at this server's own file
// storage (see Server.ServeFile); getMobileUpdateInfo offers the package given to SetUpdatePackage
// to a client whose version (in its UserId's "ua&version&channel") is lower.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DalraTra;
using DOMI;
using LORREVIA;
using Wup;
using Wup.Jce;
using ZENTERIX;

namespace VocoServer
{
    public partial class Room
    {
        public RoomBaseInfo Info;
        public List<ChannelBaseInfo> vChannel = new List<ChannelBaseInfo>();
        public Dictionary<long, string> mpPassword = new Dictionary<long, string>();
        public HashSet<long> vMember = new HashSet<long>();
        public Dictionary<long, List<MessageData>> mpMsg = new Dictionary<long, List<MessageData>>();
        /// <summary>
        /// (channel, uid) to the id of the last message that user has read there.
        /// </summary>
        public Dictionary<(long lChannelId, long uid), long> mpRead = new Dictionary<(long, long), long>();
    }

    public partial class Server
    {
        /// <summary>
        /// Function name to (request, response) type, as NetworkServer builds and decodes them. A null
        /// response type is a call whose reply the client ignores.
        /// </summary>
        private static readonly Dictionary<string, (Type req, Type rsp)> Functions = new Dictionary<string, (Type, Type)>
        {
            ["onUserOnlineEvent"] = (typeof(OnUserOnlineEventReq), null),
            ["queryHttpDns"] = (typeof(QueryHttpDnsReq), typeof(QueryHttpDnsRsp)),
            ["wsLaunch"] = (typeof(WSLaunchReq), typeof(WSLaunchRsp)),
            ["createRoom"] = (typeof(CreateRoomReq), typeof(CreateRoomRsp)),
            ["editRoom"] = (typeof(EditRoomReq), typeof(LORREVIA.EditRoomRsp)),
            ["dismissRoom"] = (typeof(DismissRoomReq), typeof(DismissRoomRsp)),
            ["createChannel"] = (typeof(CreateChannelReq), typeof(LORREVIA.CreateChannelRsp)),
            ["deleteChannel"] = (typeof(DeleteChannelReq), typeof(DeleteChannelRsp)),
            ["setDefaultChannel"] = (typeof(SetDefaultChannelReq), typeof(SetDefaultChannelRsp)),
            ["getRoomBaseInfo"] = (typeof(GetRoomBaseInfoReq), typeof(GetRoomBaseInfoRsp)),
            ["getChannelBaseInfo"] = (typeof(GetChannelBaseInfoReq), typeof(GetChannelBaseInfoRsp)),
            ["getChannelList"] = (typeof(GetChannelListReq), typeof(GetChannelListRsp)),
            ["getRoomTicket"] = (typeof(GetRoomTicketReq), typeof(GetRoomTicketRsp)),
            ["getRoomTicketByShareCode"] = (typeof(GetRoomTicketByShareCodeReq), typeof(GetRoomTicketByShareCodeRsp)),
            ["checkChannelPassword"] = (typeof(CheckChannelPasswordReq), typeof(CheckChannelPasswordRsp)),
            ["joinRoom"] = (typeof(JoinRoomReq), typeof(JoinRoomRsp)),
            ["exitRoom"] = (typeof(ExitRoomReq), typeof(ExitRoomRsp)),
            ["transferRoomOwner"] = (typeof(TransferRoomOwnerReq), typeof(TransferRoomOwnerRsp)),
            ["manageRoomAdmin"] = (typeof(ManageRoomAdminReq), typeof(ManageRoomAdminRsp)),
            ["removeMember"] = (typeof(RemoveMemberReq), typeof(RemoveMemberRsp)),
            ["addBlackListBatch"] = (typeof(AddBlackListBatchReq), typeof(AddBlackListBatchRsp)),
            ["releaseBlackListBatch"] = (typeof(ReleaseBlackListBatchReq), typeof(ReleaseBlackListBatchRsp)),
            ["getRoomMemberList"] = (typeof(GetRoomMemberListReq), typeof(GetRoomMemberListRsp)),
            ["getUserRole"] = (typeof(GetUserRoleReq), typeof(GetUserRoleRsp)),
            ["getUserRoomList"] = (typeof(GetUserRoomListReq), typeof(GetUserRoomListRsp)),
            ["getUserPrivilege"] = (typeof(GetUserPrivilegeReq), typeof(GetUserPrivilegeRsp)),
            ["getRoomBlackListUser"] = (typeof(GetRoomBlackListUserReq), typeof(GetRoomBlackListUserRsp)),
            ["getRoomList"] = (typeof(GetRoomListReq), typeof(LORREVIA.GetRoomListRsp)),
            ["getRoomLabelList"] = (typeof(GetRoomLabelListReq), typeof(GetRoomLabelListRsp)),
            ["searchRoom"] = (typeof(SearchRoomReq), typeof(SearchRoomRsp)),
            ["judgeChannelAudioVx"] = (typeof(JudgeChannelAudioVxReq), typeof(JudgeChannelAudioVxRsp)),
            ["sendRoomMessage"] = (typeof(SendRoomMessageReq), typeof(SendRoomMessageRsp)),
            ["sendTemporaryMessage"] = (typeof(SendTemporaryMessageReq), typeof(SendTemporaryMessageRsp)),
            ["withdrawRoomMessage"] = (typeof(WithdrawRoomMessageReq), typeof(WithdrawRoomMessageRsp)),
            ["queryRoomMessage"] = (typeof(QueryRoomMessageReq), typeof(QueryRoomMessageRsp)),
            ["markRoomMessageRead"] = (typeof(MarkRoomMessageReadReq), typeof(MarkRoomMessageReadRsp)),
            ["editChannel"] = (typeof(EditChannelReq), typeof(EditChannelRsp)),
            ["getChannelMsgInfo"] = (typeof(GetChannelMsgInfoReq), typeof(GetChannelMsgInfoRsp)),
            ["getFriendList"] = (typeof(GetFriendListReq), typeof(GetFriendListRsp)),
            ["getFriendRequestList"] = (typeof(GetFriendRequestListReq), typeof(GetFriendRequestListRsp)),
            ["getUserBlacklist"] = (typeof(GetUserBlacklistReq), typeof(GetUserBlacklistRsp)),
            ["settleUserRelation"] = (typeof(SettleUserRelationReq), typeof(SettleUserRelationRsp)),
            ["withdrawMessage"] = (typeof(WithdrawMessageReq), typeof(WithdrawMessageRsp)),
            ["getSessionList"] = (typeof(GetSessionListReq), typeof(GetSessionListRsp)),
            ["sendMessage"] = (typeof(SendMessageReq), typeof(SendMessageRsp)),
            ["queryMessage"] = (typeof(QueryMessageReq), typeof(LORREVIA.QueryMessageRsp)),
            ["markMessageRead"] = (typeof(MarkMessageReadReq), typeof(MarkMessageReadRsp)),
            ["sendPost"] = (typeof(SendPostReq), typeof(SendPostRsp)),
            ["deletePost"] = (typeof(DeletePostReq), typeof(DeletePostRsp)),
            ["sendComment"] = (typeof(SendCommentReq), typeof(SendCommentRsp)),
            ["deleteComment"] = (typeof(DeleteCommentReq), typeof(DeleteCommentRsp)),
            ["sendLike"] = (typeof(SendLikeReq), typeof(SendLikeRsp)),
            ["queryPost"] = (typeof(QueryPostReq), typeof(QueryPostRsp)),
            ["queryComment"] = (typeof(QueryCommentReq), typeof(QueryCommentRsp)),
            ["getOssToken"] = (typeof(GetOssTokenReq), typeof(GetOssTokenRsp)),
            ["getUserInformation"] = (typeof(GetUserInformationReq), typeof(GetUserInformationRsp)),
            ["getUserSetting"] = (typeof(GetUserSettingReq), typeof(GetUserSettingRsp)),
            ["setUserSetting"] = (typeof(SetUserSettngReq), typeof(SetUserSettngRsp)),
            ["getUserCardInfo"] = (typeof(GetUserCardInfoReq), typeof(GetUserCardInfoRsp)),
            ["joinMediaChannel"] = (typeof(JoinMediaChannelReq), typeof(JoinMediaChannelRsp)),
            ["exitMediaChannel"] = (typeof(ExitMediaChannelReq), typeof(ExitMediaChannelRsp)),
            ["switchMediaChannel"] = (typeof(SwitchMediaChannelReq), typeof(SwitchMediaChannelRsp)),
            ["onMediaChannelHeartbeat"] = (typeof(OnMediaChannelHeartbeatReq), typeof(OnMediaChannelHeartbeatRsq)),
            ["getReportReason"] = (typeof(GetReportReasonReq), typeof(GetReportReasonRsp)),
            ["reportContent"] = (typeof(ReportContentReq), typeof(ReportContentRsp)),
            ["collectMessage"] = (typeof(CollectMessageReq), typeof(CollectMessageRsp)),
            ["cancelCollectMessage"] = (typeof(CancelCollectMessageReq), typeof(CancelCollectMessageRsp)),
            ["getCollectMessage"] = (typeof(GetCollectMessageReq), typeof(GetCollectMessageRsp)),
            ["queryBadgeInfoList"] = (typeof(BadgeInfoListReq), typeof(BadgeInfoListRsp)),
            ["getConfig"] = (typeof(GetConfigReq), typeof(GetConfigRsp)),
            ["getMobileUpdateInfo"] = (typeof(GetMobileUpdateInfoReq), typeof(GetMobileUpdateInfoRsp)),
        };

        private const string OssPath = "/oss/";
        private const string OssBucket = "voco";

        private readonly Dictionary<string, Action<long, JceStruct, JceStruct>> m_mpHandler;
        private readonly object m_stateLock = new object();
        private readonly Dictionary<long, Room> m_mpRoom = new Dictionary<long, Room>();
        private readonly Dictionary<string, List<ChatMessageData>> m_mpChat = new Dictionary<string, List<ChatMessageData>>();
        private readonly Dictionary<string, (long lRoomId, long lChannelId)> m_mpShareCode = new Dictionary<string, (long, long)>();

        public Server()
        {
            m_mpHandler = new Dictionary<string, Action<long, JceStruct, JceStruct>>
            {
                ["createRoom"] = On<CreateRoomReq, CreateRoomRsp>(CreateRoom),
                ["editRoom"] = On<EditRoomReq, LORREVIA.EditRoomRsp>(EditRoom),
                ["dismissRoom"] = On<DismissRoomReq, DismissRoomRsp>((uid, q, r) =>
                {
                    var room = FindRoom(q.lRoomId, r);
                    if (room == null)
                        return;
                    PushMembers(room, EVocoSecPackType.kSecPackTypeDismissRoomNotice, new DismissRoomNotice { lRoomId = q.lRoomId, lOperateUid = uid, sRoomName = room.Info.sRoomName });
                    m_mpRoom.Remove(q.lRoomId);
                }),
                ["joinRoom"] = On<JoinRoomReq, JoinRoomRsp>((uid, q, r) => FindRoom(q.lRoomId, r)?.vMember.Add(uid)),
                ["exitRoom"] = On<ExitRoomReq, ExitRoomRsp>((uid, q, r) => FindRoom(q.lRoomId, r)?.vMember.Remove(uid)),
                ["getRoomBaseInfo"] = On<GetRoomBaseInfoReq, GetRoomBaseInfoRsp>((uid, q, r) => r.tInfo = FindRoom(q.lRoomId, r)?.Info),
                ["getUserRoomList"] = On<GetUserRoomListReq, GetUserRoomListRsp>((uid, q, r) =>
                    r.vUserRoom = m_mpRoom.Values.Where(x => x.vMember.Contains(uid)).Select(x => new UserRoomInfo { tBaseInfo = x.Info }).ToList()),
                ["getRoomList"] = On<GetRoomListReq, LORREVIA.GetRoomListRsp>((uid, q, r) => r.vRoom = RoomDetails(x => true)),
                ["searchRoom"] = On<SearchRoomReq, SearchRoomRsp>((uid, q, r) => r.vRoom = RoomDetails(x => x.Info.sRoomName.Contains(q.sSearch ?? ""))),
                ["createChannel"] = On<CreateChannelReq, LORREVIA.CreateChannelRsp>(CreateChannel),
                ["deleteChannel"] = On<DeleteChannelReq, DeleteChannelRsp>(DeleteChannel),
                ["editChannel"] = On<EditChannelReq, EditChannelRsp>(EditChannel),
                ["setDefaultChannel"] = On<SetDefaultChannelReq, SetDefaultChannelRsp>((uid, q, r) =>
                {
                    var room = FindRoom(q.lRoomId, r);
                    if (FindChannel(room, q.lChannelId, r) != null)
                        SetDefaultChannel(room, q.lChannelId);
                }),
                ["getChannelBaseInfo"] = On<GetChannelBaseInfoReq, GetChannelBaseInfoRsp>((uid, q, r) => r.tInfo = FindRoom(q.lRoomId, r)?.vChannel.FirstOrDefault(x => x.lChannelId == q.lChannelId)),
                ["getChannelList"] = On<GetChannelListReq, GetChannelListRsp>((uid, q, r) =>
                {
                    var room = FindRoom(q.lRoomId, r);
                    r.vChannel = room?.vChannel.Select(x => new UserChannelInfo { tBaseInfo = x, tMsgInfo = MsgInfo(room, x.lChannelId, uid), vMediaUser = Of(m_mpMediaUser, x.lChannelId).Select(u => new MediaChannelUser { lUid = u, sNickname = Nickname(u) }).ToList() }).ToList() ?? new List<UserChannelInfo>();
                }),
                ["checkChannelPassword"] = On<CheckChannelPasswordReq, CheckChannelPasswordRsp>(CheckChannelPassword),
                ["getRoomTicket"] = On<GetRoomTicketReq, GetRoomTicketRsp>(GetRoomTicket),
                ["getRoomLabelList"] = On<GetRoomLabelListReq, GetRoomLabelListRsp>((uid, q, r) => r.vLabel = RoomLabels.ToList()),
                ["getRoomTicketByShareCode"] = On<GetRoomTicketByShareCodeReq, GetRoomTicketByShareCodeRsp>((uid, q, r) =>
                    r.tTicketInfo = m_mpShareCode.TryGetValue(q.sShareCode ?? "", out var t) ? Ticket(q.sShareCode, t.lRoomId, t.lChannelId) : null),
                ["sendRoomMessage"] = On<SendRoomMessageReq, SendRoomMessageRsp>(SendRoomMessage),
                ["withdrawRoomMessage"] = On<WithdrawRoomMessageReq, WithdrawRoomMessageRsp>(WithdrawRoomMessage),
                ["queryRoomMessage"] = On<QueryRoomMessageReq, QueryRoomMessageRsp>(QueryRoomMessage),
                ["markRoomMessageRead"] = On<MarkRoomMessageReadReq, MarkRoomMessageReadRsp>(MarkRoomMessageRead),
                ["sendPost"] = On<SendPostReq, SendPostRsp>(SendPost),
                ["queryPost"] = On<QueryPostReq, QueryPostRsp>(QueryPost),
                ["deletePost"] = On<DeletePostReq, DeletePostRsp>(DeletePost),
                ["sendComment"] = On<SendCommentReq, SendCommentRsp>(SendComment),
                ["queryComment"] = On<QueryCommentReq, QueryCommentRsp>(QueryComment),
                ["deleteComment"] = On<DeleteCommentReq, DeleteCommentRsp>(DeleteComment),
                ["sendLike"] = On<SendLikeReq, SendLikeRsp>(SendLike),
                ["sendTemporaryMessage"] = On<SendTemporaryMessageReq, SendTemporaryMessageRsp>(SendTemporaryMessage),
                ["sendMessage"] = On<SendMessageReq, SendMessageRsp>(SendMessage),
                ["withdrawMessage"] = On<WithdrawMessageReq, WithdrawMessageRsp>(WithdrawMessage),
                ["queryMessage"] = On<QueryMessageReq, LORREVIA.QueryMessageRsp>(QueryMessage),
                ["getSessionList"] = On<GetSessionListReq, GetSessionListRsp>(GetSessionList),
                ["markMessageRead"] = On<MarkMessageReadReq, MarkMessageReadRsp>(MarkMessageRead),
                ["settleUserRelation"] = On<SettleUserRelationReq, SettleUserRelationRsp>(SettleUserRelation),
                ["getFriendList"] = On<GetFriendListReq, GetFriendListRsp>((uid, q, r) => r.vFriend = FriendList(uid, q.iOnline)),
                ["getFriendRequestList"] = On<GetFriendRequestListReq, GetFriendRequestListRsp>((uid, q, r) => r.vFriend = Of(m_mpFriendRequest, uid).ToList()),
                ["getUserBlacklist"] = On<GetUserBlacklistReq, GetUserBlacklistRsp>((uid, q, r) =>
                    r.vBlacklist = Of(m_mpBlack, uid).Select(x => new BlacklistUserInfo { lUid = x, sNickname = Nickname(x) }).ToList()),
                ["joinMediaChannel"] = On<JoinMediaChannelReq, JoinMediaChannelRsp>(JoinMediaChannel),
                ["switchMediaChannel"] = On<SwitchMediaChannelReq, SwitchMediaChannelRsp>(SwitchMediaChannel),
                ["exitMediaChannel"] = On<ExitMediaChannelReq, ExitMediaChannelRsp>(ExitMediaChannel),
                ["onMediaChannelHeartbeat"] = On<OnMediaChannelHeartbeatReq, OnMediaChannelHeartbeatRsq>((uid, q, r) =>
                {
                    if (MediaUsers(q.lRoomId, q.lChannelId, r)?.Contains(uid) == false)
                        Fail(r, "not in this voice channel");
                }),
                ["getReportReason"] = On<GetReportReasonReq, GetReportReasonRsp>((uid, q, r) => r.vReason = ReportReasons.ToList()),
                ["reportContent"] = On<ReportContentReq, ReportContentRsp>(ReportContent),
                ["getUserInformation"] = On<GetUserInformationReq, GetUserInformationRsp>((uid, q, r) => r.tInfo = new UserInformation { lUid = uid, sNickname = Nickname(uid) }),
                ["getUserCardInfo"] = On<GetUserCardInfoReq, GetUserCardInfoRsp>((uid, q, r) => r.tCardInfo = new UserCardInfo { lUid = q.lUid, sNickname = Nickname(q.lUid) }),
                ["getUserRole"] = On<GetUserRoleReq, GetUserRoleRsp>((uid, q, r) => r.iRole = RoleOf(FindRoom(q.lRoomId, r), uid)),
                ["getRoomMemberList"] = On<GetRoomMemberListReq, GetRoomMemberListRsp>((uid, q, r) =>
                {
                    var room = FindRoom(q.lRoomId, r);
                    r.vMember = room?.vMember.Select(x => new RoomMemberInfo { lUid = x, iRole = RoleOf(room, x), sNickname = Nickname(x) }).ToList() ?? new List<RoomMemberInfo>();
                    r.iEndFlag = 1;
                }),
                ["collectMessage"] = On<CollectMessageReq, CollectMessageRsp>(CollectMessage),
                ["cancelCollectMessage"] = On<CancelCollectMessageReq, CancelCollectMessageRsp>((uid, q, r) => Collection(uid).RemoveAll(x => x.lCollectionId == q.lCollectionId)),
                ["getCollectMessage"] = On<GetCollectMessageReq, GetCollectMessageRsp>((uid, q, r) => r.vMsg = Collection(uid).ToList()),
                ["getMobileUpdateInfo"] = On<GetMobileUpdateInfoReq, GetMobileUpdateInfoRsp>((uid, q, r) =>
                {
                    string[] ua = (q.tId?.sZenteRixUA ?? "").Split('&');
                    if (m_update == null || !(ua.Length > 1 && Version.TryParse(ua[1], out var own) && own < Version.Parse(m_update.sNewVersion)))
                        return;
                    r.iIsUpdate = 1;
                    r.iIsUpdateType = 1;
                    r.sNewVersion = m_update.sNewVersion;
                    r.sAppUrl = m_update.sAppUrl;
                    r.sFileMd5 = m_update.sFileMd5;
                }),
                ["getOssToken"] = On<GetOssTokenReq, GetOssTokenRsp>((uid, q, r) =>
                {
                    // The storage endpoint here is this server on the loopback address, and the
                    // key id, secret and token are only the caller's uid and fresh ids. A real
                    // object-storage token service instead issues signed temporary credentials for
                    // its own endpoint.
                    r.sEndpoint = $"http://127.0.0.1:{m_iPort}{OssPath.TrimEnd('/')}";
                    r.sBucket = OssBucket;
                    r.sAccessKeyId = uid.ToString();
                    r.sAccessKeySecret = NextId().ToString();
                    r.sSecurityToken = NextId().ToString();
                    r.iExpireSecond = 3600;
                }),
            };
        }

        private GetMobileUpdateInfoRsp m_update;

        /// <summary>
        /// Offers the package as version sVersion to each getMobileUpdateInfo of a lower version, served from the file storage.
        /// </summary>
        public void SetUpdatePackage(string sPath, string sVersion)
        {
            byte[] data = System.IO.File.ReadAllBytes(sPath);
            string path = OssPath + "update/" + System.IO.Path.GetFileName(sPath);
            lock (m_mpFile)
            {
                m_mpFile[path] = data;
            }
            m_update = new GetMobileUpdateInfoRsp
            {
                sNewVersion = sVersion,
                sAppUrl = $"http://127.0.0.1:{m_iPort}{path}",
                sFileMd5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(data)).ToLower()
            };
        }

        private static Action<long, JceStruct, JceStruct> On<TReq, TRsp>(Action<long, TReq, TRsp> handler) where TReq : JceStruct where TRsp : JceStruct
        {
            return (uid, q, r) => handler(uid, (TReq)q, (TRsp)r);
        }

        /// <summary>
        /// Answers one packet: the reply keeps the request id and function name, holds the return code
        /// under "" and the response under "tRsp" (what WupHelper.PacketToResp reads).
        /// </summary>
        public UniPacket Dispatch(UniPacket pack, string via)
        {
            var rspPack = new UniPacket { RequestId = pack.RequestId, ServantName = pack.ServantName, FuncName = pack.FuncName };
            if (!Functions.TryGetValue(pack.FuncName, out var f))
            {
                Log($"{via} {pack.FuncName} #{pack.RequestId} unknown function");
                rspPack.Put("", -1);
                return rspPack;
            }
            JceStruct req = pack.Get<JceStruct>(WupHelper.REQ_NAME, (JceStruct)Activator.CreateInstance(f.req));
            JceStruct rsp = f.rsp == null ? null : (JceStruct)Activator.CreateInstance(f.rsp);
            if (rsp != null)
            {
                Fill(req, rsp);
            }
            lock (m_stateLock)
            {
                // Functions in the table with no handler here, such as setUserSetting or
                // transferRoomOwner, get only what Fill put in the response and return code 0.
                // They are answered as successes and change nothing, whereas the backend acts on
                // them.
                if (m_mpHandler.TryGetValue(pack.FuncName, out var handler))
                {
                    handler(UidOf(req), req, rsp);
                }
            }
            Log($"{via} {pack.FuncName} #{pack.RequestId}");
            rspPack.Put("", 0);
            if (rsp != null)
            {
                rspPack.Put(WupHelper.RSP_NAME, rsp);
            }
            return rspPack;
        }

        private static long UidOf(JceStruct req)
        {
            var id = (req.GetType().GetProperty("tId") ?? req.GetType().GetProperty("tUserId"))?.GetValue(req) as UserId;
            return id?.lUid ?? 0;
        }

        /// <summary>
        /// Copies the fields the request shares with the response, gives a fresh id to each l...Id field
        /// still 0, and puts empty lists and maps where the caller would walk a null one.
        /// </summary>
        private void Fill(JceStruct req, JceStruct rsp)
        {
            foreach (var p in rsp.GetType().GetProperties().Where(x => x.CanWrite))
            {
                var q = req.GetType().GetProperty(p.Name);
                object value = q != null && p.PropertyType.IsAssignableFrom(q.PropertyType) ? q.GetValue(req) : null;
                if (value != null)
                {
                    p.SetValue(rsp, value);
                }
                else if (p.PropertyType == typeof(long) && p.Name.StartsWith("l") && p.Name.EndsWith("Id") && (long)p.GetValue(rsp) == 0)
                {
                    p.SetValue(rsp, NextId());
                }
                else if (p.GetValue(rsp) == null && (typeof(IList).IsAssignableFrom(p.PropertyType) || typeof(IDictionary).IsAssignableFrom(p.PropertyType)))
                {
                    p.SetValue(rsp, Activator.CreateInstance(p.PropertyType));
                }
            }
        }

        private static void Fail(JceStruct rsp, string sErrMsg)
        {
            rsp.GetType().GetProperty("iRetCode")?.SetValue(rsp, -1);
            rsp.GetType().GetProperty("sErrMsg")?.SetValue(rsp, sErrMsg);
        }

        private static long Now()
        {
            return DateTimeOffset.Now.ToUnixTimeSeconds();
        }

        /// <summary>
        /// The value kept under the key, made empty on first use.
        /// </summary>
        private static T Of<K, T>(Dictionary<K, T> mp, K key) where T : new()
        {
            if (!mp.TryGetValue(key, out var v))
            {
                mp[key] = v = new T();
            }
            return v;
        }

        /// <summary>
        /// A user's nickname, as getUserInformation gives it: the stand-in keeps no profiles.
        /// </summary>
        private static string Nickname(long uid)
        {
            return "user" + uid;
        }

        #region rooms and channels

        private Room FindRoom(long lRoomId, JceStruct rsp)
        {
            if (m_mpRoom.TryGetValue(lRoomId, out var room))
            {
                return room;
            }
            Fail(rsp, "no such room");
            return null;
        }

        /// <summary>
        /// The room's channel; null (refused) when the room has no such channel, or the room is null
        /// (refused by FindRoom).
        /// </summary>
        private static ChannelBaseInfo FindChannel(Room room, long lChannelId, JceStruct rsp)
        {
            var channel = room?.vChannel.FirstOrDefault(x => x.lChannelId == lChannelId);
            if (room != null && channel == null)
            {
                Fail(rsp, "no such channel");
            }
            return channel;
        }

        /// <summary>
        /// Pushes a notice to the room's members.
        /// </summary>
        private void PushMembers(Room room, EVocoSecPackType type, JceStruct notice)
        {
            if (room.vMember.Count > 0)
            {
                Push(type, notice, room.vMember.ToArray());
            }
        }

        private void SetDefaultChannel(Room room, long lChannelId)
        {
            room.Info.lDefaultChannelId = lChannelId;
            PushMembers(room, EVocoSecPackType.kSecPackTypeUpdateRoomNotice, new UpdateRoomNotice { tRoomInfo = room.Info });
        }

        /// <summary>
        /// The room categories; all but ROOM_LABEL_ALL can be given to a new room (iCreateType 1).
        /// </summary>
        private static readonly List<RoomLabel> RoomLabels = new List<RoomLabel>
        {
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_ALL, sDesc = "全部" },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_GAME, sDesc = "游戏", iCreateType = 1 },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_PRESENTER, sDesc = "主播", iCreateType = 1 },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_FILM, sDesc = "影视", iCreateType = 1 },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_ENTERTAINMENT, sDesc = "娱乐", iCreateType = 1 },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_SPORT, sDesc = "体育", iCreateType = 1 },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_GUILD, sDesc = "公会", iCreateType = 1 },
            new RoomLabel { iType = (int)ERoomLabelType.ROOM_LABEL_OTHER, sDesc = "其他", iCreateType = 1 },
        };

        /// <summary>
        /// The user's read mark in the channel and how many messages of others came after it.
        /// </summary>
        private static ChannelMsgInfo MsgInfo(Room room, long lChannelId, long uid)
        {
            room.mpRead.TryGetValue((lChannelId, uid), out long lRead);
            room.mpMsg.TryGetValue(lChannelId, out var v);
            return new ChannelMsgInfo { lReadMsgId = lRead, lUnreadMsgCount = v?.Count(x => x.lMsgId > lRead && x.lSendUid != uid) ?? 0 };
        }

        private static int RoleOf(Room room, long uid)
        {
            if (room == null || !room.vMember.Contains(uid))
                return (int)EMemberRoleType.MEMBER_ROLE_VISITOR;
            return (int)(room.Info.lOwnerUid == uid ? EMemberRoleType.MEMBER_ROLE_OWNER : EMemberRoleType.MEMBER_ROLE_ORDINARY);
        }

        private List<RoomDetailInfo> RoomDetails(Func<Room, bool> match)
        {
            return m_mpRoom.Values.Where(match).Select(x => new RoomDetailInfo { lTotalMember = x.vMember.Count, tBaseInfo = x.Info }).ToList();
        }

        private void CreateRoom(long uid, CreateRoomReq q, CreateRoomRsp r)
        {
            var channel = new ChannelBaseInfo { lChannelId = r.lDefaultChannelId, iChannelType = (int)EChannelType.CHANNEL_TYPE_TEXT, sChannelName = q.sRoomName };
            var room = new Room
            {
                Info = new RoomBaseInfo
                {
                    lRoomId = r.lRoomId,
                    sRoomName = q.sRoomName,
                    sRoomImage = q.sRoomImage,
                    iAccessType = q.iAccessType,
                    lDefaultChannelId = channel.lChannelId,
                    sDesc = q.sDesc,
                    tLabel = new RoomLabel { iType = q.iLabelType },
                    lOwnerUid = uid
                }
            };
            room.vChannel.Add(channel);
            // and a voice channel beside it, so a new room can also be talked in
            room.vChannel.Add(new ChannelBaseInfo { lChannelId = NextId(), iChannelType = (int)EChannelType.CHANNEL_TYPE_VOICE, sChannelName = q.sRoomName });
            room.vMember.Add(uid);
            m_mpRoom[r.lRoomId] = room;
            r.vChannel = room.vChannel.ToList();
        }

        private void EditRoom(long uid, EditRoomReq q, LORREVIA.EditRoomRsp r)
        {
            var room = FindRoom(q.lRoomId, r);
            if (room == null)
            {
                return;
            }
            room.Info.sRoomName = q.sRoomName;
            room.Info.sRoomImage = q.sRoomImage;
            room.Info.sBackgroundImage = q.sBackgroundImage;
            room.Info.sDesc = q.sDesc;
            PushMembers(room, EVocoSecPackType.kSecPackTypeUpdateRoomNotice, new UpdateRoomNotice { tRoomInfo = room.Info });
        }

        private void CreateChannel(long uid, CreateChannelReq q, LORREVIA.CreateChannelRsp r)
        {
            var room = FindRoom(q.lRoomId, r);
            if (room == null)
            {
                return;
            }
            var channel = new ChannelBaseInfo
            {
                lChannelId = r.lChannelId,
                iChannelType = q.iChannelType,
                sChannelName = q.sChannelName,
                iNeedPassword = string.IsNullOrEmpty(q.sPassword) ? 0 : 1
            };
            room.vChannel.Add(channel);
            room.mpPassword[r.lChannelId] = q.sPassword ?? "";
            PushMembers(room, EVocoSecPackType.kSecPackTypeCreateChannelNotice, new CreateChannelNotice { lRoomId = q.lRoomId, tChannelInfo = channel });
        }

        private void EditChannel(long uid, EditChannelReq q, EditChannelRsp r)
        {
            var room = FindRoom(q.lRoomId, r);
            var channel = FindChannel(room, q.lChannelId, r);
            if (channel == null)
            {
                return;
            }
            channel.sChannelName = q.sChannelName;
            channel.iChatForbidden = q.iChatForbidden;
            if (q.iUpdatePassword == 1)
            {
                room.mpPassword[q.lChannelId] = q.sPassword ?? "";
                channel.iNeedPassword = string.IsNullOrEmpty(q.sPassword) ? 0 : 1;
            }
            PushMembers(room, EVocoSecPackType.kSecPackTypeUpdateChannelNotice, new UpdateChannelNotice { lRoomId = q.lRoomId, tChannelInfo = channel });
        }

        /// <summary>
        /// A deleted default channel hands the room's default to the first channel left (0 when none is).
        /// </summary>
        private void DeleteChannel(long uid, DeleteChannelReq q, DeleteChannelRsp r)
        {
            var room = FindRoom(q.lRoomId, r);
            if (FindChannel(room, q.lChannelId, r) == null)
            {
                return;
            }
            room.vChannel.RemoveAll(x => x.lChannelId == q.lChannelId);
            PushMembers(room, EVocoSecPackType.kSecPackTypeDeleteChannelNotice, new DeleteChannelNotice { lRoomId = q.lRoomId, lChannelId = q.lChannelId });
            if (room.Info.lDefaultChannelId == q.lChannelId)
            {
                SetDefaultChannel(room, room.vChannel.FirstOrDefault()?.lChannelId ?? 0);
            }
        }

        private void CheckChannelPassword(long uid, CheckChannelPasswordReq q, CheckChannelPasswordRsp r)
        {
            var room = FindRoom(q.lRoomId, r);
            if (room != null && room.mpPassword.TryGetValue(q.lChannelId, out var pwd) && pwd != (q.sPassword ?? ""))
            {
                Fail(r, "wrong password");
            }
        }

        private RoomTicketInfo Ticket(string code, long lRoomId, long lChannelId)
        {
            if (!m_mpRoom.TryGetValue(lRoomId, out var room))
            {
                return null;
            }
            return new RoomTicketInfo
            {
                sShareCode = code,
                tRoomInfo = new RoomDetailInfo { lTotalMember = room.vMember.Count, tBaseInfo = room.Info },
                tChannelInfo = room.vChannel.FirstOrDefault(x => x.lChannelId == lChannelId)
            };
        }

        private const string ShareCodeChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// Hands out a new share code: 8 letters or digits, none given before.
        /// </summary>
        private void GetRoomTicket(long uid, GetRoomTicketReq q, GetRoomTicketRsp r)
        {
            if (FindRoom(q.lRoomId, r) == null)
            {
                return;
            }
            string code;
            do
            {
                code = new string(Random.Shared.GetItems<char>(ShareCodeChars, 8));
            }
            while (m_mpShareCode.ContainsKey(code));
            m_mpShareCode[code] = (q.lRoomId, q.lChannelId);
            r.tTicketInfo = Ticket(code, q.lRoomId, q.lChannelId);
        }

        #endregion

        #region messages

        private List<MessageData> RoomMessages(long lRoomId, long lChannelId, JceStruct rsp)
        {
            var room = FindRoom(lRoomId, rsp);
            if (FindChannel(room, lChannelId, rsp) == null)
            {
                return null;
            }
            return Of(room.mpMsg, lChannelId);
        }

        private void SendRoomMessage(long uid, SendRoomMessageReq q, SendRoomMessageRsp r)
        {
            var v = RoomMessages(q.lRoomId, q.lChannelId, r);
            if (v == null)
            {
                return;
            }
            r.lSendTime = Now();
            var msg = new MessageData { lMsgId = r.lMsgId, iMsgType = q.iMsgType, vContent = q.vContent, lSendUid = uid, lSendTime = r.lSendTime, lReplyMsgId = q.lReplyMsgId };
            v.Add(msg);
            var reply = v.FirstOrDefault(x => x.lMsgId == q.lReplyMsgId && q.lReplyMsgId != 0);
            Push(EVocoSecPackType.kSecPackTypeNewRoomMessageNotice, new RoomMessageNotice
            {
                lRoomId = q.lRoomId,
                lChannelId = q.lChannelId,
                tMsg = msg,
                vMentionUid = q.vMentionUid,
                sNickname = Nickname(uid),
                tReplyMsg = reply,
                sReplyNickname = reply != null ? Nickname(reply.lSendUid) : ""
            });
        }

        private void WithdrawRoomMessage(long uid, WithdrawRoomMessageReq q, WithdrawRoomMessageRsp r)
        {
            RoomMessages(q.lRoomId, q.lChannelId, r)?.RemoveAll(x => x.lMsgId == q.lMsgId);
            Push(EVocoSecPackType.kSecPackTypeRoomMessageWithdrawNotice, new RoomMessageWithdrawNotice { lRoomId = q.lRoomId, lChannelId = q.lChannelId, lMsgId = q.lMsgId });
        }

        /// <summary>
        /// Pages back from the cursor (0 is the newest end); the new cursor is the oldest id returned.
        /// </summary>
        private static List<T> Page<T>(List<T> v, Func<T, long> id, long lCursor, long lCount, out long lNewCursor, out int iEndFlag)
        {
            var older = v.Where(x => lCursor == 0 || id(x) < lCursor).ToList();
            var page = older.Skip(Math.Max(0, older.Count - (int)lCount)).ToList();
            lNewCursor = page.Count > 0 ? id(page[0]) : lCursor;
            iEndFlag = page.Count == older.Count ? 1 : 0;
            return page;
        }

        private void QueryRoomMessage(long uid, QueryRoomMessageReq q, QueryRoomMessageRsp r)
        {
            var v = RoomMessages(q.lRoomId, q.lChannelId, r);
            if (v == null)
            {
                return;
            }
            r.vMsg = Page(v, x => x.lMsgId, q.lMsgCursor, q.lPageCount, out long cursor, out int end);
            r.lMsgCursor = cursor;
            r.iEndFlag = end;
            r.tMsgInfo = MsgInfo(m_mpRoom[q.lRoomId], q.lChannelId, uid);
            foreach (var msg in r.vMsg)
            {
                r.mpNickname[msg.lSendUid] = Nickname(msg.lSendUid);
                var reply = v.FirstOrDefault(x => x.lMsgId == msg.lReplyMsgId && msg.lReplyMsgId != 0);
                if (reply != null)
                {
                    r.mpReplyMsg[reply.lMsgId] = reply;
                    r.mpNickname[reply.lSendUid] = Nickname(reply.lSendUid);
                }
            }
        }

        private void MarkRoomMessageRead(long uid, MarkRoomMessageReadReq q, MarkRoomMessageReadRsp r)
        {
            var v = RoomMessages(q.lRoomId, q.lChannelId, r);
            if (v == null)
            {
                return;
            }
            if (!v.Any(x => x.lMsgId == q.lMsgId))
            {
                Fail(r, "no such message");
                return;
            }
            m_mpRoom[q.lRoomId].mpRead[(q.lChannelId, uid)] = q.lMsgId;
        }

        private void SendTemporaryMessage(long uid, SendTemporaryMessageReq q, SendTemporaryMessageRsp r)
        {
            if (FindRoom(q.lRoomId, r) == null)
            {
                return;
            }
            r.lSendTime = Now();
            Push(EVocoSecPackType.kSecPackTypeTemporaryMessageNotice, new TemporaryMessageNotice
            {
                lRoomId = q.lRoomId,
                lChannelId = q.lChannelId,
                tMsg = new MessageData { lMsgId = r.lMsgId, iMsgType = q.iMsgType, vContent = q.vContent, lSendUid = uid, lSendTime = r.lSendTime }
            });
        }

        private List<ChatMessageData> Chat(long uid, long lToUid)
        {
            return Of(m_mpChat, Math.Min(uid, lToUid) + ":" + Math.Max(uid, lToUid));
        }

        private void SendMessage(long uid, SendMessageReq q, SendMessageRsp r)
        {
            if (Of(m_mpBlack, q.lToUid).Contains(uid))
            {
                Fail(r, "the receiver has blacklisted you");
                return;
            }
            r.lSendTime = Now();
            var msg = new ChatMessageData { lSendUid = uid, lMsgId = r.lMsgId, iMsgType = q.iMsgType, vContent = q.vContent, lSendTime = r.lSendTime, lReplyMsgId = q.lReplyMsgId };
            Chat(uid, q.lToUid).Add(msg);
            Push(EVocoSecPackType.kSecPackTypeNewChatMessageNotice, new ChatMessageNotice { lFromUid = uid, lToUid = q.lToUid, tMsg = msg, sFromNickname = Nickname(uid) }, uid, q.lToUid);
        }

        private void WithdrawMessage(long uid, WithdrawMessageReq q, WithdrawMessageRsp r)
        {
            var msg = Chat(uid, q.lToUid).FirstOrDefault(x => x.lMsgId == q.lMsgId);
            if (msg == null || msg.lSendUid != uid)
            {
                Fail(r, msg == null ? "no such message" : "not a message of yours");
                return;
            }
            Chat(uid, q.lToUid).Remove(msg);
            Push(EVocoSecPackType.kSecPackTypeMessageWithdrawNotice, new MessageWithdrawNotice { lFromUid = uid, lToUid = q.lToUid, lMsgId = q.lMsgId }, uid, q.lToUid);
        }

        private void QueryMessage(long uid, QueryMessageReq q, LORREVIA.QueryMessageRsp r)
        {
            r.vMsg = Page(Chat(uid, q.lToUid), x => x.lMsgId, q.lMsgCursor, q.lPageCount, out long cursor, out int end);
            r.lMsgCursor = cursor;
            r.iEndFlag = end;
        }

        private void GetSessionList(long uid, GetSessionListReq q, GetSessionListRsp r)
        {
            foreach (var item in m_mpChat.Where(x => x.Value.Count > 0))
            {
                var ids = item.Key.Split(':').Select(long.Parse).ToList();
                if (ids.Contains(uid))
                {
                    long peer = ids[0] == uid ? ids[1] : ids[0];
                    r.vSession.Add(new SessionInfo { lUid = peer, sNickname = Nickname(peer), lUnreadCount = Unread(uid, peer, item.Value), tRecentMsg = item.Value[item.Value.Count - 1] });
                }
            }
            r.iEndFlag = 1;
        }

        #endregion
    }
}
