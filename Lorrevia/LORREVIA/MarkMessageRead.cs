/*
 * Builds the request and reply for marking a direct message as read. The request holds a user id,
 * a peer uid lToUid and a message id lMsgId, and the reply returns a code and an error text. The
 * request's fields go out in tag order 0, 1 and 2 and come back by the same tags.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    public sealed class MarkMessageReadReq : JceStruct
    {
		public UserId tId { get; set; }
		private long _lToUid;
		public long lToUid
		{
            get { return _lToUid; }
            set { _lToUid = value; }
        }

		private long _lMsgId;
		public long lMsgId
		{
            get { return _lMsgId; }
            set { _lMsgId = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._lToUid, 1);
			// lMsgId is on tag 2 here but on tag 3 in MarkRoomMessageReadReq, where a channel id
			// sits in between. The two requests are therefore not interchangeable on the wire.
			_os.Write(this._lMsgId, 2);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lToUid = _is.Read(this._lToUid, 1, false);
			this._lMsgId = _is.Read(this._lMsgId, 2, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lToUid, "lToUid");
            b.Display(this._lMsgId, "lMsgId");
        }

    }

    public sealed class MarkMessageReadRsp : JceStruct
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
			// As in the other replies here, sErrMsg goes on tag 1 with an extra false argument to
			// Write.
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
