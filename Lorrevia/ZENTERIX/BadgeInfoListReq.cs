/*
 * Serializes a request that names the requesting user at tag 0 and a target uid at tag 1. WriteTo
 * and ReadFrom must keep the same tag numbers for a round trip to work. Both fields are read as
 * optional, so a missing tag leaves the current value.
 */
using System.Text;
using Wup.Jce;
using LORREVIA;

namespace ZENTERIX
{
    /**
    * 查询主播感情值列表请求
    */
    public sealed class BadgeInfoListReq : JceStruct
    {
        /**
        * 请求用户
        */
        public LORREVIA.UserId tUserId { get; set; }

        private long _lToUid;

        public long lToUid
        {
            get
            {
                return this._lToUid;
            }
            set
            {
                this._lToUid = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tUserId, 0);
            _os.Write(this.lToUid, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tUserId = _is.Read<LORREVIA.UserId>(this.tUserId, 0, false);
            this.lToUid = _is.Read(this.lToUid, 1, false);
        }

        /// <summary>
        /// Writes each field under its name through JceDisplayer, indented by _level, for readable
        /// dumps.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tUserId, "tUserId");
            _ds.Display(this.lToUid, "lToUid");
        }
    }
};
