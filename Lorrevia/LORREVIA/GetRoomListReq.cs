/*
 * Requests a list of rooms for the user in tId, with iLabelType at tag 1 choosing which listing to
 * return. iLabelType starts at 0, and the choices documented on the property are 1 and 2, so a
 * caller sets it explicitly before WriteTo.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 获取房间列表 请求
	/// </summary>
	public sealed class GetRoomListReq : JceStruct
	{
		private int _iLabelType = 0;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetRoomListReq()
		{
		}

		/// <summary>
		/// 操作用户信息
		/// </summary>
		public UserId tId { get; set; }

		
		/// <summary>
		/// 请求房间列表的方式  1 全部房间列表 2 首页房间列表
		/// </summary>
		public int iLabelType
		{
			get { return _iLabelType; }
			set { _iLabelType = value; }
		}

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(tId, 0);
			_os.Write(iLabelType, 1);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			tId = _is.Read(tId, 0, false);
			iLabelType = _is.Read(iLabelType, 1, false);
		}

		public override void Display(StringBuilder _os, int _level)
		{
			JceDisplayer _ds = new JceDisplayer(_os, _level);
			_ds.Display(tId, "tId");
			_ds.Display(iLabelType, "iLabelType");
		}
	}
}
