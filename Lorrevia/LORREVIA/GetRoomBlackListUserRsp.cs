/*
 * Response struct carrying a list of RoomBlackListUser records as JCE tag 0, written, read and
 * displayed under that one tag.
 */
using System.Text;
using System.Collections.Generic;
namespace LORREVIA
{
    /// <summary>
    /// GetRoomBlackListUser 响应
    /// </summary>
    public sealed class GetRoomBlackListUserRsp : Wup.Jce.JceStruct
    {
        public List<RoomBlackListUser> vBlacklist { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.vBlacklist, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // vBlacklist has no initializer, so when tag 0 is absent from the stream it stays null
            // on a new instance.
            this.vBlacklist = _is.Read(this.vBlacklist, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.vBlacklist, "vBlacklist");

        }
    }

}
