/*
 * Request struct whose only field is the caller's UserId, at JCE tag 0 in WriteTo and ReadFrom and
 * printed as tId by Display.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 用户设置 -请求
    /// </summary>
    public sealed class GetUserSettingReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // If tag 0 is absent, tId is left as it was.
            this.tId = _is.Read(this.tId, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");

        }
    }

}
