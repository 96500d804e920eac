/*
 * Returns one page of sessions as a List of SessionInfo at tag 0, with the next cursor at tag 1
 * and an end flag at tag 2. A caller loops: send the request, append vSession, copy lPageCursor
 * back into the request, and stop when iEndFlag reads 1. vSession is null when tag 0 is missing,
 * so an empty page can arrive as null as well as with zero entries.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取会话列表 返回
	/// </summary>
	public sealed class GetSessionListRsp : JceStruct
	{
		private long _lPageCursor = 0L;
		private int _iEndFlag = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetSessionListRsp()
		{
		}

		/// <summary>
		/// 会话列表
		/// </summary>
		public List<SessionInfo> vSession { get; set; }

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
			_os.Write(vSession, 0);
			_os.Write(lPageCursor, 1);
			_os.Write(iEndFlag, 2);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			vSession = _is.Read(vSession, 0, false);
			lPageCursor = _is.Read(lPageCursor, 1, false);
			iEndFlag = _is.Read(iEndFlag, 2, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(vSession, "vSession");
			_ds.Display(lPageCursor, "lPageCursor");
			_ds.Display(iEndFlag, "iEndFlag");
		}
	}
}
