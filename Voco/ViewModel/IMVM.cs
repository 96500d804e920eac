using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORREVIA;
using UICore;
using Voco.Models;

namespace Voco.ViewModel
{
    /// <summary>
    /// Private chat: the session list (NavView), the open chat (ChatView) and the contacts page
    /// (ContactsView, IMContact). The server's IM notices land in their sessions.
    /// </summary>
    public class IMVM : ViewModelBase
    {
        public enum EIMModeType
        {
            IMMode_All,
            IMMode_OnLine,
            IMMode_Stranger,
            IMMode_BlackList,
        }

        /// <summary>
        /// Session previews of messages that are not text.
        /// </summary>
        public static string kTicketMsgDesc = "[房间分享]";
        public static string kVideoMsgDesc = "[视频]";
        public static string kImageMsgDesc = "[图片]";

        /// <summary>
        /// Runs view-model changes on the UI thread; without a WPF application (the tests) it is
        /// replaced to run them in place.
        /// </summary>
        public static Action<Action> InvokeOnUI { get; set; } = UIHelper.InvokeOnUIAsync;

        private MainVM vm;

        private IMContactVM _IMContact;
        public IMContactVM IMContact { get => _IMContact; private set => SetProperty(ref _IMContact, value); }

        /// <summary>
        /// Sessions shown (those whose nick holds sIMFilter), newest first; vAllSession holds
        /// every session loaded.
        /// </summary>
        public ObservableCollection<IMSessionInfo> vIMSessions { get; } = new ObservableCollection<IMSessionInfo>();
        private List<TIMSession> vAllSession = new List<TIMSession>();
        private long lSessionCursor = 0;
        private bool bSessionEnd = false;
        private bool bSessionReq = false;

        private EIMModeType _eIMMode = EIMModeType.IMMode_All;
        public EIMModeType eIMMode { get => _eIMMode; set => SetProperty(ref _eIMMode, value); }

        private TIMSession _CurSession;
        public TIMSession CurSession { get => _CurSession; set => SetProperty(ref _CurSession, value); }

        /// <summary>
        /// The user the open chat goes to; 0 on the contacts page.
        /// </summary>
        private long _lIMToUid;
        public long lIMToUid { get => _lIMToUid; set => SetProperty(ref _lIMToUid, value); }

        /// <summary>
        /// 0 the contacts page, 1 a chat.
        /// </summary>
        private int _iShowMode;
        public int iShowMode { get => _iShowMode; set => SetProperty(ref _iShowMode, value); }

        private string _sIMFilter = "";
        public string sIMFilter
        {
            get => _sIMFilter;
            set
            {
                SetProperty(ref _sIMFilter, value);
                FilterSession();
            }
        }

        public Action UIActNavViewScrollToTop;
        /// <summary>
        /// -1: scroll the chat to its end; n: to the n-th message (where the view was before a
        /// page of history was put above it).
        /// </summary>
        public Action<int> UIActScrollIMNew;

        public void Init(MainVM m)
        {
            vm = m;
            IMContact = new IMContactVM(vm, this);
            vm.NetworkServer.OnCallIMMessageNotice = (notice) => InvokeOnUI(() => HandleIMMessageNotice(notice));
            vm.NetworkServer.OnCallIMMessageWithdrawNotice = (notice) => InvokeOnUI(() => HandleIMMessageWithdrawNotice(notice));
            vm.NetworkServer.OnCallFriendRequestNotice = (notice) => InvokeOnUI(() => IMContact.HandleFriendRequestNotice(notice));
            vm.NetworkServer.OnCallFriendRequestChangeNotice = (notice) => InvokeOnUI(() => IMContact.HandleFriendRequestChangeNotice(notice));
            vm.NetworkServer.OnCallFriendChangeNotice = (notice) => InvokeOnUI(() => IMContact.HandleFriendChangeNotice(notice));
        }

        /// <summary>
        /// Sign-in (uid) loads the first sessions and the contacts; sign-out (0) clears everything.
        /// </summary>
        public void DoUserInit(long uid)
        {
            vAllSession.Clear();
            vIMSessions.Clear();
            IMContact.vIMUser.Clear();
            CurSession = null;
            lIMToUid = 0;
            iShowMode = 0;
            lSessionCursor = 0;
            bSessionEnd = false;
            bSessionReq = false;
            if (uid != 0)
            {
                IncreaseIMSession();
                ShowContact();
            }
        }

        /// <summary>
        /// The next page of sessions, below those shown.
        /// </summary>
        public void IncreaseIMSession()
        {
            try
            {
                if (bSessionEnd || bSessionReq || !vm.bLogined)
                    return;
                bSessionReq = true;
                vm.NetworkServer.GetSessionList(lSessionCursor, 20, (GetSessionListRsp rsp) =>
                {
                    InvokeOnUI(() =>
                    {
                        bSessionReq = false;
                        if (rsp == null)
                            return;
                        lSessionCursor = rsp.lPageCursor;
                        bSessionEnd = rsp.iEndFlag == 1;
                        foreach (SessionInfo info in rsp.vSession ?? new List<SessionInfo>())
                        {
                            if (FindSession(info.lUid) != null)
                                continue;
                            TIMSession session = new TIMSession()
                            {
                                lUid = info.lUid,
                                sNick = info.sNickname,
                                sAvatar = info.sAvatar,
                                iOnline = info.iOnlineStatus,
                                bUnread = info.lUnreadCount > 0,
                            };
                            if (info.tRecentMsg != null)
                            {
                                session.sMsgDescription = MsgDescription(TRoomMsg.Make(new MessageData() { iMsgType = info.tRecentMsg.iMsgType, vContent = info.tRecentMsg.vContent }, "", "", null));
                                session.lMsgSendTime = info.tRecentMsg.lSendTime;
                            }
                            vAllSession.Add(session);
                            if (IsShown(session))
                                vIMSessions.Add(session);
                        }
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// Loads the contacts list of eIMMode.
        /// </summary>
        public void ShowContact()
        {
            IMContact.ReqContact(eIMMode);
        }

        /// <summary>
        /// Opens the session (CurSession): its newest messages on first opening, read from now.
        /// </summary>
        public void ChatToSession(TIMSession session)
        {
            try
            {
                if (session == null)
                    return;
                CurSession = session;
                lIMToUid = session.lUid;
                session.bUnread = false;
                if (session.SessionMsg.bInitReq)
                {
                    UIActScrollIMNew?.Invoke(-1);
                    TRoomMsg last = session.SessionMsg.vTextMsg.LastOrDefault(x => x.lMsgId != 0);
                    if (last != null)
                    {
                        vm.NetworkServer.MarkIMMessage(session.lUid, last.lMsgId, (r) => { });
                    }
                }
                else
                {
                    session.SessionMsg.ReqMsg(vm);
                }
            }
            catch { }
        }

        /// <summary>
        /// Private chat with a friend of the contacts page.
        /// </summary>
        public void JumpToSession(TIMUser user)
        {
            if (user != null)
                JumpToSession(user.lUid, user.sNick, user.sAvatar);
        }

        /// <summary>
        /// Private chat with a room member.
        /// </summary>
        public void JumpToSession(TRoomUser user)
        {
            if (user != null)
                JumpToSession(user.lUid, user.sNick, user.sAvatar);
        }

        private void JumpToSession(long lUid, string sNick, string sAvatar)
        {
            try
            {
                if (lUid == 0 || lUid == vm.lLoginUid)
                    return;
                vm.iViewMode = (int)ViewModeType.IMView;
                TIMSession session = FindSession(lUid);
                if (session == null)
                {
                    session = new TIMSession() { lUid = lUid, sNick = sNick, sAvatar = sAvatar };
                    vAllSession.Insert(0, session);
                    vIMSessions.Insert(0, session);
                    UIActNavViewScrollToTop?.Invoke();
                }
                iShowMode = 1;
                ChatToSession(session);
            }
            catch { }
        }

        /// <summary>
        /// The session's preview: the last message's text (or kind) and time; ("", 0) after the
        /// last message was deleted.
        /// </summary>
        public void UpdateSessionMsgDescription(long lUid, string sDesc, long lTime)
        {
            TIMSession session = FindSession(lUid);
            if (session != null)
            {
                session.sMsgDescription = sDesc;
                session.lMsgSendTime = lTime;
            }
        }

        /// <summary>
        /// A message of another user: into its session, which moves to the top; unread unless that
        /// chat is open.
        /// </summary>
        public void HandleIMMessageNotice(ChatMessageNotice notice)
        {
            try
            {
                if (notice == null || notice.tMsg == null)
                    return;
                // What the user sends, the chat view has placed already.
                if (notice.lFromUid == vm.lLoginUid)
                    return;
                long lPeer = notice.lFromUid;
                TIMSession session = FindSession(lPeer);
                if (session == null)
                {
                    session = new TIMSession() { lUid = lPeer, sNick = notice.sFromNickname, sAvatar = notice.sFromAvatar };
                    vAllSession.Insert(0, session);
                }
                TRoomMsg msg = session.SessionMsg.AddMsg(vm, notice.tMsg);
                if (msg == null)
                    return;
                session.sMsgDescription = MsgDescription(msg);
                session.lMsgSendTime = msg.lSendTime;

                vAllSession.Remove(session);
                vAllSession.Insert(0, session);
                vIMSessions.Remove(session);
                if (IsShown(session))
                    vIMSessions.Insert(0, session);
                UIActNavViewScrollToTop?.Invoke();

                if (session == CurSession && iShowMode == 1 && vm.iViewMode == (int)ViewModeType.IMView)
                {
                    UIActScrollIMNew?.Invoke(-1);
                    vm.NetworkServer.MarkIMMessage(lPeer, msg.lMsgId, (r) => { });
                }
                else
                {
                    session.bUnread = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// A withdrawn message leaves its session; the preview is cleared when it was the last.
        /// </summary>
        public void HandleIMMessageWithdrawNotice(MessageWithdrawNotice notice)
        {
            try
            {
                // the user's own withdrawal is removed by the view that asked for it
                if (notice == null || notice.lFromUid == vm.lLoginUid)
                    return;
                TIMSession session = FindSession(notice.lFromUid);
                if (session == null || !session.SessionMsg.MapTextMsg.TryGetValue(notice.lMsgId, out TRoomMsg msg))
                    return;
                bool bLast = session.SessionMsg.vTextMsg.LastOrDefault() == msg;
                session.SessionMsg.RemoveMsg(msg);
                if (bLast)
                {
                    UpdateSessionMsgDescription(session.lUid, "", 0);
                }
            }
            catch { }
        }

        /// <summary>
        /// Text cut to 19 characters and "..." when over 20, as the chat view does; other kinds by
        /// their k*MsgDesc.
        /// </summary>
        public static string MsgDescription(TRoomMsg msg)
        {
            if (msg == null)
                return "";
            if (msg.TextMsg != null)
            {
                string sDesc = msg.TextMsg.sContent ?? "";
                return sDesc.Length > 20 ? sDesc.Substring(0, 19) + "..." : sDesc;
            }
            if (msg.ImageMsg != null)
                return kImageMsgDesc;
            if (msg.VideoMsg != null)
                return kVideoMsgDesc;
            if (msg.TicketMsg != null)
                return kTicketMsgDesc;
            return "";
        }

        private TIMSession FindSession(long lUid)
        {
            return vAllSession.FirstOrDefault(x => x.lUid == lUid);
        }

        private bool IsShown(TIMSession session)
        {
            return string.IsNullOrEmpty(sIMFilter) || (session.sNick ?? "").Contains(sIMFilter);
        }

        /// <summary>
        /// Shows the sessions whose nick holds the filter, newest message first.
        /// </summary>
        private void FilterSession()
        {
            vIMSessions.Clear();
            foreach (TIMSession session in vAllSession.OrderByDescending(x => x.lMsgSendTime).Where(IsShown))
            {
                vIMSessions.Add(session);
            }
            UIActNavViewScrollToTop?.Invoke();
        }
    }

    /// <summary>
    /// The contacts page: friends, friend requests and the black list (vIMUser, after
    /// IMVM.eIMMode), and what the user does with them, through ReqIMAction.
    /// </summary>
    public class IMContactVM : ViewModelBase
    {
        private MainVM vm;
        private IMVM imvm;

        public IMContactVM(MainVM m, IMVM im)
        {
            vm = m;
            imvm = im;
        }

        public ObservableCollection<TIMUser> vIMUser { get; } = new ObservableCollection<TIMUser>();

        /// <summary>
        /// Fills vIMUser with the list of eMode; a reply for a mode left meanwhile is dropped.
        /// </summary>
        public void ReqContact(IMVM.EIMModeType eMode)
        {
            try
            {
                vIMUser.Clear();
                switch (eMode)
                {
                    case IMVM.EIMModeType.IMMode_All:
                    case IMVM.EIMModeType.IMMode_OnLine:
                        vm.NetworkServer.GetFriendList(eMode == IMVM.EIMModeType.IMMode_OnLine ? 1 : 0, (GetFriendListRsp rsp) =>
                        {
                            FillContact(eMode, rsp?.vFriend?.Select(x => new TIMUser() { lUid = x.lUid, sNick = x.sNickname, sAvatar = x.sAvatar, iOnline = x.iOnlineStatus }));
                        });
                        break;
                    case IMVM.EIMModeType.IMMode_Stranger:
                        vm.NetworkServer.GetIMRequestList((GetFriendRequestListRsp rsp) =>
                        {
                            FillContact(eMode, rsp?.vFriend?.Select(x => MakeStranger(x.lUid, x.sNickname, x.sAvatar, x.sMessage, x.lTime, x.iRequestStatus)).OrderBy(x => x));
                        });
                        break;
                    case IMVM.EIMModeType.IMMode_BlackList:
                        vm.NetworkServer.GetIMUserBlacklist((GetUserBlacklistRsp rsp) =>
                        {
                            FillContact(eMode, rsp?.vBlacklist?.Select(x => new TIMUser() { lUid = x.lUid, sNick = x.sNickname, sAvatar = x.sAvatar }));
                        });
                        break;
                }
            }
            catch { }
        }

        private void FillContact(IMVM.EIMModeType eMode, IEnumerable<TIMUser> vUser)
        {
            if (vUser == null)
                return;
            List<TIMUser> vList = vUser.ToList();
            IMVM.InvokeOnUI(() =>
            {
                if (imvm.eIMMode != eMode)
                    return;
                vIMUser.Clear();
                foreach (TIMUser user in vList)
                {
                    vIMUser.Add(user);
                }
            });
        }

        private static TIMUser MakeStranger(long lUid, string sNick, string sAvatar, string sMessage, long lTime, int iRequestStatus)
        {
            return new TIMUser()
            {
                lUid = lUid,
                sNick = sNick,
                sAvatar = sAvatar,
                sMessage = sMessage,
                lTime = lTime,
                sDateTime = lTime == 0 ? "" : DateTimeOffset.FromUnixTimeSeconds(lTime).LocalDateTime.ToString("yyyy-MM-dd HH:mm"),
                iRequestStatus = iRequestStatus,
            };
        }

        public void DoAcceptStranger(TIMUser user)
        {
            SettleRelation(user, ESettleUserRelationType.SETTLE_RELATION_ACCEPT_FRIEND, () => user.iRequestStatus = 1);
        }

        public void DoRefuseStranger(TIMUser user)
        {
            SettleRelation(user, ESettleUserRelationType.SETTLE_RELATION_REFUSE_FRIEND, () => user.iRequestStatus = 2);
        }

        public void DoDeleteFriend(TIMUser user)
        {
            SettleRelation(user, ESettleUserRelationType.SETTLE_RELATION_DEL_FRIEND, () => vIMUser.Remove(user));
        }

        public void DoAddBlackList(TIMUser user)
        {
            SettleRelation(user, ESettleUserRelationType.SETTLE_RELATION_ADD_BLACK, () => vIMUser.Remove(user));
        }

        public void DoRemoveBlackList(TIMUser user)
        {
            SettleRelation(user, ESettleUserRelationType.SETTLE_RELATION_DEL_BLACK, () => vIMUser.Remove(user));
        }

        /// <summary>
        /// The server settles the relation; the row changes on success, the server's error is
        /// shown otherwise.
        /// </summary>
        private void SettleRelation(TIMUser user, ESettleUserRelationType eType, Action onDone)
        {
            try
            {
                if (user == null)
                    return;
                vm.NetworkServer.ReqIMAction(user.lUid, "", eType, (SettleUserRelationRsp rsp) =>
                {
                    if (rsp == null)
                        return;
                    IMVM.InvokeOnUI(() =>
                    {
                        if (rsp.iRetCode != 0)
                        {
                            vm.MessageBox(rsp.sErrMsg, "提示");
                            return;
                        }
                        onDone();
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// A new friend request shows at the top of the requests page when it is open.
        /// </summary>
        public void HandleFriendRequestNotice(FriendRequestNotice notice)
        {
            if (notice == null || imvm.eIMMode != IMVM.EIMModeType.IMMode_Stranger)
                return;
            TIMUser old = vIMUser.FirstOrDefault(x => x.lUid == notice.lFromUid);
            if (old != null)
                vIMUser.Remove(old);
            vIMUser.Insert(0, MakeStranger(notice.lFromUid, notice.sNickname, notice.sAvatar, notice.sMessage, DateTimeOffset.Now.ToUnixTimeSeconds(), 0));
        }

        /// <summary>
        /// A request answered (here or elsewhere) changes its row on the requests page.
        /// </summary>
        public void HandleFriendRequestChangeNotice(FriendRequestChangeNotice notice)
        {
            if (notice?.tRequestInfo == null || imvm.eIMMode != IMVM.EIMModeType.IMMode_Stranger)
                return;
            TIMUser user = vIMUser.FirstOrDefault(x => x.lUid == notice.tRequestInfo.lUid);
            if (user != null)
                user.iRequestStatus = notice.tRequestInfo.iRequestStatus;
        }

        /// <summary>
        /// A friend added or removed: the friends page, when open, is read again.
        /// </summary>
        public void HandleFriendChangeNotice(FriendChangeNotice notice)
        {
            if (notice != null && imvm.iShowMode == 0 && (imvm.eIMMode == IMVM.EIMModeType.IMMode_All || imvm.eIMMode == IMVM.EIMModeType.IMMode_OnLine))
                ReqContact(imvm.eIMMode);
        }
    }
}
