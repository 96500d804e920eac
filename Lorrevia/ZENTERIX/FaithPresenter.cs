/*
 * Serializes one presenter entry: a long id at tag 0 and a logo string at tag 1, both read back as
 * optional. The logo starts as an empty string, so an entry decoded without tag 1 has an empty
 * logo rather than null. FaithInfo carries a list of these entries.
 */
using System.Text;
using Wup.Jce;

namespace ZENTERIX
{
    /**
 * 定制信物信息
 */
    public sealed class FaithPresenter : JceStruct
    {
        private long _lPid;

        public long lPid
        {
            get
            {
                return this._lPid;
            }
            set
            {
                this._lPid = value;
            }
        }

        private string _sLogo = "";

        public string sLogo
        {
            get
            {
                return this._sLogo;
            }
            set
            {
                this._sLogo = value;
            }
        }

        /// <summary>
        /// Tag order here must match ReadFrom, or ids and logos would be decoded into the wrong
        /// fields.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lPid, 0);
            _os.Write(this.sLogo, 1, false);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lPid = _is.Read(this.lPid, 0, false);
            this.sLogo = _is.Read(this.sLogo, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lPid, "lPid");
            _ds.Display(this.sLogo, "sLogo");
        }
    }
}
