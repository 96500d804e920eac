/*
 * Holds a batch request made of a UserId, an int type code, a list of long ids, a room id, a
 * reason string and a long time value, and moves it to and from a Jce stream. WriteTo emits the
 * six fields under tags 0 through 5 in declaration order. ReadFrom assigns each field from the
 * same tag, and Display prints the fields by name in that same order. WriteTo and ReadFrom share
 * the tag numbering, so a tag changed in one must be changed in the other.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class AddBlackListBatchReq : JceStruct
    {
        /// <summary>
        /// tId has no initializer, so it is null on a new instance until it is set or read.
        /// </summary>
        public UserId tId
        {
            get;
            set;
        }
        private int _iBlackType;

        public int iBlackType
        {
            get
            {
                return _iBlackType;
            }
            set
            {
                _iBlackType = value;
            }
        }

        /// <summary>
        /// vUid is also null until assigned, so a null list and an empty list are two different
        /// states here.
        /// </summary>
        public System.Collections.Generic.List<long> vUid
        {
            get;
            set;
        }
        private long _lRoomId;

        public long lRoomId
        {
            get
            {
                return _lRoomId;
            }
            set
            {
                _lRoomId = value;
            }
        }
        /// <summary>
        /// _sReason starts as an empty string, so an unset reason is "" rather than null.
        /// </summary>
        private string _sReason = "";

        public string sReason
        {
            get
            {
                return _sReason;
            }
            set
            {
                _sReason = value;
            }
        }
        private long _lValidTime;

        public long lValidTime
        {
            get
            {
                return _lValidTime;
            }
            set
            {
                _lValidTime = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.iBlackType, 1);
            _os.Write(this.vUid, 2);
            _os.Write(this.lRoomId, 3);
            _os.Write(this.sReason, 4);
            _os.Write(this.lValidTime, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // Each read passes the field's present value as its first argument and false as its
            // third, and the returned value replaces the field. On a new instance that first
            // argument is null for tId and vUid, and zero or "" for the rest.
            this.tId = _is.Read(this.tId, 0, false);
            this.iBlackType = _is.Read(this.iBlackType, 1, false);
            this.vUid = _is.Read(this.vUid, 2, false);
            this.lRoomId = _is.Read(this.lRoomId, 3, false);
            this.sReason = _is.Read(this.sReason, 4, false);
            this.lValidTime = _is.Read(this.lValidTime, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            // Wraps the caller's StringBuilder and indent level in a JceDisplayer, then appends
            // each field under its own name in the order WriteTo uses.
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.iBlackType, "iBlackType");
            _ds.Display(this.vUid, "vUid");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.sReason, "sReason");
            _ds.Display(this.lValidTime, "lValidTime");
        }

    }

}
