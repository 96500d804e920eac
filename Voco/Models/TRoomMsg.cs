using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORREVIA;
using UICore;
using Wup;

namespace Voco.Models
{
    /// <summary>
    /// One message of a text channel, a voice channel's temporary chat or a private chat. Exactly one
    /// of TextMsg, ImageMsg, VideoMsg and TicketMsg is set, after iMsgType (TMsgType).
    /// </summary>
    public class TRoomMsg : RoomMessageBase
    {
        private int _iRoomLevel = -1;
        private TMsgText _TextMsg;
        private TMsgImage _ImageMsg;
        private TMsgVideo _VideoMsg;
        private TMsgTicket _TicketMsg;
        private TReplyMsg _ReplyMsg;

        /// <summary>
        /// The sender's level in the room; -1 when the server sent no user info.
        /// </summary>
        public int iRoomLevel { get => _iRoomLevel; set => SetProperty(ref _iRoomLevel, value); }
        public TMsgText TextMsg { get => _TextMsg; set => SetProperty(ref _TextMsg, value); }
        public TMsgImage ImageMsg { get => _ImageMsg; set => SetProperty(ref _ImageMsg, value); }
        public TMsgVideo VideoMsg { get => _VideoMsg; set => SetProperty(ref _VideoMsg, value); }
        public TMsgTicket TicketMsg { get => _TicketMsg; set => SetProperty(ref _TicketMsg, value); }
        public TReplyMsg ReplyMsg { get => _ReplyMsg; set => SetProperty(ref _ReplyMsg, value); }

        /// <summary>
        /// Builds a message from the server's data. The content is what the views send: text as
        /// bytes of Encoding.Default, a picture or video as its URL, a room card as a JCE
        /// RoomTicketInfo. Null when the content can't be read.
        /// </summary>
        public static TRoomMsg Make(MessageData data, string sNick, string sAvatar, UserInfo userInfo)
        {
            try
            {
                TRoomMsg msg = new TRoomMsg();
                msg.lMsgId = data.lMsgId;
                msg.iMsgType = data.iMsgType;
                msg.lUid = data.lSendUid;
                msg.lSendTime = data.lSendTime;
                msg.lReplyMsgId = data.lReplyMsgId;
                msg.sNick = sNick;
                msg.sAvatar = sAvatar;
                msg.iRoomLevel = userInfo == null ? -1 : userInfo.iRoomLevel;
                msg.vContent = data.vContent;
                byte[] content = (data.vContent ?? new List<byte>()).ToArray();
                switch (data.iMsgType)
                {
                    case (int)TMsgType.Text:
                        msg.TextMsg = new TMsgText() { sContent = Encoding.Default.GetString(content) };
                        break;
                    case (int)TMsgType.TextImg:
                        string sPicture = Encoding.Default.GetString(content);
                        msg.ImageMsg = new TMsgImage() { sPicture = sPicture, sThumb = sPicture };
                        break;
                    case (int)TMsgType.TextVideo:
                        string sVideo = Encoding.Default.GetString(content);
                        // The same snapshot the sender shows once its upload is done.
                        msg.VideoMsg = new TMsgVideo() { sVideo = sVideo, sThumb = sVideo + "?x-oss-process=video/snapshot,t_1,f_jpg,w_320,m_fast,ar_auto", dOpacity = 1 };
                        break;
                    case (int)TMsgType.Ticket:
                        RoomTicketInfo ticket = WupHelper.ByteToResp<RoomTicketInfo>(content);
                        if (ticket == null || ticket.tRoomInfo == null || ticket.tRoomInfo.tBaseInfo == null || ticket.tChannelInfo == null)
                            return null;
                        msg.TicketMsg = new TMsgTicket()
                        {
                            iStatus = ticket.iStatus,
                            lRoomId = ticket.tRoomInfo.tBaseInfo.lRoomId,
                            sRoomName = ticket.tRoomInfo.tBaseInfo.sRoomName,
                            sRoomImage = ticket.tRoomInfo.tBaseInfo.sRoomImage,
                            sRoomDesc = ticket.tRoomInfo.tBaseInfo.sDesc,
                            lTotalMember = ticket.tRoomInfo.lTotalMember,
                            sOwnerAvastar = ticket.tRoomInfo.tBaseInfo.sOwnerAvatar,
                            sShareCode = ticket.sShareCode,
                            lChannelID = ticket.tChannelInfo.lChannelId,
                            iChannelType = ticket.tChannelInfo.iChannelType,
                            sChannelName = ticket.tChannelInfo.sChannelName,
                        };
                        break;
                    default:
                        return null;
                }
                return msg;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The quoted message's preview, as the text view fills it when it sends a reply.
        /// </summary>
        public void SetReply(TRoomMsg reply)
        {
            if (reply == null)
                return;
            ReplyMsg = new TReplyMsg();
            ReplyMsg.lMsgId = reply.lMsgId;
            ReplyMsg.iMsgType = reply.iMsgType;
            ReplyMsg.lUid = reply.lUid;
            ReplyMsg.lSendTime = reply.lSendTime;
            ReplyMsg.sNick = reply.sNick;
            if (reply.TextMsg != null)
            {
                ReplyMsg.sContent = reply.TextMsg.sContent;
            }
            else if (reply.ImageMsg != null)
            {
                ReplyMsg.sMediaUrl = reply.ImageMsg.sPicture;
                ReplyMsg.sThumb = reply.ImageMsg.sPicture + "?x-oss-process=image/resize,w_160/quality,q_100";
            }
            else if (reply.VideoMsg != null)
            {
                ReplyMsg.sMediaUrl = reply.VideoMsg.sVideo;
                ReplyMsg.sThumb = reply.VideoMsg.sVideo + "?x-oss-process=video/snapshot,t_1,f_jpg,w_160,m_fast,ar_auto";
            }
            else if (reply.TicketMsg != null)
            {
                // A quoted room card reads as its share code.
                ReplyMsg.iMsgType = (int)TMsgType.Text;
                ReplyMsg.sContent = reply.TicketMsg.sShareCode;
            }
        }
    }

    /// <summary>
    /// The message a reply quotes; TChannelText.TextServiceInstance.ReplyMsg is the reply being
    /// written (AllDataVM.ReplyingMsg).
    /// </summary>
    public class TReplyMsg : ViewModelBase
    {
        private long _lRoomId;
        private long _lChannelId;
        private long _lMsgId;
        private long _lUid;
        private long _lSendTime;
        private string _sNick = "";
        private string _sContent = "";
        private string _sThumb = "";
        private string _sMediaUrl = "";
        private int _iMsgType;

        public long lRoomId { get => _lRoomId; set => SetProperty(ref _lRoomId, value); }
        public long lChannelId { get => _lChannelId; set => SetProperty(ref _lChannelId, value); }
        public long lMsgId { get => _lMsgId; set => SetProperty(ref _lMsgId, value); }
        public long lUid { get => _lUid; set => SetProperty(ref _lUid, value); }
        public long lSendTime { get => _lSendTime; set => SetProperty(ref _lSendTime, value); }
        public string sNick { get => _sNick; set => SetProperty(ref _sNick, value); }
        public string sContent { get => _sContent; set => SetProperty(ref _sContent, value); }
        public string sThumb { get => _sThumb; set => SetProperty(ref _sThumb, value); }
        public string sMediaUrl { get => _sMediaUrl; set => SetProperty(ref _sMediaUrl, value); }
        public int iMsgType { get => _iMsgType; set => SetProperty(ref _iMsgType, value); }

        /// <summary>
        /// No reply pending: every field back to its start value.
        /// </summary>
        public void ClearReply()
        {
            lRoomId = 0;
            lChannelId = 0;
            lMsgId = 0;
            lUid = 0;
            lSendTime = 0;
            sNick = "";
            sContent = "";
            sThumb = "";
            sMediaUrl = "";
            iMsgType = 0;
        }
    }
}
