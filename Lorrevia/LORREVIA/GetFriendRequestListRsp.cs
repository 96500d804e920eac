/*
 * Returns friend applications as a List of FriendRequestInfo at tag 0, its only field. When tag 0
 * is missing from the input, the list stays null, so check for null before iterating over the
 * entries.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取好友申请列表 返回
	/// </summary>
	public sealed class GetFriendRequestListRsp : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetFriendRequestListRsp()
		{
		}

		/// <summary>
		/// 好友申请列表
		/// </summary>
		public List<FriendRequestInfo> vFriend { get; set; }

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
}
