/*
 * Reports the result of leaving a room with the same two fields as the channel replies: the return
 * code at tag 0 and the error message at tag 1. Display writes both fields, labelled by name, into
 * the given StringBuilder at the given indent level.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 退出房间 返回
	/// </summary>
	public sealed class ExitRoomRsp : JceStruct
	{
		private int _iRetCode = 0;
		private string _sErrMsg = "";

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ExitRoomRsp()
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
