/*
 * Response struct holding one nested RoomTicketInfo at JCE tag 0, the same shape as
 * GetRoomTicketRsp.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 房间分享channel信息 Rsp
    /// </summary>
    public sealed class GetRoomTicketByShareCodeRsp : Wup.Jce.JceStruct
    {
        public RoomTicketInfo tTicketInfo { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tTicketInfo, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // If tag 0 is absent, tTicketInfo keeps its current value, null on a new instance, so
            // callers need a null check before using it.
            this.tTicketInfo = _is.Read(this.tTicketInfo, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tTicketInfo, "tTicketInfo");

        }
    }

}
