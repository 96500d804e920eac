/*
 * Defines a paged query of messages in one room channel, and its reply. The request carries the
 * user, room, channel, cursor and page size on tags 0 to 4. Besides the code, error text,
 * MessageData list, cursor and end flag, the reply adds a ChannelMsgInfo summary and lookup tables
 * keyed by long for nicknames, avatars, replied-to messages and user info. System.Collections is
 * imported only for the IDictionary casts in WriteTo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    public sealed class QueryRoomMessageReq : JceStruct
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

		private long _lMsgCursor;
		public long lMsgCursor
		{
            get { return _lMsgCursor; }
            set { _lMsgCursor = value; }
        }

		private long _lPageCount;
		public long lPageCount
		{
            get { return _lPageCount; }
            set { _lPageCount = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._lRoomId, 1);
			_os.Write(this._lChannelId, 2);
			_os.Write(this._lMsgCursor, 3);
			_os.Write(this._lPageCount, 4);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._lRoomId = _is.Read(this._lRoomId, 1, false);
			this._lChannelId = _is.Read(this._lChannelId, 2, false);
			this._lMsgCursor = _is.Read(this._lMsgCursor, 3, false);
			this._lPageCount = _is.Read(this._lPageCount, 4, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._lRoomId, "lRoomId");
            b.Display(this._lChannelId, "lChannelId");
            b.Display(this._lMsgCursor, "lMsgCursor");
            b.Display(this._lPageCount, "lPageCount");
        }

    }

    public sealed class QueryRoomMessageRsp : JceStruct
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
		/// vMsg holds MessageData here, while QueryMessageRsp uses ChatMessageData under the same
		/// name and tag 2.
		/// </summary>
		public List<MessageData> vMsg { get; set; }

		private long _lMsgCursor;

		public long lMsgCursor
		{
            get { return _lMsgCursor; }
            set { _lMsgCursor = value; }
        }

		private int _iEndFlag;

		public int iEndFlag
		{
            get { return _iEndFlag; }
            set { _iEndFlag = value; }
        }

		/// <summary>
		/// 每条消息的昵称
		/// </summary>
		public Dictionary<long, string> mpNickname { get; set; }

		/// <summary>
		/// 每条消息的头像
		/// </summary>
		public Dictionary<long, string> mpAvatar { get; set; }

		/// <summary>
		/// 频道消息的统计信息
		/// </summary>
		public ChannelMsgInfo tMsgInfo { get; set; }

		/// <summary>
		/// The values are full MessageData structs, so each entry serializes all seven of that
		/// type's tags.
		/// </summary>
		public Dictionary<long, MessageData> mpReplyMsg { get; set; }

		/// <summary>
		/// mpUserInfo travels on tag 10. Neither WriteTo nor ReadFrom uses tag 9, so both must keep
		/// tag 10 to stay in step with each other.
		/// </summary>
		public Dictionary<long, UserInfo> mpUserInfo { get; set; }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this._iRetCode, 0);
			_os.Write(this._sErrMsg, 1, false);
			_os.Write((object)this.vMsg, 2);
			_os.Write(this._lMsgCursor, 3);
			_os.Write(this._iEndFlag, 4);
			// Each dictionary is cast to the non-generic IDictionary so that the map overload of
			// Write is used. A null dictionary is handed to Write unchanged.
			_os.Write((IDictionary)this.mpNickname, 5);
			_os.Write((IDictionary)this.mpAvatar, 6);
			// tMsgInfo is a nested struct on tag 7. Like the maps, it stays null unless it is set
			// or read.
			_os.Write(this.tMsgInfo, 7);
			_os.Write((IDictionary)this.mpReplyMsg, 8);
			_os.Write((IDictionary)this.mpUserInfo, 10);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this._iRetCode = _is.Read(this._iRetCode, 0, false);
			this._sErrMsg = _is.Read(this._sErrMsg, 1, false);
			this.vMsg = _is.Read(this.vMsg, 2, false);
			this._lMsgCursor = _is.Read(this._lMsgCursor, 3, false);
			this._iEndFlag = _is.Read(this._iEndFlag, 4, false);
			this.mpNickname = _is.Read(this.mpNickname, 5, false);
			this.mpAvatar = _is.Read(this.mpAvatar, 6, false);
			this.tMsgInfo = _is.Read(this.tMsgInfo, 7, false);
			this.mpReplyMsg = _is.Read(this.mpReplyMsg, 8, false);
			// The maps are read with their current, possibly null, values as the type argument.
			// The declared Dictionary<long, ...> types therefore decide how keys and values are
			// decoded.
			this.mpUserInfo = _is.Read(this.mpUserInfo, 10, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this._iRetCode, "iRetCode");
            b.Display(this._sErrMsg, "sErrMsg");
            b.Display(this.vMsg, "vMsg");
            b.Display(this._lMsgCursor, "lMsgCursor");
            b.Display(this._iEndFlag, "iEndFlag");
            b.Display(this.mpNickname, "mpNickname");
            b.Display(this.mpAvatar, "mpAvatar");
            b.Display(this.tMsgInfo, "tMsgInfo");
            b.Display(this.mpReplyMsg, "mpReplyMsg");
            // Display prints all ten reply fields in tag order under their property names.
            b.Display(this.mpUserInfo, "mpUserInfo");
        }

    }

}
