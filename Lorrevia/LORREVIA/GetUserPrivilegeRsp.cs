/*
 * Response struct holding a single integer iSuperManager at JCE tag 0, serialized, deserialized
 * and displayed under that tag.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class GetUserPrivilegeRsp : Wup.Jce.JceStruct
    {
        /// <summary>
/// 超管
/// </summary>
        private int _iSuperManager;
        public int iSuperManager
        {
            get
            {
                return this._iSuperManager;
            }
            set
            {
                this._iSuperManager = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iSuperManager, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iSuperManager = _is.Read(this.iSuperManager, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iSuperManager, "iSuperManager");

        }
    }

}
