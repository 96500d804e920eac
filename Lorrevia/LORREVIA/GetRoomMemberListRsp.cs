/*
 * Returns one page of room members with its paging state: the member list at tag 0, the total
 * count at tag 1, the cursor for the next page at tag 2 and the end flag at tag 3. A caller feeds
 * lPageCursor into the next request's lPageCursor and stops once iEndFlag is 1. For example, if a
 * first request with cursor 0 gets back cursor 5000 and flag 0, the next request sends cursor
 * 5000.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取房间成员列表 返回
	/// </summary>
	public sealed class GetRoomMemberListRsp : JceStruct
	{
		private long _lTotalCount = 0L;
		private long _lPageCursor = 0L;
		private int _iEndFlag = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetRoomMemberListRsp()
		{
		}

		/// <summary>
		/// 房间成员信息
		/// </summary>
		public List<RoomMemberInfo> vMember { get; set; }

		/// <summary>
		/// 总个数
		/// </summary>
		public long lTotalCount
		{
			get { return _lTotalCount; }
			set { _lTotalCount = value; }
		}

		/// <summary>
		/// 下一个分页游标
		/// </summary>
		public long lPageCursor
		{
			get { return _lPageCursor; }
			set { _lPageCursor = value; }
		}

		/// <summary>
		/// 结束标记 0未结束 1已结束
		/// </summary>
		public int iEndFlag
		{
			get { return _iEndFlag; }
			set { _iEndFlag = value; }
		}

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(vMember, 0);
			_os.Write(lTotalCount, 1);
			_os.Write(lPageCursor, 2);
			_os.Write(iEndFlag, 3);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			vMember = _is.Read(vMember, 0, false);
			lTotalCount = _is.Read(lTotalCount, 1, false);
			lPageCursor = _is.Read(lPageCursor, 2, false);
			iEndFlag = _is.Read(iEndFlag, 3, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(vMember, "vMember");
			_ds.Display(lTotalCount, "lTotalCount");
			_ds.Display(lPageCursor, "lPageCursor");
			_ds.Display(iEndFlag, "iEndFlag");
		}
	}
}
