/*
 * Defines a request that reports a room event and its reply. The request carries a user id, a room
 * id and an event type code on tags 0 to 2, and the reply carries a return code and error text on
 * tags 0 and 1. The request and reply are separate structs, so their tag numbers overlap without
 * conflict.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 聊天室相关操作事件
	/// </summary>
    public sealed class OnRoomEventReq : JceStruct
    {
		public UserId tId { get; set; }
		private long _lRoomId;
		public long lRoomId
		{
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

		/// <summary>
		/// 事件类型
		/// </summary>
		private int _iEventType;

		public int iEventType
		{
            get { return _iEventType; }
            set { _iEventType = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._lRoomId, 1);
			// iEventType is a plain int, and this class defines and checks no event values, so any
			// int is passed through to the stream.
			_os.Write(this._iEventType, 2);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lRoomId = _is.Read(this._lRoomId, 1, false);
			this._iEventType = _is.Read(this._iEventType, 2, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lRoomId, "lRoomId");
            b.Display(this._iEventType, "iEventType");
        }

    }

	/// <summary>
	/// 聊天室相关操作事件
	/// </summary>
    public sealed class OnRoomEventRsp : JceStruct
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
			// ReadFrom asks for the tags in the same ascending order that WriteTo writes them.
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
