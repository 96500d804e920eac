/*
 * Asks for the channel list of one room, identified by lRoomId at tag 1, on behalf of the user in
 * tId at tag 0. ReadFrom reads the same two tags that WriteTo writes. lRoomId starts at 0 and tId
 * at null until the caller sets them.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取某房间频道列表 请求
	/// </summary>
	public sealed class GetChannelListReq : JceStruct
	{
		private long _lRoomId = 0L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetChannelListReq()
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
