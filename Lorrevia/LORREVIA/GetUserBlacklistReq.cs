/*
 * Requests the user blacklist. It carries only tId, at tag 0, which WriteTo and ReadFrom handle by
 * that same tag; tId is null until it is set or read.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取用户黑名单列表 请求
	/// </summary>
	public sealed class GetUserBlacklistReq : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetUserBlacklistReq()
		{
		}

		public UserId tId { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
		}
	}
}
