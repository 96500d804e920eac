/*
 * Holds a room's channels as a List of UserChannelInfo at tag 0, its only field. vChannel is null
 * on a new instance and stays null after ReadFrom when tag 0 is missing, so check it before
 * iterating.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取某房间频道列表 返回
	/// </summary>
	public sealed class GetChannelListRsp : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetChannelListRsp()
		{
		}

		/// <summary>
		/// 频道信息
		/// </summary>
		public List<UserChannelInfo> vChannel { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(vChannel, 0);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			vChannel = _is.Read(vChannel, 0, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(vChannel, "vChannel");
		}
	}
}
