using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 创建房间 返回
	/// </summary>
	public sealed class CreateRoomRsp : JceStruct
	{
		private int _iRetCode = 0;
		private string _sErrMsg = "";
		private long _lRoomId = 0L;
		private long _lDefaultChannelId = 0L;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CreateRoomRsp()
		{
		}

		/// <summary>
		///返回码: 0成功 -1无权限 -2系统错误 -3 LbsEarth内部错误 -4 房间数量超上限 –5 名字里有Ccodecc敏感词
		/// </summary>
		public int iRetCode
		{
			get { return _iRetCode; }
			set { _iRetCode = value; }
		}

		/// <summary>
		/// 错误信息
		/// </summary>
		public string sErrMsg
		{
			get { return _sErrMsg; }
			set { _sErrMsg = value; }
		}

		/// <summary>
		/// 房间ID
		/// </summary>
		public long lRoomId
		{
			get { return _lRoomId; }
			set { _lRoomId = value; }
		}

		/// <summary>
		/// 返回频道信息数组大小为2：1)房间频道id = 0, 房间频道名为”常规“；2)房间默认频道id≠0
		/// </summary>
		public List<ChannelBaseInfo> vChannel { get; set; }

		/// <summary>
		/// 房间 默认频道id
		/// </summary>
		public long lDefaultChannelId
		{
			get { return _lDefaultChannelId; }
			set { _lDefaultChannelId = value; }
		}

		/// <summary>
		/// Each field goes out under a fixed numeric tag, 0 to 4; the peer matches by tag, so a tag
		/// must never be renumbered or reused, and new fields take the next free number.
		/// </summary>
		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(iRetCode, 0);
			// Strings are written with the library's extra flag set to false, the same way in
			// every type here; keep it so for all string fields.
			_os.Write(sErrMsg, 1, false);
			_os.Write(lRoomId, 2);
			_os.Write(vChannel, 3);
			_os.Write(lDefaultChannelId, 4);
		}

		/// <summary>
		/// Every field is read as optional, so a missing tag leaves the current value: 0, an empty
		/// string, or a null list.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			iRetCode = _is.Read(iRetCode, 0, false);
			sErrMsg = _is.Read(sErrMsg, 1, false);
			lRoomId = _is.Read(lRoomId, 2, false);
			// vChannel stays null when tag 3 is absent, so check for null before use.
			vChannel = _is.Read(vChannel, 3, false);
			lDefaultChannelId = _is.Read(lDefaultChannelId, 4, false);
		}

		/// <summary>
		/// Display prints fields in tag order for logging and has no effect on the wire.
		/// </summary>
		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(iRetCode, "iRetCode");
			_ds.Display(sErrMsg, "sErrMsg");
			_ds.Display(lRoomId, "lRoomId");
			_ds.Display(vChannel, "vChannel");
			_ds.Display(lDefaultChannelId, "lDefaultChannelId");
		}
	}
}
