/*
 * Holds a list of ReportReason entries as the single JCE field at tag 0; WriteTo and ReadFrom must
 * keep that tag in step with the peer's schema.
 */
using System.Text;
using System.Collections.Generic;
namespace LORREVIA
{
    public sealed class GetReportReasonRsp : Wup.Jce.JceStruct
    {
        public List<ReportReason> vReason { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.vReason, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // The current list, null on a new instance, is the fallback returned when tag 0 is
            // absent.
            this.vReason = _is.Read(this.vReason, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.vReason, "vReason");

        }
    }

}
