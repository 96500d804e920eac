/*
 * Response struct with a single nested RoomTicketInfo at JCE tag 0, encoded, decoded and displayed
 * under that tag.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 房间频道channel信息 Rsp
    /// </summary>
    public sealed class GetRoomTicketRsp : Wup.Jce.JceStruct
    {
        public RoomTicketInfo tTicketInfo { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tTicketInfo, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Optional nested read; tTicketInfo stays null on a new object when the stream has no
            // tag 0.
            this.tTicketInfo = _is.Read(this.tTicketInfo, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tTicketInfo, "tTicketInfo");

        }
    }

}
