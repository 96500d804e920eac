/*
 * Describes one friend who has already been added: UID, nickname, avatar URL and online status, at
 * Jce tags 0 to 3. GetFriendListRsp uses it as the element type of its list at tag 0. WriteTo and
 * ReadFrom cover the same four tags in the same order.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 好友详细（已经添加的）
	/// </summary>
	public sealed class FriendInfo : JceStruct
	{
		private long _lUid = 0L;
		private string _sNickname = "";
		private string _sAvatar = "";
		private int _iOnlineStatus = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FriendInfo()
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
		/// 在线状态 0离线 1在线
		/// </summary>
		public int iOnlineStatus
		{
			get { return _iOnlineStatus; }
			set { _iOnlineStatus = value; }
		}

		/// <summary>
		/// These tags are numbered within this struct, so lUid at tag 0 does not clash with the tag
		/// 0 of an enclosing list. Renumbering them still breaks any peer that decodes nested
		/// entries.
		/// </summary>
		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(lUid, 0);
			_os.Write(sNickname, 1, false);
			_os.Write(sAvatar, 2, false);
			_os.Write(iOnlineStatus, 3);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			lUid = _is.Read(lUid, 0, false);
			sNickname = _is.Read(sNickname, 1, false);
			sAvatar = _is.Read(sAvatar, 2, false);
			iOnlineStatus = _is.Read(iOnlineStatus, 3, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(lUid, "lUid");
			_ds.Display(sNickname, "sNickname");
			_ds.Display(sAvatar, "sAvatar");
			_ds.Display(iOnlineStatus, "iOnlineStatus");
		}
	}
}
