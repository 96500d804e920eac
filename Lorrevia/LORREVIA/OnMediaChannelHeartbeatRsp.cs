/*
 * Response struct with an integer result code at tag 0 and an error text at tag 1, matching the
 * first two fields of JoinMediaChannelRsp without its session number. WriteTo, ReadFrom and
 * Display use the same tags in the same order.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// RPC接口响应对象
    /// </summary>
    public sealed class OnMediaChannelHeartbeatRsp : Wup.Jce.JceStruct
    {
        /// <summary>
/// 错误码
/// </summary>
        private int _iRetCode;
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
        /// <summary>
/// 错误描述
/// </summary>
        private string _sErrMsg = "";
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
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // If tag 0 is missing, iRetCode stays at its current value, 0 on a new instance.
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iRetCode, "iRetCode");
            _ds.Display(this.sErrMsg, "sErrMsg");

        }
    }

}
