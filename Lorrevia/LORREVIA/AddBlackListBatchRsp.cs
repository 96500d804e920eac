/*
 * Carries a reply made of an int code and an error string, written and read under tags 0 and 1 and
 * printed by name.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class AddBlackListBatchRsp : JceStruct
    {
        private int _iRetCode;

        public int iRetCode
        {
            get
            {
                return _iRetCode;
            }
            set
            {
                _iRetCode = value;
            }
        }
        /// <summary>
        /// _sErrMsg is initialized to "", so a reply built without a message holds an empty string,
        /// not null.
        /// </summary>
        private string _sErrMsg = "";

        public string sErrMsg
        {
            get
            {
                return _sErrMsg;
            }
            set
            {
                _sErrMsg = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // Reads use the tags WriteTo writes, 0 for the code and 1 for the message, and both
            // methods must keep them equal for a round trip to restore both fields.
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iRetCode, "iRetCode");
            _ds.Display(this.sErrMsg, "sErrMsg");
        }

    }

}
