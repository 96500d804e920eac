/*
 * Request struct holding only the caller's UserId, serialized at tag 0 and read back from that
 * tag; Display prints it as tId.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class GetReportReasonReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // A missing tag 0 leaves tId as it was instead of failing, because required is false.
            this.tId = _is.Read(this.tId, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");

        }
    }

}
