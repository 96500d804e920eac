/*
 * Holds a user profile: long id, nickname, avatar string, int gender code, location string and int
 * age, serialized as JCE tags 0 to 5. WriteTo emits them in tag order, ReadFrom reads the same
 * tags back into the same properties, and Display prints each by name. The strings start empty and
 * the numbers at 0, so a new instance writes a complete set of values.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class UserCardInfo : JceStruct
    {

        public UserCardInfo()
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
        /// An int code at tag 3; any int value round-trips unchanged.
        /// </summary>
        private int _iGender;
        /// <summary>
        /// <para>性别</para>
        /// </summary>
        public int iGender
        {
            get
            {
                return this._iGender;
            }
            set
            {
                this._iGender = value;
            }
        }


        private string _sLocation = "";
        /// <summary>
        /// <para>用户所在地</para>
        /// </summary>
        public string sLocation
        {
            get
            {
                return this._sLocation;
            }
            set
            {
                this._sLocation = value;
            }
        }

        /// <summary>
        /// An int at tag 5; like iGender it is an int, so keeping the two tags distinct is what
        /// keeps them from being confused on decode.
        /// </summary>
        private int _iAge;
        /// <summary>
        /// <para>年龄</para>
        /// </summary>
        public int iAge
        {
            get
            {
                return this._iAge;
            }
            set
            {
                this._iAge = value;
            }
        }

        /// <summary>
        /// Tags 0 to 5 alternate between numeric and string overloads; adding a field means using
        /// tag 6 or higher so existing peers keep reading the first six tags as before.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.sNickname, 1, false);
            _os.Write(this.sAvatar, 2, false);
            _os.Write(this.iGender, 3);
            _os.Write(this.sLocation, 4, false);
            _os.Write(this.iAge, 5);
        }

        /// <summary>
        /// Each Read gets false for its tag, so an absent tag does not raise an error and the
        /// returned value replaces the property.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.sNickname = _is.Read(this.sNickname, 1, false);
            this.sAvatar = _is.Read(this.sAvatar, 2, false);
            this.iGender = _is.Read(this.iGender, 3, false);
            this.sLocation = _is.Read(this.sLocation, 4, false);
            this.iAge = _is.Read(this.iAge, 5, false);
        }

        /// <summary>
        /// Labels are literal strings, so they must be edited by hand if a property is renamed.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sNickname, "sNickname");
            _ds.Display(this.sAvatar, "sAvatar");
            _ds.Display(this.iGender, "iGender");
            _ds.Display(this.sLocation, "sLocation");
            _ds.Display(this.iAge, "iAge");
        }
    }
}
