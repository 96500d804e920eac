/*
 * Carries a user identity and a game ID as a JCE struct: WriteTo puts tId at tag 0 and iGameId at
 * tag 1, ReadFrom reads the same tags back, and Display prints both under their names.
 */
using System.Text;
namespace LORREVIA
{
    public sealed class GetRecommendPresenterListReq : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Left null until a caller assigns it or ReadFrom fills it, since the auto-property has no
        /// initializer.
        /// </summary>
        public UserId tId { get;set; }            /// <summary>
/// 游戏ID
/// </summary>
        private int _iGameId;
        public int iGameId
        {
            get
            {
                return this._iGameId;
            }
            set
            {
                this._iGameId = value;
            }
        }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.iGameId, 1);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Each Read passes the current value as its fallback with required set to false, so an
            // absent tag leaves the field unchanged.
            this.tId = _is.Read(this.tId, 0, false);
            this.iGameId = _is.Read(this.iGameId, 1, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.iGameId, "iGameId");

        }
    }

}
