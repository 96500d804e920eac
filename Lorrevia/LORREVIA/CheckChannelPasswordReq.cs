/*
 * Packs a UserId, a room id, a channel id and a password string for a Jce stream under tags 0 to
 * 3. WriteTo and ReadFrom use the same tag for each field, and Display prints all four by name
 * into the supplied StringBuilder.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CheckChannelPasswordReq : JceStruct
    {
        /// <summary>
        /// tId is the only field without a default, so it is null on a new instance. The two ids
        /// start at zero.
        /// </summary>
        public UserId tId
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
        private long _lChannelId;

        public long lChannelId
        {
            get
            {
                return _lChannelId;
            }
            set
            {
                _lChannelId = value;
            }
        }
        /// <summary>
        /// _sPassword starts as "", so a request built without a password carries an empty string.
        /// </summary>
        private string _sPassword = "";

        public string sPassword
        {
            get
            {
                return _sPassword;
            }
            set
            {
                _sPassword = value;
            }
        }

        /// <summary>
        /// Fields go out in tag order 0, 1, 2, 3, and ReadFrom must keep each of these numbers for
        /// a round trip to restore the same values.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);
            _os.Write(this.sPassword, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
            this.sPassword = _is.Read(this.sPassword, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.sPassword, "sPassword");
        }

    }

}
