/*
 * Defines the request and reply for setting or clearing a room administrator. The request carries
 * a user id, the room, an operation code iType and the uid lAdminUid on tags 0 to 3. The reply
 * returns a code and a message on tags 0 and 1. WriteTo and ReadFrom walk the fields in the same
 * order and with the same tags.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 设置/取消聊天室管理员
	/// </summary>
    public sealed class ManageRoomAdminReq : JceStruct
    {
		public UserId tId { get; set; }
		private long _lRoomId;
		public long lRoomId
		{
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

		private int _iType;
        public int iType
		{
            get { return _iType; }
            set { _iType = value; }
        }

		private long _lAdminUid;
		public long lAdminUid
		{
            get { return _lAdminUid; }
            set { _lAdminUid = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._lRoomId, 1);
			// iType is sent as a bare integer, and nothing in this class checks its range, so any
			// int value is written.
			_os.Write(this._iType, 2);
			_os.Write(this._lAdminUid, 3);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lRoomId = _is.Read(this._lRoomId, 1, false);
			this._iType = _is.Read(this._iType, 2, false);
			this._lAdminUid = _is.Read(this._lAdminUid, 3, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            // The labels given to Display are the public property names, while the values come
            // from the backing fields. A rename must therefore update both the property and its
            // label.
            b.Display(this.tId, "tId");
            b.Display(this._lRoomId, "lRoomId");
            b.Display(this._iType, "iType");
            b.Display(this._lAdminUid, "lAdminUid");
        }

    }

	/// <summary>
	/// 设置/取消聊天室管理员
	/// </summary>
    public sealed class ManageRoomAdminRsp : JceStruct
    {
		private int _iRetCode;

		public int iRetCode
		{
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

		private string _sErrMsg = "";

		public string sErrMsg
		{
            get { return _sErrMsg; }
            set { _sErrMsg = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this._iRetCode, 0);
			_os.Write(this._sErrMsg, 1, false);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this._iRetCode = _is.Read(this._iRetCode, 0, false);
			this._sErrMsg = _is.Read(this._sErrMsg, 1, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this._iRetCode, "iRetCode");
            b.Display(this._sErrMsg, "sErrMsg");
        }

    }

}
