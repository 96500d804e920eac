/*
 * Serializes a response holding a list of BadgeInfo at tag 0, the id of the badge in use at tag 1
 * and the owner's uid at tag 2. ReadFrom reads the same tags in the same order as WriteTo, each as
 * optional, so a missing tag keeps the current value. vBadgeInfo starts as null until it is set or
 * read.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;
using LORREVIA;

namespace ZENTERIX
{
    /**
 * 主播感情值列表响应
 */
    public sealed class BadgeInfoListRsp : JceStruct
    {
        public List<BadgeInfo> vBadgeInfo { get; set; }
        /**
     * 当前所使用勋章Id
     */
        private long _lUsingBadgeId;

        public long lUsingBadgeId
        {
            get
            {
                return this._lUsingBadgeId;
            }
            set
            {
                this._lUsingBadgeId = value;
            }
        }

        /**
     * 所属用户Uid
     */
        private long _lUid;

        public long lUid
        {
            get
            {
                return this._lUid;
            }
            set
            {
                this._lUid = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            // Tag numbers 0, 1 and 2 must match those used in ReadFrom. Changing one breaks
            // decoding of data written with the other.
            _os.Write(this.vBadgeInfo, 0);
            _os.Write(this.lUsingBadgeId, 1);
            _os.Write(this.lUid, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.vBadgeInfo = _is.Read(this.vBadgeInfo, 0, false);
            this.lUsingBadgeId = _is.Read(this.lUsingBadgeId, 1, false);
            this.lUid = _is.Read(this.lUid, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.vBadgeInfo, "vBadgeInfo");
            _ds.Display(this.lUsingBadgeId, "lUsingBadgeId");
            // The uid is labelled "Uid" here, not by its property name lUid, so dump output uses
            // that label.
            _ds.Display(this.lUid, "Uid");
        }
    }
}
