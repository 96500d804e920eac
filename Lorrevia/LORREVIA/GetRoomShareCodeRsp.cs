/*
 * Response struct returning a share code string at tag 0 and an expiry value at tag 1. WriteTo and
 * ReadFrom use matching tags, and Display prints both, so a field added here needs the same tag in
 * all three methods.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 获取 房间 / 邀请码 -的 响应
    /// </summary>
    public sealed class GetRoomShareCodeRsp : Wup.Jce.JceStruct
    {

        /// <summary>
        /// Starts as an empty string, so a response with no tag 0 reads back as empty rather than
        /// null.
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
        /// <summary>
/// 分享码有效时间，时间戳
/// </summary>
        private long _lExpireSecond;
        public long lExpireSecond
        {
            get
            {
                return this._lExpireSecond;
            }
            set
            {
                this._lExpireSecond = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // The share code is written first at tag 0, ahead of the expiry at tag 1, matching the
            // order ReadFrom reads them.
            _os.Write(this.sShareCode, 0, false);
            _os.Write(this.lExpireSecond, 1);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.sShareCode = _is.Read(this.sShareCode, 0, false);
            this.lExpireSecond = _is.Read(this.lExpireSecond, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.sShareCode, "sShareCode");
            _ds.Display(this.lExpireSecond, "lExpireSecond");

        }
    }

}
