/*
 * Carries the reply to a user-information request: WriteTo encodes tInfo as tag 0, ReadFrom
 * decodes that same tag back into it, and Display prints it under its property name.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class GetUserInformationRsp : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Tag 0. If absent, the previous value, possibly null, is kept.
        /// </summary>
        public UserInformation tInfo { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // This tag must equal the one ReadFrom reads, or a decoded reply keeps its old tInfo.
            _os.Write(this.tInfo, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tInfo = _is.Read(this.tInfo, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tInfo, "tInfo");

        }
    }

}
