/*
 * Request payload with a nested UserId at JCE tag 0 and two long ids at tags 1 and 2. WriteTo and
 * ReadFrom use this numbering, Display prints the three fields, and tId stays null until assigned
 * or decoded.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class WithdrawMessageReq : JceStruct
    {

        public WithdrawMessageReq()
        {
        }

        /// <summary>
        /// <para>用户id</para>
        /// </summary>
        public UserId tId { get; set; }

        /// <summary>
        /// Tag 1 and lMsgId at tag 2 are both longs, so swapping their tags would decode silently
        /// with the two ids exchanged.
        /// </summary>
        private long _lToUid;
        /// <summary>
        /// <para>私聊对象id</para>
        /// </summary>
        public long lToUid
        {
            get
            {
                return this._lToUid;
            }
            set
            {
                this._lToUid = value;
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

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lToUid, 1);
            _os.Write(this.lMsgId, 2);
        }

        /// <summary>
        /// Read&lt;UserId&gt; names the nested type for tag 0; the two longs follow at tags 1 and
        /// 2.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.lToUid = _is.Read(this.lToUid, 1, false);
            this.lMsgId = _is.Read(this.lMsgId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display<UserId>(this.tId, "tId");
            _ds.Display(this.lToUid, "lToUid");
            _ds.Display(this.lMsgId, "lMsgId");
        }
    }
}
