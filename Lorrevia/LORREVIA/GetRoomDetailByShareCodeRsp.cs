/*
 * Response struct with one nested RoomDetailInfo at JCE tag 0, serialized, deserialized and
 * displayed under that tag.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// 房间分享信息Rsp
    /// </summary>
    public sealed class GetRoomDetailByShareCodeRsp : Wup.Jce.JceStruct
    {
        public RoomDetailInfo tInfo { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tInfo, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // The nested struct is read only if tag 0 is present; otherwise tInfo keeps its prior
            // value, null for a new object.
            this.tInfo = _is.Read(this.tInfo, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tInfo, "tInfo");

        }
    }

}
