/*
 * Describes one message: its id, type code, content as a list of bytes, sender uid, send time, the
 * id of the message it replies to, and a status code. WriteTo places these on tags 0 to 6 in
 * declaration order, and ReadFrom reads the same tags back. QueryRoomMessageRsp embeds this type
 * both in its vMsg list and as the values of mpReplyMsg.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 消息内容结构
	/// </summary>
    public sealed class MessageData : JceStruct
    {
		/// <summary>
		/// 消息 ID
		/// </summary>
		private long _lMsgId;

		public long lMsgId
		{
            get { return _lMsgId; }
            set { _lMsgId = value; }
        }

		/// <summary>
		/// 消息类型
		/// </summary>
		private int _iMsgType;

		public int iMsgType
		{
            get { return _iMsgType; }
            set { _iMsgType = value; }
        }

		/// <summary>
		/// 消息内容列表
		/// </summary>
		public List<byte> vContent { get; set; }

		/// <summary>
		/// 消息发送人 uid
		/// </summary>
		private long _lSendUid;

		public long lSendUid
		{
            get { return _lSendUid; }
            set { _lSendUid = value; }
        }

		/// <summary>
		/// 消息发送时间
		/// </summary>
		private long _lSendTime;

		public long lSendTime
		{
            get { return _lSendTime; }
            set { _lSendTime = value; }
        }

		/// <summary>
		/// 回复某条消息 ID 时的消息 ID
		/// </summary>
		private long _lReplyMsgId;

		public long lReplyMsgId
		{
            get { return _lReplyMsgId; }
            set { _lReplyMsgId = value; }
        }

		/// <summary>
		/// 消息状态
		/// </summary>
		private int _iStatus;

		public int iStatus
		{
            get { return _iStatus; }
            set { _iStatus = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this._lMsgId, 0);
			_os.Write(this._iMsgType, 1);
			// Unlike the list fields elsewhere, vContent is passed without an object cast, so the
			// Write overload is picked by its static List<byte> type. It stays null until it is
			// set or read.
			_os.Write(this.vContent, 2);
			_os.Write(this._lSendUid, 3);
			_os.Write(this._lSendTime, 4);
			_os.Write(this._lReplyMsgId, 5);
			_os.Write(this._iStatus, 6);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this._lMsgId = _is.Read(this._lMsgId, 0, false);
			this._iMsgType = _is.Read(this._iMsgType, 1, false);
			this.vContent = _is.Read(this.vContent, 2, false);
			this._lSendUid = _is.Read(this._lSendUid, 3, false);
			this._lSendTime = _is.Read(this._lSendTime, 4, false);
			this._lReplyMsgId = _is.Read(this._lReplyMsgId, 5, false);
			// Status is on tag 6, the last one. A new field would need tag 7 or higher in both
			// WriteTo and ReadFrom, so that the existing tags stay intact.
			this._iStatus = _is.Read(this._iStatus, 6, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this._lMsgId, "lMsgId");
            b.Display(this._iMsgType, "iMsgType");
            b.Display(this.vContent, "vContent");
            b.Display(this._lSendUid, "lSendUid");
            b.Display(this._lSendTime, "lSendTime");
            b.Display(this._lReplyMsgId, "lReplyMsgId");
            b.Display(this._iStatus, "iStatus");
        }

    }

}
