/*
 * Request struct pairing the caller's UserId at tag 0 with a share code string at tag 1; WriteTo
 * and ReadFrom use the same tag numbers and Display prints both fields.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 房间详情 -（根据分享码获取房间详情） Req
    /// </summary>
    public sealed class GetRoomDetailByShareCodeReq : Wup.Jce.JceStruct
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
            // When tag 1 is absent the existing code, empty by default, is returned unchanged.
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
