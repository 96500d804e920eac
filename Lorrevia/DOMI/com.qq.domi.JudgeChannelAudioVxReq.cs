/*
 * Carries a user id, channel id, room id and session id under tags 0 to 3. WriteTo and ReadFrom
 * use the same tag numbers, and Display prints the fields in that order. tId is a nested struct
 * from the LORREVIA namespace, while the other three fields are longs.
 */
using System.Text;
using Wup.Jce;

namespace DOMI
{
	/// <summary>
	/// JudgeChannelAudioVxReq
	/// </summary>
	public sealed class JudgeChannelAudioVxReq : JceStruct
	{
		/// <summary>
		/// An auto-property with no initializer, so tId is null on a fresh instance until it is set
		/// or read.
		/// </summary>
		public LORREVIA.UserId tId { get; set; }

		public long lChannelId
		{
			get
			{
				return this._lChannelId;
			}
			set
			{
				this._lChannelId = value;
			}
		}
		public long lRoomId
		{
			get
			{
				return this._lRoomId;
			}
			set
			{
				this._lRoomId = value;
			}
		}
		public long lSessionId
		{
			get
			{
				return this._lSessionId;
			}
			set
			{
				this._lSessionId = value;
			}
		}
		/// <summary>
		/// The tag numbers here must match ReadFrom; the nested tId goes first at tag 0.
		/// </summary>
		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.tId, 0);
			_os.Write(this.lChannelId, 1);
			_os.Write(this.lRoomId, 2);
			_os.Write(this.lSessionId, 3);
		}
		public override void ReadFrom(JceInputStream _is)
		{
			// The current tId is passed into the read.
			this.tId = _is.Read(this.tId, 0, false);
			this.lChannelId = _is.Read(this.lChannelId, 1, false);
			this.lRoomId = _is.Read(this.lRoomId, 2, false);
			this.lSessionId = _is.Read(this.lSessionId, 3, false);
		}
		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer jceDisplayer = new JceDisplayer(_os, _level);
			jceDisplayer.Display(this.tId, "tId");
			jceDisplayer.Display(this.lChannelId, "lChannelId");
			jceDisplayer.Display(this.lRoomId, "lRoomId");
			jceDisplayer.Display(this.lSessionId, "lSessionId");
		}

		private long _lChannelId;
		private long _lRoomId;
		private long _lSessionId;
	}
}
