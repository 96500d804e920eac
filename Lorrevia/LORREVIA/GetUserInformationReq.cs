/*
 * Request struct carrying only the caller's UserId, which is written to tag 0, read from tag 0 and
 * printed as tId.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 获取个人中心基本信息 -请求
    /// </summary>
    public sealed class GetUserInformationReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Optional read: an absent tag 0 returns the current tId instead of raising an error.
            this.tId = _is.Read(this.tId, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");

        }
    }

}
