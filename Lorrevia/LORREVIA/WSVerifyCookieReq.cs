/*
 * Request payload with a long id, four strings, including a cookie and a guid, and one int,
 * serialized as JCE tags 0 to 5. WriteTo emits the six values in tag order, ReadFrom reads them
 * back from the same tags, and Display lists each by name. All strings start empty and both
 * numbers start at 0, so a new instance writes a complete request.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class WSVerifyCookieReq : JceStruct
    {

        public WSVerifyCookieReq()
        {
        }

        private long _lUid;
        /// <summary>
        /// <para>登录者ID</para>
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
        /// Tag 1; sUA, sCookie and sGuid are consecutive strings at tags 1 to 3, so a numbering
        /// mismatch between peers would decode without a type error and put one string in another's
        /// property.
        /// </summary>
        private string _sUA = "";
        /// <summary>
        /// <para>User-Agent</para>
        /// </summary>
        public string sUA
        {
            get
            {
                return this._sUA;
            }
            set
            {
                this._sUA = value;
            }
        }


        private string _sCookie = "";
        /// <summary>
        /// <para>带验证的cookie</para>
        /// </summary>
        public string sCookie
        {
            get
            {
                return this._sCookie;
            }
            set
            {
                this._sCookie = value;
            }
        }


        private string _sGuid = "";
        /// <summary>
        /// <para>guid</para>
        /// </summary>
        public string sGuid
        {
            get
            {
                return this._sGuid;
            }
            set
            {
                this._sGuid = value;
            }
        }

        /// <summary>
        /// Despite its prefix this is an int, written and read with the int overloads; any int
        /// value passes through.
        /// </summary>
        private int _bAutoRegisterUid;
        /// <summary>
        /// <para>是否允许自动注册ID</para>
        /// </summary>
        public int bAutoRegisterUid
        {
            get
            {
                return this._bAutoRegisterUid;
            }
            set
            {
                this._bAutoRegisterUid = value;
            }
        }


        private string _sAppSrc = "";
        /// <summary>
        /// <para>appsrc</para>
        /// </summary>
        public string sAppSrc
        {
            get
            {
                return this._sAppSrc;
            }
            set
            {
                this._sAppSrc = value;
            }
        }

        /// <summary>
        /// Tag 4 is the only int among the later fields; changing it to another type would require
        /// the same change in ReadFrom and on the peer.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.sUA, 1, false);
            _os.Write(this.sCookie, 2, false);
            _os.Write(this.sGuid, 3, false);
            _os.Write(this.bAutoRegisterUid, 4);
            _os.Write(this.sAppSrc, 5, false);
        }

        /// <summary>
        /// Each Read takes false for its tag, so a request missing a tag still decodes without an
        /// error.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.sUA = _is.Read(this.sUA, 1, false);
            this.sCookie = _is.Read(this.sCookie, 2, false);
            this.sGuid = _is.Read(this.sGuid, 3, false);
            this.bAutoRegisterUid = _is.Read(this.bAutoRegisterUid, 4, false);
            this.sAppSrc = _is.Read(this.sAppSrc, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sUA, "sUA");
            _ds.Display(this.sCookie, "sCookie");
            _ds.Display(this.sGuid, "sGuid");
            _ds.Display(this.bAutoRegisterUid, "bAutoRegisterUid");
            _ds.Display(this.sAppSrc, "sAppSrc");
        }
    }
}
