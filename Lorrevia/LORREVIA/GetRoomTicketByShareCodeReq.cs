/*
 * Request struct with the same layout as GetRoomDetailByShareCodeReq: UserId at tag 0 and a share
 * code string at tag 1, mirrored in ReadFrom and printed by Display.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 房间票据 -（根据分享码获取房间票据） Req
    /// </summary>
    public sealed class GetRoomTicketByShareCodeReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }            /// <summary>
/// 房间分享码
/// </summary>
        private string _sShareCode = "";
        public string sShareCode
        {
            get
            {
                return this._sShareCode;
            }
            set
            {
                this._sShareCode = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.sShareCode, 1, false);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            // A missing tag 1 leaves sShareCode at its current value.
            this.sShareCode = _is.Read(this.sShareCode, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.sShareCode, "sShareCode");

        }
    }

}
