/*
 * Bundles a room, channel and post id with a nested CommentData and three display strings, and
 * carries them over a Jce stream under tags 0 to 6. WriteTo and ReadFrom handle the fields in one
 * order with identical tags, and Display prints them by name. The comment body lives in tComment,
 * whose inner fields use CommentData's own tags 0 to 7 inside this struct's tag 3.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CommunityCommentNotice : JceStruct
    {
        private long _lRoomId;

        public long lRoomId
        {
            get
            {
                return _lRoomId;
            }
            set
            {
                _lRoomId = value;
            }
        }
        private long _lChannelId;

        public long lChannelId
        {
            get
            {
                return _lChannelId;
            }
            set
            {
                _lChannelId = value;
            }
        }
        private long _lPostId;

        public long lPostId
        {
            get
            {
                return _lPostId;
            }
            set
            {
                _lPostId = value;
            }
        }
        /// <summary>
        /// tComment has no initializer, so it is null until it is assigned or read.
        /// </summary>
        public CommentData tComment
        {
            get;
            set;
        }
        /// <summary>
        /// _sNickname, _sAvatar and _sReplyNickname all start as "", so none of the three strings
        /// is null on a new notice.
        /// </summary>
        private string _sNickname = "";

        public string sNickname
        {
            get
            {
                return _sNickname;
            }
            set
            {
                _sNickname = value;
            }
        }
        private string _sAvatar = "";

        public string sAvatar
        {
            get
            {
                return _sAvatar;
            }
            set
            {
                _sAvatar = value;
            }
        }
        private string _sReplyNickname = "";

        public string sReplyNickname
        {
            get
            {
                return _sReplyNickname;
            }
            set
            {
                _sReplyNickname = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.lPostId, 2);
            // tComment is written between the ids and the strings, at tag 3, and ReadFrom takes it
            // from the same tag.
            _os.Write(this.tComment, 3);
            _os.Write(this.sNickname, 4);
            _os.Write(this.sAvatar, 5);
            _os.Write(this.sReplyNickname, 6);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            this.lPostId = _is.Read(this.lPostId, 2, false);
            // The present tComment is passed into Read as its first argument and replaced by the
            // returned value.
            this.tComment = _is.Read(this.tComment, 3, false);
            this.sNickname = _is.Read(this.sNickname, 4, false);
            this.sAvatar = _is.Read(this.sAvatar, 5, false);
            this.sReplyNickname = _is.Read(this.sReplyNickname, 6, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.lPostId, "lPostId");
            _ds.Display(this.tComment, "tComment");
            _ds.Display(this.sNickname, "sNickname");
            _ds.Display(this.sAvatar, "sAvatar");
            _ds.Display(this.sReplyNickname, "sReplyNickname");
        }

    }

}
