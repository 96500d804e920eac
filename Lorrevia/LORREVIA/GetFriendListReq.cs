/*
 * Requests the caller's friends, with tId at tag 0 and the iOnline filter at tag 1. iOnline
 * defaults to 0, so unless a caller sets it to 1, the request asks for all friends rather than
 * only those online.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取好友列表 请求
	/// </summary>
	public sealed class GetFriendListReq : JceStruct
	{
		private int _iOnline = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetFriendListReq()
		{
		}

		/// <summary>
		/// 操作用户信息
		/// </summary>
		public UserId tId { get; set; }

		/// <summary>
		/// 只查询在线好友 0所有好友 1在线好友
		/// </summary>
		public int iOnline
		{
			get { return _iOnline; }
			set { _iOnline = value; }
		}

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
			_os.Write(iOnline, 1);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			iOnline = _is.Read(iOnline, 1, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(iOnline, "iOnline");
		}
	}
}
