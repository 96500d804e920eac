/*
 * Holds two strings at JCE tags 0 and 1, both starting empty; WriteTo writes them, ReadFrom
 * restores them and Display prints them.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class VideoData : JceStruct
    {

        public VideoData()
        {
        }

        /// <summary>
        /// Both fields here are strings, so a tag mismatch between peers would decode without a
        /// type error and swap the two values.
        /// </summary>
        private string _sUrl = "";
        /// <summary>
        /// <para>url</para>
        /// </summary>
        public string sUrl
        {
            get
            {
                return this._sUrl;
            }
            set
            {
                this._sUrl = value;
            }
        }


        private string _sCover = "";
        /// <summary>
        /// <para>封面图</para>
        /// </summary>
        public string sCover
        {
            get
            {
                return this._sCover;
            }
            set
            {
                this._sCover = value;
            }
        }

        /// <summary>
        /// The two strings go out at tags 0 and 1 in that order; an unset instance writes two empty
        /// strings.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.sUrl, 0, false);
            _os.Write(this.sCover, 1, false);
        }

        /// <summary>
        /// Each Read gets false for its tag, so a missing tag does not raise an error and the
        /// returned value replaces the field.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.sUrl = _is.Read(this.sUrl, 0, false);
            this.sCover = _is.Read(this.sCover, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.sUrl, "sUrl");
            _ds.Display(this.sCover, "sCover");
        }
    }
}
