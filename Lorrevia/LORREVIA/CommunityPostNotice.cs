/*
 * Carries a room id, a channel id, a nested PostData, sender nickname and avatar strings, and a
 * nested LORREVIA.UserInfo over a Jce stream under tags 0 to 5. WriteTo and ReadFrom use matching
 * tags in the same order, and Display prints each field by name. The two nested members are null
 * on a new instance, while the strings start as "".
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CommunityPostNotice : JceStruct
    {
        private long _lRoomId;

        public long lRoomId
        {
            get
            {
                return _lRoomId;
            }
            set
            {
                _lRoomId = value;
            }
        }
        private long _lChannelId;

        public long lChannelId
        {
            get
            {
                return _lChannelId;
            }
            set
            {
                _lChannelId = value;
            }
        }
        /// <summary>
        /// tPost has no initializer and sits at tag 2, between the ids and the strings.
        /// </summary>
        public PostData tPost
        {
            get;
            set;
        }
        private string _sNickname = "";

        public string sNickname
        {
            get
            {
                return _sNickname;
            }
            set
            {
                _sNickname = value;
            }
        }
        private string _sAvatar = "";

        public string sAvatar
        {
            get
            {
                return _sAvatar;
            }
            set
            {
                _sAvatar = value;
            }
        }
        /// <summary>
        /// tUserInfo is declared with the qualified name LORREVIA.UserInfo and goes last, under tag
        /// 5, after the two plain strings.
        /// </summary>
        public LORREVIA.UserInfo tUserInfo
        {
            get;
            set;
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
            _os.Write(this.tPost, 2);
            _os.Write(this.sNickname, 3);
            _os.Write(this.sAvatar, 4);
            _os.Write(this.tUserInfo, 5);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
            // tPost and tUserInfo are each read through their current values, which are null on a
            // fresh instance, and the returned values replace them.
            this.tPost = _is.Read(this.tPost, 2, false);
            this.sNickname = _is.Read(this.sNickname, 3, false);
            this.sAvatar = _is.Read(this.sAvatar, 4, false);
            this.tUserInfo = _is.Read(this.tUserInfo, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.tPost, "tPost");
            _ds.Display(this.sNickname, "sNickname");
            _ds.Display(this.sAvatar, "sAvatar");
            _ds.Display(this.tUserInfo, "tUserInfo");
        }

    }

}
