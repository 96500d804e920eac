/*
 * Describes one friend request: the requester's UID, nickname and avatar, the request time, an
 * attached message and the request status. GetFriendRequestListRsp fills its list with records of
 * this type. WriteTo and ReadFrom cover tags 0 to 5 in the same order. Every field starts at 0 or
 * an empty string, so on a fresh instance an absent tag leaves that default.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 好友申请信息（尚未添加的）
	/// </summary>
	public sealed class FriendRequestInfo : JceStruct
	{
		private long _lUid = 0L;
		private string _sNickname = "";
		private string _sAvatar = "";
		private long _lTime = 0L;
		private string _sMessage = "";
		/// <summary>
		/// The documented status values are 0, 4 and 5, which are not contiguous, so code that
		/// switches on this field cannot assume a dense range such as 0 to 2.
		/// </summary>
		private int _iRequestStatus = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FriendRequestInfo()
		{
		}

		/// <summary>
		/// 用户UID
		/// </summary>
		public long lUid
		{
			get { return _lUid; }
			set { _lUid = value; }
		}

		/// <summary>
		/// 用户昵称
		/// </summary>
		public string sNickname
		{
			get { return _sNickname; }
			set { _sNickname = value; }
		}

		/// <summary>
		/// 头像URL
		/// </summary>
		public string sAvatar
		{
			get { return _sAvatar; }
			set { _sAvatar = value; }
		}

		/// <summary>
		/// 申请时间
		/// </summary>
		public long lTime
		{
			get { return _lTime; }
			set { _lTime = value; }
		}

		/// <summary>
		/// 申请附言
		/// </summary>
		public string sMessage
		{
			get { return _sMessage; }
			set { _sMessage = value; }
		}

		/// <summary>
		/// 申请状态 0等待验证 4已拒绝 5已通过
		/// </summary>
		public int iRequestStatus
		{
			get { return _iRequestStatus; }
			set { _iRequestStatus = value; }
		}

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(lUid, 0);
			_os.Write(sNickname, 1, false);
			_os.Write(sAvatar, 2, false);
			_os.Write(lTime, 3);
			_os.Write(sMessage, 4, false);
			_os.Write(iRequestStatus, 5);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			lUid = _is.Read(lUid, 0, false);
			sNickname = _is.Read(sNickname, 1, false);
			sAvatar = _is.Read(sAvatar, 2, false);
			lTime = _is.Read(lTime, 3, false);
			sMessage = _is.Read(sMessage, 4, false);
			iRequestStatus = _is.Read(iRequestStatus, 5, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(lUid, "lUid");
			_ds.Display(sNickname, "sNickname");
			_ds.Display(sAvatar, "sAvatar");
			_ds.Display(lTime, "lTime");
			_ds.Display(sMessage, "sMessage");
			_ds.Display(iRequestStatus, "iRequestStatus");
		}
	}
}
