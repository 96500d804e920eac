using System;
using System.Collections.Generic;
using System.Linq;
using LORREVIA;
using Voco.ViewModel;

namespace Voco.Models
{
    /// <summary>
    /// One row of the contacts page: a friend, a friend request or a blocked user (IMVM.eIMMode
    /// tells which list it is in). The request fields stay empty for friends and blocked users.
    /// </summary>
    public class TIMUser : IMStrangerInfo
    {
    }

    /// <summary>
    /// One private chat in the session list; SessionMsg holds its messages once it was opened.
    /// </summary>
    public class TIMSession : IMSessionInfo
    {
        public TIMSession()
        {
            SessionMsg = new TIMSessionMsg(this);
        }

        public TIMSessionMsg SessionMsg { get; }
    }

    /// <summary>
    /// The page size of a history query (QueryIMMessage's count).
    /// </summary>
    public enum eQueryIMStatus
    {
        QUERY_IM_HISTORY_MSG = 20,
    }

    /// <summary>
    /// Messages of a private chat.
    /// </summary>
    public class TIMSessionMsg : TMsgList
    {
        private readonly TIMSession session;

        public TIMSessionMsg(TIMSession owner)
        {
            session = owner;
        }

        /// <summary>
        /// bInitReq: the newest page was asked for. bMsgIsEnd: no older messages. lMsgCursor: the
        /// server's cursor of the next older page.
        /// </summary>
        public bool bInitReq { get; private set; }
        public bool bMsgIsEnd { get; private set; }
        public long lMsgCursor { get; private set; }

        /// <summary>
        /// Loads the newest page once (again only after a failure) and marks it read.
        /// </summary>
        public void ReqMsg(MainVM vm)
        {
            try
            {
                if (bInitReq)
                    return;
                bInitReq = true;

                vm.NetworkServer.QueryIMMessage(session.lUid, 0, (long)eQueryIMStatus.QUERY_IM_HISTORY_MSG, (QueryMessageRsp rsp) =>
                {
                    if (rsp == null || rsp.iRetCode != 0)
                    {
                        bInitReq = false;
                        return;
                    }
                    IncreaseMsg(vm, rsp);
                    if (rsp.vMsg != null && rsp.vMsg.Count > 0)
                    {
                        vm.NetworkServer.MarkIMMessage(session.lUid, rsp.vMsg.Max(x => x.lMsgId), (r) => { });
                    }
                });
            }
            catch { }
        }

        /// <summary>
        /// A page of the history above the messages shown. The view is scrolled to the end after
        /// the first page, else kept on the message that was at the top.
        /// </summary>
        public void IncreaseMsg(MainVM vm, QueryMessageRsp rsp)
        {
            try
            {
                if (rsp == null || rsp.iRetCode != 0)
                    return;
                bMsgIsEnd = rsp.iEndFlag == 1;
                lMsgCursor = rsp.lMsgCursor;
                List<TRoomMsg> vPage = new List<TRoomMsg>();
                foreach (ChatMessageData data in (rsp.vMsg ?? new List<ChatMessageData>()).OrderBy(x => x.lMsgId))
                {
                    if (data.iStatus == (int)MessageStatus.MESSAGE_STATUS_DEL)
                        continue;
                    TRoomMsg msg = MakeMsg(vm, data);
                    if (msg != null)
                        vPage.Add(msg);
                }

                IMVM.InvokeOnUI(() =>
                {
                    bool bFirst = vTextMsg.Count == 0;
                    int count = InsertPage(vPage);
                    if (vm.IMVM.CurSession == session)
                    {
                        vm.IMVM.UIActScrollIMNew?.Invoke(bFirst ? -1 : count);
                    }
                });
            }
            catch { }
        }

        /// <summary>
        /// A pushed message, at the end. Null when it is already held or can't be read.
        /// </summary>
        public TRoomMsg AddMsg(MainVM vm, ChatMessageData data)
        {
            if (data == null || MapTextMsg.ContainsKey(data.lMsgId))
                return null;
            TRoomMsg msg = MakeMsg(vm, data);
            if (msg == null)
                return null;
            return Append(msg);
        }

        /// <summary>
        /// The user's own messages carry the user's nick and avatar, the others the session's.
        /// </summary>
        private TRoomMsg MakeMsg(MainVM vm, ChatMessageData data)
        {
            bool bMine = data.lSendUid == vm.lLoginUid;
            return TRoomMsg.Make(new MessageData()
            {
                lMsgId = data.lMsgId,
                iMsgType = data.iMsgType,
                vContent = data.vContent,
                lSendUid = data.lSendUid,
                lSendTime = data.lSendTime,
                lReplyMsgId = data.lReplyMsgId,
                iStatus = data.iStatus,
            }, bMine ? vm.sUserNick : session.sNick, bMine ? vm.sUserIcon : session.sAvatar, null);
        }
    }
}
