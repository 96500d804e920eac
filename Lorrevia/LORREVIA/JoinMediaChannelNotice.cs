/*
 * Notice struct reporting a room ID, a channel ID and a MediaChannelUser, encoded as JCE tags 0, 1
 * and 2. Unlike the request types here it carries no UserId, and its tag 0 holds lRoomId. ReadFrom
 * and Display follow the same tag order as WriteTo.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class JoinMediaChannelNotice : Wup.Jce.JceStruct
    {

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
        private long _lChannelId;
        public long lChannelId
        {
            get
            {
                return this._lChannelId;
            }
            set
            {
                this._lChannelId = value;
            }
        }
        /// <summary>
        /// The nested user is null until assigned or read, since the auto-property has no
        /// initializer.
        /// </summary>
        public MediaChannelUser tUser { get;set; }        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.tUser, 2);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // All three reads are optional, so missing tags leave the two IDs at 0 and tUser null
            // on a fresh instance.
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            this.tUser = _is.Read(this.tUser, 2, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.tUser, "tUser");

        }
    }

}
