/*
 * Carries the request for a user to leave a room: the operating user at tag 0 and the room ID at
 * tag 1. ReadFrom mirrors WriteTo's tags. tId remains null until it is assigned or read, and
 * lRoomId starts at 0.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 退出房间 请求
	/// </summary>
	public sealed class ExitRoomReq : JceStruct
	{
		private long _lRoomId = 0L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ExitRoomReq()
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

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
			_os.Write(lRoomId, 1);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			lRoomId = _is.Read(lRoomId, 1, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(lRoomId, "lRoomId");
		}
	}
}
