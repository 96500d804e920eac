/*
 * Response payload with an int result code, an error message string and a channel id at JCE tags
 * 0, 1 and 2. WriteTo, ReadFrom and Display each process them in that order, so an instance read
 * from bytes written by WriteTo matches the original.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class CreateChannelRsp : JceStruct
    {

        public CreateChannelRsp()
        {
        }

        /// <summary>
        /// Value-type field that starts at 0 on a new instance.
        /// </summary>
        private int _iRetCode;
        /// <summary>
        /// <para>返回码</para>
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

        private long _lChannelId;
        /// <summary>
        /// <para>频道id</para>
        /// </summary>
        public long lChannelId
        {
            get
            {
                return this._lChannelId;
            }
            set
            {
                this._lChannelId = value;
            }
        }

        /// <summary>
        /// The channel id sits at tag 2, after the error text, and must stay there for peers that
        /// decode this response.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, 0);
            _os.Write(this.sErrMsg, 1, false);
            _os.Write(this.lChannelId, 2);
        }

        /// <summary>
        /// With false marking each tag as not required, a response carrying only some tags still
        /// decodes without an error.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(this.iRetCode, 0, false);
            this.sErrMsg = _is.Read(this.sErrMsg, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iRetCode, "iRetCode");
            _ds.Display(this.sErrMsg, "sErrMsg");
            _ds.Display(this.lChannelId, "lChannelId");
        }
    }
}
