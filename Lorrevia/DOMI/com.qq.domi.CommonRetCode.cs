/*
 * Pairs an integer code at tag 0 with a message at tag 1, and writes, reads and displays them in
 * that order; JudgeChannelAudioVxRsp nests it as tRetCode.
 */
using System.Text;
using Wup.Jce;

namespace DOMI
{
	/// <summary>
	/// CommonRetCode
	/// </summary>
	public sealed class CommonRetCode : JceStruct
	{
		public int iCode
		{
			get
			{
				return this._iCode;
			}
			set
			{
				this._iCode = value;
			}
		}
		public string sMsg
		{
			get
			{
				return this._sMsg;
			}
			set
			{
				this._sMsg = value;
			}
		}
		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(this.iCode, 0);
			_os.Write(this.sMsg, 1, false);
		}
		public override void ReadFrom(JceInputStream _is)
		{
			this.iCode = _is.Read(this.iCode, 0, false);
			this.sMsg = _is.Read(this.sMsg, 1, false);
		}
		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer jceDisplayer = new JceDisplayer(_os, _level);
			jceDisplayer.Display(this.iCode, "iCode");
			jceDisplayer.Display(this.sMsg, "sMsg");
		}
		private int _iCode;
		/// <summary>
		/// A new instance therefore carries code 0 and empty text until a caller or a stream sets
		/// them.
		/// </summary>
		private string _sMsg = "";
	}
}
