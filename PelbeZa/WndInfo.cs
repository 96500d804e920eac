/*
 * Carries a window handle held as an int and a title string as a Jce struct, under tags 0 and 1.
 */
using Wup.Jce;
using System.Text;


namespace PelbeZa
{
    public sealed class WndInfo : JceStruct
    {

        private int _hWnd;

        public int hWnd
        {
            get
            {
                return _hWnd;
            }
            set
            {
                _hWnd = value;
            }
        }

        /// <summary>
        /// MainWindow uses sTittle as its Title only when it is non-empty, so the empty default
        /// keeps the existing title.
        /// </summary>
        private string _sTittle = "";

        public string sTittle
        {
            get
            {
                return _sTittle;
            }
            set
            {
                _sTittle = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(hWnd, 0);
            _os.Write(sTittle, 1, false);
        }

        /// <summary>
        /// Tags mirror those in WriteTo; absent tags leave 0 and an empty title on a new instance.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            hWnd = _is.Read(hWnd, 0, false);
            sTittle = _is.Read(sTittle, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(hWnd, "hWnd");
            _ds.Display(sTittle, "sTittle");
        }

    }

}
