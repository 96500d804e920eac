/*
 * Request struct identifying a user, a room and a channel, encoded as JCE tags 0, 1 and 2.
 * ReadFrom decodes the same three tags in the same order and Display prints them under their
 * property names, so the three methods and the peer's schema must agree on every tag number.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 获取房间票据 -请求
    /// </summary>
    public sealed class GetRoomTicketReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }            /// <summary>
/// 房间ID
/// </summary>
        private long _lRoomId;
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
/// 频道ID
/// </summary>
        private long _lChannelId;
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
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Each read is optional; absent tags leave the matching property as it was before the
            // call.
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");

        }
    }

}
