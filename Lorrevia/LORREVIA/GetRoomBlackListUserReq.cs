/*
 * Request struct that names a user, a room and a blacklist type, encoded as JCE tags 0, 1 and 2 in
 * that order. ReadFrom decodes the same tags into the same properties, and Display lists them in
 * the same order, so adding a field means adding it to all three methods under one new tag.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// GetRoomBlackListUser请求
    /// </summary>
    public sealed class GetRoomBlackListUserReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }            /// <summary>
/// 房间ID
/// </summary>
        private long _lRoomId;
        public long lRoomId
        {
            get
            {
                return this._lRoomId;
            }
            set
            {
                this._lRoomId = value;
            }
        }
        /// <summary>
/// 请求的黑名单类型，默认不传为 KRoomBlackTypeAll
/// </summary>
        private int _iBlackType;
        /// <summary>
        /// Starts at 0 on a new instance, and WriteTo sends it at tag 2 every time, so a caller
        /// that never sets it still transmits 0.
        /// </summary>
        public int iBlackType
        {
            get
            {
                return this._iBlackType;
            }
            set
            {
                this._iBlackType = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.iBlackType, 2);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            // Optional read: if tag 2 is missing, the value already held, 0 for a new object, is
            // kept.
            this.iBlackType = _is.Read(this.iBlackType, 2, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.iBlackType, "iBlackType");

        }
    }

}
