/*
 * Wraps the channel information in a single field, tMsgInfo, at tag 0. It is null on a new
 * instance and stays null after ReadFrom when the tag is absent, so check it before reading its
 * members.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取频道内独立信息（如：在线人数、游戏数）返回
	/// </summary>
	public sealed class GetChannelMsgInfoRsp : JceStruct
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetChannelMsgInfoRsp()
		{
		}

		/// <summary>
		/// 频道信息
		/// </summary>
		public ChannelMsgInfo tMsgInfo { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tMsgInfo, 0);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tMsgInfo = _is.Read(tMsgInfo, 0, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tMsgInfo, "tMsgInfo");
		}
	}
}
