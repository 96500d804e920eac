/*
 * Pairs a request that names only a user with a reply that holds a list of that user's room
 * summaries. Both serialize through the Jce stream, and Display prints the same fields by name.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    public sealed class GetUserRoomListReq : JceStruct
    {
		public UserId tId { get; set; }
		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write(this.tId, 0);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.tId = _is.Read(this.tId, 0, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.tId, "tId");
        }

    }

    public sealed class GetUserRoomListRsp : JceStruct
    {
		/// <summary>
		/// 用户所有频道摘要信息
		/// </summary>
		public List<UserRoomInfo> vUserRoom { get; set; }

		public override void WriteTo(JceOutputStream _os) 
		{
			// The list sits on tag 1, and tag 0 is left unused in this struct. ReadFrom also uses
			// tag 1, so the two must change together.
			_os.Write((object)this.vUserRoom, 1);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.vUserRoom = _is.Read(this.vUserRoom, 1, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.vUserRoom, "vUserRoom");
        }

    }

}
