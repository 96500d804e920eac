/*
 * Defines a paged query of direct messages with one target user. The request sends a user id, the
 * target uid, a message cursor and a page size on tags 0 to 3. The reply returns a code, an error
 * text, a list of ChatMessageData, a cursor and an end flag on tags 0 to 4. The two cursors share
 * a name and type but sit on different tags, 2 in the request and 3 in the reply, because each
 * struct numbers its own fields.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    public sealed class QueryMessageReq : JceStruct
    {
		public UserId tId { get; set; }
		/// <summary>
		/// 目标用户
		/// </summary>
		private long _lToUid;

		public long lToUid
		{
            get { return _lToUid; }
            set { _lToUid = value; }
        }

		/// <summary>
		/// 历史消息 ID 偏移量
		/// </summary>
		private long _lMsgCursor;

		public long lMsgCursor
		{
            get { return _lMsgCursor; }
            set { _lMsgCursor = value; }
        }

		/// <summary>
		/// 拉取的历史消息数量
		/// </summary>
		private long _lPageCount;

		/// <summary>
		/// The page size is a long and is sent as given; this class does no bound or zero check.
		/// </summary>
		public long lPageCount
		{
            get { return _lPageCount; }
            set { _lPageCount = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._lToUid, 1);
			_os.Write(this._lMsgCursor, 2);
			_os.Write(this._lPageCount, 3);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lToUid = _is.Read(this._lToUid, 1, false);
			this._lMsgCursor = _is.Read(this._lMsgCursor, 2, false);
			this._lPageCount = _is.Read(this._lPageCount, 3, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lToUid, "lToUid");
            b.Display(this._lMsgCursor, "lMsgCursor");
            b.Display(this._lPageCount, "lPageCount");
        }

    }

    public sealed class QueryMessageRsp : JceStruct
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

		/// <summary>
		/// 消息列表
		/// </summary>
		public List<ChatMessageData> vMsg { get; set; }

		/// <summary>
		/// 历史消息 ID 偏移量
		/// </summary>
		private long _lMsgCursor;

		public long lMsgCursor
		{
            get { return _lMsgCursor; }
            set { _lMsgCursor = value; }
        }

		/// <summary>
		/// 是否已经拉取完毕
		/// </summary>
		private int _iEndFlag;

		public int iEndFlag
		{
            get { return _iEndFlag; }
            set { _iEndFlag = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this._iRetCode, 0);
			_os.Write(this._sErrMsg, 1, false);
			// The list is cast to object before writing, as the other list fields are, which sends
			// it through the object-typed Write overload. It is null until it is assigned or read.
			_os.Write((object)this.vMsg, 2);
			_os.Write(this._lMsgCursor, 3);
			// iEndFlag is an int rather than a bool. This class attaches no meaning to particular
			// values and passes any int through.
			_os.Write(this._iEndFlag, 4);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this._iRetCode = _is.Read(this._iRetCode, 0, false);
			this._sErrMsg = _is.Read(this._sErrMsg, 1, false);
			this.vMsg = _is.Read(this.vMsg, 2, false);
			this._lMsgCursor = _is.Read(this._lMsgCursor, 3, false);
			this._iEndFlag = _is.Read(this._iEndFlag, 4, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this._iRetCode, "iRetCode");
            b.Display(this._sErrMsg, "sErrMsg");
            b.Display(this.vMsg, "vMsg");
            b.Display(this._lMsgCursor, "lMsgCursor");
            b.Display(this._iEndFlag, "iEndFlag");
        }

    }

}
