/*
 * Notice struct pairing a room ID at JCE tag 0 with a RoomMemberInfo at tag 1; WriteTo, ReadFrom
 * and Display all use those tags in that order.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class JoinRoomNotice : Wup.Jce.JceStruct
    {

        private long _lRoomId;
        public long lRoomId
        {
            get
            {
                return this._lRoomId;
            }
            set
            {
                this._lRoomId = value;
            }
        }
        /// <summary>
        /// tMember has no initializer, so it is null until set or read from tag 1.
        /// </summary>
        public RoomMemberInfo tMember { get;set; }        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.tMember, 1);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.tMember = _is.Read(this.tMember, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.tMember, "tMember");

        }
    }

}
