/*
 * Holds a user's long id, nickname, avatar string and int online-status code, serialized as JCE
 * tags 0 to 3. WriteTo emits the four values in tag order, ReadFrom restores them from the same
 * tags, and Display prints them by name. Both strings start empty and both numbers start at 0.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class UserInformation : JceStruct
    {

        public UserInformation()
        {
        }

        private long _lUid;
        /// <summary>
        /// <para>用户ID</para>
        /// </summary>
        public long lUid
        {
            get
            {
                return this._lUid;
            }
            set
            {
                this._lUid = value;
            }
        }


        private string _sNickname = "";
        /// <summary>
        /// <para>昵称</para>
        /// </summary>
        public string sNickname
        {
            get
            {
                return this._sNickname;
            }
            set
            {
                this._sNickname = value;
            }
        }


        private string _sAvatar = "";
        /// <summary>
        /// <para>头像</para>
        /// </summary>
        public string sAvatar
        {
            get
            {
                return this._sAvatar;
            }
            set
            {
                this._sAvatar = value;
            }
        }

        /// <summary>
        /// An int, so status codes outside the listed four still pass through WriteTo and ReadFrom
        /// unchanged.
        /// </summary>
        private int _iOnlineStatus;
        /// <summary>
        /// <para>在线状态(0:离线1:在线2:忙碌3:离开)</para>
        /// </summary>
        public int iOnlineStatus
        {
            get
            {
                return this._iOnlineStatus;
            }
            set
            {
                this._iOnlineStatus = value;
            }
        }

        /// <summary>
        /// The status is the last field, at tag 3; new fields belong at tag 4 or above so the
        /// existing numbering stays readable by peers.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.sNickname, 1, false);
            _os.Write(this.sAvatar, 2, false);
            _os.Write(this.iOnlineStatus, 3);
        }

        /// <summary>
        /// Each Read takes false for its tag, so an absent tag does not raise an error.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.sNickname = _is.Read(this.sNickname, 1, false);
            this.sAvatar = _is.Read(this.sAvatar, 2, false);
            this.iOnlineStatus = _is.Read(this.iOnlineStatus, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sNickname, "sNickname");
            _ds.Display(this.sAvatar, "sAvatar");
            _ds.Display(this.iOnlineStatus, "iOnlineStatus");
        }
    }
}
