/*
 * Holds a user id, a nickname and an avatar string, and converts them to and from the JCE tagged
 * binary format. WriteTo puts the three values at tags 0, 1 and 2, ReadFrom reads those same tags
 * back into the same properties, and Display renders them as named text lines. An instance
 * survives a round trip only while all three methods use the same tag for each property.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class BlacklistUserInfo : JceStruct
    {

        public BlacklistUserInfo()
        {
        }

        private long _lUid;
        /// <summary>
        /// <para>用户id</para>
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


        /// <summary>
        /// Starts as an empty string rather than null, so an instance whose nickname is never set
        /// still writes a string at tag 1.
        /// </summary>
        private string _sNickname = "";
        /// <summary>
        /// <para>昵称</para>
        /// </summary>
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
        /// <summary>
        /// <para>头像</para>
        /// </summary>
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

        /// <summary>
        /// Each value is identified on the wire by its tag number, not by its position; renumbering
        /// a tag here without matching ReadFrom and the peer's layout breaks decoding.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.sNickname, 1, false);
            _os.Write(this.sAvatar, 2, false);
        }

        /// <summary>
        /// Each Read gets the field's current value, its tag and false, which marks the tag as not
        /// required, so an absent tag does not raise an error and the result replaces the property.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.sNickname = _is.Read(this.sNickname, 1, false);
            this.sAvatar = _is.Read(this.sAvatar, 2, false);
        }

        /// <summary>
        /// Display names each field with a literal string, so renaming a property leaves its
        /// displayed label unchanged until that literal is edited too.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sNickname, "sNickname");
            _ds.Display(this.sAvatar, "sAvatar");
        }
    }
}
