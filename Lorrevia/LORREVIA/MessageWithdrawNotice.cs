/*
 * Notice struct with three longs: lFromUid at tag 0, lToUid at tag 1 and lMsgId at tag 2. Because
 * all three share a type, the tag numbers in WriteTo and ReadFrom are the only thing that keeps
 * them apart, so they must match each other and the peer.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class MessageWithdrawNotice : Wup.Jce.JceStruct
    {
        private long _lFromUid;
        public long lFromUid
        {
            get
            {
                return this._lFromUid;
            }
            set
            {
                this._lFromUid = value;
            }
        }
        private long _lToUid;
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
        /// <summary>
        /// Defaults to 0, which is also what remains after ReadFrom if tag 2 is missing.
        /// </summary>
        private long _lMsgId;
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
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lFromUid, 0);
            _os.Write(this.lToUid, 1);
            _os.Write(this.lMsgId, 2);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lFromUid = _is.Read(this.lFromUid, 0, false);
            this.lToUid = _is.Read(this.lToUid, 1, false);
            this.lMsgId = _is.Read(this.lMsgId, 2, false);

        }
        /// <summary>
        /// Display prints the three values under their property names in tag order.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lFromUid, "lFromUid");
            _ds.Display(this.lToUid, "lToUid");
            _ds.Display(this.lMsgId, "lMsgId");

        }
    }

}
