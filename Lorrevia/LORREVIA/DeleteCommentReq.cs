/*
 * Builds a request naming a UserId plus the room, channel, post and comment ids of one comment,
 * and moves it through a Jce stream under tags 0 to 4. WriteTo and ReadFrom keep the same order
 * and tag numbers, and Display prints all five by name. Only tId is a reference type, so it is the
 * one field that is null on a new instance.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class DeleteCommentReq : JceStruct
    {
        /// <summary>
        /// tId has no initializer and takes tag 0, which pushes every id one tag higher than in
        /// DeleteCommentNotice.
        /// </summary>
        public UserId tId
        {
            get;
            set;
        }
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
        /// The UserId takes tag 0 and the ids follow from 1. For example, lCommentId goes under 4
        /// here, where DeleteCommentNotice uses 3, so the two structs do not share a layout.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.lPostId, 3);
            _os.Write(this.lCommentId, 4);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // tId is read through its current value, null on a fresh request, and the four ids
            // through their current values of zero.
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.lPostId = _is.Read(this.lPostId, 3, false);
            this.lCommentId = _is.Read(this.lCommentId, 4, false);
        }

        /// <summary>
        /// Display creates a JceDisplayer over the given StringBuilder at _level and appends each
        /// field with its name, in write order.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.lPostId, "lPostId");
            _ds.Display(this.lCommentId, "lCommentId");
        }

    }

}
