/*
 * Nested struct describing one user in a media channel: a numeric lUid at tag 0 and two strings,
 * sNickname and sAvatar, at tags 1 and 2. JoinMediaChannelNotice embeds it at that struct's tag 2,
 * and its own WriteTo, ReadFrom and Display keep the same tag order.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class MediaChannelUser : Wup.Jce.JceStruct
    {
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
        /// <summary>
        /// Both string fields default to empty, so a user decoded from a stream lacking tags 1 or 2
        /// still has non-null strings.
        /// </summary>
        private string _sNickname = "";
        public string sNickname
        {
            get
            {
                return this._sNickname;
            }
            set
            {
                this._sNickname = value;
            }
        }
        private string _sAvatar = "";
        public string sAvatar
        {
            get
            {
                return this._sAvatar;
            }
            set
            {
                this._sAvatar = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.sNickname, 1, false);
            _os.Write(this.sAvatar, 2, false);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            // Each string read falls back to the current value, so an absent tag keeps the empty
            // default.
            this.sNickname = _is.Read(this.sNickname, 1, false);
            this.sAvatar = _is.Read(this.sAvatar, 2, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sNickname, "sNickname");
            _ds.Display(this.sAvatar, "sAvatar");

        }
    }

}
