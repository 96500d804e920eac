using System;
using System.Collections.Generic;
using System.Linq;
using LORREVIA;
using UICore;
using Voco.ViewModel;

namespace Voco.Models
{
    /// <summary>
    /// Messages of a text channel.
    /// </summary>
    public class TChannelText : TMsgList
    {
        /// <summary>
        /// The one instance that holds what all text channels share: the reply being written and
        /// the view's @-insert.
        /// </summary>
        public static TChannelText TextServiceInstance { get; } = new TChannelText() { ReplyMsg = new TReplyMsg() };

        public TReplyMsg ReplyMsg { get; private set; }

        /// <summary>
        /// Puts an @-mention of (uid, nick) into the open text view's input.
        /// </summary>
        public Action<long, string> InsertAtUserNameAction { get; set; }

        /// <summary>
        /// bInitReq: the first page was asked for. bMsgIsEnd: no older messages. lIncreameId: the
        /// server's cursor of the next older page. lIncreameTime: when the last page was asked for.
        /// </summary>
        bool bInitReq = false;
        bool bMsgIsEnd = false;
        long lIncreameId = 0;
        long lIncreameTime = 0;

        /// <summary>
        /// Loads the newest page once per channel (again only after a failure), marks it read and
        /// scrolls the view to the end.
        /// </summary>
        public void ReqMsg(MainVM vm, long roomid, long channelid)
        {
            try
            {
                if (bInitReq)
                    return;
                bInitReq = true;

                vm.NetworkServer.QueryRoomMessage(roomid, channelid, (QueryRoomMessageRsp rsp) =>
                {
                    if (rsp == null || rsp.iRetCode != 0)
                    {
                        bInitReq = false;
                        return;
                    }
                    bMsgIsEnd = rsp.iEndFlag == 1;
                    lIncreameId = rsp.lMsgCursor;
                    List<TRoomMsg> vPage = MakePage(rsp);

                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        InsertPage(vPage);
                        vm.DataVM.NewMsgAction?.Invoke(-1);
                    });
                    if (vPage.Count > 0)
                    {
                        vm.NetworkServer.MarkRoomMessage(roomid, channelid, vPage[vPage.Count - 1].lMsgId, (r) => { });
                    }
                }, 0, 20);
            }
            catch { }
        }

        /// <summary>
        /// Loads the next older page above the messages shown, at most once every 1.2 seconds,
        /// and keeps the view on the message that was at the top.
        /// </summary>
        public void IncreameMsg(MainVM vm, long roomid, long channelid)
        {
            try
            {
                if (bMsgIsEnd || !bInitReq)
                    return;
                if ((DateTime.Now.Ticks - lIncreameTime) < 20000 * 600)
                    return;
                lIncreameTime = DateTime.Now.Ticks;

                vm.NetworkServer.QueryRoomMessage(roomid, channelid, (QueryRoomMessageRsp rsp) =>
                {
                    if (rsp == null || rsp.iRetCode != 0)
                        return;
                    bMsgIsEnd = rsp.iEndFlag == 1;
                    lIncreameId = rsp.lMsgCursor;
                    List<TRoomMsg> vPage = MakePage(rsp);
                    if (vPage.Count <= 0)
                        return;

                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        vm.DataVM.NewMsgAction?.Invoke(InsertPage(vPage));
                    });
                }, lIncreameId, 20);
            }
            catch { }
        }

        /// <summary>
        /// A pushed message of another user, at the end. Null when it is already held or can't be
        /// read.
        /// </summary>
        public TRoomMsg AddMsg(RoomMessageNotice notice)
        {
            if (MapTextMsg.ContainsKey(notice.tMsg.lMsgId))
                return null;
            TRoomMsg msg = TRoomMsg.Make(notice.tMsg, notice.sNickname, notice.sAvatar, notice.tUserInfo);
            if (msg == null)
                return null;
            if (notice.tReplyMsg != null && notice.tReplyMsg.lMsgId != 0)
            {
                msg.SetReply(TRoomMsg.Make(notice.tReplyMsg, notice.sReplyNickname, "", null));
            }
            return Append(msg);
        }

        /// <summary>
        /// A page oldest first, without withdrawn messages, each with its sender and quoted message.
        /// </summary>
        List<TRoomMsg> MakePage(QueryRoomMessageRsp rsp)
        {
            List<TRoomMsg> vPage = new List<TRoomMsg>();
            foreach (MessageData data in (rsp.vMsg ?? new List<MessageData>()).OrderBy(x => x.lMsgId))
            {
                if (data.iStatus == (int)MessageStatus.MESSAGE_STATUS_DEL)
                    continue;
                TRoomMsg msg = TRoomMsg.Make(data,
                    ViewModel.Externsions.OperatorBase.GetNickName(rsp.mpNickname, data.lSendUid),
                    ViewModel.Externsions.OperatorBase.GetAvatar(rsp.mpAvatar, data.lSendUid),
                    null);
                if (msg == null)
                    continue;
                msg.iRoomLevel = ViewModel.Externsions.OperatorBase.GetUserLevel(rsp.mpUserInfo, data.lSendUid);
                if (data.lReplyMsgId != 0 && rsp.mpReplyMsg != null && rsp.mpReplyMsg.TryGetValue(data.lReplyMsgId, out MessageData reply))
                {
                    msg.SetReply(TRoomMsg.Make(reply, ViewModel.Externsions.OperatorBase.GetNickName(rsp.mpNickname, reply.lSendUid), "", null));
                }
                vPage.Add(msg);
            }
            return vPage;
        }
    }
}
