/*
 * Response struct wrapping one UserCardInfo at JCE tag 0, used identically by WriteTo, ReadFrom
 * and Display.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 个人中心卡片Rsp
    /// </summary>
    public sealed class GetUserCardInfoRsp : Wup.Jce.JceStruct
    {
        public UserCardInfo tCardInfo { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tCardInfo, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // tCardInfo has no initializer, so a stream lacking tag 0 leaves it null after
            // ReadFrom on a new instance.
            this.tCardInfo = _is.Read(this.tCardInfo, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tCardInfo, "tCardInfo");

        }
    }

}
