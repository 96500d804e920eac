/*
 * Returns rooms as a List of RoomDetailInfo at tag 0, its only field. vRoom is null until it is
 * assigned or read, and it stays null when the input lacks tag 0, so check before iterating.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取房间列表 返回
	/// </summary>
	public sealed class GetRoomListRsp : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetRoomListRsp()
		{
		}

		/// <summary>
		/// 房间列表
		/// </summary>
		public List<RoomDetailInfo> vRoom { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(vRoom, 0);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			vRoom = _is.Read(vRoom, 0, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(vRoom, "vRoom");
		}
	}
}
