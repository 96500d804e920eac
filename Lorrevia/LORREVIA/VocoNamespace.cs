/*
 * Holds tagged wire structures, each derived from JceStruct. Every class keeps its fields behind
 * get/set properties. WriteTo puts each field into a JceOutputStream under a fixed numeric tag,
 * and ReadFrom reads the same tags back from a JceInputStream with the required flag false. The
 * tag numbers are the contract between sender and receiver, so WriteTo and ReadFrom in one class
 * must agree field for field. Several structures nest: UserId, UserInfo, PostData and CommentData
 * appear inside requests and replies.
 */
using System.Text;
using Wup.Jce;
using System.Collections.Generic;

namespace LORREVIA
{
    /// <summary>
    /// Reply holding only a result code and a message, at tags 0 and 1.
    /// </summary>
    public sealed class OnMediaChannelHeartbeatRsq : JceStruct
    {
        /// <summary>
        /// Backing fields start at 0 or the empty string, so an instance written before any setter
        /// runs still sends defined values, never a null string.
        /// </summary>
        private int _iRetCode = 0;
        /// <summary>
        /// 必选返回码，0为成功
        /// </summary>
        public int iRetCode{
            get => _iRetCode;
            set => _iRetCode = value;
        }
        private string _sErrMsg= "";
        /// <summary>
        /// 可选返回码描述
        /// </summary>
        public string sErrMsg{
            get => _sErrMsg;
            set => _sErrMsg = value;
        }
        /// <summary>
        /// The code goes under tag 0 and the message under tag 1; these numbers must match ReadFrom
        /// below, or values land in the wrong field or fall back to their prior value.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1);
		}

		/// <summary>
		/// Reads the tags in the same ascending order WriteTo used them; with required false, a
		/// stream lacking a tag does not stop the read.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			// The current value is passed both as the type hint and as the fallback when tag 0 is
			// absent.
			this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
		}

        /// <summary>
        /// Wraps the caller's StringBuilder and nesting level in a JceDisplayer and appends one
        /// labelled entry per field; the label strings play no part in serialization.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iRetCode, "iRetCode");
          _ds.Display(this.sErrMsg, "sErrMsg");
        }
    }
    /// <summary>
    /// 频道里的Post数据
    /// </summary>
    public sealed class PostData : JceStruct
    {
        /// <summary>
        /// Tags in this class run 0 to 2 and then 4 to 12, so tag 3 is neither written nor read
        /// here.
        /// </summary>
        private long _lPostId = 0;
        /// <summary>
        /// PostId，唯一
        /// </summary>
        public long lPostId{
            get => _lPostId;
            set => _lPostId = value;
        }
        private long _lSendUid = 0;
        /// <summary>
        /// 发送者uid
        /// </summary>
        public long lSendUid{
            get => _lSendUid;
            set => _lSendUid = value;
        }
        /// <summary>
        /// 文本内容,utf-8 编码
        /// </summary>
        public List<byte> vContent{get; set;}
        /// <summary>
        /// 插入的图片
        /// </summary>
        public List<string> vImage{get; set;}
        /// <summary>
        /// 插入的视频
        /// </summary>
        public List<string> vVideo{get; set;}
        private long _lSendTime = 0;
        /// <summary>
        /// post发布时间
        /// </summary>
        public long lSendTime{
            get => _lSendTime;
            set => _lSendTime = value;
        }
        private int _iStatus = 0;
        /// <summary>
        /// post状态，0-正常，
        /// </summary>
        public int iStatus{
            get => _iStatus;
            set => _iStatus = value;
        }
        private int _iShareCount = 0;
        /// <summary>
        /// post分享数
        /// </summary>
        public int iShareCount{
            get => _iShareCount;
            set => _iShareCount = value;
        }
        private int _iCommentCount = 0;
        /// <summary>
        /// post评论数
        /// </summary>
        public int iCommentCount{
            get => _iCommentCount;
            set => _iCommentCount = value;
        }
        private int _iLikeCount = 0;
        /// <summary>
        /// 点赞数
        /// </summary>
        public int iLikeCount{
            get => _iLikeCount;
            set => _iLikeCount = value;
        }
        private int _iMyLike = 0;
        /// <summary>
        /// 用户是否点赞，1-是，0-否
        /// </summary>
        public int iMyLike{
            get => _iMyLike;
            set => _iMyLike = value;
        }
        private string _sCover= "";
        /// <summary>
        /// post封面内容,utf-8 编码,存储的是 JSON 字符串
        /// </summary>
        public string sCover{
            get => _sCover;
            set => _sCover = value;
        }
        /// <summary>
        /// Writes twelve fields. Example: a post with lPostId 7 and iLikeCount 2 goes out with tag
        /// 0 holding 7 and tag 10 holding 2, and the other tags hold whatever the properties
        /// currently hold.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.lPostId, 0);
            _os.Write(this.lSendUid, 1);
            // vContent, vImage and vVideo are auto-properties with no initializer, so they are
            // null on a fresh instance until a caller assigns them or ReadFrom fills them; WriteTo
            // sees that state if nothing was set.
            _os.Write(this.vContent, 2);
            // vImage uses tag 4, not 3. A field added later needs a number unused in both WriteTo
            // and ReadFrom, and both methods must be changed together.
            _os.Write(this.vImage, 4);
            _os.Write(this.vVideo, 5);
            _os.Write(this.lSendTime, 6);
            _os.Write(this.iStatus, 7);
            _os.Write(this.iShareCount, 8);
            _os.Write(this.iCommentCount, 9);
            _os.Write(this.iLikeCount, 10);
            _os.Write(this.iMyLike, 11);
            _os.Write(this.sCover, 12);
		}

		/// <summary>
		/// Reads back the same twelve tags. Each assignment starts from the property's current
		/// value, so reusing an instance keeps its old values for any tag missing from the new
		/// stream.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.lPostId = _is.Read(this.lPostId, 0, false);
            this.lSendUid = _is.Read(this.lSendUid, 1, false);
            // The content arrives as a List<byte>, not a string, so the caller must decode it
            // before showing or comparing it as text.
            this.vContent = _is.Read(this.vContent, 2, false);
            this.vImage = _is.Read(this.vImage, 4, false);
            this.vVideo = _is.Read(this.vVideo, 5, false);
            this.lSendTime = _is.Read(this.lSendTime, 6, false);
            this.iStatus = _is.Read(this.iStatus, 7, false);
            this.iShareCount = _is.Read(this.iShareCount, 8, false);
            this.iCommentCount = _is.Read(this.iCommentCount, 9, false);
            this.iLikeCount = _is.Read(this.iLikeCount, 10, false);
            this.iMyLike = _is.Read(this.iMyLike, 11, false);
            this.sCover = _is.Read(this.sCover, 12, false);
		}

        /// <summary>
        /// Labels match the property names one to one, so the dump lines up with the tag list in
        /// WriteTo.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.lPostId, "lPostId");
          _ds.Display(this.lSendUid, "lSendUid");
          _ds.Display(this.vContent, "vContent");
          _ds.Display(this.vImage, "vImage");
          _ds.Display(this.vVideo, "vVideo");
          _ds.Display(this.lSendTime, "lSendTime");
          _ds.Display(this.iStatus, "iStatus");
          _ds.Display(this.iShareCount, "iShareCount");
          _ds.Display(this.iCommentCount, "iCommentCount");
          _ds.Display(this.iLikeCount, "iLikeCount");
          _ds.Display(this.iMyLike, "iMyLike");
          _ds.Display(this.sCover, "sCover");
        }
    }
    /// <summary>
    /// Request for one page of comments under a post. It names a room, a channel and a post, plus a
    /// cursor and a count, at tags 0 to 5 with no gaps.
    /// </summary>
    public sealed class QueryCommentReq : JceStruct
    {
        /// <summary>
        /// tId has no initializer, so it is null on a fresh instance, and WriteTo passes whatever
        /// it holds to the stream.
        /// </summary>
        public UserId tId{get; set;}
        private long _lRoomId = 0;
        /// <summary>
        /// 房间Id
        /// </summary>
        public long lRoomId{
            get => _lRoomId;
            set => _lRoomId = value;
        }
        private long _lChannelId = 0;
        /// <summary>
        /// 频道Id
        /// </summary>
        public long lChannelId{
            get => _lChannelId;
            set => _lChannelId = value;
        }
        private long _lPostId = 0;
        /// <summary>
        /// post_id
        /// </summary>
        public long lPostId{
            get => _lPostId;
            set => _lPostId = value;
        }
        /// <summary>
        /// The cursor is sent exactly as set; nothing in this class ties it to
        /// QueryCommentRsp.lCommentCursor, so the caller carries that value from one page to the
        /// next.
        /// </summary>
        private long _lCommentCursor = 0;
        /// <summary>
        /// 游标
        /// </summary>
        public long lCommentCursor{
            get => _lCommentCursor;
            set => _lCommentCursor = value;
        }
        private long _lPageCount = 0;
        /// <summary>
        /// 拉取条数
        /// </summary>
        public long lPageCount{
            get => _lPageCount;
            set => _lPageCount = value;
        }
        public override void WriteTo(JceOutputStream _os)
		{
			// The cast to JceStruct selects the stream's struct overload of Write at compile time,
			// so UserId is encoded as a nested struct under tag 0.
			_os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.lPostId, 3);
            _os.Write(this.lCommentCursor, 4);
            _os.Write(this.lPageCount, 5);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// The explicit type argument tells Read which struct type to build for tag 0; the
			// current tId, null on a fresh instance, is passed as the existing value.
			this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.lPostId = _is.Read(this.lPostId, 3, false);
            this.lCommentCursor = _is.Read(this.lCommentCursor, 4, false);
            this.lPageCount = _is.Read(this.lPageCount, 5, false);
		}

        /// <summary>
        /// Entries appear in tag order, with the nested UserId first.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.tId, "tId");
          _ds.Display(this.lRoomId, "lRoomId");
          _ds.Display(this.lChannelId, "lChannelId");
          _ds.Display(this.lPostId, "lPostId");
          _ds.Display(this.lCommentCursor, "lCommentCursor");
          _ds.Display(this.lPageCount, "lPageCount");
        }
    }
    /// <summary>
    /// Comment page reply: status, a CommentData list, the next cursor, an end flag, per-uid
    /// nickname and avatar maps, and a total count, at tags 0 to 7.
    /// </summary>
    public sealed class QueryCommentRsp : JceStruct
    {
        private int _iRetCode = 0;
        /// <summary>
        /// 结果码,0成功
        /// </summary>
        public int iRetCode{
            get => _iRetCode;
            set => _iRetCode = value;
        }
        private string _sErrMsg= "";
        /// <summary>
        /// 结果码信息
        /// </summary>
        public string sErrMsg{
            get => _sErrMsg;
            set => _sErrMsg = value;
        }
        /// <summary>
        /// vComment, mpNickname and mpAvatar start null. If tags 2, 5 or 6 are missing from the
        /// input they stay null, so callers should check before iterating.
        /// </summary>
        public List<CommentData> vComment{get; set;}
        private long _lCommentCursor = 0;
        /// <summary>
        /// 评论拉取结果返回的游标
        /// </summary>
        public long lCommentCursor{
            get => _lCommentCursor;
            set => _lCommentCursor = value;
        }
        private int _iEndFlag = 0;
        /// <summary>
        /// 是否已经拉取完，1-拉取完，0-未拉取完
        /// </summary>
        public int iEndFlag{
            get => _iEndFlag;
            set => _iEndFlag = value;
        }
        /// <summary>
        /// key为uid，value为userinfo中的nickname。NickName不一定有，拉取失败时，只返回uid，不返回该字段的value值
        /// </summary>
        public Dictionary<long, string> mpNickname{get; set;}
        /// <summary>
        /// key为uid，value为userinfo中的avatar。Avatar不一定有，拉取失败时，只返回uid，不返回该字段的value值
        /// </summary>
        public Dictionary<long, string> mpAvatar{get; set;}
        private long _lCommentCount = 0;
        /// <summary>
        /// 总评论数
        /// </summary>
        public long lCommentCount{
            get => _lCommentCount;
            set => _lCommentCount = value;
        }
        /// <summary>
        /// Eight fields, tags 0 to 7 in order. Each list or map is written whole under one tag;
        /// both maps use long uid keys and string values.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1);
            _os.Write(this.vComment, 2);
            _os.Write(this.lCommentCursor, 3);
            _os.Write(this.iEndFlag, 4);
            _os.Write(this.mpNickname, 5);
            _os.Write(this.mpAvatar, 6);
            _os.Write(this.lCommentCount, 7);
		}

		/// <summary>
		/// Example: a reply carrying only tags 0, 2 and 3 leaves iEndFlag and lCommentCount at 0 on
		/// a fresh instance, so a 0 here can mean either a missing tag or a real zero.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
            this.vComment = _is.Read(this.vComment, 2, false);
            this.lCommentCursor = _is.Read(this.lCommentCursor, 3, false);
            this.iEndFlag = _is.Read(this.iEndFlag, 4, false);
            this.mpNickname = _is.Read(this.mpNickname, 5, false);
            this.mpAvatar = _is.Read(this.mpAvatar, 6, false);
            this.lCommentCount = _is.Read(this.lCommentCount, 7, false);
		}

        /// <summary>
        /// Lists and maps are handed to the displayer as single labelled entries, in tag order.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iRetCode, "iRetCode");
          _ds.Display(this.sErrMsg, "sErrMsg");
          _ds.Display(this.vComment, "vComment");
          _ds.Display(this.lCommentCursor, "lCommentCursor");
          _ds.Display(this.iEndFlag, "iEndFlag");
          _ds.Display(this.mpNickname, "mpNickname");
          _ds.Display(this.mpAvatar, "mpAvatar");
          _ds.Display(this.lCommentCount, "lCommentCount");
        }
    }
    /// <summary>
    /// Post page request laid out like QueryCommentReq but without a post id, so the cursor moves
    /// to tag 3 and the count to tag 4.
    /// </summary>
    public sealed class QueryPostReq : JceStruct
    {
        public UserId tId{get; set;}
        private long _lRoomId = 0;
        /// <summary>
        /// 房间Id
        /// </summary>
        public long lRoomId{
            get => _lRoomId;
            set => _lRoomId = value;
        }
        private long _lChannelId = 0;
        /// <summary>
        /// 频道Id
        /// </summary>
        public long lChannelId{
            get => _lChannelId;
            set => _lChannelId = value;
        }
        private long _lPostCursor = 0;
        /// <summary>
        /// 游标
        /// </summary>
        public long lPostCursor{
            get => _lPostCursor;
            set => _lPostCursor = value;
        }
        private long _lPageCount = 0;
        /// <summary>
        /// 页数
        /// </summary>
        public long lPageCount{
            get => _lPageCount;
            set => _lPageCount = value;
        }
        /// <summary>
        /// Tag 3 here is the post cursor, while in QueryCommentReq tag 3 is the post id; the two
        /// classes share field names but not numbering.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.lPostCursor, 3);
            _os.Write(this.lPageCount, 4);
		}

		/// <summary>
		/// Must stay in step with WriteTo above: tId at 0, room 1, channel 2, cursor 3, count 4.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.lPostCursor = _is.Read(this.lPostCursor, 3, false);
            this.lPageCount = _is.Read(this.lPageCount, 4, false);
		}

        /// <summary>
        /// Same five entries as WriteTo, in the same order.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.tId, "tId");
          _ds.Display(this.lRoomId, "lRoomId");
          _ds.Display(this.lChannelId, "lChannelId");
          _ds.Display(this.lPostCursor, "lPostCursor");
          _ds.Display(this.lPageCount, "lPageCount");
        }
    }
    /// <summary>
    /// Post page reply. Unlike the comment reply, it has a UserInfo map at tag 7 and no total
    /// count.
    /// </summary>
    public sealed class QueryPostRsp : JceStruct
    {
        private int _iRetCode = 0;
        /// <summary>
        /// 结果码,0成功
        /// </summary>
        public int iRetCode{
            get => _iRetCode;
            set => _iRetCode = value;
        }
        private string _sErrMsg= "";
        /// <summary>
        /// 结果码信息
        /// </summary>
        public string sErrMsg{
            get => _sErrMsg;
            set => _sErrMsg = value;
        }
        /// <summary>
        /// Each item is a PostData, so that class's tag layout, including its unused tag 3, applies
        /// inside the list at tag 2.
        /// </summary>
        public List<PostData> vPost{get; set;}
        private long _lPostCursor = 0;
        /// <summary>
        /// post拉取结果返回的游标
        /// </summary>
        public long lPostCursor{
            get => _lPostCursor;
            set => _lPostCursor = value;
        }
        private int _iEndFlag = 0;
        /// <summary>
        /// 是否已经拉取完，1-拉取完，0-未拉取完
        /// </summary>
        public int iEndFlag{
            get => _iEndFlag;
            set => _iEndFlag = value;
        }
        /// <summary>
        /// key为uid，value为userinfo中的nickname。NickName不一定有，拉取失败时，只返回uid，不返回该字段的value值
        /// </summary>
        public Dictionary<long, string> mpNickname{get; set;}
        /// <summary>
        /// key为uid，value为userinfo中的avatar。Avatar不一定有，拉取失败时，只返回uid，不返回该字段的value值
        /// </summary>
        public Dictionary<long, string> mpAvatar{get; set;}
        /// <summary>
        /// key为uid，value为拉取的UserInfo
        /// </summary>
        public Dictionary<long, UserInfo> mpUserInfo{get; set;}
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1);
            _os.Write(this.vPost, 2);
            _os.Write(this.lPostCursor, 3);
            _os.Write(this.iEndFlag, 4);
            _os.Write(this.mpNickname, 5);
            _os.Write(this.mpAvatar, 6);
            // mpUserInfo maps a long uid to a nested UserInfo struct. The nickname and avatar maps
            // travel beside it at tags 5 and 6, so one uid can appear in all three maps.
            _os.Write(this.mpUserInfo, 7);
		}

		/// <summary>
		/// Reads tags 0 to 7 to match WriteTo; on a fresh instance the list and the three maps stay
		/// null when their tags are missing.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
            this.vPost = _is.Read(this.vPost, 2, false);
            this.lPostCursor = _is.Read(this.lPostCursor, 3, false);
            this.iEndFlag = _is.Read(this.iEndFlag, 4, false);
            this.mpNickname = _is.Read(this.mpNickname, 5, false);
            this.mpAvatar = _is.Read(this.mpAvatar, 6, false);
            this.mpUserInfo = _is.Read(this.mpUserInfo, 7, false);
		}

        /// <summary>
        /// Eight entries in tag order, the UserInfo map last.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iRetCode, "iRetCode");
          _ds.Display(this.sErrMsg, "sErrMsg");
          _ds.Display(this.vPost, "vPost");
          _ds.Display(this.lPostCursor, "lPostCursor");
          _ds.Display(this.iEndFlag, "iEndFlag");
          _ds.Display(this.mpNickname, "mpNickname");
          _ds.Display(this.mpAvatar, "mpAvatar");
          _ds.Display(this.mpUserInfo, "mpUserInfo");
        }
    }
    /// <summary>
    /// Four-field record: id, nickname, avatar and score at tags 0 to 3. It has no list or nested
    /// struct, so every field has a non-null default.
    /// </summary>
    public sealed class RecommendPresenterInfo : JceStruct
    {
        private long _lPid = 0;
        /// <summary>
        /// 主播Pid
        /// </summary>
        public long lPid{
            get => _lPid;
            set => _lPid = value;
        }
        private string _sNickName= "";
        /// <summary>
        /// 主播昵称
        /// </summary>
        public string sNickName{
            get => _sNickName;
            set => _sNickName = value;
        }
        private string _sAvatar= "";
        /// <summary>
        /// 主播头像
        /// </summary>
        public string sAvatar{
            get => _sAvatar;
            set => _sAvatar = value;
        }
        private long _lRoomScore = 0;
        /// <summary>
        /// 该直播间的直播间分数，由supershow实时回调，（只有直播才推送）
        /// </summary>
        public long lRoomScore{
            get => _lRoomScore;
            set => _lRoomScore = value;
        }
        /// <summary>
        /// A long id at 0, two strings at 1 and 2, and a long score at 3.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.lPid, 0);
            _os.Write(this.sNickName, 1);
            _os.Write(this.sAvatar, 2);
            _os.Write(this.lRoomScore, 3);
		}

		/// <summary>
		/// Reads the same four tags; a missing score keeps its prior value, 0 on a fresh instance.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.lPid = _is.Read(this.lPid, 0, false);
            this.sNickName = _is.Read(this.sNickName, 1, false);
            this.sAvatar = _is.Read(this.sAvatar, 2, false);
            this.lRoomScore = _is.Read(this.lRoomScore, 3, false);
		}

        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.lPid, "lPid");
          _ds.Display(this.sNickName, "sNickName");
          _ds.Display(this.sAvatar, "sAvatar");
          _ds.Display(this.lRoomScore, "lRoomScore");
        }
    }
    /// <summary>
    /// Batch request with a list type in iBlackType, the uids in vUid and a room id. The class
    /// checks none of these values, so an unknown iBlackType or an empty vUid is sent as is.
    /// </summary>
    public sealed class ReleaseBlackListBatchReq : JceStruct
    {
        public UserId tId{get; set;}
        private int _iBlackType = 0;
        /// <summary>
        /// 0:全部黑名单，1：聊天黑名单，2：直播黑名单，3：文游黑名单，4：派对黑名单
        /// </summary>
        public int iBlackType{
            get => _iBlackType;
            set => _iBlackType = value;
        }
        /// <summary>
        /// vUid has no initializer and is null until assigned; duplicate uids are kept because it
        /// is a List&lt;long&gt;, not a set.
        /// </summary>
        public List<long> vUid{get; set;}
        private long _lRoomId = 0;
        /// <summary>
        /// 房间ID（目前直播、文游用到）
        /// </summary>
        public long lRoomId{
            get => _lRoomId;
            set => _lRoomId = value;
        }
        /// <summary>
        /// Tags in order: user id 0, type 1, uid list 2, room id 3.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write((JceStruct)this.tId, 0);
            _os.Write(this.iBlackType, 1);
            _os.Write(this.vUid, 2);
            _os.Write(this.lRoomId, 3);
		}

		/// <summary>
		/// Reads the same four tags; the UserId type is named explicitly because the property may
		/// still be null.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.iBlackType = _is.Read(this.iBlackType, 1, false);
            this.vUid = _is.Read(this.vUid, 2, false);
            this.lRoomId = _is.Read(this.lRoomId, 3, false);
		}

        /// <summary>
        /// Four entries in tag order.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.tId, "tId");
          _ds.Display(this.iBlackType, "iBlackType");
          _ds.Display(this.vUid, "vUid");
          _ds.Display(this.lRoomId, "lRoomId");
        }
    }
    /// <summary>
    /// Status-only reply with the same two-tag layout as OnMediaChannelHeartbeatRsq: an int code at
    /// 0 and a string message at 1.
    /// </summary>
    public sealed class ReleaseBlackListBatchRsp : JceStruct
    {
        private int _iRetCode = 0;
        /// <summary>
        /// 0:成功，其他失败
        /// </summary>
        public int iRetCode{
            get => _iRetCode;
            set => _iRetCode = value;
        }
        private string _sErrMsg= "";
        /// <summary>
        /// 返回错误信息，用ErrMsg记录
        /// </summary>
        public string sErrMsg{
            get => _sErrMsg;
            set => _sErrMsg = value;
        }
        /// <summary>
        /// The message sits at tag 1, as in the other two-field replies.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
		}

        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iRetCode, "iRetCode");
          _ds.Display(this.sErrMsg, "sErrMsg");
        }
    }
    /// <summary>
    /// Report request with thirteen tags, 0 to 12. Ids default to 0 and sContent to the empty
    /// string, and WriteTo calls Write for every field, so ids the caller never set still go out as
    /// 0.
    /// </summary>
    public sealed class ReportContentReq : JceStruct
    {
        public UserId tId{get; set;}
        private long _lRoomId = 0;
        /// <summary>
        /// 房间Id，不传为0
        /// </summary>
        public long lRoomId{
            get => _lRoomId;
            set => _lRoomId = value;
        }
        private long _lChannelId = 0;
        /// <summary>
        /// 频道Id，不传为0
        /// </summary>
        public long lChannelId{
            get => _lChannelId;
            set => _lChannelId = value;
        }
        private long _lMsgId = 0;
        /// <summary>
        /// 聊天消息Id，不传为0
        /// </summary>
        public long lMsgId{
            get => _lMsgId;
            set => _lMsgId = value;
        }
        private long _lPostId = 0;
        /// <summary>
        /// 频道PostId，不传为0
        /// </summary>
        public long lPostId{
            get => _lPostId;
            set => _lPostId = value;
        }
        private long _lCommentId = 0;
        /// <summary>
        /// 频道评论Id，不传为0
        /// </summary>
        public long lCommentId{
            get => _lCommentId;
            set => _lCommentId = value;
        }
        private string _sContent= "";
        /// <summary>
        /// 被举报的文本内容，不传为""
        /// </summary>
        public string sContent{
            get => _sContent;
            set => _sContent = value;
        }
        private int _iReportType = 0;
        /// <summary>
        /// 举报类型，1：聊天室；2：派对；3：直播间；4：语聊房间；5：用户；6：频道Post；
        /// 7：频道评论Post；
        /// 8：RTMP反外挂；
        /// 9：聊天消息不合法但不符合以上场景；10：语聊房间；11：文游房间
        /// </summary>
        public int iReportType{
            get => _iReportType;
            set => _iReportType = value;
        }
        private int _iReportReason = 0;
        /// <summary>
        /// 举报原因，2、3、4（派对、直播间、语聊房间）时查看枚举值定义的枚举
        /// </summary>
        public int iReportReason{
            get => _iReportReason;
            set => _iReportReason = value;
        }
        /// <summary>
        /// 举报视频时，传视频url和播放进度时间戳，key为视频url，vlaue为现在播放的时间戳
        /// </summary>
        public Dictionary<string, long> mpVideoPlayTime{get; set;}
        private long _lUid = 0;
        /// <summary>
        /// 被举报的用户ID
        /// </summary>
        public long lUid{
            get => _lUid;
            set => _lUid = value;
        }
        private int _iMsgType = 0;
        /// <summary>
        /// 聊天消息类型（当被举报类型为聊天消息时，必传）
        /// </summary>
        public int iMsgType{
            get => _iMsgType;
            set => _iMsgType = value;
        }
        /// <summary>
        /// vContent at tag 12 is a byte list separate from the sContent string at tag 6; WriteTo
        /// sends both, and neither is derived from the other here.
        /// </summary>
        public List<byte> vContent{get; set;}
        /// <summary>
        /// Example: a report with lPostId 42 and iReportType 6 puts 42 under tag 4 and 6 under tag
        /// 7, while tags 3 and 5 carry 0 if lMsgId and lCommentId were never set.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write((JceStruct)this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.lMsgId, 3);
            _os.Write(this.lPostId, 4);
            _os.Write(this.lCommentId, 5);
            _os.Write(this.sContent, 6);
            _os.Write(this.iReportType, 7);
            _os.Write(this.iReportReason, 8);
            _os.Write(this.mpVideoPlayTime, 9);
            _os.Write(this.lUid, 10);
            _os.Write(this.iMsgType, 11);
            _os.Write(this.vContent, 12);
		}

		/// <summary>
		/// Reads all thirteen tags; on a fresh instance mpVideoPlayTime and vContent stay null when
		/// tags 9 and 12 are missing.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.lMsgId = _is.Read(this.lMsgId, 3, false);
            this.lPostId = _is.Read(this.lPostId, 4, false);
            this.lCommentId = _is.Read(this.lCommentId, 5, false);
            this.sContent = _is.Read(this.sContent, 6, false);
            this.iReportType = _is.Read(this.iReportType, 7, false);
            this.iReportReason = _is.Read(this.iReportReason, 8, false);
            this.mpVideoPlayTime = _is.Read(this.mpVideoPlayTime, 9, false);
            this.lUid = _is.Read(this.lUid, 10, false);
            this.iMsgType = _is.Read(this.iMsgType, 11, false);
            this.vContent = _is.Read(this.vContent, 12, false);
		}

        /// <summary>
        /// Thirteen entries in tag order, ending with the raw byte list.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.tId, "tId");
          _ds.Display(this.lRoomId, "lRoomId");
          _ds.Display(this.lChannelId, "lChannelId");
          _ds.Display(this.lMsgId, "lMsgId");
          _ds.Display(this.lPostId, "lPostId");
          _ds.Display(this.lCommentId, "lCommentId");
          _ds.Display(this.sContent, "sContent");
          _ds.Display(this.iReportType, "iReportType");
          _ds.Display(this.iReportReason, "iReportReason");
          _ds.Display(this.mpVideoPlayTime, "mpVideoPlayTime");
          _ds.Display(this.lUid, "lUid");
          _ds.Display(this.iMsgType, "iMsgType");
          _ds.Display(this.vContent, "vContent");
        }
    }
    /// <summary>
    /// Two-tag reply whose message property is named sMsg rather than sErrMsg, but it sits at tag 1
    /// like the other replies' message field.
    /// </summary>
    public sealed class ReportContentRsp : JceStruct
    {
        private int _iRetCode = 0;
        /// <summary>
        /// 返回码
        /// </summary>
        public int iRetCode{
            get => _iRetCode;
            set => _iRetCode = value;
        }
        private string _sMsg= "";
        /// <summary>
        /// 返回描述
        /// </summary>
        public string sMsg{
            get => _sMsg;
            set => _sMsg = value;
        }
        /// <summary>
        /// The code goes at tag 0 and the message at tag 1.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iRetCode, 0);
            _os.Write(this.sMsg, 1);
		}

		/// <summary>
		/// Mirrors WriteTo; a reply lacking tag 1 keeps the empty default message on a fresh
		/// instance.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sMsg = _is.Read(this.sMsg, 1, false);
		}

        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iRetCode, "iRetCode");
          _ds.Display(this.sMsg, "sMsg");
        }
    }
    /// <summary>
    /// Pairs a reason code at tag 0 with its description at tag 1; any int is stored, with no check
    /// against the listed codes.
    /// </summary>
    public sealed class ReportReason : JceStruct
    {
        private int _iReportReason = 0;
        /// <summary>
        /// 举报原因，10001色情低俗，10002攻击他人，10003广告及垃圾消息，10004非正能量，10005未成年直播，
        /// 10006政治敏感，
        /// 10007封面图涉及引导点击，
        /// 10008标题党，
        /// 10009疑似诈骗，
        /// 10010侵权（视频分享也走这）
        /// </summary>
        public int iReportReason{
            get => _iReportReason;
            set => _iReportReason = value;
        }
        private string _sReasonDesc= "";
        /// <summary>
        /// 举报原因描述
        /// </summary>
        public string sReasonDesc{
            get => _sReasonDesc;
            set => _sReasonDesc = value;
        }
        /// <summary>
        /// The code is written first, then the text.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iReportReason, 0);
            _os.Write(this.sReasonDesc, 1);
		}

		/// <summary>
		/// Reads both tags; the description stays empty on a fresh instance if tag 1 is missing.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.iReportReason = _is.Read(this.iReportReason, 0, false);
            this.sReasonDesc = _is.Read(this.sReasonDesc, 1, false);
		}

        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iReportReason, "iReportReason");
          _ds.Display(this.sReasonDesc, "sReasonDesc");
        }
    }
    /// <summary>
    /// One user entry: id, nickname and avatar at tags 0 to 2. Nothing is nested, so all three
    /// fields have non-null defaults.
    /// </summary>
    public sealed class RoomBlackListUser : JceStruct
    {
        private long _lUid = 0;
        /// <summary>
        /// 用户Uid
        /// </summary>
        public long lUid{
            get => _lUid;
            set => _lUid = value;
        }
        private string _sNickname= "";
        /// <summary>
        /// 昵称
        /// </summary>
        public string sNickname{
            get => _sNickname;
            set => _sNickname = value;
        }
        private string _sAvatar= "";
        /// <summary>
        /// 头像
        /// </summary>
        public string sAvatar{
            get => _sAvatar;
            set => _sAvatar = value;
        }
        /// <summary>
        /// Tag 0 holds the uid, 1 the nickname, 2 the avatar.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.lUid, 0);
            _os.Write(this.sNickname, 1);
            _os.Write(this.sAvatar, 2);
		}

		/// <summary>
		/// Reads the same three tags in the same order.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.lUid = _is.Read(this.lUid, 0, false);
            this.sNickname = _is.Read(this.sNickname, 1, false);
            this.sAvatar = _is.Read(this.sAvatar, 2, false);
		}

        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.lUid, "lUid");
          _ds.Display(this.sNickname, "sNickname");
          _ds.Display(this.sAvatar, "sAvatar");
        }
    }
    /// <summary>
    /// Label record with a type code at tag 0, its description at 1 and a creation kind at 2;
    /// iCreateType values other than the documented 1 and 2 pass through unchanged.
    /// </summary>
    public sealed class RoomLabel : JceStruct
    {
        private int _iType = 0;
        /// <summary>
        /// 类型
        /// </summary>
        public int iType{
            get => _iType;
            set => _iType = value;
        }
        private string _sDesc= "";
        /// <summary>
        /// 类型描述
        /// </summary>
        public string sDesc{
            get => _sDesc;
            set => _sDesc = value;
        }
        private int _iCreateType = 0;
        /// <summary>
        /// 1.运营推荐 2.原始类型
        /// </summary>
        public int iCreateType{
            get => _iCreateType;
            set => _iCreateType = value;
        }
        /// <summary>
        /// Three fields in tag order; nothing here relates iType to sDesc.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iType, 0);
            _os.Write(this.sDesc, 1);
            _os.Write(this.iCreateType, 2);
		}

		/// <summary>
		/// Mirrors WriteTo; missing tags keep their prior values.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.iType = _is.Read(this.iType, 0, false);
            this.sDesc = _is.Read(this.sDesc, 1, false);
            this.iCreateType = _is.Read(this.iCreateType, 2, false);
		}

        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.iType, "iType");
          _ds.Display(this.sDesc, "sDesc");
          _ds.Display(this.iCreateType, "iCreateType");
        }
    }
    /// <summary>
    /// Notice about one room member: role, nickname and avatar as flat fields at tags 2 to 4, and
    /// an optional UserInfo struct at tag 5 for further detail.
    /// </summary>
    public sealed class RoomMemberInfoChangeNotice : JceStruct
    {
        private long _lRoomId = 0;
        /// <summary>
        /// 房间id
        /// </summary>
        public long lRoomId{
            get => _lRoomId;
            set => _lRoomId = value;
        }
        private long _lUid = 0;
        /// <summary>
        /// 变动成员id
        /// </summary>
        public long lUid{
            get => _lUid;
            set => _lUid = value;
        }
        private int _iRole = 0;
        /// <summary>
        /// 角色变动//上麦=1//下麦=2//主持人=3
        /// </summary>
        public int iRole{
            get => _iRole;
            set => _iRole = value;
        }
        private string _sNickname= "";
        /// <summary>
        /// 昵称变动
        /// </summary>
        public string sNickname{
            get => _sNickname;
            set => _sNickname = value;
        }
        private string _sAvatar= "";
        /// <summary>
        /// 头像变动
        /// </summary>
        public string sAvatar{
            get => _sAvatar;
            set => _sAvatar = value;
        }
        /// <summary>
        /// 其它信息由userinfo按需补充
        /// </summary>
        public UserInfo tUserInfo{get; set;}
        /// <summary>
        /// Flat fields go first and the nested UserInfo last; tUserInfo is cast to JceStruct, as
        /// UserId is elsewhere, so the struct overload of Write is chosen.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.lRoomId, 0);
            _os.Write(this.lUid, 1);
            _os.Write(this.iRole, 2);
            _os.Write(this.sNickname, 3);
            _os.Write(this.sAvatar, 4);
            _os.Write((JceStruct)this.tUserInfo, 5);
		}

		/// <summary>
		/// Mirrors WriteTo tag for tag. tUserInfo stays null on a fresh instance when tag 5 is
		/// missing, so readers of the notice must handle a missing UserInfo.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lUid = _is.Read(this.lUid, 1, false);
            this.iRole = _is.Read(this.iRole, 2, false);
            this.sNickname = _is.Read(this.sNickname, 3, false);
            this.sAvatar = _is.Read(this.sAvatar, 4, false);
            // Read<UserInfo> names the struct type for tag 5, the same pattern the requests use
            // for UserId at tag 0.
            this.tUserInfo = _is.Read<UserInfo>(this.tUserInfo, 5, false);
		}

        /// <summary>
        /// Six entries in tag order, ending with the nested UserInfo.
        /// </summary>
        public override void Display(StringBuilder _os, int _level) 
        {
          JceDisplayer _ds = new JceDisplayer(_os, _level);
          _ds.Display(this.lRoomId, "lRoomId");
          _ds.Display(this.lUid, "lUid");
          _ds.Display(this.iRole, "iRole");
          _ds.Display(this.sNickname, "sNickname");
          _ds.Display(this.sAvatar, "sAvatar");
          _ds.Display(this.tUserInfo, "tUserInfo");
        }
    }
}
