/*
 * Request payload that carries a nested UserId, a room id, an int channel type, a channel name and
 * a password string as JCE tags 0 to 4. WriteTo and ReadFrom share this numbering and Display
 * prints the same five fields in order. tId has no initializer, so it is null until set or
 * decoded, while both strings start empty.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class CreateChannelReq : JceStruct
    {

        public CreateChannelReq()
        {
        }

        /// <summary>
        /// <para>用户id</para>
        /// </summary>
        public UserId tId { get; set; }

        private long _lRoomId;
        /// <summary>
        /// <para>房间id</para>
        /// </summary>
        public long lRoomId
        {
            get
            {
                return this._lRoomId;
            }
            set
            {
                this._lRoomId = value;
            }
        }

        private int _iChannelType;
        /// <summary>
        /// <para>频道类型</para>
        /// </summary>
        public int iChannelType
        {
            get
            {
                return this._iChannelType;
            }
            set
            {
                this._iChannelType = value;
            }
        }


        private string _sChannelName = "";
        /// <summary>
        /// <para>频道名称</para>
        /// </summary>
        public string sChannelName
        {
            get
            {
                return this._sChannelName;
            }
            set
            {
                this._sChannelName = value;
            }
        }


        /// <summary>
        /// Starts empty, so a request whose password is never set sends an empty string at tag 4.
        /// </summary>
        private string _sPassword = "";
        /// <summary>
        /// <para>频道密码</para>
        /// </summary>
        public string sPassword
        {
            get
            {
                return this._sPassword;
            }
            set
            {
                this._sPassword = value;
            }
        }

        /// <summary>
        /// The UserId goes out first, at tag 0, as a structure nested inside this one, followed by
        /// the scalar fields at tags 1 to 4.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.iChannelType, 2);
            _os.Write(this.sChannelName, 3, false);
            _os.Write(this.sPassword, 4, false);
        }

        /// <summary>
        /// Read&lt;UserId&gt; gives the decoder the type to construct for the nested structure at
        /// tag 0; the remaining reads use the overloads for long, int and string.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.iChannelType = _is.Read(this.iChannelType, 2, false);
            this.sChannelName = _is.Read(this.sChannelName, 3, false);
            this.sPassword = _is.Read(this.sPassword, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display<UserId>(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.iChannelType, "iChannelType");
            _ds.Display(this.sChannelName, "sChannelName");
            _ds.Display(this.sPassword, "sPassword");
        }
    }
}
