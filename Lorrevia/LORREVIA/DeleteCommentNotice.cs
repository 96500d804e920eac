/*
 * Names one comment by its room, channel, post and comment ids and carries those four longs
 * through a Jce stream under tags 0 to 3. WriteTo, ReadFrom and Display visit them in one order,
 * and the read tags equal the written ones. These ids sit on the same tags as in
 * CommunityLikeNotice, while DeleteCommentReq shifts them up by one to put its UserId at tag 0.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class DeleteCommentNotice : JceStruct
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
        /// _lCommentId is the last id and the most specific one, written under tag 3.
        /// </summary>
        private long _lCommentId;

        public long lCommentId
        {
            get
            {
                return _lCommentId;
            }
            set
            {
                _lCommentId = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.lPostId, 2);
            _os.Write(this.lCommentId, 3);
        }

        /// <summary>
        /// All fields are longs, so a new instance starts with zero ids before ReadFrom fills them
        /// from tags 0 to 3.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            this.lPostId = _is.Read(this.lPostId, 2, false);
            this.lCommentId = _is.Read(this.lCommentId, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.lPostId, "lPostId");
            _ds.Display(this.lCommentId, "lCommentId");
        }

    }

}
