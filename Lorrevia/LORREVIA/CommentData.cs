/*
 * Represents one comment as Jce fields: a comment id, a sender id, byte content, a send time, a
 * reply-target id, and three ints named iStatus, iLikeCount and iMyLike. Tags run 0 through 7 with
 * no gaps, in the same order in WriteTo, ReadFrom and Display. CommunityCommentNotice embeds one
 * of these as its tComment field, so changing these tags changes what that notice carries at its
 * tag 3.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CommentData : JceStruct
    {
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
        /// vContent is a byte list, not a string, and is null until assigned. It is the only
        /// reference-type field here; the others are numbers that start at zero.
        /// </summary>
        public System.Collections.Generic.List<byte> vContent
        {
            get;
            set;
        }
        private long _lSendTime;

        public long lSendTime
        {
            get
            {
                return _lSendTime;
            }
            set
            {
                _lSendTime = value;
            }
        }
        private long _lReplyUid;

        public long lReplyUid
        {
            get
            {
                return _lReplyUid;
            }
            set
            {
                _lReplyUid = value;
            }
        }
        /// <summary>
        /// _iStatus, _iLikeCount and _iMyLike are plain ints whose setters do no range check, so
        /// any int, negative ones included, is stored and written as is.
        /// </summary>
        private int _iStatus;

        public int iStatus
        {
            get
            {
                return _iStatus;
            }
            set
            {
                _iStatus = value;
            }
        }
        private int _iLikeCount;

        public int iLikeCount
        {
            get
            {
                return _iLikeCount;
            }
            set
            {
                _iLikeCount = value;
            }
        }
        private int _iMyLike;

        public int iMyLike
        {
            get
            {
                return _iMyLike;
            }
            set
            {
                _iMyLike = value;
            }
        }

        /// <summary>
        /// Each field gets a fixed tag from 0 to 7, equal to its position in ReadFrom, so the two
        /// lists must change together.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lCommentId, 0);
            _os.Write(this.lSendUid, 1);
            _os.Write(this.vContent, 2);
            _os.Write(this.lSendTime, 3);
            _os.Write(this.lReplyUid, 4);
            _os.Write(this.iStatus, 5);
            _os.Write(this.iLikeCount, 6);
            _os.Write(this.iMyLike, 7);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lCommentId = _is.Read(this.lCommentId, 0, false);
            this.lSendUid = _is.Read(this.lSendUid, 1, false);
            // vContent is read through its current value, which is null on a fresh instance, and
            // the returned list replaces it.
            this.vContent = _is.Read(this.vContent, 2, false);
            this.lSendTime = _is.Read(this.lSendTime, 3, false);
            this.lReplyUid = _is.Read(this.lReplyUid, 4, false);
            this.iStatus = _is.Read(this.iStatus, 5, false);
            this.iLikeCount = _is.Read(this.iLikeCount, 6, false);
            this.iMyLike = _is.Read(this.iMyLike, 7, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lCommentId, "lCommentId");
            _ds.Display(this.lSendUid, "lSendUid");
            _ds.Display(this.vContent, "vContent");
            _ds.Display(this.lSendTime, "lSendTime");
            _ds.Display(this.lReplyUid, "lReplyUid");
            _ds.Display(this.iStatus, "iStatus");
            _ds.Display(this.iLikeCount, "iLikeCount");
            _ds.Display(this.iMyLike, "iMyLike");
        }

    }

}
