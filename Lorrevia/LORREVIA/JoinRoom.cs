/*
 * Defines the request and reply for joining a chat room. The request carries a user id and a room
 * id, and the reply carries a return code and an error message. WriteTo emits the fields in tag
 * order, ReadFrom pulls the same tags back into the backing fields, and Display prints them under
 * their property names.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 加入聊天室
	/// </summary>
    public sealed class JoinRoomReq : JceStruct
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
			_os.Write(this._lRoomId, 1);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			// Each Read is passed the field's current value, so the overload for that field's type
			// is chosen. The false argument marks the tag as not required.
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
	/// 加入聊天室
	/// </summary>
    public sealed class JoinRoomRsp : JceStruct
    {
		private int _iRetCode;

		public int iRetCode
		{
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

		/// <summary>
		/// Starts as an empty string rather than null, unlike reference members such as tId, which
		/// start null.
		/// </summary>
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
