/*
 * Wraps a list of MediaInfo entries and an integer isAddToList flag as a Jce struct, encoding the
 * list under tag 0 and the flag under tag 1.
 */
using Wup.Jce;
using System.Collections.Generic;
using System.Text;


namespace PelbeZa
{
    public sealed class PlayFiles : JceStruct
    {

        /// <summary>
        /// Null until it is assigned or read; nothing in this class creates the list.
        /// </summary>
        public List<MediaInfo> vPlayFile { get; set; }

        private int _isAddToList;

        public int isAddToList
        {
            get
            {
                return _isAddToList;
            }
            set
            {
                _isAddToList = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(vPlayFile, 0);
            _os.Write(isAddToList, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // The passed-in value only supplies the element type and default.
            vPlayFile = _is.Read(vPlayFile, 0, false);
            // Read and write tags must stay paired: 0 for the list, 1 for the flag.
            isAddToList = _is.Read(isAddToList, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(vPlayFile, "vPlayFile");
            _ds.Display(isAddToList, "isAddToList");
        }

    }

}
