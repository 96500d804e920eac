/*
 * Defines message types that the Wup.Jce library turns into tagged binary form and back: requests
 * and replies for searching rooms, posting, commenting, liking, sending temporary messages,
 * changing a user setting and switching media channel, plus notices and a room ticket record. Each
 * class lists its fields as properties. WriteTo sends them in ascending tag order, ReadFrom reads
 * the same tags back into the properties, and Display prints them under their names. Every request
 * type carries a UserId at tag 0, and every reply except SearchRoomRsp opens with a return code at
 * tag 0 and an error message at tag 1. The classes share no state, and the tag numbers form the
 * contract with the peer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    /// <summary>
    /// Notice that carries no UserId and starts with the room id at tag 0. Its tags run 0 to 4 and
    /// then jump to 6 for tUserInfo, so tag 5 is unused in this class. A new field must take a tag
    /// that WriteTo, ReadFrom and the peer all agree on.
    /// </summary>
    public sealed class RoomMemberRoleChangeNotice : JceStruct
    {
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        /// <summary>
        /// Value-type and string backing fields start at 0 or an empty string, so an instance that
        /// is written before anything is set sends those values and not nulls.
        /// </summary>
        private long _lRoomId = 0;
        public long lUid { get { return _lUid; } set { _lUid = value; } }
        private long _lUid = 0;
        public int iRole { get { return _iRole; } set { _iRole = value; } }
        private int _iRole = 0;
        public string sNickname { get { return _sNickname; } set { _sNickname = value; } }
        private string _sNickname = "";
        public string sAvatar { get { return _sAvatar; } set { _sAvatar = value; } }
        private string _sAvatar = "";
        /// <summary>
        /// Auto-property with no initializer, so it holds null until it is assigned or filled by
        /// ReadFrom.
        /// </summary>
        public UserInfo tUserInfo { get; set; }

        /// <summary>
        /// Writes each field under the tag ReadFrom uses for it. Changing a tag in only one of the
        /// two methods makes the field arrive in the wrong property or not at all.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(lRoomId, 0);
            _os.Write(lUid, 1);
            _os.Write(iRole, 2);
            _os.Write(sNickname, 3, false);
            _os.Write(sAvatar, 4, false);
            // Tag 6 here must match tag 6 in ReadFrom. Putting tUserInfo at 5, as
            // TemporaryMessageNotice does, would break decoding with any peer built for 6.
            _os.Write(tUserInfo, 6);
        }

        /// <summary>
        /// Each Read gets the property's current value and a false flag. The fields are read in the
        /// same tag order WriteTo used.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            lRoomId = _is.Read(lRoomId, 0, false);
            lUid = _is.Read(lUid, 1, false);
            iRole = _is.Read(iRole, 2, false);
            sNickname = _is.Read(sNickname, 3, false);
            sAvatar = _is.Read(sAvatar, 4, false);
            tUserInfo = _is.Read(tUserInfo, 6, false);
        }

        /// <summary>
        /// The labels are string literals, so renaming a property leaves the printed name unchanged
        /// unless the literal is edited too.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lUid, "lUid");
            _ds.Display(iRole, "iRole");
            _ds.Display(sNickname, "sNickname");
            _ds.Display(sAvatar, "sAvatar");
            _ds.Display(tUserInfo, "tUserInfo");
        }

    }
    /// <summary>
    /// Three long ids at tags 0, 1 and 2, room then channel then message, with no user or text
    /// fields.
    /// </summary>
    public sealed class RoomMessageWithdrawNotice : JceStruct
    {
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public long lMsgId { get { return _lMsgId; } set { _lMsgId = value; } }
        private long _lMsgId = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            // The order matches ReadFrom: room at 0, channel at 1, message id at 2. For example,
            // room 7, channel 3 and message 900 go out as tag 0 = 7, tag 1 = 3 and tag 2 = 900.
            _os.Write(lRoomId, 0);
            _os.Write(lChannelId, 1);
            _os.Write(lMsgId, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            lRoomId = _is.Read(lRoomId, 0, false);
            lChannelId = _is.Read(lChannelId, 1, false);
            lMsgId = _is.Read(lMsgId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(lMsgId, "lMsgId");
        }

    }
    /// <summary>
    /// Record whose first field is a string at tag 0 and not an id. It nests a RoomDetailInfo at
    /// tag 2 and a ChannelBaseInfo at tag 3, both null on a fresh instance.
    /// </summary>
    public sealed class RoomTicketInfo : JceStruct
    {
        public string sShareCode { get { return _sShareCode; } set { _sShareCode = value; } }
        private string _sShareCode = "";
        public int iStatus { get { return _iStatus; } set { _iStatus = value; } }
        private int _iStatus = 0;
        public RoomDetailInfo tRoomInfo { get; set; }
        public ChannelBaseInfo tChannelInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(sShareCode, 0, false);
            // The int status sits at tag 1, between the share code and the two nested structs.
            _os.Write(iStatus, 1);
            _os.Write(tRoomInfo, 2);
            _os.Write(tChannelInfo, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            sShareCode = _is.Read(sShareCode, 0, false);
            iStatus = _is.Read(iStatus, 1, false);
            // Nested structs are read through their own ReadFrom, so their tags are counted inside
            // them and do not clash with tags 2 and 3 here.
            tRoomInfo = _is.Read(tRoomInfo, 2, false);
            tChannelInfo = _is.Read(tChannelInfo, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(sShareCode, "sShareCode");
            _ds.Display(iStatus, "iStatus");
            _ds.Display(tRoomInfo, "tRoomInfo");
            _ds.Display(tChannelInfo, "tChannelInfo");
        }

    }
    /// <summary>
    /// Search request. The caller's UserId is at tag 0, the search text at 1 and an int label type
    /// at 2.
    /// </summary>
    public sealed class SearchRoomReq : JceStruct
    {
        public UserId tId { get; set; }
        public string sSearch { get { return _sSearch; } set { _sSearch = value; } }
        private string _sSearch = "";
        public int iLabelType { get { return _iLabelType; } set { _iLabelType = value; } }
        private int _iLabelType = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            // The string goes out at tag 1 with the same extra false argument every string write
            // in this file uses.
            _os.Write(sSearch, 1, false);
            _os.Write(iLabelType, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            sSearch = _is.Read(sSearch, 1, false);
            iLabelType = _is.Read(iLabelType, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(sSearch, "sSearch");
            _ds.Display(iLabelType, "iLabelType");
        }

    }
    /// <summary>
    /// The only reply here without a return code or error message. Its single field, the list of
    /// RoomDetailInfo, sits at tag 0, where the other replies keep iRetCode.
    /// </summary>
    public sealed class SearchRoomRsp : JceStruct
    {
        public List<RoomDetailInfo> vRoom { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            // The cast to object routes the list through the stream's general write overload
            // rather than a typed one. ReadFrom reads it back as List<RoomDetailInfo>.
            _os.Write((object)vRoom, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // vRoom has no initializer, so on a fresh instance the value passed in to Read is
            // null.
            vRoom = _is.Read(vRoom, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(vRoom, "vRoom");
        }

    }
    /// <summary>
    /// Comment request. UserId at 0, then room, channel and post ids at 1 to 3, the content as a
    /// byte list at 4, and the reply-to uid at 5.
    /// </summary>
    public sealed class SendCommentReq : JceStruct
    {
        public UserId tId { get; set; }
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public long lPostId { get { return _lPostId; } set { _lPostId = value; } }
        private long _lPostId = 0;
        /// <summary>
        /// Content travels as a list of bytes and not as a string, so any text encoding is decided
        /// by the code that fills and reads it.
        /// </summary>
        public List<byte> vContent { get; set; }
        public long lReplyUid { get { return _lReplyUid; } set { _lReplyUid = value; } }
        private long _lReplyUid = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(lRoomId, 1);
            _os.Write(lChannelId, 2);
            _os.Write(lPostId, 3);
            // Unlike the lists in SearchRoomRsp and SendPostReq, vContent is passed without a
            // cast, so the compiler picks whichever Write overload best matches List<byte>.
            _os.Write(vContent, 4);
            // lReplyUid comes last at tag 5. An unset value goes out as 0 from the field's
            // default.
            _os.Write(lReplyUid, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            lRoomId = _is.Read(lRoomId, 1, false);
            lChannelId = _is.Read(lChannelId, 2, false);
            lPostId = _is.Read(lPostId, 3, false);
            vContent = _is.Read(vContent, 4, false);
            lReplyUid = _is.Read(lReplyUid, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(lPostId, "lPostId");
            _ds.Display(vContent, "vContent");
            _ds.Display(lReplyUid, "lReplyUid");
        }

    }
    /// <summary>
    /// Reply to SendCommentReq. The code and message at 0 and 1 are followed by the new comment's
    /// id at 2 and a long send time at 3.
    /// </summary>
    public sealed class SendCommentRsp : JceStruct
    {
        public int iRetCode { get { return _iRetCode; } set { _iRetCode = value; } }
        private int _iRetCode = 0;
        public string sErrMsg { get { return _sErrMsg; } set { _sErrMsg = value; } }
        private string _sErrMsg = "";
        public long lCommentId { get { return _lCommentId; } set { _lCommentId = value; } }
        private long _lCommentId = 0;
        public long lSendTime { get { return _lSendTime; } set { _lSendTime = value; } }
        private long _lSendTime = 0;

        /// <summary>
        /// Tags 2 and 3 are both long, so swapping them in only one method would still decode
        /// without error but put the values in the wrong properties.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iRetCode, 0);
            _os.Write(sErrMsg, 1, false);
            _os.Write(lCommentId, 2);
            _os.Write(lSendTime, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            iRetCode = _is.Read(iRetCode, 0, false);
            sErrMsg = _is.Read(sErrMsg, 1, false);
            lCommentId = _is.Read(lCommentId, 2, false);
            lSendTime = _is.Read(lSendTime, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(sErrMsg, "sErrMsg");
            _ds.Display(lCommentId, "lCommentId");
            _ds.Display(lSendTime, "lSendTime");
        }

    }
    /// <summary>
    /// Like request that carries both a post id at tag 3 and a comment id at tag 4, followed by an
    /// int operation type at tag 5. All ids default to 0 when left unset.
    /// </summary>
    public sealed class SendLikeReq : JceStruct
    {
        public UserId tId { get; set; }
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public long lPostId { get { return _lPostId; } set { _lPostId = value; } }
        private long _lPostId = 0;
        public long lCommentId { get { return _lCommentId; } set { _lCommentId = value; } }
        private long _lCommentId = 0;
        public int iOpType { get { return _iOpType; } set { _iOpType = value; } }
        private int _iOpType = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            // Same tag order as ReadFrom: UserId 0, room 1, channel 2, post 3, comment 4,
            // operation type 5.
            _os.Write(tId, 0);
            _os.Write(lRoomId, 1);
            _os.Write(lChannelId, 2);
            _os.Write(lPostId, 3);
            _os.Write(lCommentId, 4);
            _os.Write(iOpType, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            lRoomId = _is.Read(lRoomId, 1, false);
            lChannelId = _is.Read(lChannelId, 2, false);
            lPostId = _is.Read(lPostId, 3, false);
            lCommentId = _is.Read(lCommentId, 4, false);
            iOpType = _is.Read(iOpType, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(lPostId, "lPostId");
            _ds.Display(lCommentId, "lCommentId");
            _ds.Display(iOpType, "iOpType");
        }

    }
    /// <summary>
    /// Smallest reply layout here: only the return code at tag 0 and the error message at tag 1.
    /// </summary>
    public sealed class SendLikeRsp : JceStruct
    {
        public int iRetCode { get { return _iRetCode; } set { _iRetCode = value; } }
        private int _iRetCode = 0;
        public string sErrMsg { get { return _sErrMsg; } set { _sErrMsg = value; } }
        private string _sErrMsg = "";

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iRetCode, 0);
            _os.Write(sErrMsg, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            iRetCode = _is.Read(iRetCode, 0, false);
            sErrMsg = _is.Read(sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(sErrMsg, "sErrMsg");
        }

    }
    /// <summary>
    /// Post request with seven fields on tags 0 to 6. The byte-list content is at 3, two string
    /// lists at 4 and 5, and a map from string to long at 6. The four collection properties start
    /// out null.
    /// </summary>
    public sealed class SendPostReq : JceStruct
    {
        public UserId tId { get; set; }
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public List<byte> vContent { get; set; }
        public List<string> vImage { get; set; }
        public List<string> vVideo { get; set; }
        /// <summary>
        /// Keyed by string with long values. The same type must be kept for the IDictionary write
        /// and the typed read to line up.
        /// </summary>
        public Dictionary<string, long> mpVideoPlayTime { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(lRoomId, 1);
            _os.Write(lChannelId, 2);
            // Written without a cast, as in SendCommentReq and SendTemporaryMessageReq, unlike the
            // object and IDictionary casts on the next three fields.
            _os.Write(vContent, 3);
            // The lists go out as object and the map as IDictionary, so the stream picks its
            // container encoding. On read they come back as the concrete generic types, so
            // element types must stay string, string and long.
            _os.Write((object)vImage, 4);
            _os.Write((object)vVideo, 5);
            _os.Write((IDictionary)mpVideoPlayTime, 6);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            lRoomId = _is.Read(lRoomId, 1, false);
            lChannelId = _is.Read(lChannelId, 2, false);
            vContent = _is.Read(vContent, 3, false);
            vImage = _is.Read(vImage, 4, false);
            vVideo = _is.Read(vVideo, 5, false);
            // The map is read back into Dictionary<string, long> at tag 6, the same tag WriteTo
            // sent it under.
            mpVideoPlayTime = _is.Read(mpVideoPlayTime, 6, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(vContent, "vContent");
            _ds.Display(vImage, "vImage");
            _ds.Display(vVideo, "vVideo");
            _ds.Display(mpVideoPlayTime, "mpVideoPlayTime");
        }

    }
    /// <summary>
    /// Reply to SendPostReq. The code and message are followed by the post id at 2, the send time
    /// at 3 and a UserInfo at 4.
    /// </summary>
    public sealed class SendPostRsp : JceStruct
    {
        public int iRetCode { get { return _iRetCode; } set { _iRetCode = value; } }
        private int _iRetCode = 0;
        public string sErrMsg { get { return _sErrMsg; } set { _sErrMsg = value; } }
        private string _sErrMsg = "";
        public long lPostId { get { return _lPostId; } set { _lPostId = value; } }
        private long _lPostId = 0;
        public long lSendTime { get { return _lSendTime; } set { _lSendTime = value; } }
        private long _lSendTime = 0;
        public UserInfo tUserInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iRetCode, 0);
            _os.Write(sErrMsg, 1, false);
            _os.Write(lPostId, 2);
            _os.Write(lSendTime, 3);
            // The nested UserInfo is written last at tag 4. Its own fields are tagged inside it.
            _os.Write(tUserInfo, 4);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            iRetCode = _is.Read(iRetCode, 0, false);
            sErrMsg = _is.Read(sErrMsg, 1, false);
            lPostId = _is.Read(lPostId, 2, false);
            lSendTime = _is.Read(lSendTime, 3, false);
            tUserInfo = _is.Read(tUserInfo, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(sErrMsg, "sErrMsg");
            _ds.Display(lPostId, "lPostId");
            _ds.Display(lSendTime, "lSendTime");
            _ds.Display(tUserInfo, "tUserInfo");
        }

    }
    /// <summary>
    /// Temporary message request. UserId at 0, room and channel at 1 and 2, an int message type at
    /// 3, byte-list content at 4 and a single long at 5.
    /// </summary>
    public sealed class SendTemporaryMessageReq : JceStruct
    {
        public UserId tId { get; set; }
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public int iMsgType { get { return _iMsgType; } set { _iMsgType = value; } }
        private int _iMsgType = 0;
        public List<byte> vContent { get; set; }
        /// <summary>
        /// One long per message, unlike SendPostReq, which keeps a per-key map of longs.
        /// </summary>
        public long lVideoPlayTime { get { return _lVideoPlayTime; } set { _lVideoPlayTime = value; } }
        private long _lVideoPlayTime = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(lRoomId, 1);
            _os.Write(lChannelId, 2);
            // The message type goes out at tag 3, before the content at tag 4, matching ReadFrom.
            _os.Write(iMsgType, 3);
            _os.Write(vContent, 4);
            _os.Write(lVideoPlayTime, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            lRoomId = _is.Read(lRoomId, 1, false);
            lChannelId = _is.Read(lChannelId, 2, false);
            iMsgType = _is.Read(iMsgType, 3, false);
            vContent = _is.Read(vContent, 4, false);
            lVideoPlayTime = _is.Read(lVideoPlayTime, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(iMsgType, "iMsgType");
            _ds.Display(vContent, "vContent");
            _ds.Display(lVideoPlayTime, "lVideoPlayTime");
        }

    }
    /// <summary>
    /// Same tag layout as SendPostRsp, with the message id at tag 2 in place of a post id. It ends
    /// with a UserInfo at tag 4.
    /// </summary>
    public sealed class SendTemporaryMessageRsp : JceStruct
    {
        public int iRetCode { get { return _iRetCode; } set { _iRetCode = value; } }
        private int _iRetCode = 0;
        public string sErrMsg { get { return _sErrMsg; } set { _sErrMsg = value; } }
        private string _sErrMsg = "";
        public long lMsgId { get { return _lMsgId; } set { _lMsgId = value; } }
        private long _lMsgId = 0;
        public long lSendTime { get { return _lSendTime; } set { _lSendTime = value; } }
        private long _lSendTime = 0;
        public UserInfo tUserInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iRetCode, 0);
            _os.Write(sErrMsg, 1, false);
            // The message id is at tag 2 and the send time at tag 3, both long and both 0 unless
            // set.
            _os.Write(lMsgId, 2);
            _os.Write(lSendTime, 3);
            _os.Write(tUserInfo, 4);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            iRetCode = _is.Read(iRetCode, 0, false);
            sErrMsg = _is.Read(sErrMsg, 1, false);
            lMsgId = _is.Read(lMsgId, 2, false);
            lSendTime = _is.Read(lSendTime, 3, false);
            tUserInfo = _is.Read(tUserInfo, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(sErrMsg, "sErrMsg");
            _ds.Display(lMsgId, "lMsgId");
            _ds.Display(lSendTime, "lSendTime");
            _ds.Display(tUserInfo, "tUserInfo");
        }

    }
    /// <summary>
    /// Setting change request. UserId at tag 0, an int setting type at 1 and a long value at 2. The
    /// type name is spelled as declared, and callers must use it in that form.
    /// </summary>
    public sealed class SetUserSettngReq : JceStruct
    {
        public UserId tId { get; set; }
        public int iSettingType { get { return _iSettingType; } set { _iSettingType = value; } }
        private int _iSettingType = 0;
        public long lSettingValue { get { return _lSettingValue; } set { _lSettingValue = value; } }
        private long _lSettingValue = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(iSettingType, 1);
            // The value is a long whatever the setting type, so any narrowing or meaning per type
            // is left to the code that sets and reads it.
            _os.Write(lSettingValue, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            iSettingType = _is.Read(iSettingType, 1, false);
            lSettingValue = _is.Read(lSettingValue, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(iSettingType, "iSettingType");
            _ds.Display(lSettingValue, "lSettingValue");
        }

    }
    /// <summary>
    /// Reply carrying only the return code and error message, the same layout as SendLikeRsp.
    /// </summary>
    public sealed class SetUserSettngRsp : JceStruct
    {
        public int iRetCode { get { return _iRetCode; } set { _iRetCode = value; } }
        private int _iRetCode = 0;
        public string sErrMsg { get { return _sErrMsg; } set { _sErrMsg = value; } }
        private string _sErrMsg = "";

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iRetCode, 0);
            _os.Write(sErrMsg, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            iRetCode = _is.Read(iRetCode, 0, false);
            sErrMsg = _is.Read(sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(sErrMsg, "sErrMsg");
        }

    }
    /// <summary>
    /// Channel switch request. The target room and channel are at tags 1 and 2, and the room and
    /// channel marked "From" are at tags 3 and 4.
    /// </summary>
    public sealed class SwitchMediaChannelReq : JceStruct
    {
        public UserId tId { get; set; }
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public long lFromRoomId { get { return _lFromRoomId; } set { _lFromRoomId = value; } }
        private long _lFromRoomId = 0;
        public long lFromChannelId { get { return _lFromChannelId; } set { _lFromChannelId = value; } }
        private long _lFromChannelId = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            // For example, moving from room 10, channel 2 to room 11, channel 5 writes tag 1 = 11,
            // tag 2 = 5, tag 3 = 10 and tag 4 = 2. Mixing up the two pairs in one method swaps
            // source and target on the other side.
            _os.Write(tId, 0);
            _os.Write(lRoomId, 1);
            _os.Write(lChannelId, 2);
            _os.Write(lFromRoomId, 3);
            _os.Write(lFromChannelId, 4);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            lRoomId = _is.Read(lRoomId, 1, false);
            lChannelId = _is.Read(lChannelId, 2, false);
            lFromRoomId = _is.Read(lFromRoomId, 3, false);
            lFromChannelId = _is.Read(lFromChannelId, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(tId, "tId");
            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(lFromRoomId, "lFromRoomId");
            _ds.Display(lFromChannelId, "lFromChannelId");
        }

    }
    /// <summary>
    /// Reply whose only extra field is a long session id at tag 2, after the code and message.
    /// </summary>
    public sealed class SwitchMediaChannelRsp : JceStruct
    {
        public int iRetCode { get { return _iRetCode; } set { _iRetCode = value; } }
        private int _iRetCode = 0;
        public string sErrMsg { get { return _sErrMsg; } set { _sErrMsg = value; } }
        private string _sErrMsg = "";
        public long lSessionId { get { return _lSessionId; } set { _lSessionId = value; } }
        private long _lSessionId = 0;

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iRetCode, 0);
            _os.Write(sErrMsg, 1, false);
            _os.Write(lSessionId, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            iRetCode = _is.Read(iRetCode, 0, false);
            sErrMsg = _is.Read(sErrMsg, 1, false);
            lSessionId = _is.Read(lSessionId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(sErrMsg, "sErrMsg");
            _ds.Display(lSessionId, "lSessionId");
        }

    }
    /// <summary>
    /// Notice with no UserId that nests a MessageData at tag 2, followed by nickname and avatar
    /// strings at 3 and 4. Here tUserInfo sits at tag 5, not at tag 6 as in
    /// RoomMemberRoleChangeNotice.
    /// </summary>
    public sealed class TemporaryMessageNotice : JceStruct
    {
        public long lRoomId { get { return _lRoomId; } set { _lRoomId = value; } }
        private long _lRoomId = 0;
        public long lChannelId { get { return _lChannelId; } set { _lChannelId = value; } }
        private long _lChannelId = 0;
        public MessageData tMsg { get; set; }
        public string sNickname { get { return _sNickname; } set { _sNickname = value; } }
        private string _sNickname = "";
        public string sAvatar { get { return _sAvatar; } set { _sAvatar = value; } }
        private string _sAvatar = "";
        public UserInfo tUserInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(lRoomId, 0);
            _os.Write(lChannelId, 1);
            // tMsg has no initializer, so it is null until assigned or read.
            _os.Write(tMsg, 2);
            _os.Write(sNickname, 3, false);
            _os.Write(sAvatar, 4, false);
            // Tag 5 is used only by tUserInfo in this class, and ReadFrom reads it back from tag
            // 5.
            _os.Write(tUserInfo, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            lRoomId = _is.Read(lRoomId, 0, false);
            lChannelId = _is.Read(lChannelId, 1, false);
            tMsg = _is.Read(tMsg, 2, false);
            sNickname = _is.Read(sNickname, 3, false);
            sAvatar = _is.Read(sAvatar, 4, false);
            tUserInfo = _is.Read(tUserInfo, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);

            _ds.Display(lRoomId, "lRoomId");
            _ds.Display(lChannelId, "lChannelId");
            _ds.Display(tMsg, "tMsg");
            _ds.Display(sNickname, "sNickname");
            _ds.Display(sAvatar, "sAvatar");
            _ds.Display(tUserInfo, "tUserInfo");
        }

    }
}
