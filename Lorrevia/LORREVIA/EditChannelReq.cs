/*
 * Carries the request to edit a channel's settings: the operating user, the room and channel being
 * edited, a new name, the chat flag, a password with a flag for whether to apply it, and a
 * string-to-string map of extra data. WriteTo emits tags 0 to 7 in property order, and ReadFrom
 * reads the same tags back, so both methods and the peer must agree on every number. The scalar
 * fields start at 0 or empty, while tId and mpExtraData stay null until they are set or read.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 编辑频道 请求
	/// </summary>
	public sealed class EditChannelReq : JceStruct
	{
		private long _lRoomId = 0L;
		private long _lChannelId = 0L;
		private string _sChannelName = "";
		private int _iChatForbidden = 0;
		/// <summary>
		/// This value is written at tag 5 whatever iUpdatePassword holds; the flag at tag 6 is what
		/// marks whether the password is meant to be updated.
		/// </summary>
		private string _sPassword = "";
		private int _iUpdatePassword = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public EditChannelReq()
		{
		}

		/// <summary>
		/// 操作用户信息
		/// </summary>
		public UserId tId { get; set; }

		/// <summary>
		/// 房间ID
		/// </summary>
		public long lRoomId
		{
			get { return _lRoomId; }
			set { _lRoomId = value; }
		}

		/// <summary>
		/// 频道ID
		/// </summary>
		public long lChannelId
		{
			get { return _lChannelId; }
			set { _lChannelId = value; }
		}

		/// <summary>
		/// 频道名称
		/// </summary>
		public string sChannelName
		{
			get { return _sChannelName; }
			set { _sChannelName = value; }
		}

		/// <summary>
		/// 是否允许发言 0否 1是
		/// </summary>
		public int iChatForbidden
		{
			get { return _iChatForbidden; }
			set { _iChatForbidden = value; }
		}

		/// <summary>
		/// 频道密码
		/// </summary>
		public string sPassword
		{
			get { return _sPassword; }
			set { _sPassword = value; }
		}

		/// <summary>
		/// 是否更新密码 0否 1是
		/// </summary>
		public int iUpdatePassword
		{
			get { return _iUpdatePassword; }
			set { _iUpdatePassword = value; }
		}

		/// <summary>
		/// 扩展字段 具备类型标识和优先级的扩展字段, 通常作为向量传值
		/// </summary>
		public Dictionary<string, string> mpExtraData { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
			_os.Write(lRoomId, 1);
			_os.Write(lChannelId, 2);
			_os.Write(sChannelName, 3, false);
			_os.Write(iChatForbidden, 4);
			_os.Write(sPassword, 5, false);
			_os.Write(iUpdatePassword, 6);
			// mpExtraData is null unless a caller assigns a dictionary, and ReadFrom leaves it
			// null when tag 7 is absent from the input.
			_os.Write(mpExtraData, 7);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			lRoomId = _is.Read(lRoomId, 1, false);
			lChannelId = _is.Read(lChannelId, 2, false);
			sChannelName = _is.Read(sChannelName, 3, false);
			iChatForbidden = _is.Read(iChatForbidden, 4, false);
			sPassword = _is.Read(sPassword, 5, false);
			iUpdatePassword = _is.Read(iUpdatePassword, 6, false);
			mpExtraData = _is.Read(mpExtraData, 7, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(lRoomId, "lRoomId");
			_ds.Display(lChannelId, "lChannelId");
			_ds.Display(sChannelName, "sChannelName");
			_ds.Display(iChatForbidden, "iChatForbidden");
			_ds.Display(sPassword, "sPassword");
			_ds.Display(iUpdatePassword, "iUpdatePassword");
			_ds.Display(mpExtraData, "mpExtraData");
		}
	}
}
