/*
 * Holds one user's badge record as a Jce struct: ids, names, level, rank, score, quota,
 * timestamps, VIP fields and three nested structs (channel, faith and custom fan info). WriteTo
 * sends the fields at tags 0 to 19 in a fixed order, ReadFrom reads the same tags back, and
 * Display prints them with labels. The properties store values as given, with no checks between
 * them. Strings start as "" and nested structs start as null. bIsEnable defaults to true and, like
 * bZeroBadge, is not serialized or displayed.
 */
using System.Text;
using Wup.Jce;
using LORREVIA;

namespace ZENTERIX
{
    /**
 * 徽章相关信息(奖牌是成长系统的主要载体) 对上层屏蔽点亮/未点亮次分
 */
    public sealed class BadgeInfo : JceStruct
    {
        /**
     * Badge所属用户Uid
     */
        private long _lUid;

        /// <summary>
        /// Not written by WriteTo or read by ReadFrom, so this flag never crosses the wire and
        /// stays false after a decode.
        /// </summary>
        public bool bZeroBadge { get; set; }

        /// <summary>
        /// WriteTo and Display read _lUid directly, while ReadFrom goes through this setter. Logic
        /// added to the getter would not affect encoding or display, and logic added to the setter
        /// would run only when decoding.
        /// </summary>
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

        /**
     * BadgeId
     */
        private long _lBadgeId;

        /// <summary>
        /// Stored at tag 1 and read back from the same tag. It is a long on the wire, so changing
        /// its type breaks decoding by peers.
        /// </summary>
        public long lBadgeId
        {
            get
            {
                return this._lBadgeId;
            }
            set
            {
                this._lBadgeId = value;
            }
        }

        /**
     * 当前奖牌公会名
     */
        private string _sPresenterNickName = "";

        /// <summary>
        /// The "" initializer covers new instances only. Assigning null here replaces it, and
        /// WriteTo then passes that null to the stream at tag 2.
        /// </summary>
        public string sPresenterNickName
        {
            get
            {
                return this._sPresenterNickName;
            }
            set
            {
                this._sPresenterNickName = value;
            }
        }

        /**
     * Badge品牌（客户端根据sConfig生成"方圆之间"勋章名称）
     */
        private string _sBadgeName = "";

        /// <summary>
        /// Sent at tag 3 as received; its comment says the client builds the displayed badge name
        /// from sConfig, which this type does not hold.
        /// </summary>
        public string sBadgeName
        {
            get
            {
                return this._sBadgeName;
            }
            set
            {
                this._sBadgeName = value;
            }
        }

        /**
     * 当前等级
     */
        private int _iBadgeLevel;

        public int iBadgeLevel
        {
            get
            {
                return this._iBadgeLevel;
            }
            set
            {
                this._iBadgeLevel = value;
            }
        }

        /**
     * 当前排名, 勋章库相当于一次澄清，勋章库所有勋章记录RANK，用原来TOP排名就不够了
     */
        private int _iRank;

        public int iRank
        {
            get
            {
                return this._iRank;
            }
            set
            {
                this._iRank = value;
            }
        }

        /**
     * 当前等级所有次数（未点亮次数+当前分）
     */
        private int _iScore;

        public int iScore
        {
            get
            {
                return this._iScore;
            }
            set
            {
                this._iScore = value;
            }
        }

        /**
     * 下一等级差值=下一等级次数-当前等级次数
     */
        private int _iNextScore;

        /// <summary>
        /// Per its comment this is the gap to the next level, for example 120 needed for the next
        /// level minus 100 for the current one gives 20. Nothing here derives it from iScore; it is
        /// stored exactly as sent.
        /// </summary>
        public int iNextScore
        {
            get
            {
                return this._iNextScore;
            }
            set
            {
                this._iNextScore = value;
            }
        }

        /**
     * 配额已使用
     */
        private int _iQuotaUsed;

        public int iQuotaUsed
        {
            get
            {
                return this._iQuotaUsed;
            }
            set
            {
                this._iQuotaUsed = value;
            }
        }

        /**
     * 配额总量1
     */
        private int _iQuota;

        /// <summary>
        /// iQuotaUsed and iQuota are independent ints. Nothing here keeps the used count at or
        /// below the total.
        /// </summary>
        public int iQuota
        {
            get
            {
                return this._iQuota;
            }
            set
            {
                this._iQuota = value;
            }
        }

        /**
     * 配额有效截止时间
     */
        private long _lQuotaTS;

        /// <summary>
        /// The timestamps lQuotaTS, lOpenTS and lVExpiredTS are plain longs with no conversion or
        /// validation in this type.
        /// </summary>
        public long lQuotaTS
        {
            get
            {
                return this._lQuotaTS;
            }
            set
            {
                this._lQuotaTS = value;
            }
        }

        /**
     * 徽章开始时间
     */
        private long _lOpenTS;

        public long lOpenTS
        {
            get
            {
                return this._lOpenTS;
            }
            set
            {
                this._lOpenTS = value;
            }
        }

        /**
     * VIP标识
     */
        private int _iVFlag;

        public int iVFlag
        {
            get
            {
                return this._iVFlag;
            }
            set
            {
                this._iVFlag = value;
            }
        }

        /**
     * VIP 的 图 标
     */
        private string _sVLogo = "";

        public string sVLogo
        {
            get
            {
                return this._sVLogo;
            }
            set
            {
                this._sVLogo = value;
            }
        }

        /// <summary>
        /// Unlike the string fields, this has no initializer, so it stays null until it is set or
        /// decoded from tag 14.
        /// </summary>
        public PresenterChannelInfo tChannelInfo { get; set; }
        /**
     * 主播头像
     */
        private string _sPresenterLogo = "";

        public string sPresenterLogo
        {
            get
            {
                return this._sPresenterLogo;
            }
            set
            {
                this._sPresenterLogo = value;
            }
        }

        /**
     * VIP过期时间
     */
        private long _lVExpiredTS;

        public long lVExpiredTS
        {
            get
            {
                return this._lVExpiredTS;
            }
            set
            {
                this._lVExpiredTS = value;
            }
        }

        /**
     * 1:普通勋章 2:粉丝等级
     */
        private int _iBadgeType;

        /// <summary>
        /// Per its comment, 1 marks a normal badge and 2 a fan level. The setter does not restrict
        /// the value to these two.
        /// </summary>
        public int iBadgeType
        {
            get
            {
                return this._iBadgeType;
            }
            set
            {
                this._iBadgeType = value;
            }
        }

        /**
     * 信物信息
     */
        public FaithInfo tFaithInfo { set; get; }

        /**
     * 定制信物
     */
        public SuperFansInfo tSuperFansInfo { set; get; }

        /// <summary>
        /// Tags 0 to 19 are the wire contract: each tag must keep its number and type, or peers
        /// decode the wrong field.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            // Writes the backing field directly; the effect is the same as writing lUid.
            _os.Write(this._lUid, 0);
            _os.Write(this.lBadgeId, 1);
            _os.Write(this.sPresenterNickName, 2, false);
            _os.Write(this.sBadgeName, 3, false);
            _os.Write(this.iBadgeLevel, 4);
            _os.Write(this.iRank, 5);
            _os.Write(this.iScore, 6);
            _os.Write(this.iNextScore, 7);
            _os.Write(this.iQuotaUsed, 8);
            _os.Write(this.iQuota, 9);
            _os.Write(this.lQuotaTS, 10);
            _os.Write(this.lOpenTS, 11);
            _os.Write(this.iVFlag, 12);
            _os.Write(this.sVLogo, 13, false);
            // tChannelInfo, tFaithInfo and tSuperFansInfo are written whether or not they are
            // null, so what a null does here is up to JceOutputStream.
            _os.Write(this.tChannelInfo, 14);
            _os.Write(this.sPresenterLogo, 15, false);
            _os.Write(this.lVExpiredTS, 16);
            _os.Write(this.iBadgeType, 17);
            // Tags 18 and 19 come last. tFaithInfo nests a FaithInfo, which in turn holds a list
            // of FaithPresenter entries.
            _os.Write(this.tFaithInfo, 18);
            _os.Write(this.tSuperFansInfo, 19);
        }

        /// <summary>
        /// Every field is optional (false). A missing tag keeps the value the object already had,
        /// so decoding into a reused instance can leave stale values behind.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            // Each read passes the current property value as its default, so an absent tag leaves
            // that property unchanged.
            this.lUid = _is.Read(this.lUid, 0, false);
            this.lBadgeId = _is.Read(this.lBadgeId, 1, false);
            this.sPresenterNickName = _is.Read(this.sPresenterNickName, 2, false);
            this.sBadgeName = _is.Read(this.sBadgeName, 3, false);
            this.iBadgeLevel = _is.Read(this.iBadgeLevel, 4, false);
            this.iRank = _is.Read(this.iRank, 5, false);
            this.iScore = _is.Read(this.iScore, 6, false);
            this.iNextScore = _is.Read(this.iNextScore, 7, false);
            this.iQuotaUsed = _is.Read(this.iQuotaUsed, 8, false);
            this.iQuota = _is.Read(this.iQuota, 9, false);
            this.lQuotaTS = _is.Read(this.lQuotaTS, 10, false);
            this.lOpenTS = _is.Read(this.lOpenTS, 11, false);
            this.iVFlag = _is.Read(this.iVFlag, 12, false);
            this.sVLogo = _is.Read(this.sVLogo, 13, false);
            // The nested structs are passed in as their current value, which acts as the default
            // when the tag is absent.
            this.tChannelInfo = _is.Read<PresenterChannelInfo>(this.tChannelInfo, 14, false);
            this.sPresenterLogo = _is.Read(this.sPresenterLogo, 15, false);
            this.lVExpiredTS = _is.Read(this.lVExpiredTS, 16, false);
            this.iBadgeType = _is.Read(this.iBadgeType, 17, false);
            this.tFaithInfo = _is.Read<FaithInfo>(this.tFaithInfo, 18, false);
            this.tSuperFansInfo = _is.Read<SuperFansInfo>(this.tSuperFansInfo, 19, false);
        }

        /// <summary>
        /// The label "Uid" differs from the property name lUid, so a search of Display output must
        /// use "Uid".
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            // Fields print in tag order from 0 to 19. Null nested structs are passed to the
            // displayer as they are.
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this._lUid, "Uid");
            _ds.Display(this.lBadgeId, "lBadgeId");
            _ds.Display(this.sPresenterNickName, "sPresenterNickName");
            _ds.Display(this.sBadgeName, "sBadgeName");
            _ds.Display(this.iBadgeLevel, "iBadgeLevel");
            _ds.Display(this.iRank, "iRank");
            _ds.Display(this.iScore, "iScore");
            _ds.Display(this.iNextScore, "iNextScore");
            _ds.Display(this.iQuotaUsed, "iQuotaUsed");
            _ds.Display(this.iQuota, "iQuota");
            _ds.Display(this.lQuotaTS, "lQuotaTS");
            _ds.Display(this.lOpenTS, "lOpenTS");
            _ds.Display(this.iVFlag, "iVFlag");
            _ds.Display(this.sVLogo, "sVLogo");
            _ds.Display(this.tChannelInfo, "tChannelInfo");
            _ds.Display(this.sPresenterLogo, "sPresenterLogo");
            _ds.Display(this.lVExpiredTS, "lVExpiredTS");
            _ds.Display(this.iBadgeType, "iBadgeType");
            _ds.Display(this.tFaithInfo, "tFaithInfo");
            _ds.Display(this.tSuperFansInfo, "tSuperFansInfo");
        }
        /**
         * 自动提醒开关
         */
        public bool bIsEnable { get; set; } = true;
    }

}
