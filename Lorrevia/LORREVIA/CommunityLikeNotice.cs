/*
 * Carries room, channel, post and comment ids, an int op code and a sender id, all plain numbers
 * under tags 0 to 5. WriteTo, ReadFrom and Display go through the fields in the same order, and
 * the read tags equal the written ones. Because every field is a value type, a new instance holds
 * zeros everywhere and has no null member.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CommunityLikeNotice : JceStruct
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
        /// _lCommentId sits at tag 3, the same position DeleteCommentNotice gives its comment id.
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
        /// <summary>
        /// _iOpType accepts any int because the setter does no range check, and nothing here
        /// interprets its values.
        /// </summary>
        private int _iOpType;

        public int iOpType
        {
            get
            {
                return _iOpType;
            }
            set
            {
                _iOpType = value;
            }
        }
        private long _lSendUid;

        public long lSendUid
        {
            get
            {
                return _lSendUid;
            }
            set
            {
                _lSendUid = value;
            }
        }

        /// <summary>
        /// Tags follow field order; for example, lCommentId goes under 3 and lSendUid under 5.
        /// WriteTo calls Write for every field whatever its value.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.lPostId, 2);
            _os.Write(this.lCommentId, 3);
            _os.Write(this.iOpType, 4);
            _os.Write(this.lSendUid, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            this.lPostId = _is.Read(this.lPostId, 2, false);
            this.lCommentId = _is.Read(this.lCommentId, 3, false);
            // iOpType is read from tag 4, matching WriteTo, and its current value is handed to
            // Read first.
            this.iOpType = _is.Read(this.iOpType, 4, false);
            this.lSendUid = _is.Read(this.lSendUid, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.lPostId, "lPostId");
            _ds.Display(this.lCommentId, "lCommentId");
            _ds.Display(this.iOpType, "iOpType");
            _ds.Display(this.lSendUid, "lSendUid");
        }

    }

}
