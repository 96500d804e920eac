/*
 * Response payload with an int result code at JCE tag 0 and an error message string at tag 1.
 * WriteTo, ReadFrom and Display each handle the two fields in that order; the string starts empty
 * and the code at 0.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class WithdrawRoomMessageRsp : JceStruct
    {

        public WithdrawRoomMessageRsp()
        {
        }

        private int _iRetCode;
        /// <summary>
        /// <para>返回吗</para>
        /// </summary>
        public int iRetCode
        {
            get
            {
                return this._iRetCode;
            }
            set
            {
                this._iRetCode = value;
            }
        }


        private string _sErrMsg = "";
        /// <summary>
        /// <para>错误信息</para>
        /// </summary>
        public string sErrMsg
        {
            get
            {
                return this._sErrMsg;
            }
            set
            {
                this._sErrMsg = value;
            }
        }

        /// <summary>
        /// The code goes out before the message, each at its fixed tag.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
        }

        /// <summary>
        /// Each Read gets false for its tag, so an absent tag does not raise an error and the
        /// returned value replaces the field.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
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
