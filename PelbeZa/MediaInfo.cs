/*
 * Describes one playlist entry as a Jce struct: an integer type, a media URL, a thumbnail URL, its
 * index and a default selection index, written and read under tags 0 to 4 in that order. StartupEx
 * and PlayFiles each carry a list of these.
 */
using Wup.Jce;
using System.Text;


namespace PelbeZa
{
    public sealed class MediaInfo : JceStruct
    {
        /// <summary>
        /// App.Test fills 0 for its first two sample entries and 1 for the last two.
        /// </summary>
        public int iType { get; set; }

        private string _sUrl = "";

        public string sUrl
        {
            get
            {
                return _sUrl;
            }
            set
            {
                _sUrl = value;
            }
        }

        private string _sThumbnailUrl = "";

        public string sThumbnailUrl
        {
            get
            {
                return _sThumbnailUrl;
            }
            set
            {
                _sThumbnailUrl = value;
            }
        }
        public int iIndex { get; set; }

        public int iDefaultSelectIndex { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(iType, 0);
            _os.Write(sUrl, 1, false);
            _os.Write(sThumbnailUrl, 2, false);
            _os.Write(iIndex, 3);
            _os.Write(iDefaultSelectIndex, 4);
        }

        /// <summary>
        /// Tags must match those in WriteTo; a missing tag leaves the value the property held
        /// before the call, which is an empty string or 0 on a new instance.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            iType = _is.Read(iType, 0, false);
            sUrl = _is.Read(sUrl, 1, false);
            sThumbnailUrl = _is.Read(sThumbnailUrl, 2, false);
            iIndex = _is.Read(iIndex, 3, false);
            iDefaultSelectIndex = _is.Read(iDefaultSelectIndex, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(iType, "iType");
            _ds.Display(sUrl, "sUrl");
            _ds.Display(sThumbnailUrl, "sThumbnailUrl");
            _ds.Display(iIndex, "iIndex");
            _ds.Display(iDefaultSelectIndex, "iDefaultSelectIndex");
        }

    }

}
