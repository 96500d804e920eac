/*
 * Carries a single int result at JCE tag 0, which WriteTo writes, ReadFrom restores and Display
 * prints; the class stores the value without checking it, so any comparison is left to the caller.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class WSVerifyCookieRsp : JceStruct
    {

        public WSVerifyCookieRsp()
        {
        }

        private int _iValidate;
        /// <summary>
        /// <para>鉴权结果 必须为VFWebSocket::ECERR_SUCCESS才允许建立通道</para>
        /// </summary>
        public int iValidate
        {
            get
            {
                return this._iValidate;
            }
            set
            {
                this._iValidate = value;
            }
        }

        /// <summary>
        /// The result is the only field, at tag 0; a value of 0, the default, is written like any
        /// other.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iValidate, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iValidate = _is.Read(this.iValidate, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iValidate, "iValidate");
        }
    }
}
