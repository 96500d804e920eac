/*
 * Pairs a UserId with a long collection id, serializes them under tags 0 and 1, reads them back
 * from the same tags and prints both by name.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CancelCollectMessageReq : JceStruct
    {
        /// <summary>
        /// tId has no initializer, so it stays null until it is assigned or filled by ReadFrom.
        /// </summary>
        public UserId tId
        {
            get;
            set;
        }
        private long _lCollectionId;

        public long lCollectionId
        {
            get
            {
                return _lCollectionId;
            }
            set
            {
                _lCollectionId = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lCollectionId, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lCollectionId = _is.Read(this.lCollectionId, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lCollectionId, "lCollectionId");
        }

    }

}
