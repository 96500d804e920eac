/*
 * Holds the reply to a channel delete: a return code at tag 0 and an error message at tag 1. A
 * caller checks iRetCode against the codes listed on the property, where 0 means success, and
 * reads sErrMsg for detail. Both fields start as 0 and an empty string, so on a fresh instance an
 * absent tag leaves that default.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 删除频道 返回
	/// </summary>
	public sealed class DeleteChannelRsp : JceStruct
	{
		private int _iRetCode = 0;
		private string _sErrMsg = "";

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DeleteChannelRsp()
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
