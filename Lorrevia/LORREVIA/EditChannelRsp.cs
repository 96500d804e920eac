/*
 * Returns the outcome of a channel edit as a return code at tag 0 and an error message at tag 1.
 * iRetCode 0 means success, and the negative values listed on the property mark failures, with
 * sErrMsg carrying the text. Both fields default to 0 and empty, so on a fresh instance, input
 * that lacks tag 0 reads as code 0.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 编辑频道 返回
	/// </summary>
	public sealed class EditChannelRsp : JceStruct
	{
		private int _iRetCode = 0;
		private string _sErrMsg = "";

		/// <summary>
		/// Default constructor.
		/// </summary>
		public EditChannelRsp()
		{
		}

		/// <summary>
		///返回码: 0成功 -1无权限 -2系统错误 -3 LbsEarth内部错误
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

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(iRetCode, 0);
			_os.Write(sErrMsg, 1, false);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			iRetCode = _is.Read(iRetCode, 0, false);
			sErrMsg = _is.Read(sErrMsg, 1, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(iRetCode, "iRetCode");
			_ds.Display(sErrMsg, "sErrMsg");
		}
	}
}
