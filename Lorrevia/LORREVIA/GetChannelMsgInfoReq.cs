/*
 * Requests the per-channel figures described on the class for one channel, addressed by room and
 * channel ID, with the operating user at tag 0. WriteTo writes tId, lRoomId and lChannelId at tags
 * 0, 1 and 2. ReadFrom reads them back in the same order, and Display prints them in that order
 * too.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取频道内独立信息（如：在线人数、游戏数）请求
	/// </summary>
	public sealed class GetChannelMsgInfoReq : JceStruct
	{
		private long _lRoomId = 0L;
		private long _lChannelId = 0L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetChannelMsgInfoReq()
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
		/// 频道ID
		/// </summary>
		public long lChannelId
		{
			get { return _lChannelId; }
			set { _lChannelId = value; }
		}

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
			_os.Write(lRoomId, 1);
			_os.Write(lChannelId, 2);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			lRoomId = _is.Read(lRoomId, 1, false);
			lChannelId = _is.Read(lChannelId, 2, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(lRoomId, "lRoomId");
			_ds.Display(lChannelId, "lChannelId");
		}
	}
}
