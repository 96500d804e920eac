/*
 * Response struct carrying a list of RoomLabel entries as JCE tag 0, the same tag in WriteTo,
 * ReadFrom and Display.
 */
using System.Text;
using System.Collections.Generic;
namespace LORREVIA
{
    /// <summary>
    /// 获取房间标签列表响应体
    /// </summary>
    public sealed class GetRoomLabelListRsp : Wup.Jce.JceStruct
    {
        public List<RoomLabel> vLabel { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.vLabel, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Optional field: an absent tag 0 returns the current list, which is null on a freshly
            // built instance.
            this.vLabel = _is.Read(this.vLabel, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.vLabel, "vLabel");

        }
    }

}
