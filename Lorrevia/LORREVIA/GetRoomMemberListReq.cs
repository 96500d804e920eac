/*
 * Requests one page of a room's members: the user at tag 0, the room at tag 1, then a cursor and a
 * page size at tags 2 and 3. The caller drives the paging by copying lPageCursor from each
 * GetRoomMemberListRsp into the next request, until that reply's iEndFlag is 1.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取房间成员列表 请求
	/// </summary>
	public sealed class GetRoomMemberListReq : JceStruct
	{
		private long _lRoomId = 0L;
		private long _lPageCursor = 0L;
		/// <summary>
		/// Defaults to 5000, so a request built without setting it asks for up to 5000 members per
		/// page.
		/// </summary>
		private long _lPageCount = 5000L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetRoomMemberListReq()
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
		/// 当前分页游标
		/// </summary>
		public long lPageCursor
		{
			get { return _lPageCursor; }
			set { _lPageCursor = value; }
		}

		/// <summary>
		/// 请求返回个数
		/// </summary>
		public long lPageCount
		{
			get { return _lPageCount; }
			set { _lPageCount = value; }
		}

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
			_os.Write(lRoomId, 1);
			_os.Write(lPageCursor, 2);
			_os.Write(lPageCount, 3);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			lRoomId = _is.Read(lRoomId, 1, false);
			lPageCursor = _is.Read(lPageCursor, 2, false);
			lPageCount = _is.Read(lPageCount, 3, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(lRoomId, "lRoomId");
			_ds.Display(lPageCursor, "lPageCursor");
			_ds.Display(lPageCount, "lPageCount");
		}
	}
}
