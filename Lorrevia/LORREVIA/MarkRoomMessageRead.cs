/*
 * Defines the request and reply for marking messages in a room channel as read. The request
 * identifies the user, room, channel and message on tags 0 to 3, and the reply carries a code and
 * an error text. Each WriteTo and its ReadFrom must list the same tags with the same types,
 * because fields are matched by tag rather than by position.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    public sealed class MarkRoomMessageReadReq : JceStruct
    {
		public UserId tId { get; set; }
		private long _lRoomId;
		public long lRoomId
		{
            get { return _lRoomId; }
            set { _lRoomId = value; }
        }

		private long _lChannelId;
		public long lChannelId
		{
            get { return _lChannelId; }
            set { _lChannelId = value; }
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
			_os.Write(this._lRoomId, 1);
			// The channel id on tag 2 pushes the message id to tag 3. A peer that reads lMsgId
			// from tag 2, as MarkMessageReadReq does, would pick up the channel id instead.
			_os.Write(this._lChannelId, 2);
			_os.Write(this._lMsgId, 3);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lRoomId = _is.Read(this._lRoomId, 1, false);
			this._lChannelId = _is.Read(this._lChannelId, 2, false);
			this._lMsgId = _is.Read(this._lMsgId, 3, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lRoomId, "lRoomId");
            b.Display(this._lChannelId, "lChannelId");
            // Display lists the four fields in tag order, labelled with their property names.
            b.Display(this._lMsgId, "lMsgId");
        }

    }

    public sealed class MarkRoomMessageReadRsp : JceStruct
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
