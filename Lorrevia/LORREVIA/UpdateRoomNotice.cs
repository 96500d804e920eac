/*
 * Wraps one RoomBaseInfo as a nested structure at JCE tag 0, written by WriteTo, restored by
 * ReadFrom and printed by Display.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class UpdateRoomNotice : JceStruct
    {

        public UpdateRoomNotice()
        {
        }

        /// <summary>
        /// <para>房间信息</para>
        /// </summary>
        public RoomBaseInfo tRoomInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tRoomInfo, 0);
        }

        /// <summary>
        /// The generic argument tells the decoder which structure type to build for tag 0.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tRoomInfo = _is.Read<RoomBaseInfo>(this.tRoomInfo, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display<RoomBaseInfo>(this.tRoomInfo, "tRoomInfo");
        }
    }
}
