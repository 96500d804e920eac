/*
 * Request payload with a nested UserId at JCE tag 0 and three long ids at tags 1, 2 and 3. WriteTo
 * and ReadFrom walk the same tags in the same order, and Display prints the four fields by name.
 * tId is null until assigned or decoded.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class WithdrawRoomMessageReq : JceStruct
    {

        public WithdrawRoomMessageReq()
        {
        }

        /// <summary>
        /// <para>用户id</para>
        /// </summary>
        public UserId tId { get; set; }

        private long _lRoomId;
        /// <summary>
        /// <para>房间id</para>
        /// </summary>
        public long lRoomId
        {
            get
            {
                return this._lRoomId;
            }
            set
            {
                this._lRoomId = value;
            }
        }

        /// <summary>
        /// Sits at tag 2 between two other longs; all three ids share one type, so only the tag
        /// numbers keep them from being mixed up during decoding.
        /// </summary>
        private long _lChannelId;
        /// <summary>
        /// <para>房间频道id</para>
        /// </summary>
        public long lChannelId
        {
            get
            {
                return this._lChannelId;
            }
            set
            {
                this._lChannelId = value;
            }
        }

        private long _lMsgId;
        /// <summary>
        /// <para>消息id</para>
        /// </summary>
        public long lMsgId
        {
            get
            {
                return this._lMsgId;
            }
            set
            {
                this._lMsgId = value;
            }
        }

        /// <summary>
        /// The nested UserId is written first, followed by the three longs at tags 1 to 3 in the
        /// order ReadFrom expects.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.lMsgId, 3);
        }

        /// <summary>
        /// Read&lt;UserId&gt; gives the decoder the type to build for tag 0; the remaining reads
        /// use the long overload.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.lMsgId = _is.Read(this.lMsgId, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display<UserId>(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.lMsgId, "lMsgId");
        }
    }
}
