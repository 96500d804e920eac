/*
 * Carries the request to delete one channel: the operating user, the room and the channel,
 * serialized as Jce tags 0, 1 and 2. WriteTo and ReadFrom use the same tag numbers, which must
 * also match the other side's layout. ReadFrom passes each current value in as the fallback for a
 * tag that is missing from the input.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 删除频道 请求
	/// </summary>
	public sealed class DeleteChannelReq : JceStruct
	{
		private long _lRoomId = 0L;
		private long _lChannelId = 0L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DeleteChannelReq()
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

		/// <summary>
		/// The tags are written in ascending order 0, 1, 2, the same order ReadFrom reads them;
		/// renumbering either method breaks decoding.
		/// </summary>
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
