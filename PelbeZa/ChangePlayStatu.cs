/*
 * Holds a URL and an integer status as a Jce struct: WriteTo encodes sUrl under tag 0 and statu
 * under tag 1, ReadFrom decodes them by the same tags, and Display prints both.
 */
using Wup.Jce;
using System.Text;


namespace PelbeZa
{
    using Wup;

    public sealed class ChangePlayStatu : JceStruct
    {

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

        public int statu { get; set; }

        /// <summary>
        /// The tag numbers are the wire layout, so WriteTo and ReadFrom must keep using the same
        /// ones.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(sUrl, 0, false);
            _os.Write(statu, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            sUrl = _is.Read(sUrl, 0, false);
            statu = _is.Read(statu, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(sUrl, "sUrl");
            _ds.Display(statu, "statu");
        }

    }

}
