/*
 * Carries a channel's id, an int type, a name, two int flags and a string-to-string map,
 * serialized as JCE tags 0 through 5. WriteTo and ReadFrom share that numbering, so data written
 * by one is restored by the other, and Display prints the six fields in the same order. The map is
 * the only reference-typed property without an initializer, so it stays null until it is assigned
 * or decoded, while the name starts empty.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class ChannelBaseInfo : JceStruct
    {

        public ChannelBaseInfo()
        {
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
        /// Kept as an int rather than a bool, so any value, not only the two documented ones,
        /// passes through WriteTo and ReadFrom unchanged.
        /// </summary>
        private int _iChatForbidden;
        /// <summary>
        /// <para>聊天禁止 1:禁止 0:允许</para>
        /// </summary>
        public int iChatForbidden
        {
            get
            {
                return this._iChatForbidden;
            }
            set
            {
                this._iChatForbidden = value;
            }
        }

        /// <summary>
        /// Same int form as iChatForbidden, one tag later; since both are ints, swapping tags 3 and
        /// 4 would decode without any type error and silently exchange the two flags.
        /// </summary>
        private int _iNeedPassword;
        /// <summary>
        /// <para>是否需要密码1:需要0:不需要</para>
        /// </summary>
        public int iNeedPassword
        {
            get
            {
                return this._iNeedPassword;
            }
            set
            {
                this._iNeedPassword = value;
            }
        }

        /// <summary>
        /// <para>额外数据</para>
        /// </summary>
        public Dictionary<string, string> mpExtraData { get; set; }

        /// <summary>
        /// Tags run 0 to 5 in ascending order; the dictionary goes last at tag 5 as a JCE map.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lChannelId, 0);
            _os.Write(this.iChannelType, 1);
            _os.Write(this.sChannelName, 2, false);
            _os.Write(this.iChatForbidden, 3);
            _os.Write(this.iNeedPassword, 4);
            _os.Write(this.mpExtraData, 5);
        }

        /// <summary>
        /// Reads the six tags back in the order WriteTo wrote them, with false marking each one as
        /// not required.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lChannelId = _is.Read(this.lChannelId, 0, false);
            this.iChannelType = _is.Read(this.iChannelType, 1, false);
            this.sChannelName = _is.Read(this.sChannelName, 2, false);
            this.iChatForbidden = _is.Read(this.iChatForbidden, 3, false);
            this.iNeedPassword = _is.Read(this.iNeedPassword, 4, false);
            // The generic argument names the concrete Dictionary<string, string> type for the
            // decoder to build; changing the property's key or value type requires changing this
            // argument and the Display call to match.
            this.mpExtraData = _is.Read<Dictionary<string, string>>(this.mpExtraData, 5, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lChannelId, "lChannelId");
            _ds.Display(this.iChannelType, "iChannelType");
            _ds.Display(this.sChannelName, "sChannelName");
            _ds.Display(this.iChatForbidden, "iChatForbidden");
            _ds.Display(this.iNeedPassword, "iNeedPassword");
            // The two type arguments select the map overload of Display so keys and values are
            // each rendered as strings.
            _ds.Display<string, string>(this.mpExtraData, "mpExtraData");
        }
    }
}
