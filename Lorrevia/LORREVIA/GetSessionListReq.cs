/*
 * Requests one page of the user's session list, with tId at tag 0, the cursor at tag 1 and the
 * page size at tag 2. The first request uses cursor 0, and each later request passes the
 * lPageCursor from the previous GetSessionListRsp.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取会话列表 请求
	/// </summary>
	public sealed class GetSessionListReq : JceStruct
	{
		private long _lPageCursor = 0L;
		/// <summary>
		/// Unlike the room member request, this page size defaults to 0, so the caller sets the
		/// wanted count before WriteTo.
		/// </summary>
		private long _lPageCount = 0L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetSessionListReq()
		{
		}

		/// <summary>
		/// 操作用户信息
		/// </summary>
		public UserId tId { get; set; }

		/// <summary>
		/// 当前分页游标 首次请求置为0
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
			_os.Write(lPageCursor, 1);
			_os.Write(lPageCount, 2);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			lPageCursor = _is.Read(lPageCursor, 1, false);
			lPageCount = _is.Read(lPageCount, 2, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(lPageCursor, "lPageCursor");
			_ds.Display(lPageCount, "lPageCount");
		}
	}
}
