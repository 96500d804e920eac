/*
 * Groups four long values, an unread count, a read message id, a mention message id and a read
 * time, and serializes them as JCE tags 0 to 3. WriteTo emits them in that order, ReadFrom
 * restores the same tags into the same properties and Display lists them by name. All four are
 * value types, so a new instance holds and writes four zeros.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class ChannelMsgInfo : JceStruct
    {

        public ChannelMsgInfo()
        {
        }

        /// <summary>
        /// A long, so counts beyond the int range keep their full value through a round trip.
        /// </summary>
        private long _lUnreadMsgCount;
        /// <summary>
        /// <para>未读消息数</para>
        /// </summary>
        public long lUnreadMsgCount
        {
            get
            {
                return this._lUnreadMsgCount;
            }
            set
            {
                this._lUnreadMsgCount = value;
            }
        }

        /// <summary>
        /// Tag 1 on the wire; it must stay apart from tag 2 because both carry message ids of the
        /// same long type.
        /// </summary>
        private long _lReadMsgId;
        /// <summary>
        /// <para>已读id</para>
        /// </summary>
        public long lReadMsgId
        {
            get
            {
                return this._lReadMsgId;
            }
            set
            {
                this._lReadMsgId = value;
            }
        }

        private long _lMentionMsgId;
        /// <summary>
        /// <para>最新的@消息ID</para>
        /// </summary>
        public long lMentionMsgId
        {
            get
            {
                return this._lMentionMsgId;
            }
            set
            {
                this._lMentionMsgId = value;
            }
        }

        private long _lLastReadTime;
        /// <summary>
        /// <para>上次读取的时间</para>
        /// </summary>
        public long lLastReadTime
        {
            get
            {
                return this._lLastReadTime;
            }
            set
            {
                this._lLastReadTime = value;
            }
        }

        /// <summary>
        /// Writes with the long overload for every field; the tags here must match those in
        /// ReadFrom exactly.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUnreadMsgCount, 0);
            _os.Write(this.lReadMsgId, 1);
            _os.Write(this.lMentionMsgId, 2);
            _os.Write(this.lLastReadTime, 3);
        }

        /// <summary>
        /// Since lReadMsgId and lMentionMsgId are both longs at adjacent tags, a mismatched tag
        /// between peers would decode without error and swap the two ids, so their numbering must
        /// stay fixed.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lUnreadMsgCount = _is.Read(this.lUnreadMsgCount, 0, false);
            this.lReadMsgId = _is.Read(this.lReadMsgId, 1, false);
            this.lMentionMsgId = _is.Read(this.lMentionMsgId, 2, false);
            this.lLastReadTime = _is.Read(this.lLastReadTime, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUnreadMsgCount, "lUnreadMsgCount");
            _ds.Display(this.lReadMsgId, "lReadMsgId");
            _ds.Display(this.lMentionMsgId, "lMentionMsgId");
            _ds.Display(this.lLastReadTime, "lLastReadTime");
        }
    }
}
