#pragma warning disable 1591

namespace ZENTERIX
{
    /// <summary>
    /// 更新信息请求 (mobileui.getMobileUpdateInfo, answered by GetMobileUpdateInfoRsp): the server
    /// reads the client's version and guid from tId.
    /// </summary>
    public sealed class GetMobileUpdateInfoReq : Wup.Jce.JceStruct
    {
        public LORREVIA.UserId tId { get; set; }

        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
        }

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
        }
    }
}
