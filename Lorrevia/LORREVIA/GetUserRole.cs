/*
 * Defines the request and reply for looking up a user's role in a room. The request sends a user
 * id and a room id, and the reply returns a role code, a room level and two experience counters.
 * Each class writes its fields in ascending Jce tag order and reads them back by the same tags, so
 * the numbers in WriteTo and ReadFrom must match pair by pair.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获得用户角色
	/// </summary>
    public sealed class GetUserRoleReq : JceStruct
    {
		public UserId tId { get; set; }
		private long _lRoomId;
		public long lRoomId
		{
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			// The room id goes on tag 1, after the user id on tag 0. The reply numbers its own
			// fields from 0 again, because tags only need to be unique within one struct.
			_os.Write(this._lRoomId, 1);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lRoomId = _is.Read(this._lRoomId, 1, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lRoomId, "lRoomId");
        }

    }

	/// <summary>
	/// 获得用户角色
	/// </summary>
    public sealed class GetUserRoleRsp : JceStruct
    {
		private int _iRole;
		public int iRole
		{
            get { return _iRole; }
            set { _iRole = value; }
        }

		private int _iRoomLevel;
		public int iRoomLevel
		{
            get { return _iRoomLevel; }
            set { _iRoomLevel = value; }
        }

		private long _lCurrentExp;
		public long lCurrentExp
		{
            get { return _lCurrentExp; }
            set { _lCurrentExp = value; }
        }

		private long _lLevelExp;
		public long lLevelExp
		{
            get { return _lLevelExp; }
            set { _lLevelExp = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this._iRole, 0);
			_os.Write(this._iRoomLevel, 1);
			// If tags 2 and 3 were swapped on only one side, lCurrentExp would land in lLevelExp
			// on the other end, and no error would be raised.
			_os.Write(this._lCurrentExp, 2);
			_os.Write(this._lLevelExp, 3);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this._iRole = _is.Read(this._iRole, 0, false);
			this._iRoomLevel = _is.Read(this._iRoomLevel, 1, false);
			this._lCurrentExp = _is.Read(this._lCurrentExp, 2, false);
			this._lLevelExp = _is.Read(this._lLevelExp, 3, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this._iRole, "iRole");
            b.Display(this._iRoomLevel, "iRoomLevel");
            b.Display(this._lCurrentExp, "lCurrentExp");
            b.Display(this._lLevelExp, "lLevelExp");
        }

    }

}
