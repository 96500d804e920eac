/*
 * Holds a single request that reports a user's online or offline event. The user id goes on tag 0
 * and an integer event type on tag 1, and WriteTo, ReadFrom and Display each handle these two
 * fields in that order.
 */
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
	/// <summary>
	/// 客户端连线询问上、下线
	/// </summary>
    public sealed class OnUserOnlineEventReq : JceStruct
    {
		public UserId tId { get; set; }
		/// <summary>
		/// 事件类型
		/// </summary>
		private int _iEventType;

		public int iEventType
		{
            get { return _iEventType; }
            set { _iEventType = value; }
        }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
			_os.Write(this._iEventType, 1);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
			this._iEventType = _is.Read(this._iEventType, 1, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
            b.Display(this._iEventType, "iEventType");
        }

    }

}
