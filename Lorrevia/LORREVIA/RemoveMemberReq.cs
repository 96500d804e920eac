/*
 * Holds a single request to remove a member from a room, sending a user id, the room id and the
 * uid to remove on tags 0, 1 and 2. WriteTo, ReadFrom and Display all follow that tag order, and
 * this file defines only a request struct.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 将一个用户移除聊天室
	/// </summary>
    public sealed class RemoveMemberReq : JceStruct
    {
		public UserId tId { get; set; }
		private long _lRoomId;
		public long lRoomId
		{
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

		private long _lRemoveUid;
		public long lRemoveUid
		{
            get { return _lRemoveUid; }
            set { _lRemoveUid = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._lRoomId, 1);
			_os.Write(this._lRemoveUid, 2);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lRoomId = _is.Read(this._lRoomId, 1, false);
			this._lRemoveUid = _is.Read(this._lRemoveUid, 2, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lRoomId, "lRoomId");
            b.Display(this._lRemoveUid, "lRemoveUid");
        }

    }

}
