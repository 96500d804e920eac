/*
 * Wraps one shared NetHelper connection as a typed client. Each public request method stamps the
 * shared UserId onto a request, packs it with WupHelper for a servant and method name, and sends
 * it through NetHelper.ReqAsync; the reply is unpacked to the matching response type and handed to
 * the caller's callback. Server pushes come back through OnPush, are decoded by their packet type,
 * and are routed to one of the public Action properties. A 20-second timer sends the websocket
 * heartbeat, the voice-channel heartbeat hook, and an online heartbeat once a user id is set.
 * VerifyToken or VerivyCookie fill in the identity that later requests carry, and UnverifyToken
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Wup;
using ZENTERIX;
using LORREVIA;
using DOMI;
namespace DalraTra
{
    public class NetworkServer
    {
        /// <summary>
        /// Servant name that WupHelper.MakeupPacket puts on nearly every request here. GetHttpDNS
        /// and DoWsLaunch use "launch", ReqAudioChannel uses "domi_channel", GetMyFansList uses
        /// "liveui" and ReqVocoServerConfig uses "mobileui" instead.
        /// </summary>
        string Voco_Ui = "voco_ui";
        /// <summary>
        /// Set from the constructor's bDevEnv argument, which is also passed straight to
        /// NetHelper.InitAsync; no other member of this class reads it.
        /// </summary>
        private bool bIsDevEnv;
        /// <summary>
        /// Holds the NetHelper singleton. In the constructor, the right-hand NetHelper in
        /// "NetHelper = NetHelper.Instance" binds to the type, because the field has the same name
        /// as its type.
        /// </summary>
        private NetHelper NetHelper;
        /// <summary>
        /// Last OSS token reply cached by GetOssToken. It stays null until the first reply arrives,
        /// and it is overwritten by every later reply, including a null one.
        /// </summary>
        private GetOssTokenRsp oldRsp;
        /// <summary>
        /// DateTime.Now.Ticks taken when oldRsp was last stored. GetOssToken compares it with the
        /// current ticks to decide whether the cached token is still fresh.
        /// </summary>
        private long lastOssTime;
        /// <summary>
        /// Receives every push that OnPush handles, after any typed handler below has run. It gets
        /// the raw message, including packet types the switch does not recognise.
        /// </summary>
        public Action<ZENTERIX.WSPushMessage> OnCallPush { get; set; }
        public Action<LORREVIA.RoomMessageNotice> OnCallRoomMessageNotice { get; set; }
        public Action<LORREVIA.ChannelUpdateNotice> OnCallChannelNotice { get; set; }
        public Action<LORREVIA.ChatMessageNotice> OnCallIMMessageNotice { get; set; }
        public Action<LORREVIA.MessageWithdrawNotice> OnCallIMMessageWithdrawNotice { get; set; }
        public Action<LORREVIA.FriendRequestNotice> OnCallFriendRequestNotice { get; set; }
        public Action<LORREVIA.TemporaryMessageNotice> OnCallTemporaryMessageNotice { get; set; }
        public Action<LORREVIA.RoomMessageWithdrawNotice> OnCallRoomMessageWithdrawNotice { get; set; }
        public Action<LORREVIA.DeletePostNotice> OnCallDeletePostNotice { get; set; }
        public Action<LORREVIA.DeleteCommentNotice> OnCallDeleteCommentNotice { get; set; }
        public Action<LORREVIA.CreateChannelNotice> OnCallCreateChannelNotice { get; set; }
        public Action<LORREVIA.UpdateChannelNotice> OnCallUpdateChannelNotice { get; set; }
        public Action<LORREVIA.DeleteChannelNotice> OnCallDeleteChannelNotice { get; set; }
        public Action<LORREVIA.JoinMediaChannelNotice> OnCallJoinMediaChannelNotice { get; set; }
        public Action<LORREVIA.ExitMediaChannelNotice> OnCallExitMediaChannelNotice { get; set; }
        public Action<LORREVIA.JoinRoomNotice> OnCallJoinRoomNotice { get; set; }
        public Action<LORREVIA.ExitRoomNotice> OnCallExitRoomNotice { get; set; }
        public Action<LORREVIA.DismissRoomNotice> OnCallDismissRoomNotice { get; set; }
        public Action<LORREVIA.UpdateRoomNotice> OnCallUpdateRoomNotice { get; set; }
        public Action<LORREVIA.RoomMemberRoleChangeNotice> OnCallRoomMemberRoleChangeNotice { get; set; }
        public Action<LORREVIA.RoomMemberInfoChangeNotice> OnCallRoomMemberInfoChangeNotice { get; set; }
        public Action<LORREVIA.CommunityPostNotice> OnCallCommunityPostNotice { get; set; }
        public Action<LORREVIA.CommunityCommentNotice> OnCallCommunityCommentNotice { get; set; }
        public Action<LORREVIA.CommunityLikeNotice> OnCallCommunityLikeNotice { get; set; }
        public Action<LORREVIA.FriendRequestChangeNotice> OnCallFriendRequestChangeNotice { get; set; }
        public Action<LORREVIA.FriendChangeNotice> OnCallFriendChangeNotice { get; set; }
        /// <summary>
        /// Unlike the decoded notices above, this and the next handler receive the raw push uri and
        /// undecoded payload bytes. OnPush does not parse them.
        /// </summary>
        public Action<long, List<byte>> OnRecvHYUDBKickBanNotice { get; set; }
        public Action<long, List<byte>> OnRecvHYUDBKickPasswordChangeNotice { get; set; }
        /// <summary>
        /// Receives only the sMsg string from a decoded ZenteRixUdbNotify push, not the whole
        /// notice.
        /// </summary>
        public Action<string> OnCallUploadLogNotice { get; set; }
        /// <summary>
        /// Called on every heartbeat tick, after the websocket heartbeat, whether or not a user is
        /// verified.
        /// </summary>
        public Action VoiceChannelHeartAction { get; set; }
        /// <summary>
        /// Forwarded from NetHelper through OnWsConnected; the bool is the connection state that
        /// NetHelper reports.
        /// </summary>
        public Action<bool> OnCallWsConnected { get; set; }
        /// <summary>
        /// Logging callback taken from the constructor and passed on to NetHelper.InitAsync. This
        /// class never calls it itself.
        /// </summary>
        public Action<string, int> LogFunc { get; set; }


        /// <summary>
        /// Identity sent as tId on every request. The constructor replaces this default UA.
        /// VerifyToken, VerivyCookie and UnverifyToken change lUid and the token fields in place,
        /// so requests built afterwards carry the new values.
        /// </summary>
        public UserId UserId { get; set; } = new UserId { sZenteRixUA = "pc_voco&5.7.0.0&offical" };
        /// <summary>
        /// Fires every 20000 ms, which is 20 seconds. System.Timers.Timer raises Elapsed on
        /// thread-pool threads, so OnHeartTimer runs off the caller's thread.
        /// </summary>
        System.Timers.Timer m_heartTimer = new System.Timers.Timer(20000);

        /// <summary>
        /// Joins the UA from three parts, stores the guid, hooks this instance's push and
        /// connection handlers onto the NetHelper singleton, starts its initialisation, and then
        /// starts the heartbeat timer. Any exception is swallowed; steps after the failing one,
        /// such as starting the timer, are then skipped.
        /// </summary>
        public NetworkServer(string sUa, string sVersion, string sChannel, string sGuid, bool bDevEnv, List<String> vIps, Action<string, int> func = null)
        {
            try
            {
                LogFunc = func;
                // Replaces the default UA. For example, sUa "a", sVersion "b" and sChannel "c"
                // give "a&b&c".
                UserId.sZenteRixUA = sUa + "&" + sVersion + "&" + sChannel;
                UserId.sGuid = sGuid;
                NetHelper = NetHelper.Instance;
                // The handlers are hooked before InitAsync, so a push or connection change raised
                // while NetHelper starts up already reaches this instance.
                NetHelper.OnCallPush = OnPush;
                NetHelper.OnCallWsConnected = OnWsConnected;
                bIsDevEnv = bDevEnv;
                // Called without awaiting its result, so the constructor returns while
                // initialisation may still be running. Requests sent meanwhile go to a NetHelper
                // that may not be ready yet.
                NetHelper.InitAsync(bDevEnv, vIps, LogFunc);
                // The handler is attached before Start, so the first tick 20 seconds later is
                // already handled.
                m_heartTimer.Elapsed += OnHeartTimer;
                m_heartTimer.Start();
            }
            catch { }
        }
        /// <summary>
        /// Changes only the guid on the shared UserId; requests built after this call carry it.
        /// </summary>
        public void SetGuid(string guid)
        {
            try
            {
                UserId.sGuid = guid;
            }
            catch { }
        }
        /// <summary>
        /// Sends a packet the caller has already built, with no UserId stamping and no try/catch,
        /// so exceptions from ReqAsync reach the caller.
        /// </summary>
        public void SendPackAsync(UniPacket pack, Action<UniPacket> actionRsp)
        {
            NetHelper.ReqAsync(pack, actionRsp);
        }
        /// <summary>
        /// Heartbeat tick. It sends the online heartbeat only for a verified user, while the
        /// websocket heartbeat and the voice hook run on every tick. Any exception is swallowed so
        /// the timer keeps firing.
        /// </summary>
        void OnHeartTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // lUid is 0 before VerifyToken or VerivyCookie and again after UnverifyToken, so
                // no online heartbeat is sent for an anonymous session.
                if (UserId.lUid != 0)
                {
                    OnUserOnlineEvent(LORREVIA.EOnlineEventType.ONLINE_EVENT_HEARTBEAT);
                }
                // Runs even when no user is set, which keeps the websocket heartbeat going
                // independently of login.
                NetHelper.WSHeart();
                VoiceChannelHeartAction?.Invoke();
            }
            catch { }
        }
        /// <summary>
        /// Reports an online event (enter, leave or heartbeat) for the current UserId. The reply is
        /// ignored, because the callback below is empty.
        /// </summary>
        void OnUserOnlineEvent(LORREVIA.EOnlineEventType eEvent)
        {
            try
            {
                // The enum value is sent as a plain Int32 in iEventType, so the server sees the
                // numeric value of EOnlineEventType.
                LORREVIA.OnUserOnlineEventReq req = new LORREVIA.OnUserOnlineEventReq()
                {
                    tId = UserId,
                    iEventType = (Int32)eEvent
                };
                // Packs the request under the Voco_Ui servant with method "onUserOnlineEvent";
                // every other Voco_Ui call follows the same pattern with its own method name.
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "onUserOnlineEvent");
                // The empty callback discards the reply, so a failed online event is not reported
                // to anyone.
                NetHelper.ReqAsync(pack, (pk) =>
                {
                });
            }
            catch { }
        }
        /// <summary>
        /// Dispatches one server push. It casts iUri to EVocoSecPackType, decodes sMsg into the
        /// notice type for that case, and invokes the matching handler. It then forwards the raw
        /// message to OnCallPush. If decoding or a handler throws, the catch ends processing for
        /// this message, so OnCallPush is not called for it.
        /// </summary>
        void OnPush(ZENTERIX.WSPushMessage msg)
        {
            try
            {
                // iUri is cast to int before the enum cast. A value with no matching case falls
                // through the switch untouched and only reaches OnCallPush.
                EVocoSecPackType eType = (EVocoSecPackType)(int)msg.iUri;
                switch (eType)
                {
                    // Each case copies sMsg with ToArray and decodes it with WupHelper.ByteToResp
                    // into the notice type named in that case.
                    case EVocoSecPackType.kSecPackTypeNewRoomMessageNotice:
                        {
                            LORREVIA.RoomMessageNotice noti = WupHelper.ByteToResp<LORREVIA.RoomMessageNotice>(msg.sMsg.ToArray());
                            OnCallRoomMessageNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeChannelUpdateNotice:
                        {
                            LORREVIA.ChannelUpdateNotice noti = WupHelper.ByteToResp<LORREVIA.ChannelUpdateNotice>(msg.sMsg.ToArray());
                            OnCallChannelNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeNewChatMessageNotice:
                        {
                            LORREVIA.ChatMessageNotice noti = WupHelper.ByteToResp<LORREVIA.ChatMessageNotice>(msg.sMsg.ToArray());
                            OnCallIMMessageNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeTemporaryMessageNotice:
                        {
                            LORREVIA.TemporaryMessageNotice noti = WupHelper.ByteToResp<LORREVIA.TemporaryMessageNotice>(msg.sMsg.ToArray());
                            OnCallTemporaryMessageNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeRoomMessageWithdrawNotice:
                        {
                            LORREVIA.RoomMessageWithdrawNotice noti = WupHelper.ByteToResp<LORREVIA.RoomMessageWithdrawNotice>(msg.sMsg.ToArray());
                            OnCallRoomMessageWithdrawNotice?.Invoke(noti);
                        }
                        break;
                    // This case and the next two call Invoke directly rather than through ?.; the
                    // other decoded cases skip the call when no handler is set.
                    case EVocoSecPackType.kSecPackTypeDeletePostNotice:
                        {
                            LORREVIA.DeletePostNotice noti = WupHelper.ByteToResp<LORREVIA.DeletePostNotice>(msg.sMsg.ToArray());
                            OnCallDeletePostNotice.Invoke(noti);

                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeDeleteCommentNotice:
                        {
                            LORREVIA.DeleteCommentNotice noti = WupHelper.ByteToResp<LORREVIA.DeleteCommentNotice>(msg.sMsg.ToArray());
                            OnCallDeleteCommentNotice.Invoke(noti);

                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeMessageWithdrawNotice:
                        {
                            LORREVIA.MessageWithdrawNotice noti = WupHelper.ByteToResp<LORREVIA.MessageWithdrawNotice>(msg.sMsg.ToArray());
                            OnCallIMMessageWithdrawNotice.Invoke(noti);

                        }
                        break;
                    // Channel create, update and delete pushes each have their own handler,
                    // separate from the generic channel update above.
                    case EVocoSecPackType.kSecPackTypeCreateChannelNotice: //频道创建通知
                        {
                            LORREVIA.CreateChannelNotice noti = WupHelper.ByteToResp<LORREVIA.CreateChannelNotice>(msg.sMsg.ToArray());
                            OnCallCreateChannelNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeUpdateChannelNotice: //频道更新通知
                        {
                            LORREVIA.UpdateChannelNotice noti = WupHelper.ByteToResp<LORREVIA.UpdateChannelNotice>(msg.sMsg.ToArray());
                            OnCallUpdateChannelNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeDeleteChannelNotice: //频道删除通知
                        {
                            LORREVIA.DeleteChannelNotice noti = WupHelper.ByteToResp<LORREVIA.DeleteChannelNotice>(msg.sMsg.ToArray());
                            OnCallDeleteChannelNotice?.Invoke(noti);
                        }
                        break;
                    // Join and exit notices for media channels are routed to their own handlers,
                    // separate from the room join and exit notices below.
                    case EVocoSecPackType.kSecPackTypeJoinMediaChannelNotice: //音频频道有人加入通知
                        {
                            LORREVIA.JoinMediaChannelNotice noti = WupHelper.ByteToResp<LORREVIA.JoinMediaChannelNotice>(msg.sMsg.ToArray());
                            OnCallJoinMediaChannelNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeExitMediaChannelNotice: //音频频道有人退出通知
                        {
                            LORREVIA.ExitMediaChannelNotice noti = WupHelper.ByteToResp<LORREVIA.ExitMediaChannelNotice>(msg.sMsg.ToArray());
                            OnCallExitMediaChannelNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeJoinRoomNotice: //开黑房间加入通知
                        {
                            LORREVIA.JoinRoomNotice noti = WupHelper.ByteToResp<LORREVIA.JoinRoomNotice>(msg.sMsg.ToArray());
                            OnCallJoinRoomNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeExitRoomNotice: //开黑房间退出通知
                        {
                            LORREVIA.ExitRoomNotice noti = WupHelper.ByteToResp<LORREVIA.ExitRoomNotice>(msg.sMsg.ToArray());
                            OnCallExitRoomNotice?.Invoke(noti);
                        }
                        break;

                    case EVocoSecPackType.kSecPackTypeDismissRoomNotice: //开黑房间解散通知
                        {
                            LORREVIA.DismissRoomNotice noti = WupHelper.ByteToResp<LORREVIA.DismissRoomNotice>(msg.sMsg.ToArray());
                            OnCallDismissRoomNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeUpdateRoomNotice: //开黑房间更新通知
                        {
                            LORREVIA.UpdateRoomNotice noti = WupHelper.ByteToResp<LORREVIA.UpdateRoomNotice>(msg.sMsg.ToArray());
                            OnCallUpdateRoomNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeRoomMemberRoleChangeNotice: //开黑房间人员角色变动通知
                        {
                            LORREVIA.RoomMemberRoleChangeNotice noti = WupHelper.ByteToResp<LORREVIA.RoomMemberRoleChangeNotice>(msg.sMsg.ToArray());
                            OnCallRoomMemberRoleChangeNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeRoomMemberInfoChangeNotice: //开黑房间人员信息变动通知
                        {
                            LORREVIA.RoomMemberInfoChangeNotice noti = WupHelper.ByteToResp<LORREVIA.RoomMemberInfoChangeNotice>(msg.sMsg.ToArray());
                            OnCallRoomMemberInfoChangeNotice?.Invoke(noti);
                        }
                        break;
                    // Community post, comment and like pushes are decoded into the Community*
                    // notice types and routed to the matching handlers.
                    case EVocoSecPackType.kSecPackTypeNewPostNotice: //社区发贴通知
                        {
                            LORREVIA.CommunityPostNotice noti = WupHelper.ByteToResp<LORREVIA.CommunityPostNotice>(msg.sMsg.ToArray());
                            OnCallCommunityPostNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeNewCommentNotice: //社区贴子评论通知
                        {
                            LORREVIA.CommunityCommentNotice noti = WupHelper.ByteToResp<LORREVIA.CommunityCommentNotice>(msg.sMsg.ToArray());
                            OnCallCommunityCommentNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeCommunityLikeNotice: //社区点赞通知
                        {
                            LORREVIA.CommunityLikeNotice noti = WupHelper.ByteToResp<LORREVIA.CommunityLikeNotice>(msg.sMsg.ToArray());
                            OnCallCommunityLikeNotice?.Invoke(noti);
                        }
                        break;
                    // Friend request and friend relationship pushes each decode into their own
                    // notice type, so a handler receives only the change it registered for.
                    case EVocoSecPackType.kSecPackTypeNewFriendRequestNotice: //新的好友请求
                        {
                            LORREVIA.FriendRequestNotice noti = WupHelper.ByteToResp<LORREVIA.FriendRequestNotice>(msg.sMsg.ToArray());
                            OnCallFriendRequestNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeFriendRequestChangeNotice: //好友请求变动通知
                        {
                            LORREVIA.FriendRequestChangeNotice noti = WupHelper.ByteToResp<LORREVIA.FriendRequestChangeNotice>(msg.sMsg.ToArray());
                            OnCallFriendRequestChangeNotice?.Invoke(noti);
                        }
                        break;
                    case EVocoSecPackType.kSecPackTypeFriendChangeNotice: //好友关系变动通知
                        {
                            LORREVIA.FriendChangeNotice noti = WupHelper.ByteToResp<LORREVIA.FriendChangeNotice>(msg.sMsg.ToArray());
                            OnCallFriendChangeNotice?.Invoke(noti);
                        }
                        break;
                    // Both kick cases pass the uri and raw payload list on as they are; the
                    // receiver has to decode the bytes itself.
                    case EVocoSecPackType.kSecPackTypeELNOTIXKickBan:
                        OnRecvHYUDBKickBanNotice?.Invoke(msg.iUri, msg.sMsg);
                        break;
                    case EVocoSecPackType.kSecPackTypeELNOTIXKickPasswordChange:
                        OnRecvHYUDBKickPasswordChangeNotice?.Invoke(msg.iUri, msg.sMsg);
                        break;
                    // The payload decodes as ZenteRixUdbNotify, and only its sMsg text reaches
                    // OnCallUploadLogNotice.
                    case EVocoSecPackType.kSecPackTypeELNOTIXNotify:
                        {
                            ZenteRixUdbNotify noti = WupHelper.ByteToResp<ZenteRixUdbNotify>(msg.sMsg.ToArray());
                            OnCallUploadLogNotice.Invoke(noti.sMsg);
                        }
                        break;
                }
                // Runs after whichever case matched, including none, so a subscriber here sees
                // every push that got through the switch without an exception.
                OnCallPush?.Invoke(msg);
            }
            catch { }
        }
        /// <summary>
        /// Relays NetHelper's connection-state change to OnCallWsConnected and swallows any
        /// exception the subscriber throws.
        /// </summary>
        void OnWsConnected(bool bConnected)
        {
            try
            {
                OnCallWsConnected?.Invoke(bConnected);
            }
            catch { }
        }
        /// <summary>
        /// Stores the login identity on the shared UserId first, so that both NetHelper.VerifyToken
        /// and the ENTER event sent afterwards carry the new uid and token. There is no try/catch
        /// here, so exceptions reach the caller.
        /// </summary>
        public void VerifyToken(long uid, int tokenType, string token)
        {
            // Setting a non-zero lUid also switches on the online heartbeat in OnHeartTimer from
            // the next tick.
            UserId.lUid = uid;
            UserId.iTokenType = tokenType;
            UserId.sToken = token;
            // The ?. skips verification when the constructor failed before NetHelper was assigned.
            NetHelper?.VerifyToken(UserId);
            // Sent after NetHelper is told about the token, so the server receives the ENTER event
            // under the new identity.
            OnUserOnlineEvent(LORREVIA.EOnlineEventType.ONLINE_EVENT_ENTER);
        }
        /// <summary>
        /// Logs the user out in the reverse order of VerifyToken. It sends LEAVE while the uid and
        /// token are still set, unverifies with NetHelper, and only then clears the identity.
        /// </summary>
        public void UnverifyToken()
        {
            // This must come before the fields are cleared below, or the LEAVE event would go out
            // with uid 0 and an empty token.
            OnUserOnlineEvent(LORREVIA.EOnlineEventType.ONLINE_EVENT_LEAVE);

            NetHelper?.UnverifyToken(UserId);
            // Resetting lUid to 0 stops OnHeartTimer from sending further online heartbeats.
            UserId.lUid = 0;
            UserId.iTokenType = 0;
            UserId.sToken = "";
        }
        /// <summary>
        /// Cookie-based login. It sets lUid and sToken on UserId but leaves iTokenType unchanged,
        /// and passes the uid, cookie, ua and guid arguments directly to NetHelper rather than
        /// UserId's values. It then sends ENTER like VerifyToken.
        /// </summary>
        public void VerivyCookie(long uid, string token, string cookie, string ua, string guid)
        {
            UserId.lUid = uid;
            UserId.sToken = token;
            NetHelper?.VerifyCookie(uid, cookie, ua, guid);
            OnUserOnlineEvent(LORREVIA.EOnlineEventType.ONLINE_EVENT_ENTER);
        }
        /// <summary>
        /// Passes the group names to NetHelper unchanged; the ?. skips the call if NetHelper was
        /// never assigned.
        /// </summary>
        public void RegisterGroups(List<String> group)
        {
            NetHelper?.RegisterGroup(group);
        }
        /// <summary>
        /// The counterpart of RegisterGroups, also forwarded unchanged to NetHelper.
        /// </summary>
        public void UnregisterGroups(List<String> group)
        {
            NetHelper?.UnregisterGroup(group);
        }
        /// <summary>
        /// Asks the "launch" servant's queryHttpDns for addresses of one fixed domain, using the
        /// current UA, and hands the decoded reply to actionRsp. If building or sending throws, the
        /// catch swallows it and actionRsp is never called; every method below with the same
        /// try/catch shares this rule.
        /// </summary>
        public void GetHttpDNS(Action<ZENTERIX.QueryHttpDnsRsp> actionRsp)
        {
            try
            {
                // vDomain always holds exactly one domain, and iIpType is fixed at 1.
                QueryHttpDnsReq req = new QueryHttpDnsReq
                {
                    sUA = UserId.sZenteRixUA,
                    vDomain = new List<string>() { "cdnws.api.zenterix.com" },
                    iIpType = 1
                };
                UniPacket pack = WupHelper.MakeupPacket(req, "launch", "queryHttpDns");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ZENTERIX.QueryHttpDnsRsp rsp = WupHelper.PacketToResp<ZENTERIX.QueryHttpDnsRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends wsLaunch to the "launch" servant with the given machine id and guid. The guid is
        /// the argument, not UserId.sGuid, so the two can differ.
        /// </summary>
        public void DoWsLaunch(string sMid, string sGuid, Action<ZENTERIX.WSLaunchRsp> actionRsp)
        {
            try
            {
                // Only sMId is set on the new device info; its other fields keep the defaults from
                // their constructor.
                ZENTERIX.WSLaunchReq req = new ZENTERIX.WSLaunchReq();
                req.tDeviceInfo = new ZENTERIX.WSDeviceInfo();
                req.tDeviceInfo.sMId = sMid;
                req.sUA = UserId.sZenteRixUA;
                req.sGuid = sGuid;
                UniPacket pack = WupHelper.MakeupPacket(req, "launch", "wsLaunch");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ZENTERIX.WSLaunchRsp rsp = WupHelper.PacketToResp<ZENTERIX.WSLaunchRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Creates a room with the given access type, label type, name and image; the result
        /// arrives as CreateRoomRsp through actionRsp.
        /// </summary>
        public void CreateRoom(int accessType, int labelType, string name, string img, Action<CreateRoomRsp> actionRsp)
        {
            try
            {
                // Like every Voco_Ui request here, tId is the shared UserId instance, so the
                // request carries whatever identity is current when it is built.
                CreateRoomReq req = new CreateRoomReq
                {
                    tId = UserId,
                    iAccessType = accessType,
                    iLabelType = labelType,
                    sRoomName = name,
                    sRoomImage = img
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "createRoom");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    CreateRoomRsp rsp = WupHelper.PacketToResp<CreateRoomRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends all five room fields in one editRoom request, including the background image and
        /// description.
        /// </summary>
        public void EditRoom(long roomid, string roomname, string roomimage, string sBackgroundImage, string roomdesc, Action<LORREVIA.EditRoomRsp> actionRsp)
        {
            try
            {
                EditRoomReq req = new EditRoomReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    sRoomName = roomname,
                    sRoomImage = roomimage,
                    sBackgroundImage = sBackgroundImage,
                    sDesc = roomdesc
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "editRoom");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    LORREVIA.EditRoomRsp rsp = WupHelper.PacketToResp<LORREVIA.EditRoomRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Asks the server to dismiss the room with this id; other members learn of it through the
        /// DismissRoomNotice push that OnPush routes.
        /// </summary>
        public void DismissRoom(long roomid, Action<DismissRoomRsp> actionRsp)
        {
            try
            {
                DismissRoomReq req = new DismissRoomReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "dismissRoom");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    DismissRoomRsp rsp = WupHelper.PacketToResp<DismissRoomRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Creates a channel in a room with a type, name and password, all passed through
        /// unchanged; the reply type is the LORREVIA CreateChannelRsp.
        /// </summary>
        public void CreateChannel(long roomid, int channelType, string channelName, string password, Action<LORREVIA.CreateChannelRsp> actionRsp)
        {
            try
            {
                CreateChannelReq req = new CreateChannelReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    iChannelType = channelType,
                    sChannelName = channelName,
                    sPassword = password,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "createChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    LORREVIA.CreateChannelRsp rsp = WupHelper.PacketToResp<LORREVIA.CreateChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Deletes one channel, identified by both its room id and its channel id.
        /// </summary>
        public void DeleteChannel(long roomid, long channelid, Action<DeleteChannelRsp> actionRsp)
        {
            try
            {
                DeleteChannelReq req = new DeleteChannelReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "deleteChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    DeleteChannelRsp rsp = WupHelper.PacketToResp<DeleteChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Marks the given channel as the room's default through setDefaultChannel.
        /// </summary>
        public void SetDefaultChannel(long roomid, long channelid, Action<SetDefaultChannelRsp> actionRsp)
        {
            try
            {
                SetDefaultChannelReq req = new SetDefaultChannelReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "setDefaultChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SetDefaultChannelRsp rsp = WupHelper.PacketToResp<SetDefaultChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches a room's base info by id.
        /// </summary>
        public void GetRoomBaseInfo(long roomid, Action<GetRoomBaseInfoRsp> actionRsp)
        {
            try
            {
                GetRoomBaseInfoReq req = new GetRoomBaseInfoReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomBaseInfo");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetRoomBaseInfoRsp rsp = WupHelper.PacketToResp<GetRoomBaseInfoRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches one channel's base info; both room id and channel id are sent.
        /// </summary>
        public void GetChannelBaseInfo(long roomid, long channelId, Action<GetChannelBaseInfoRsp> actionRsp)
        {
            try
            {
                GetChannelBaseInfoReq req = new GetChannelBaseInfoReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getChannelBaseInfo");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetChannelBaseInfoRsp rsp = WupHelper.PacketToResp<GetChannelBaseInfoRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Lists the channels of one room.
        /// </summary>
        public void GetChannelList(long roomid, Action<GetChannelListRsp> actionRsp)
        {
            try
            {
                GetChannelListReq req = new GetChannelListReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                };

                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getChannelList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetChannelListRsp rsp = WupHelper.PacketToResp<GetChannelListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Requests a room ticket for a given room and channel; the reply arrives as
        /// GetRoomTicketRsp.
        /// </summary>
        public void GetRoomTicket(long roomid, long channelid, Action<GetRoomTicketRsp> actionRsp)
        {
            try
            {
                GetRoomTicketReq req = new GetRoomTicketReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomTicket");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetRoomTicketRsp rsp = WupHelper.PacketToResp<GetRoomTicketRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Requests a room ticket by share code instead of by ids; the code is sent unchanged.
        /// </summary>
        public void GetRoomTicketByShareCode(string code, Action<GetRoomTicketByShareCodeRsp> actionRsp)
        {
            try
            {
                GetRoomTicketByShareCodeReq req = new GetRoomTicketByShareCodeReq
                {
                    tId = UserId,
                    sShareCode = code,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomTicketByShareCode");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetRoomTicketByShareCodeRsp rsp = WupHelper.PacketToResp<GetRoomTicketByShareCodeRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends the password to the server for checking against the channel; this class does no
        /// checking of its own.
        /// </summary>
        public void CheckChannelPassword(long roomid, long channelid, string pwd, Action<CheckChannelPasswordRsp> actionRsp)
        {
            try
            {
                CheckChannelPasswordReq req = new CheckChannelPasswordReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    sPassword = pwd
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "checkChannelPassword");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    CheckChannelPasswordRsp rsp = WupHelper.PacketToResp<CheckChannelPasswordRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }

        /// <summary>
        /// Joins a room by id; other clients see it through JoinRoomNotice pushes.
        /// </summary>
        public void JoinRoom(long roomid, Action<JoinRoomRsp> actionRsp)
        {
            try
            {
                JoinRoomReq req = new JoinRoomReq
                {
                    tId = UserId,
                    lRoomId = roomid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "joinRoom");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    JoinRoomRsp rsp = WupHelper.PacketToResp<JoinRoomRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Leaves a room by id.
        /// </summary>
        public void ExitRoom(long roomid, Action<ExitRoomRsp> actionRsp)
        {
            try
            {
                ExitRoomReq req = new ExitRoomReq
                {
                    tId = UserId,
                    lRoomId = roomid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "exitRoom");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ExitRoomRsp rsp = WupHelper.PacketToResp<ExitRoomRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Hands room ownership to toUid through transferRoomOwner.
        /// </summary>
        public void TransferRoomOwner(long roomid, long toUid, Action<TransferRoomOwnerRsp> actionRsp)
        {
            try
            {
                TransferRoomOwnerReq req = new TransferRoomOwnerReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lToUid = toUid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "transferRoomOwner");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    TransferRoomOwnerRsp rsp = WupHelper.PacketToResp<TransferRoomOwnerRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// The first argument is the target user and becomes lAdminUid; type goes into iType
        /// unchanged.
        /// </summary>
        public void SetRoomAdmin(long touid, long roomid, int type, Action<ManageRoomAdminRsp> actionRsp)
        {
            try
            {
                ManageRoomAdminReq req = new ManageRoomAdminReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lAdminUid = touid,
                    iType = type
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "manageRoomAdmin");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ManageRoomAdminRsp rsp = WupHelper.PacketToResp<ManageRoomAdminRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Removes the target user from the room; touid is sent as lRemoveUid.
        /// </summary>
        public void RemoveMember(long touid, long roomid, Action<RemoveMemberRsp> actionRsp)
        {
            try
            {
                RemoveMemberReq req = new RemoveMemberReq
                {
                    tId = UserId,
                    lRemoveUid = touid,
                    lRoomId = roomid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "removeMember");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    RemoveMemberRsp rsp = WupHelper.PacketToResp<RemoveMemberRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Blacklists a batch of users in one request. isSuperMgr picks iBlackType 1 (true) or 2
        /// (false), so types 3 and 4 cannot be produced here. lValidTime is always sent as 0.
        /// </summary>
        public void BanMember(List<long> manyUid, long roomid, string reason, bool isSuperMgr, Action<AddBlackListBatchRsp> actionRsp)
        {
            try
            {
                AddBlackListBatchReq req = new AddBlackListBatchReq
                {
                    tId = UserId,
                    //黑名单类别0：无1：超级管理员2：管理员3：观众(暂时不用)4：房间用户
                    iBlackType = isSuperMgr ? 1 : 2, //不能传3和4
                    vUid = manyUid,
                    lRoomId = roomid,
                    sReason = reason,
                    lValidTime = 0
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "addBlackListBatch");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    AddBlackListBatchRsp rsp = WupHelper.PacketToResp<AddBlackListBatchRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Lifts a batch blacklist with the same isSuperMgr-to-type mapping as BanMember. The
        /// reason argument is accepted but not put into the request.
        /// </summary>
        public void ReleaseMember(List<long> manyUid, long roomid, string reason, bool isSuperMgr, Action<ReleaseBlackListBatchRsp> actionRsp)
        {
            try
            {
                ReleaseBlackListBatchReq req = new ReleaseBlackListBatchReq
                {
                    tId = UserId,
                    //黑名单类别0：无1：超级管理员2：管理员3：观众(暂时不用)4：房间用户
                    iBlackType = isSuperMgr ? 1 : 2,
                    vUid = manyUid,
                    lRoomId = roomid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "releaseBlackListBatch");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ReleaseBlackListBatchRsp rsp = WupHelper.PacketToResp<ReleaseBlackListBatchRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Pages a room's member list. cursor and count go into lPageCursor and lPageCount
        /// unchanged.
        /// </summary>
        public void GetRoomMemberList(long roomid, long cursor, long count, Action<GetRoomMemberListRsp> actionRsp)
        {
            try
            {
                GetRoomMemberListReq req = new GetRoomMemberListReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lPageCursor = cursor,
                    lPageCount = count
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomMemberList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetRoomMemberListRsp rsp = WupHelper.PacketToResp<GetRoomMemberListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the current user's role in one room.
        /// </summary>
        public void GetUserRole(long roomid, Action<GetUserRoleRsp> actionRsp)
        {
            try
            {
                GetUserRoleReq req = new GetUserRoleReq
                {
                    tId = UserId,
                    lRoomId = roomid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserRole");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserRoleRsp rsp = WupHelper.PacketToResp<GetUserRoleRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the current user's room list; the method on the wire is getUserRoomList, and its
        /// reply type differs from GetSquareList's GetRoomListRsp.
        /// </summary>
        public void GetRoomList(Action<GetUserRoomListRsp> actionRsp)
        {
            try
            {
                GetUserRoomListReq req = new GetUserRoomListReq
                {
                    tId = UserId,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserRoomList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserRoomListRsp rsp = WupHelper.PacketToResp<GetUserRoomListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Despite its name, this sends a plain getUserPrivilege request and returns the whole
        /// reply; reading the super-manager flag out of it is left to the caller.
        /// </summary>
        public void CheckSuperManagerPrivilege( Action<GetUserPrivilegeRsp> actionRsp)
        {
            try
            {
                GetUserPrivilegeReq req = new GetUserPrivilegeReq
                {
                    tId = UserId,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserPrivilege");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserPrivilegeRsp rsp = WupHelper.PacketToResp<GetUserPrivilegeRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Lists blacklisted users of a room for the given iBlackType.
        /// </summary>
        public void GetRoomBlackList(long roomid, int iBlackType, Action<GetRoomBlackListUserRsp> actionRsp)
        {
            try
            {
                GetRoomBlackListUserReq req = new GetRoomBlackListUserReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    iBlackType = iBlackType
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomBlackListUser");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetRoomBlackListUserRsp rsp = WupHelper.PacketToResp<GetRoomBlackListUserRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the public room list for a label type. If the first reply packet is null, the
        /// same packet is sent once more and its result, whatever it is, goes to actionRsp.
        /// </summary>
        public void GetSquareList(int labelType, Action<GetRoomListRsp> actionRsp)
        {
            try
            {
                GetRoomListReq req = new GetRoomListReq();
                req.tId = UserId;
                req.iLabelType = labelType;
                UniPacket reqPack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomList");
                NetHelper.ReqAsync(reqPack, (UniPacket pk) =>
                {
                    // Only a null packet triggers the retry. A non-null packet carrying an error
                    // is decoded and delivered as it is.
                    if (pk == null)
                    {
                        // Reuses reqPack unchanged. The retry happens only once, because its
                        // callback does not check pk2 again.
                        NetHelper.ReqAsync(reqPack, (pk2) =>
                        {
                            LORREVIA.GetRoomListRsp rsp = WupHelper.PacketToResp<LORREVIA.GetRoomListRsp>(pk2);
                            actionRsp?.Invoke(rsp);
                        });
                        return;
                    }
                    // Reached only when the first attempt returned a packet, so actionRsp is
                    // called exactly once in either path.
                    GetRoomListRsp rsp = WupHelper.PacketToResp<LORREVIA.GetRoomListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches room labels with the same single-retry-on-null pattern as GetSquareList.
        /// </summary>
        public void GetRoomLabelList(Action<GetRoomLabelListRsp> actionRsp)
        {
            try
            {
                GetRoomLabelListReq req = new GetRoomLabelListReq();
                req.tId = UserId;
                UniPacket reqPack = WupHelper.MakeupPacket(req, Voco_Ui, "getRoomLabelList");
                NetHelper.ReqAsync(reqPack, (UniPacket pk) =>
                {
                    // A null packet leads to exactly one resend of the same reqPack; the second
                    // result is passed on whether it is null or not.
                    if (pk == null)
                    {
                        NetHelper.ReqAsync(reqPack, (pk2) =>
                        {
                            GetRoomLabelListRsp rsp = WupHelper.PacketToResp<GetRoomLabelListRsp>(pk2);
                            actionRsp?.Invoke(rsp);
                        });
                        return;
                    }
                    GetRoomLabelListRsp rsp = WupHelper.PacketToResp<GetRoomLabelListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Searches rooms by text and label type. Unlike the two methods above, it has no retry.
        /// </summary>
        public void SearchRoom(string sSearch, int iLabelType, Action<SearchRoomRsp> actionRsp)
        {
            try
            {
                SearchRoomReq req = new SearchRoomReq();
                req.tId = UserId;
                req.sSearch = sSearch;
                req.iLabelType = iLabelType;
                UniPacket reqPack = WupHelper.MakeupPacket(req, Voco_Ui, "searchRoom");
                NetHelper.ReqAsync(reqPack, (UniPacket pk) =>
                {
                    SearchRoomRsp rsp = WupHelper.PacketToResp<SearchRoomRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Asks the "domi_channel" servant's judgeChannelAudioVx about a room's channel. There is
        /// no try/catch here, so exceptions from building or sending reach the caller.
        /// </summary>
        public void ReqAudioChannel(long roomid, long channelid, Action<JudgeChannelAudioVxRsp> actionRsp)
        {
            JudgeChannelAudioVxReq req = new JudgeChannelAudioVxReq();
            req.tId = UserId;
            req.lChannelId = channelid;
            req.lRoomId = roomid;
            UniPacket reqPack = WupHelper.MakeupPacket(req, "domi_channel", "judgeChannelAudioVx");
            NetHelper.ReqAsync(reqPack, (UniPacket pk) =>
            {
                JudgeChannelAudioVxRsp rsp = WupHelper.PacketToResp<JudgeChannelAudioVxRsp>(pk);
                actionRsp?.Invoke(rsp);
            });
        }

        /// <summary>
        /// Text overload. It converts msg to bytes with Encoding.Default and delegates to the byte
        /// overload below with the same arguments.
        /// </summary>
        public void SendRoomMessage(long roomid, long channelid, string msg, int msgType, long lVideoTypeTime, Action<SendRoomMessageRsp> actionRsp, List<long> mentionUid = null, long replyMsgId = 0)
        {
            try
            {
                // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on
                // .NET Core and later, so the bytes sent depend on the runtime.
                List<byte> bMsg = Encoding.Default.GetBytes(msg).ToList();
                SendRoomMessage(roomid, channelid, bMsg, msgType, lVideoTypeTime, actionRsp, mentionUid, replyMsgId);
            }
            catch { }
        }
        /// <summary>
        /// Builds and sends one room message. lVideoTypeTime is sent as lVideoPlayTime, and
        /// replyMsgId defaults to 0.
        /// </summary>
        public void SendRoomMessage(long roomid, long channelid, List<byte> vCode, int msgType, long lVideoTypeTime, Action<SendRoomMessageRsp> actionRsp, List<long> mentionUid = null, long replyMsgId = 0)
        {
            try
            {
                SendRoomMessageReq req = new SendRoomMessageReq();
                req.tId = UserId;
                req.lRoomId = roomid;
                req.lChannelId = channelid;
                req.iMsgType = msgType;
                req.lReplyMsgId = replyMsgId;
                req.vContent = vCode;
                req.lVideoPlayTime = lVideoTypeTime;
                // An empty or null mention list leaves vMentionUid as the request's default
                // instead of sending an empty list.
                if (mentionUid != null && mentionUid.Count > 0)
                {
                    req.vMentionUid = mentionUid;
                }
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendRoomMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendRoomMessageRsp rsp = WupHelper.PacketToResp<SendRoomMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }

        /// <summary>
        /// Text overload of SendTemporaryMessage. It encodes msg with Encoding.Default and
        /// delegates to the byte overload.
        /// </summary>
        public void SendTemporaryMessage(long roomid, long channelid, string msg, int msgType, long lVideoTypeTime, long relayid, Action<SendTemporaryMessageRsp> actionRsp)
        {
            try
            {
                // Same runtime-dependent Encoding.Default conversion as in SendRoomMessage.
                List<byte> bMsg = Encoding.Default.GetBytes(msg).ToList();
                SendTemporaryMessage(roomid, channelid, bMsg, msgType, lVideoTypeTime, relayid, actionRsp);
            }
            catch { }
        }
        /// <summary>
        /// Sends a temporary message with the given content. The relayid argument is accepted but
        /// not placed on the request.
        /// </summary>
        public void SendTemporaryMessage(long roomid, long channelid, List<byte> vContent, int msgType, long lVideoTypeTime, long relayid, Action<SendTemporaryMessageRsp> actionRsp)
        {
            try
            {
                SendTemporaryMessageReq req = new SendTemporaryMessageReq()
                {
                    tId = UserId,
                    iMsgType = msgType,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    vContent = vContent,
                    lVideoPlayTime = lVideoTypeTime,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendTemporaryMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendTemporaryMessageRsp rsp = WupHelper.PacketToResp<SendTemporaryMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Withdraws one message in a room channel by message id; other clients see it through
        /// RoomMessageWithdrawNotice.
        /// </summary>
        public void WithdrawRoomMessage(long roomid, long channelid, long msgid, Action<WithdrawRoomMessageRsp> actionRsp)
        {
            try
            {
                WithdrawRoomMessageReq req = new WithdrawRoomMessageReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lMsgId = msgid,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "withdrawRoomMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    WithdrawRoomMessageRsp rsp = WupHelper.PacketToResp<WithdrawRoomMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Pages a channel's message history. By default it starts at cursor 0 and asks for 20
        /// messages.
        /// </summary>
        public void QueryRoomMessage(long roomid, long channelid, Action<QueryRoomMessageRsp> actionRsp, long startid = 0, long count = 20)
        {
            try
            {
                QueryRoomMessageReq req = new QueryRoomMessageReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lMsgCursor = startid,
                    lPageCount = count
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "queryRoomMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    QueryRoomMessageRsp rsp = WupHelper.PacketToResp<QueryRoomMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Marks the channel read up to msgId through markRoomMessageRead.
        /// </summary>
        public void MarkRoomMessage(long roomId, long channeld, long msgId, Action<MarkRoomMessageReadRsp> actionRsp)
        {
            try
            {
                MarkRoomMessageReadReq req = new MarkRoomMessageReadReq
                {
                    lMsgId = msgId,
                    lChannelId = channeld,
                    lRoomId = roomId,
                    tId = UserId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "markRoomMessageRead");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    MarkRoomMessageReadRsp rsp = WupHelper.PacketToResp<MarkRoomMessageReadRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Overload taking a request the caller has built. Its tId is overwritten with the shared
        /// UserId, so the caller's object is changed.
        /// </summary>
        public void EditChannel(EditChannelReq req, Action<EditChannelRsp> actionRsp)
        {
            try
            {
                // Any identity the caller put on req is replaced here, so edits are always sent as
                // the current user.
                req.tId = UserId;
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "editChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    EditChannelRsp rsp = WupHelper.PacketToResp<EditChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Overload that edits only the name and the chat-forbidden flag; forbidden goes into
        /// iChatForbidden unchanged.
        /// </summary>
        public void EditChannel(long roomid, long channelid, string channelName, int forbidden, Action<EditChannelRsp> actionRsp)
        {
            try
            {
                EditChannelReq req = new EditChannelReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    sChannelName = channelName,
                    iChatForbidden = forbidden
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "editChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    EditChannelRsp rsp = WupHelper.PacketToResp<EditChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches message info for one channel.
        /// </summary>
        public void GetChannelMsgInfo(long roomId, long channelId, Action<GetChannelMsgInfoRsp> actionRsp)
        {
            try
            {
                GetChannelMsgInfoReq req = new GetChannelMsgInfoReq
                {
                    lRoomId = roomId,
                    lChannelId = channelId,
                    tId = UserId,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getChannelMsgInfo");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetChannelMsgInfoRsp rsp = WupHelper.PacketToResp<GetChannelMsgInfoRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends the inline argument as iOnline and returns the friend list reply.
        /// </summary>
        public void GetFriendList(int inline, Action<GetFriendListRsp> actionRsp)
        {
            try
            {
                GetFriendListReq req = new GetFriendListReq
                {
                    tId = UserId,
                    iOnline = inline
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getFriendList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetFriendListRsp rsp = WupHelper.PacketToResp<GetFriendListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the pending friend requests of the current user.
        /// </summary>
        public void GetIMRequestList(Action<GetFriendRequestListRsp> actionRsp)
        {
            try
            {
                GetFriendRequestListReq req = new GetFriendRequestListReq
                {
                    tId = UserId,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getFriendRequestList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetFriendRequestListRsp rsp = WupHelper.PacketToResp<GetFriendRequestListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the current user's personal blacklist.
        /// </summary>
        public void GetIMUserBlacklist(Action<GetUserBlacklistRsp> actionRsp)
        {
            try
            {
                GetUserBlacklistReq req = new GetUserBlacklistReq
                {
                    tId = UserId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserBlacklist");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserBlacklistRsp rsp = WupHelper.PacketToResp<GetUserBlacklistRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }

        /// <summary>
        /// Changes the relation with touid. The enum is cast to int for iSettleType, and msg is
        /// sent as sMessage.
        /// </summary>
        public void ReqIMAction(long touid, string msg, LORREVIA.ESettleUserRelationType etype, Action<SettleUserRelationRsp> actionRsp)
        {
            try
            {
                SettleUserRelationReq req = new SettleUserRelationReq
                {
                    tId = UserId,
                    lToUid = touid,
                    iSettleType = (int)etype,
                    sMessage = msg
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "settleUserRelation");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SettleUserRelationRsp rsp = WupHelper.PacketToResp<SettleUserRelationRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends exactly the same withdrawMessage request as IMWithDrawMessage below; the two
        /// differ only in name.
        /// </summary>
        public void ReqIMDeleteMsg(long touid, long lMsgId, Action<WithdrawMessageRsp> actionRsp)
        {
            try
            {
                WithdrawMessageReq req = new WithdrawMessageReq
                {
                    tId = UserId,
                    lToUid = touid,
                    lMsgId = lMsgId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "withdrawMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    WithdrawMessageRsp rsp = WupHelper.PacketToResp<WithdrawMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Pages the session list; id is the cursor and count the page size.
        /// </summary>
        public void GetSessionList(long id, long count, Action<GetSessionListRsp> actionRsp)
        {
            try
            {
                GetSessionListReq req = new GetSessionListReq
                {
                    tId = UserId,
                    lPageCursor = id,
                    lPageCount = count
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getSessionList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetSessionListRsp rsp = WupHelper.PacketToResp<GetSessionListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends a direct message with raw content bytes. The replayid argument is accepted but not
        /// placed on the request.
        /// </summary>
        public void SendIMMessage(long touid, int msgtype, List<byte> content, Action<SendMessageRsp> actionRsp, long replayid = 0)
        {
            try
            {
                SendMessageReq req = new SendMessageReq
                {
                    tId = UserId,
                    lToUid = touid,
                    iMsgType = msgtype,
                    vContent = content,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendMessageRsp rsp = WupHelper.PacketToResp<SendMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }

        /// <summary>
        /// String overload. It encodes content with Encoding.Default and delegates to the byte
        /// overload above.
        /// </summary>
        public void SendIMMessage(long touid, int msgtype, string content, Action<SendMessageRsp> actionRsp, long replayid = 0)
        {
            try
            {
                // The bytes depend on the runtime's Encoding.Default, as in the other text
                // overloads.
                List<byte> bMsg = Encoding.Default.GetBytes(content).ToList();
                SendIMMessage(touid, msgtype, bMsg, actionRsp, replayid);
            }
            catch { }
        }
        /// <summary>
        /// Sends an image message whose content is the path string itself, encoded to bytes, with
        /// the type fixed to MESSAGE_TYPE_IMAGE.
        /// </summary>
        public void SendIMImageMessage(long touid, String sImagePath, Action<SendMessageRsp> actionRsp)
        {
            try
            {
                SendMessageReq req = new SendMessageReq
                {
                    tId = UserId,
                    lToUid = touid,
                    iMsgType = (int)EMessageType.MESSAGE_TYPE_IMAGE, //图片类型
                    vContent = Encoding.Default.GetBytes(sImagePath).ToList(),
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendMessageRsp rsp = WupHelper.PacketToResp<SendMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Same as SendIMImageMessage but with MESSAGE_TYPE_VIDEO; the path text is the content.
        /// </summary>
        public void SendIMVideoMessage(long touid, String sVideoPath, Action<SendMessageRsp> actionRsp)
        {
            try
            {
                SendMessageReq req = new SendMessageReq
                {
                    tId = UserId,
                    lToUid = touid,
                    iMsgType = (int)EMessageType.MESSAGE_TYPE_VIDEO, //视频类型
                    vContent = Encoding.Default.GetBytes(sVideoPath).ToList(),
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendMessageRsp rsp = WupHelper.PacketToResp<SendMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Withdraws a direct message by target user and message id.
        /// </summary>
        public void IMWithDrawMessage(long touid, long msgid, Action<WithdrawMessageRsp> actionRsp)
        {
            try
            {
                WithdrawMessageReq req = new WithdrawMessageReq
                {
                    tId = UserId,
                    lToUid = touid,
                    lMsgId = msgid,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "withdrawMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    WithdrawMessageRsp rsp = WupHelper.PacketToResp<WithdrawMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Pages direct-message history with touid from the cursor id, count messages per page.
        /// </summary>
        public void QueryIMMessage(long touid, long id, long count, Action<LORREVIA.QueryMessageRsp> actionRsp)
        {
            try
            {
                QueryMessageReq req = new QueryMessageReq
                {
                    tId = UserId,
                    lToUid = touid,
                    lMsgCursor = id,
                    lPageCount = count
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "queryMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    LORREVIA.QueryMessageRsp rsp = WupHelper.PacketToResp<LORREVIA.QueryMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Marks the conversation with touid as read up to message id.
        /// </summary>
        public void MarkIMMessage(long touid, long id, Action<MarkMessageReadRsp> actionRsp)
        {
            try
            {
                MarkMessageReadReq req = new MarkMessageReadReq
                {
                    tId = UserId,
                    lToUid = touid,
                    lMsgId = id
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "markMessageRead");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    MarkMessageReadRsp rsp = WupHelper.PacketToResp<MarkMessageReadRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Posts to a channel with text, image URLs and videos. Each video tuple holds a URL and a
        /// play time; the URL goes into vVideo and also keys mpVideoPlayTime.
        /// </summary>
        public void SendPost(long roomid, long channelid, string text, List<String> vImgs, List<Tuple<string, long>> vVideos, Action<SendPostRsp> actionRsp)
        {
            try
            {
                SendPostReq req = new SendPostReq();
                req.tId = UserId;
                req.lRoomId = roomid;
                req.lChannelId = channelid;
                // The text is encoded with Encoding.Default, the same as the message methods.
                req.vContent = Encoding.Default.GetBytes(text).ToList();
                req.vImage = vImgs;
                // With no videos, vVideo and mpVideoPlayTime keep the request's defaults.
                if (vVideos != null && vVideos.Count > 0)
                {
                    req.vVideo = new List<string>();
                    req.mpVideoPlayTime = new Dictionary<string, long>();
                    // Dictionary.Add throws on a repeated URL. The catch then swallows it, no post
                    // is sent, and actionRsp is not called.
                    foreach (var data in vVideos)
                    {
                        req.vVideo.Add(data.Item1);
                        req.mpVideoPlayTime.Add(data.Item1, data.Item2);
                    }
                }
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendPost");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendPostRsp rsp = WupHelper.PacketToResp<SendPostRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Deletes a post, identified by room, channel and post id.
        /// </summary>
        public void DeletePost(long roomid, long channelid, long postid, Action<DeletePostRsp> actionRsp)
        {
            try
            {
                DeletePostReq req = new DeletePostReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lPostId = postid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "deletePost");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    DeletePostRsp rsp = WupHelper.PacketToResp<DeletePostRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Comments on a post. replyUid defaults to 0, and the text is encoded with
        /// Encoding.Default.
        /// </summary>
        public void SendComment(long roomid, long channelid, long postid, string text, Action<SendCommentRsp> actionRsp, long replyUid = 0)
        {
            try
            {
                SendCommentReq req = new SendCommentReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lPostId = postid,
                    lReplyUid = replyUid,
                    vContent = Encoding.Default.GetBytes(text).ToList()
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendComment");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendCommentRsp rsp = WupHelper.PacketToResp<SendCommentRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Deletes one comment, identified by all four ids.
        /// </summary>
        public void DeleteComment(long roomid, long channelid, long postid, long commentid, Action<DeleteCommentRsp> actionRsp)
        {
            try
            {
                DeleteCommentReq req = new DeleteCommentReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lPostId = postid,
                    lCommentId = commentid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "deleteComment");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    DeleteCommentRsp rsp = WupHelper.PacketToResp<DeleteCommentRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Likes a post or comment. opType true sends iOpType 0 and false sends 1, so the bool is
        /// inverted on the wire.
        /// </summary>
        public void SendLike(long roomid, long channelid, long postid, long commentid, bool opType, Action<SendLikeRsp> actionRsp)
        {
            try
            {
                SendLikeReq req = new SendLikeReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lPostId = postid,
                    lCommentId = commentid,
                    iOpType = opType ? 0 : 1
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "sendLike");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SendLikeRsp rsp = WupHelper.PacketToResp<SendLikeRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Pages posts in a channel; startid becomes lPostCursor.
        /// </summary>
        public void QueryPost(long roomid, long channelid, long startid, long pageCount, Action<QueryPostRsp> actionRsp)
        {
            try
            {
                QueryPostReq req = new QueryPostReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lPostCursor = startid,
                    lPageCount = pageCount
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "queryPost");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    QueryPostRsp rsp = WupHelper.PacketToResp<QueryPostRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Pages comments on one post; startid becomes lCommentCursor.
        /// </summary>
        public void QueryComment(long roomid, long channelid, long postid, long startid, long pageCount, Action<QueryCommentRsp> actionRsp)
        {
            try
            {
                QueryCommentReq req = new QueryCommentReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid,
                    lPostId = postid,
                    lCommentCursor = startid,
                    lPageCount = pageCount
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "queryComment");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    QueryCommentRsp rsp = WupHelper.PacketToResp<QueryCommentRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Returns an OSS token, reusing the cached reply while it is fresh and fetching a new one
        /// otherwise. The callback runs synchronously from the cache, or later from the network
        /// reply.
        /// </summary>
        public void GetOssToken(Action<LORREVIA.GetOssTokenRsp> actionRsp)
        {
            try
            {
                // Ticks are 100 ns, so 10,000,000 ticks make one second, and a token counts as
                // stale 30 seconds before it expires. For example, iExpireSecond 3600 gives a
                // threshold of 3570 s; a call 3571 s after the last fetch refetches. An
                // iExpireSecond of 30 or less makes every call refetch.
                if (oldRsp == null || (DateTime.Now.Ticks - lastOssTime) > (oldRsp.iExpireSecond - 30) * 10000000L)
                {
                    GetOssTokenReq req = new GetOssTokenReq
                    {
                        tId = UserId
                    };
                    UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getOssToken");
                    // Concurrent calls made while this request is in flight each see the old state
                    // and each send their own request.
                    NetHelper.ReqAsync(pack, (pk) =>
                    {
                        LORREVIA.GetOssTokenRsp rsp = WupHelper.PacketToResp<GetOssTokenRsp>(pk);
                        // The reply is cached even when it is null, so the next call fetches again
                        // because oldRsp is null.
                        oldRsp = rsp;
                        lastOssTime = DateTime.Now.Ticks;
                        actionRsp?.Invoke(rsp);
                    });
                }
                else
                {
                    // The cached reply object itself is passed on, so every caller sees the same
                    // instance.
                    actionRsp?.Invoke(oldRsp);
                }
            }
            catch { }
        }
        /// <summary>
        /// Fetches the current user's information.
        /// </summary>
        public void GetUserInformation(Action<GetUserInformationRsp> actionRsp)
        {
            try
            {
                GetUserInformationReq req = new GetUserInformationReq
                {
                    tId = UserId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserInformation");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserInformationRsp rsp = WupHelper.PacketToResp<GetUserInformationRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the current user's settings.
        /// </summary>
        public void GetUserSetting(Action<GetUserSettingRsp> actionRsp)
        {
            try
            {
                GetUserSettingReq req = new GetUserSettingReq
                {
                    tId = UserId,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserSetting");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserSettingRsp rsp = WupHelper.PacketToResp<GetUserSettingRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sets one setting. The type and value go into iSettingType and lSettingValue unchanged.
        /// </summary>
        public void SetUserSetting(int iSettingType, long lSettingValue, Action<SetUserSettngRsp> actionRsp)
        {
            try
            {
                SetUserSettngReq req = new SetUserSettngReq
                {
                    tId = UserId,
                    iSettingType = iSettingType,
                    lSettingValue = lSettingValue,
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "setUserSetting");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SetUserSettngRsp rsp = WupHelper.PacketToResp<SetUserSettngRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the card info of the user luid, on behalf of the current user.
        /// </summary>
        public void GetUserCardInfo(long luid, Action<GetUserCardInfoRsp> actionRsp)
        {
            try
            {
                GetUserCardInfoReq req = new GetUserCardInfoReq
                {
                    tId = UserId,
                    lUid = luid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getUserCardInfo");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetUserCardInfoRsp rsp = WupHelper.PacketToResp<GetUserCardInfoRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Joins a media channel; other clients see it through JoinMediaChannelNotice.
        /// </summary>
        public void JoinMediaChannel(long roomid, long channelid, Action<JoinMediaChannelRsp> actionRsp)
        {
            try
            {
                JoinMediaChannelReq req = new JoinMediaChannelReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "joinMediaChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    JoinMediaChannelRsp rsp = WupHelper.PacketToResp<JoinMediaChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Leaves a media channel; other clients see it through ExitMediaChannelNotice.
        /// </summary>
        public void ExitMediaChannel(long roomid, long channelid, Action<ExitMediaChannelRsp> actionRsp)
        {
            try
            {
                ExitMediaChannelReq req = new ExitMediaChannelReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "exitMediaChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ExitMediaChannelRsp rsp = WupHelper.PacketToResp<ExitMediaChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// The destination ids fill lRoomId and lChannelId, and the source ids fill the lFrom
        /// fields, so the field order differs from the parameter order.
        /// </summary>
        public void SwitchMediaChannel(long lFromRoomId, long lFromChannelId, long lToRoomId, long lToChannelId, Action<SwitchMediaChannelRsp> actionRsp)
        {
            try
            {
                SwitchMediaChannelReq req = new SwitchMediaChannelReq
                {
                    tId = UserId,
                    lRoomId = lToRoomId,
                    lChannelId = lToChannelId,
                    lFromRoomId = lFromRoomId,
                    lFromChannelId = lFromChannelId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "switchMediaChannel");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    SwitchMediaChannelRsp rsp = WupHelper.PacketToResp<SwitchMediaChannelRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends one media-channel heartbeat for a room channel and returns the reply; the reply
        /// type is named OnMediaChannelHeartbeatRsq.
        /// </summary>
        public void OnMediaChannelHeartbeat(long roomid, long channelid, Action<OnMediaChannelHeartbeatRsq> actionRsp)
        {
            try
            {
                OnMediaChannelHeartbeatReq req = new OnMediaChannelHeartbeatReq
                {
                    tId = UserId,
                    lRoomId = roomid,
                    lChannelId = channelid
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "onMediaChannelHeartbeat");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    OnMediaChannelHeartbeatRsq rsp = WupHelper.PacketToResp<OnMediaChannelHeartbeatRsq>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch{}
        }
        /// <summary>
        /// Fetches report reasons as pairs of code and text. When the reply is null or has no
        /// reasons, a fixed list of nine pairs is returned instead, so act always receives a
        /// non-empty list.
        /// </summary>
        public void getJubaoContent( Action<List<Tuple<int, string>>> act)
        {
            try
            {
                GetReportReasonReq req = new GetReportReasonReq
                {
                    tId = UserId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getReportReason");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetReportReasonRsp rsp = WupHelper.PacketToResp<GetReportReasonRsp>(pk);
                    List<Tuple<int, string>> ret = new List<Tuple<int, string>>();
                    // Server reasons are copied in the order received, each as its iReportReason
                    // and sReasonDesc.
                    if (rsp != null && rsp.vReason.Count > 0)
                    {
                        foreach (var v in rsp.vReason)
                        {
                            ret.Add(new Tuple<int, string>(v.iReportReason, v.sReasonDesc));
                        }
                    }
                    else
                    {
                        // Fallback list, with codes 100009 to 100017 in ascending order.
                        ret.Add(new Tuple<int, string>(100009, "涉政"));
                        ret.Add(new Tuple<int, string>(100010, "暴恐血腥"));
                        ret.Add(new Tuple<int, string>(100011, "色情、低俗"));
                        ret.Add(new Tuple<int, string>(100012, "涉赌"));
                        ret.Add(new Tuple<int, string>(100013, "诈骗"));
                        ret.Add(new Tuple<int, string>(100014, "私服、外挂"));
                        ret.Add(new Tuple<int, string>(100015, "未授权内容"));
                        ret.Add(new Tuple<int, string>(100016, "其他违规行为"));
                        ret.Add(new Tuple<int, string>(100017, "声音违规"));
                    }
                    // Called exactly once per reply, with either the server's list or the fallback
                    // list.
                    act?.Invoke(ret);
                });
            }
            catch { }
        }
        /// <summary>
        /// Reports content. Every id and field is passed through unchanged, and the report type
        /// enum is cast to int.
        /// </summary>
        public void sendJubaoDetail(long lRoomId, long lChannelId, long lMsgId, long lPostId, long lCommentId, long lUid, string sContent,LORREVIA.EReportType iReportType, int iReportReason, List<Tuple<string, long>> vMediaUrl,int iMsgType,List<byte> vContent, Action<LORREVIA.ReportContentRsp> act)
        {
            try
            {
                ReportContentReq req = new ReportContentReq
                {
                    tId = UserId,
                    lRoomId = lRoomId,
                    lChannelId = lChannelId,
                    lMsgId = lMsgId,
                    lPostId = lPostId,
                    lCommentId = lCommentId,
                    sContent = sContent,
                    lUid = lUid,
                    iReportType = (int)iReportType,
                    iReportReason = iReportReason,
                    iMsgType = iMsgType,
                    vContent = vContent,
                };
                // Media tuples fill only mpVideoPlayTime, not a vVideo list as SendPost does. A
                // repeated URL makes Add throw, and the catch then drops the report without
                // calling act.
                if (vMediaUrl != null && vMediaUrl.Count > 0)
                {
                    req.mpVideoPlayTime = new Dictionary<string, long>();
                    foreach (var data in vMediaUrl)
                    {
                        req.mpVideoPlayTime.Add(data.Item1, data.Item2);
                    }
                }
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "reportContent");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    ReportContentRsp rsp = WupHelper.PacketToResp<ReportContentRsp>(pk);
                    act?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Collects a message with its sender, time, content, images, videos and extra info, all
        /// passed through unchanged.
        /// </summary>
        public void CollectMessage(long sendUid, long sendTime, List<byte> content, List<String> image, List<VideoData> video, string extraInfo, Action<CollectMessageRsp> actionRsp)
        {
            try
            {
                CollectMessageReq req = new CollectMessageReq
                {
                    tId = UserId,
                    lSendUid = sendUid,
                    lSendTime = sendTime,
                    vContent = content,
                    vImage = image,
                    vVideo = video,
                    sExtraInfo = extraInfo

                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "collectMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    CollectMessageRsp rsp = WupHelper.PacketToResp<CollectMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Removes a collected message by collection id.
        /// </summary>
        public void CancelCollectMessage(long collectionId, Action<CancelCollectMessageRsp> actionRsp)
        {
            try
            {
                CancelCollectMessageReq req = new CancelCollectMessageReq
                {
                    tId = UserId,
                    lCollectionId = collectionId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "cancelCollectMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    CancelCollectMessageRsp rsp = WupHelper.PacketToResp<CancelCollectMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches the current user's collected messages.
        /// </summary>
        public void GetCollectMessage(Action<GetCollectMessageRsp> actionRsp)
        {
            try
            {
                GetCollectMessageReq req = new GetCollectMessageReq()
                {
                    tId = UserId
                };
                UniPacket pack = WupHelper.MakeupPacket(req, Voco_Ui, "getCollectMessage");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetCollectMessageRsp rsp = WupHelper.PacketToResp<GetCollectMessageRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Sends queryBadgeInfoList to the "liveui" servant. Its request carries the identity in
        /// tUserId rather than tId.
        /// </summary>
        public void GetMyFansList(Action<BadgeInfoListRsp> actionRsp)
        {
            try
            {
                BadgeInfoListReq req = new BadgeInfoListReq()
                {
                    tUserId = UserId
                };
                // Uses the "liveui" servant, not Voco_Ui.
                UniPacket pack = WupHelper.MakeupPacket(req, "liveui", "queryBadgeInfoList");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    BadgeInfoListRsp rsp = WupHelper.PacketToResp<BadgeInfoListRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
        /// <summary>
        /// Fetches configuration from the "mobileui" servant's getConfig and returns the whole
        /// reply.
        /// </summary>
        public void ReqVocoServerConfig(Action<GetConfigRsp> actionRsp)
        {
            try
            {
                // mpVariable always holds one entry, key "VocoCfg" with value "1".
                GetConfigReq req = new GetConfigReq()
                {
                    tId = UserId,
                    mpVariable =new Dictionary<string,string>(){ { "VocoCfg", "1" } }
                };
                UniPacket pack = WupHelper.MakeupPacket(req, "mobileui", "getConfig");
                NetHelper.ReqAsync(pack, (pk) =>
                {
                    GetConfigRsp rsp = WupHelper.PacketToResp<GetConfigRsp>(pk);
                    actionRsp?.Invoke(rsp);
                });
            }
            catch { }
        }
    }
}
