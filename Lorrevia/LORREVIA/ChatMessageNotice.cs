/*
 * Carries a sender id, a recipient id, a nested ChatMessageData and two sender strings, moving
 * them through a Jce stream under tags 0 to 4. WriteTo and ReadFrom walk the fields in the same
 * order and give each one the same tag. Display names each field in that same order. The nested
 * tMsg travels as a single tagged value at tag 2.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class ChatMessageNotice : JceStruct
    {
        private long _lFromUid;

        public long lFromUid
        {
            get
            {
                return _lFromUid;
            }
            set
            {
                _lFromUid = value;
            }
        }
        private long _lToUid;

        public long lToUid
        {
            get
            {
                return _lToUid;
            }
            set
            {
                _lToUid = value;
            }
        }
        /// <summary>
        /// tMsg has no initializer, so it is null on a new instance.
        /// </summary>
        public ChatMessageData tMsg
        {
            get;
            set;
        }
        /// <summary>
        /// Both sender strings, _sFromNickname and _sFromAvatar, start as "" rather than null.
        /// </summary>
        private string _sFromNickname = "";

        public string sFromNickname
        {
            get
            {
                return _sFromNickname;
            }
            set
            {
                _sFromNickname = value;
            }
        }
        private string _sFromAvatar = "";

        public string sFromAvatar
        {
            get
            {
                return _sFromAvatar;
            }
            set
            {
                _sFromAvatar = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lFromUid, 0);
            _os.Write(this.lToUid, 1);
            _os.Write(this.tMsg, 2);
            _os.Write(this.sFromNickname, 3);
            _os.Write(this.sFromAvatar, 4);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lFromUid = _is.Read(this.lFromUid, 0, false);
            this.lToUid = _is.Read(this.lToUid, 1, false);
            // The current tMsg is passed to Read as its first argument, so on a fresh object that
            // argument is null.
            this.tMsg = _is.Read(this.tMsg, 2, false);
            this.sFromNickname = _is.Read(this.sFromNickname, 3, false);
            this.sFromAvatar = _is.Read(this.sFromAvatar, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lFromUid, "lFromUid");
            _ds.Display(this.lToUid, "lToUid");
            _ds.Display(this.tMsg, "tMsg");
            _ds.Display(this.sFromNickname, "sFromNickname");
            _ds.Display(this.sFromAvatar, "sFromAvatar");
        }

    }

}
