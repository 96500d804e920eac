/*
 * Response struct returning an integer result code at tag 0, an error text at tag 1 and a session
 * number at tag 2. WriteTo, ReadFrom and Display use matching tags, and the first two fields share
 * their layout with OnMediaChannelHeartbeatRsp, which stops at tag 1.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// RPC接口响应对象
    /// </summary>
    public sealed class JoinMediaChannelRsp : Wup.Jce.JceStruct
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
        /// <summary>
/// sessionId
/// </summary>
        private long _lSessionId;
        public long lSessionId
        {
            get
            {
                return this._lSessionId;
            }
            set
            {
                this._lSessionId = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
            _os.Write(this.lSessionId, 2);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
            // lSessionId is read last from tag 2; if that tag is absent it remains 0 on a new
            // instance.
            this.lSessionId = _is.Read(this.lSessionId, 2, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iRetCode, "iRetCode");
            _ds.Display(this.sErrMsg, "sErrMsg");
            _ds.Display(this.lSessionId, "lSessionId");

        }
    }

}
