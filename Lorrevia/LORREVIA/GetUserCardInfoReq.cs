/*
 * Request struct that sends the caller's UserId at tag 0 and a second user value lUid at tag 1;
 * ReadFrom reads the same tags and Display prints both.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 获取个人卡片 -请求
    /// </summary>
    public sealed class GetUserCardInfoReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }            /// <summary>
/// 用户id
/// </summary>
        private long _lUid;
        public long lUid
        {
            get
            {
                return this._lUid;
            }
            set
            {
                this._lUid = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lUid, 1);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            // With tag 1 missing, lUid keeps its current value.
            this.lUid = _is.Read(this.lUid, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lUid, "lUid");

        }
    }

}
