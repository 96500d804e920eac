/*
 * Carries thirteen room fields as a Jce struct. WriteTo emits them in tag order 0 to 12, ReadFrom
 * takes them back by the same tags, and Display prints each under its own name. The three methods
 * share only the property values, so any added field needs a new tag in both WriteTo and ReadFrom
 * and a line in Display. JudgeChannelAudioVxRsp nests one of these at its tag 1.
 */
using System.Text;
using Wup.Jce;

namespace DOMI
{
	/// <summary>
	/// ChannelRoomInfoVx
	/// </summary>
	public sealed class ChannelRoomInfoVx : JceStruct
	{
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
		public long lCreatorUId
		{
			get
			{
				return this._lCreatorUId;
			}
			set
			{
				this._lCreatorUId = value;
			}
		}
		public int iPublicType
		{
			get
			{
				return this._iPublicType;
			}
			set
			{
				this._iPublicType = value;
			}
		}
		public int iBanIMType
		{
			get
			{
				return this._iBanIMType;
			}
			set
			{
				this._iBanIMType = value;
			}
		}
		public int iAudioType
		{
			get
			{
				return this._iAudioType;
			}
			set
			{
				this._iAudioType = value;
			}
		}
		public string sPassword
		{
			get
			{
				return this._sPassword;
			}
			set
			{
				this._sPassword = value;
			}
		}
		public string sName
		{
			get
			{
				return this._sName;
			}
			set
			{
				this._sName = value;
			}
		}
		public string sBulletin
		{
			get
			{
				return this._sBulletin;
			}
			set
			{
				this._sBulletin = value;
			}
		}
		public string sAvatar
		{
			get
			{
				return this._sAvatar;
			}
			set
			{
				this._sAvatar = value;
			}
		}
		public int iUserLimit
		{
			get
			{
				return this._iUserLimit;
			}
			set
			{
				this._iUserLimit = value;
			}
		}
		public int iUserNumber
		{
			get
			{
				return this._iUserNumber;
			}
			set
			{
				this._iUserNumber = value;
			}
		}
		public long lCreateTime
		{
			get
			{
				return this._lCreateTime;
			}
			set
			{
				this._lCreateTime = value;
			}
		}
		/// <summary>
		/// Tags fix each field's place in the stream, so they must stay in step with ReadFrom;
		/// renumbering or reordering one on only one side makes the reader put a value into the
		/// wrong field.
		/// </summary>
		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.lChannelId, 0);
			_os.Write(this.lRoomId, 1);
			_os.Write(this.lCreatorUId, 2);
			_os.Write(this.iPublicType, 3);
			_os.Write(this.iBanIMType, 4);
			_os.Write(this.iAudioType, 5);
			_os.Write(this.sPassword, 6, false);
			_os.Write(this.sName, 7, false);
			_os.Write(this.sBulletin, 8, false);
			_os.Write(this.sAvatar, 9, false);
			_os.Write(this.iUserLimit, 10);
			_os.Write(this.iUserNumber, 11);
			_os.Write(this.lCreateTime, 12);
		}
		/// <summary>
		/// Each Read is handed the field's current value together with its tag and false, and its
		/// result is assigned back to the property; the tag order here mirrors WriteTo.
		/// </summary>
		public override void ReadFrom(JceInputStream _is)
		{
			this.lChannelId = _is.Read(this.lChannelId, 0, false);
			this.lRoomId = _is.Read(this.lRoomId, 1, false);
			this.lCreatorUId = _is.Read(this.lCreatorUId, 2, false);
			this.iPublicType = _is.Read(this.iPublicType, 3, false);
			this.iBanIMType = _is.Read(this.iBanIMType, 4, false);
			this.iAudioType = _is.Read(this.iAudioType, 5, false);
			this.sPassword = _is.Read(this.sPassword, 6, false);
			this.sName = _is.Read(this.sName, 7, false);
			this.sBulletin = _is.Read(this.sBulletin, 8, false);
			this.sAvatar = _is.Read(this.sAvatar, 9, false);
			this.iUserLimit = _is.Read(this.iUserLimit, 10, false);
			this.iUserNumber = _is.Read(this.iUserNumber, 11, false);
			this.lCreateTime = _is.Read(this.lCreateTime, 12, false);
		}
		/// <summary>
		/// Output order follows tag order and the labels are the property names, so a dump lines up
		/// field by field with the stream layout.
		/// </summary>
		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer jceDisplayer = new JceDisplayer(_os, _level);
			jceDisplayer.Display(this.lChannelId, "lChannelId");
			jceDisplayer.Display(this.lRoomId, "lRoomId");
			jceDisplayer.Display(this.lCreatorUId, "lCreatorUId");
			jceDisplayer.Display(this.iPublicType, "iPublicType");
			jceDisplayer.Display(this.iBanIMType, "iBanIMType");
			jceDisplayer.Display(this.iAudioType, "iAudioType");
			jceDisplayer.Display(this.sPassword, "sPassword");
			jceDisplayer.Display(this.sName, "sName");
			jceDisplayer.Display(this.sBulletin, "sBulletin");
			jceDisplayer.Display(this.sAvatar, "sAvatar");
			jceDisplayer.Display(this.iUserLimit, "iUserLimit");
			jceDisplayer.Display(this.iUserNumber, "iUserNumber");
			jceDisplayer.Display(this.lCreateTime, "lCreateTime");
		}
		private long _lChannelId;
		private long _lRoomId;
		private long _lCreatorUId;
		/// <summary>
		/// A fresh instance starts with iPublicType at 1, not 0, so WriteTo sends 1 at tag 3 unless
		/// a caller or a read sets it.
		/// </summary>
		private int _iPublicType = 1;
		private int _iBanIMType;
		private int _iAudioType;
		/// <summary>
		/// The four strings start empty rather than null, so a new instance holds empty text at
		/// tags 6 to 9 until they are set.
		/// </summary>
		private string _sPassword = "";
		private string _sName = "";
		private string _sBulletin = "";
		private string _sAvatar = "";
		/// <summary>
		/// iUserLimit and iUserNumber are independent fields; nothing in this class checks one
		/// against the other.
		/// </summary>
		private int _iUserLimit;
		private int _iUserNumber;
		private long _lCreateTime;
	}
}
