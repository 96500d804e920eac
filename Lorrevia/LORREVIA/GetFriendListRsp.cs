/*
 * Returns friends as a List of FriendInfo at tag 0; each entry carries a UID, nickname, avatar and
 * online status. vFriend is null until it is assigned or read, so guard against null before
 * iterating.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取好友列表 返回
	/// </summary>
	public sealed class GetFriendListRsp : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetFriendListRsp()
		{
		}

		/// <summary>
		/// 好友列表
		/// </summary>
		public List<FriendInfo> vFriend { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(vFriend, 0);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			vFriend = _is.Read(vFriend, 0, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(vFriend, "vFriend");
		}
	}
};
