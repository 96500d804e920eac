/*
 * Request struct whose only content is the caller's UserId, written to and read from JCE tag 0 and
 * printed as tId.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 获取房间标签列表请求包
    /// </summary>
    public sealed class GetRoomLabelListReq : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Null until assigned, since the auto-property has no initializer.
        /// </summary>
        public UserId tId { get;set; }        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");

        }
    }

}
