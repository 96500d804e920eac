/*
 * Returns one RoomBaseInfo struct as its only field, at tag 0. tInfo is null on a fresh instance,
 * and also after ReadFrom when that tag is missing, so callers test it before use.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取房间基础信息 返回
	/// </summary>
	public sealed class GetRoomBaseInfoRsp : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetRoomBaseInfoRsp()
		{
		}

		/// <summary>
		/// 房间基础信息
		/// </summary>
		public RoomBaseInfo tInfo { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tInfo, 0);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tInfo = _is.Read(tInfo, 0, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tInfo, "tInfo");
		}
	}
}
