/*
 * Request struct sending the caller's UserId at tag 0 and a room ID at tag 1, with ReadFrom
 * mirroring those tags and Display printing both.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 获取 房间 / 邀请码 -的请求
    /// </summary>
    public sealed class GetRoomShareCodeReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }            /// <summary>
/// 房间ID，主播自己获取时传 0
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
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            // Keeps the current lRoomId if tag 1 is missing.
            this.lRoomId = _is.Read(this.lRoomId, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");

        }
    }

}
