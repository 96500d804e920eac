/*
 * Defines request, response and notice messages for rooms, channels, posts, friends and storage
 * tokens. Each is a sealed JceStruct that moves its fields to and from a Jce stream by numeric
 * tag. WriteTo emits every property under a fixed tag. ReadFrom reads the same tags back and keeps
 * the current value when a tag is missing. Display prints each field under its name. Every Req
 * type puts a UserId at tag 0, and several Rsp types carry only an int code at tag 0 and a string
 * at tag 1. The tag numbers are the wire contract, so WriteTo and ReadFrom must agree with each
 * other and with whatever peer decodes them.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

#pragma warning disable 1591

namespace LORREVIA
{
    /// <summary>
    /// Reply for a comment deletion with two fields: an int result code under tag 0 and a text
    /// message under tag 1. DeletePostRsp, DismissRoomRsp, EditRoomRsp and ExitMediaChannelRsp use
    /// exactly the same layout, so any change here should be mirrored there if they are meant to
    /// stay interchangeable on the wire.
    /// </summary>
    public sealed class DeleteCommentRsp : JceStruct
    {
        public int iRetCode
        {
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

        public string sErrMsg
        {
            get { return _sErrMsg; }
            set { _sErrMsg = value; }
        }

        /// <summary>
        /// Fields are written in ascending tag order, 0 then 1. The tag passed to each Write call,
        /// not the call order, is what the reader matches on.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
        }

        /// <summary>
        /// Each Read gets the property's current value as the fallback, and false marks the tag as
        /// optional. For a stream holding only tag 0 with value 5, the result is iRetCode = 5 and
        /// sErrMsg keeps its "" default.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
        }

        /// <summary>
        /// A JceDisplayer is wrapped around the caller's builder at the given nesting level, and
        /// each field is appended with its name as the label, in the same order as the tags.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.iRetCode, "iRetCode");
            lb.Display(this.sErrMsg, "sErrMsg");
        }
        private int _iRetCode;
        /// <summary>
        /// Starting at "" instead of null means a fresh object, or one read from a stream without
        /// tag 1, exposes an empty message rather than a null reference.
        /// </summary>
        private string _sErrMsg = "";
    }
    /// <summary>
    /// Notice made of three longs under tags 0, 1 and 2, with no strings or nested structs. Any id
    /// missing from the stream stays at the C# default of 0.
    /// </summary>
    public sealed class DeletePostNotice : JceStruct
    {
        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lChannelId
        {
            get { return _lChannelId; }
            set { _lChannelId = value; }
        }

        public long lPostId
        {
            get { return _lPostId; }
            set { _lPostId = value; }
        }

        /// <summary>
        /// Room, channel and post ids go out under tags 0, 1 and 2 respectively.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.lPostId, 2);
        }

        /// <summary>
        /// Reads the three ids back by the same tags. An absent tag leaves that id at its existing
        /// value, which is 0 on a new instance.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            this.lPostId = _is.Read(this.lPostId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lChannelId, "lChannelId");
            lb.Display(this.lPostId, "lPostId");
        }
        private long _lRoomId;
        private long _lChannelId;
        private long _lPostId;
    }
    /// <summary>
    /// Request carrying the caller's UserId at tag 0 followed by the room, channel and post ids at
    /// tags 1 to 3. The ids sit one tag higher than in DeletePostNotice, where lRoomId is tag 0, so
    /// the two layouts cannot be decoded with each other's tags.
    /// </summary>
    public sealed class DeletePostReq : JceStruct
    {
        /// <summary>
        /// Auto-property with no initializer, so tId is null until a caller assigns it or ReadFrom
        /// fills it.
        /// </summary>
        public UserId tId { get; set; }

        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lChannelId
        {
            get { return _lChannelId; }
            set { _lChannelId = value; }
        }

        public long lPostId
        {
            get { return _lPostId; }
            set { _lPostId = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            // The cast makes overload resolution pick the Write overload that takes a JceStruct,
            // so the UserId is written as a nested struct under tag 0 rather than through another
            // overload.
            _os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.lPostId, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // The value passed in serves as the fallback when tag 0 is absent.
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.lPostId = _is.Read(this.lPostId, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lChannelId, "lChannelId");
            lb.Display(this.lPostId, "lPostId");
        }
        private long _lRoomId;
        private long _lChannelId;
        private long _lPostId;
    }
    /// <summary>
    /// Post-deletion reply with the same two-field layout as DeleteCommentRsp: int code at tag 0,
    /// message string at tag 1 with a "" default.
    /// </summary>
    public sealed class DeletePostRsp : JceStruct
    {
        public int iRetCode
        {
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

        public string sErrMsg
        {
            get { return _sErrMsg; }
            set { _sErrMsg = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.iRetCode, "iRetCode");
            lb.Display(this.sErrMsg, "sErrMsg");
        }
        private int _iRetCode;
        private string _sErrMsg = "";
    }
    /// <summary>
    /// Notice holding the room id at tag 0, the operating user's id at tag 1 and the room name at
    /// tag 2. In ExitRoomNotice the same lOperateUid name is written at tag 3, so the tag layouts
    /// of the two notices differ.
    /// </summary>
    public sealed class DismissRoomNotice : JceStruct
    {
        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lOperateUid
        {
            get { return _lOperateUid; }
            set { _lOperateUid = value; }
        }

        public string sRoomName
        {
            get { return _sRoomName; }
            set { _sRoomName = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lOperateUid, 1);
            // The room name is the only string in this notice and goes last, under tag 2.
            _os.Write(this.sRoomName, 2, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lOperateUid = _is.Read(this.lOperateUid, 1, false);
            // If tag 2 is absent, sRoomName keeps its "" initializer rather than becoming null.
            this.sRoomName = _is.Read(this.sRoomName, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lOperateUid, "lOperateUid");
            lb.Display(this.sRoomName, "sRoomName");
        }
        private long _lRoomId;
        private long _lOperateUid;
        private string _sRoomName = "";
    }
    /// <summary>
    /// Two-field request: the caller's UserId at tag 0 and the target room id at tag 1.
    /// </summary>
    public sealed class DismissRoomReq : JceStruct
    {
        public UserId tId { get; set; }

        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
            lb.Display(this.lRoomId, "lRoomId");
        }
        private long _lRoomId;
    }
    /// <summary>
    /// Same layout as the other plain replies in this namespace: int code at tag 0 and message at
    /// tag 1.
    /// </summary>
    public sealed class DismissRoomRsp : JceStruct
    {
        public int iRetCode
        {
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

        public string sErrMsg
        {
            get { return _sErrMsg; }
            set { _sErrMsg = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.iRetCode, "iRetCode");
            lb.Display(this.sErrMsg, "sErrMsg");
        }
        private int _iRetCode;
        private string _sErrMsg = "";
    }
    /// <summary>
    /// Request that sends the caller, a room id and four strings under tags 2 to 5. All four
    /// strings default to "", so a reader that receives only tags 0 and 1 ends up with empty name,
    /// image, background and description values.
    /// </summary>
    public sealed class EditRoomReq : JceStruct
    {
        public UserId tId { get; set; }

        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public string sRoomName
        {
            get { return _sRoomName; }
            set { _sRoomName = value; }
        }

        public string sRoomImage
        {
            get { return _sRoomImage; }
            set { _sRoomImage = value; }
        }

        public string sBackgroundImage
        {
            get { return _sBackgroundImage; }
            set { _sBackgroundImage = value; }
        }

        public string sDesc
        {
            get { return _sDesc; }
            set { _sDesc = value; }
        }

        /// <summary>
        /// Writes six tags in the order 0 to 5. The nested UserId comes first, then the long, then
        /// the four strings.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.sRoomName, 2, false);
            _os.Write(this.sRoomImage, 3, false);
            _os.Write(this.sBackgroundImage, 4, false);
            _os.Write(this.sDesc, 5, false);
        }

        /// <summary>
        /// Mirrors WriteTo tag for tag. Any string tag missing from the stream leaves that property
        /// as it was before the call, "" on a new instance.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.sRoomName = _is.Read(this.sRoomName, 2, false);
            this.sRoomImage = _is.Read(this.sRoomImage, 3, false);
            this.sBackgroundImage = _is.Read(this.sBackgroundImage, 4, false);
            this.sDesc = _is.Read(this.sDesc, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.sRoomName, "sRoomName");
            lb.Display(this.sRoomImage, "sRoomImage");
            lb.Display(this.sBackgroundImage, "sBackgroundImage");
            lb.Display(this.sDesc, "sDesc");
        }
        private long _lRoomId;
        private string _sRoomName = "";
        private string _sRoomImage = "";
        private string _sBackgroundImage = "";
        private string _sDesc = "";
    }
    /// <summary>
    /// Room-edit reply using the shared code and message layout under tags 0 and 1.
    /// </summary>
    public sealed class EditRoomRsp : JceStruct
    {
        public int iRetCode
        {
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

        public string sErrMsg
        {
            get { return _sErrMsg; }
            set { _sErrMsg = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.iRetCode, "iRetCode");
            lb.Display(this.sErrMsg, "sErrMsg");
        }
        private int _iRetCode;
        private string _sErrMsg = "";
    }
    /// <summary>
    /// Notice with three longs under tags 0 to 2 and a string under tag 4. Tag 3 is skipped in both
    /// WriteTo and ReadFrom.
    /// </summary>
    public sealed class ExitMediaChannelNotice : JceStruct
    {
        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lChannelId
        {
            get { return _lChannelId; }
            set { _lChannelId = value; }
        }

        public long lUid
        {
            get { return _lUid; }
            set { _lUid = value; }
        }

        public string sNotice
        {
            get { return _sNotice; }
            set { _sNotice = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.lUid, 2);
            // sNotice is tagged 4, not 3. For lRoomId = 1, lChannelId = 2, lUid = 7 and sNotice =
            // "x", the stream carries tags 0, 1, 2 and 4, and a reader looking for tag 3 would not
            // find it.
            _os.Write(this.sNotice, 4, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            this.lUid = _is.Read(this.lUid, 2, false);
            // Reads tag 4 to match WriteTo. Changing either side alone would leave sNotice at its
            // "" default on the receiving end.
            this.sNotice = _is.Read(this.sNotice, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lChannelId, "lChannelId");
            lb.Display(this.lUid, "lUid");
            lb.Display(this.sNotice, "sNotice");
        }
        private long _lRoomId;
        private long _lChannelId;
        private long _lUid;
        private string _sNotice = "";
    }
    /// <summary>
    /// Request naming the caller at tag 0, the room at tag 1 and the channel at tag 2.
    /// GetChannelBaseInfoReq uses the same three-tag layout.
    /// </summary>
    public sealed class ExitMediaChannelReq : JceStruct
    {
        public UserId tId { get; set; }

        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lChannelId
        {
            get { return _lChannelId; }
            set { _lChannelId = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lChannelId, "lChannelId");
        }
        private long _lRoomId;
        private long _lChannelId;
    }
    /// <summary>
    /// Reply sharing the code-at-0, message-at-1 layout of the other plain responses.
    /// </summary>
    public sealed class ExitMediaChannelRsp : JceStruct
    {
        public int iRetCode
        {
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

        public string sErrMsg
        {
            get { return _sErrMsg; }
            set { _sErrMsg = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.iRetCode, "iRetCode");
            lb.Display(this.sErrMsg, "sErrMsg");
        }
        private int _iRetCode;
        private string _sErrMsg = "";
    }
    /// <summary>
    /// Notice with lRoomId at tag 0, lUid at tag 1, sRoomName at tag 2 and lOperateUid at tag 3.
    /// Declaration order matches tag order, so the string sits between the longs on the wire.
    /// </summary>
    public sealed class ExitRoomNotice : JceStruct
    {
        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lUid
        {
            get { return _lUid; }
            set { _lUid = value; }
        }

        public string sRoomName
        {
            get { return _sRoomName; }
            set { _sRoomName = value; }
        }

        public long lOperateUid
        {
            get { return _lOperateUid; }
            set { _lOperateUid = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lUid, 1);
            _os.Write(this.sRoomName, 2, false);
            // lOperateUid follows the string under tag 3, unlike DismissRoomNotice, which places
            // it at tag 1.
            _os.Write(this.lOperateUid, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lUid = _is.Read(this.lUid, 1, false);
            this.sRoomName = _is.Read(this.sRoomName, 2, false);
            // With tag 3 absent, lOperateUid keeps its prior value, 0 on a new instance, which
            // cannot be told apart from an explicit 0 in the stream.
            this.lOperateUid = _is.Read(this.lOperateUid, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lUid, "lUid");
            lb.Display(this.sRoomName, "sRoomName");
            lb.Display(this.lOperateUid, "lOperateUid");
        }
        private long _lRoomId;
        private long _lUid;
        private string _sRoomName = "";
        private long _lOperateUid;
    }
    /// <summary>
    /// Notice with an int at tag 0 and two nested FriendInfo structs at tags 1 and 2. What each
    /// iType value means is not decided here; the int is carried as is.
    /// </summary>
    public sealed class FriendChangeNotice : JceStruct
    {
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        /// <summary>
        /// Both FriendInfo auto-properties start as null. Each Read gets the current reference as
        /// its fallback.
        /// </summary>
        public FriendInfo tFromUser { get; set; }

        public FriendInfo tToUser { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iType, 0);
            // Both FriendInfo values are cast so they go through the JceStruct Write overload,
            // each nested under its own tag.
            _os.Write((JceStruct)this.tFromUser, 1);
            _os.Write((JceStruct)this.tToUser, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iType = _is.Read(this.iType, 0, false);
            // Reads the two nested structs by tags 1 and 2. The existing references serve as
            // fallbacks when those tags are missing.
            this.tFromUser = _is.Read(this.tFromUser, 1, false);
            this.tToUser = _is.Read(this.tToUser, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.iType, "iType");
            lb.Display(this.tFromUser, "tFromUser");
            lb.Display(this.tToUser, "tToUser");
        }
        private int _iType;
    }
    /// <summary>
    /// Notice pairing a user id at tag 0 with a nested FriendRequestInfo at tag 1. tRequestInfo
    /// starts as null until set or read.
    /// </summary>
    public sealed class FriendRequestChangeNotice : JceStruct
    {
        public long lUid
        {
            get { return _lUid; }
            set { _lUid = value; }
        }

        public FriendRequestInfo tRequestInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write((JceStruct)this.tRequestInfo, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.tRequestInfo = _is.Read(this.tRequestInfo, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lUid, "lUid");
            lb.Display(this.tRequestInfo, "tRequestInfo");
        }
        private long _lUid;
    }
    /// <summary>
    /// Notice with two user ids at tags 0 and 1 and three strings at tags 2 to 4. Each string
    /// defaults to "", so missing tags yield empty text rather than null.
    /// </summary>
    public sealed class FriendRequestNotice : JceStruct
    {
        public long lFromUid
        {
            get { return _lFromUid; }
            set { _lFromUid = value; }
        }

        public long lToUid
        {
            get { return _lToUid; }
            set { _lToUid = value; }
        }

        public string sMessage
        {
            get { return _sMessage; }
            set { _sMessage = value; }
        }

        public string sNickname
        {
            get { return _sNickname; }
            set { _sNickname = value; }
        }

        public string sAvatar
        {
            get { return _sAvatar; }
            set { _sAvatar = value; }
        }

        /// <summary>
        /// Writes the two longs first, then the message, nickname and avatar strings, under tags 2,
        /// 3 and 4 respectively.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lFromUid, 0);
            _os.Write(this.lToUid, 1);
            _os.Write(this.sMessage, 2, false);
            _os.Write(this.sNickname, 3, false);
            _os.Write(this.sAvatar, 4, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lFromUid = _is.Read(this.lFromUid, 0, false);
            this.lToUid = _is.Read(this.lToUid, 1, false);
            this.sMessage = _is.Read(this.sMessage, 2, false);
            this.sNickname = _is.Read(this.sNickname, 3, false);
            this.sAvatar = _is.Read(this.sAvatar, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lFromUid, "lFromUid");
            lb.Display(this.lToUid, "lToUid");
            lb.Display(this.sMessage, "sMessage");
            lb.Display(this.sNickname, "sNickname");
            lb.Display(this.sAvatar, "sAvatar");
        }
        private long _lFromUid;
        private long _lToUid;
        private string _sMessage = "";
        private string _sNickname = "";
        private string _sAvatar = "";
    }
    /// <summary>
    /// Three-field request: the caller's UserId at tag 0, the room id at tag 1 and the channel id
    /// at tag 2.
    /// </summary>
    public sealed class GetChannelBaseInfoReq : JceStruct
    {
        public UserId tId { get; set; }

        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public long lChannelId
        {
            get { return _lChannelId; }
            set { _lChannelId = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
            lb.Display(this.lRoomId, "lRoomId");
            lb.Display(this.lChannelId, "lChannelId");
        }
        private long _lRoomId;
        private long _lChannelId;
    }
    /// <summary>
    /// Reply whose only content is a nested ChannelBaseInfo at tag 0. It carries no result code,
    /// and tInfo is null until assigned or read.
    /// </summary>
    public sealed class GetChannelBaseInfoRsp : JceStruct
    {
        public ChannelBaseInfo tInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            // The cast routes tInfo through the JceStruct overload so it is written as a nested
            // struct under tag 0.
            _os.Write((JceStruct)this.tInfo, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tInfo = _is.Read(this.tInfo, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tInfo, "tInfo");
        }
    }
    /// <summary>
    /// Request consisting only of the caller's UserId under tag 0.
    /// </summary>
    public sealed class GetCollectMessageReq : JceStruct
    {
        public UserId tId { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
        }
    }
    /// <summary>
    /// Reply whose single field is a list of CollectionMessage items under tag 0. vMsg has no
    /// initializer, so it is null on a new instance.
    /// </summary>
    public sealed class GetCollectMessageRsp : JceStruct
    {
        public List<CollectionMessage> vMsg { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            // Casting to object makes the compiler pick the Write overload that takes object
            // rather than a typed one.
            _os.Write((object)this.vMsg, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // The current list value serves as the fallback when tag 0 is absent.
            this.vMsg = _is.Read(this.vMsg, 0, false);
        }

        /// <summary>
        /// The list is handed to the displayer as one labelled field, under the name vMsg.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.vMsg, "vMsg");
        }
    }
    /// <summary>
    /// Request holding only the caller's UserId at tag 0.
    /// </summary>
    public sealed class GetOssTokenReq : JceStruct
    {
        public UserId tId { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
        }
    }
    /// <summary>
    /// Reply with seven fields under tags 0 to 6. There are six strings defaulting to "" and a
    /// single int, iExpireSecond, placed at tag 5 between sEndpoint and sInternalDomain.
    /// </summary>
    public sealed class GetOssTokenRsp : JceStruct
    {
        public string sBucket
        {
            get { return _sBucket; }
            set { _sBucket = value; }
        }

        public string sAccessKeyId
        {
            get { return _sAccessKeyId; }
            set { _sAccessKeyId = value; }
        }

        public string sAccessKeySecret
        {
            get { return _sAccessKeySecret; }
            set { _sAccessKeySecret = value; }
        }

        public string sSecurityToken
        {
            get { return _sSecurityToken; }
            set { _sSecurityToken = value; }
        }

        public string sEndpoint
        {
            get { return _sEndpoint; }
            set { _sEndpoint = value; }
        }

        public int iExpireSecond
        {
            get { return _iExpireSecond; }
            set { _iExpireSecond = value; }
        }

        public string sInternalDomain
        {
            get { return _sInternalDomain; }
            set { _sInternalDomain = value; }
        }

        /// <summary>
        /// Writes the strings at tags 0 to 4, the int at tag 5 and the last string at tag 6. The
        /// reader must keep that exact mapping.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.sBucket, 0, false);
            _os.Write(this.sAccessKeyId, 1, false);
            _os.Write(this.sAccessKeySecret, 2, false);
            _os.Write(this.sSecurityToken, 3, false);
            _os.Write(this.sEndpoint, 4, false);
            _os.Write(this.iExpireSecond, 5);
            _os.Write(this.sInternalDomain, 6, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.sBucket = _is.Read(this.sBucket, 0, false);
            this.sAccessKeyId = _is.Read(this.sAccessKeyId, 1, false);
            this.sAccessKeySecret = _is.Read(this.sAccessKeySecret, 2, false);
            this.sSecurityToken = _is.Read(this.sSecurityToken, 3, false);
            this.sEndpoint = _is.Read(this.sEndpoint, 4, false);
            // iExpireSecond is read from tag 5 and stays 0 on a new instance when that tag is
            // absent.
            this.iExpireSecond = _is.Read(this.iExpireSecond, 5, false);
            this.sInternalDomain = _is.Read(this.sInternalDomain, 6, false);
        }

        /// <summary>
        /// Every one of the seven fields is appended by name, in tag order.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.sBucket, "sBucket");
            lb.Display(this.sAccessKeyId, "sAccessKeyId");
            lb.Display(this.sAccessKeySecret, "sAccessKeySecret");
            lb.Display(this.sSecurityToken, "sSecurityToken");
            lb.Display(this.sEndpoint, "sEndpoint");
            lb.Display(this.iExpireSecond, "iExpireSecond");
            lb.Display(this.sInternalDomain, "sInternalDomain");
        }
        private string _sBucket = "";
        private string _sAccessKeyId = "";
        private string _sAccessKeySecret = "";
        private string _sSecurityToken = "";
        private string _sEndpoint = "";
        private int _iExpireSecond;
        private string _sInternalDomain = "";
    }
    /// <summary>
    /// Request holding only the caller's UserId at tag 0.
    /// </summary>
    public sealed class GetPresenterRoomListReq : JceStruct
    {
        public UserId tId { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
        }
    }
    /// <summary>
    /// Reply carrying a list of RoomDetailInfo under tag 0 and nothing else. vRoomInfo starts as
    /// null.
    /// </summary>
    public sealed class GetPresenterRoomListRsp : JceStruct
    {
        public List<RoomDetailInfo> vRoomInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            // The object cast sends the list through the general Write overload under tag 0, as
            // GetCollectMessageRsp does.
            _os.Write((object)this.vRoomInfo, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // The current list reference, null on a new instance, is the fallback when tag 0 is
            // missing.
            this.vRoomInfo = _is.Read(this.vRoomInfo, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.vRoomInfo, "vRoomInfo");
        }
    }
    /// <summary>
    /// Request with the caller's UserId at tag 0 and the long lPid at tag 1.
    /// </summary>
    public sealed class GetPresenterRoomReq : JceStruct
    {
        public UserId tId { get; set; }

        public long lPid
        {
            get { return _lPid; }
            set { _lPid = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lPid, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lPid = _is.Read(this.lPid, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.tId, "tId");
            lb.Display(this.lPid, "lPid");
        }
        private long _lPid;
    }
    /// <summary>
    /// Reply with a single long, lRoomId, at tag 1. No field uses tag 0, so a peer writing the room
    /// id under tag 0 would leave lRoomId at 0 here.
    /// </summary>
    public sealed class GetPresenterRoomRsp : JceStruct
    {
        public long lRoomId
        {
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            // lRoomId is written under tag 1, which ReadFrom must match.
            _os.Write(this.lRoomId, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // Reads tag 1 only. Without that tag, lRoomId keeps its current value, 0 on a new
            // instance.
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer lb = new JceDisplayer(_os, _level);
            lb.Display(this.lRoomId, "lRoomId");
        }
        private long _lRoomId;
    }

}
#pragma warning restore 1591
