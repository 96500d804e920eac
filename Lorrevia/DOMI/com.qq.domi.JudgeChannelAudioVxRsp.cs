/*
 * Returns a result code, a room record, an audio session id and sGuid under tags 0 to 3, with the
 * first two as nested structs. WriteTo, ReadFrom and Display walk the four fields in the same tag
 * order.
 */
using System.Text;
using Wup.Jce;

namespace DOMI
{
	/// <summary>
	/// JudgeChannelAudioVxRsp
	/// </summary>
	public sealed class JudgeChannelAudioVxRsp : JceStruct
	{
		/// <summary>
		/// Both nested structs are auto-properties without initializers, so they are null on a new
		/// instance until they are assigned or read.
		/// </summary>
		public CommonRetCode tRetCode { get; set; }

		public ChannelRoomInfoVx tInfo { get; set; }

		public long lAudioSessionId
		{
			get
			{
				return this._lAudioSessionId;
			}
			set
			{
				this._lAudioSessionId = value;
			}
		}
		public string sGuid
		{
			get
			{
				return this._sGuid;
			}
			set
			{
				this._sGuid = value;
			}
		}
		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.tRetCode, 0);
			_os.Write(this.tInfo, 1);
			_os.Write(this.lAudioSessionId, 2);
			_os.Write(this.sGuid, 3, false);
		}
		/// <summary>
		/// Each nested struct is read with its current value passed in; tags 0 to 3 must match
		/// WriteTo.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.tRetCode = _is.Read(this.tRetCode, 0, false);
			this.tInfo = _is.Read(this.tInfo, 1, false);
			this.lAudioSessionId = _is.Read(this.lAudioSessionId, 2, false);
			this.sGuid = _is.Read(this.sGuid, 3, false);
		}
		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer jceDisplayer = new JceDisplayer(_os, _level);
			jceDisplayer.Display(this.tRetCode, "tRetCode");
			jceDisplayer.Display(this.tInfo, "tInfo");
			jceDisplayer.Display(this.lAudioSessionId, "lAudioSessionId");
			jceDisplayer.Display(this.sGuid, "sGuid");
		}

		private long _lAudioSessionId;
		/// <summary>
		/// sGuid starts empty rather than null, and lAudioSessionId starts at 0.
		/// </summary>
		private string _sGuid = "";
	}
}
