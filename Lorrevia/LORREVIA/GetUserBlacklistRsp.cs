/*
 * Carries a blacklist reply as one list of user entries, which WriteTo puts on Jce tag 0, ReadFrom
 * restores from the same tag, and Display prints under the name vBlacklist.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    /// <summary>
    /// 黑名单用户列表
    /// </summary>
    public sealed class GetUserBlacklistRsp : JceStruct
    {
		/// <summary>
		/// 黑名单用户列表
		/// </summary>
		public List<BlacklistUserInfo> vBlacklist { get; set; }

		public override void WriteTo(JceOutputStream _os) 
		{
			_os.Write((object)this.vBlacklist, 0);
		}
		
		public override void ReadFrom(JceInputStream _is) 
		{
			this.vBlacklist = _is.Read(this.vBlacklist, 0, false);
		}

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer b = new JceDisplayer(_os, _level);
            b.Display(this.vBlacklist, "vBlacklist");
        }

    }

}
