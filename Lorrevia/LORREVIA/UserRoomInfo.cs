/*
 * Combines a nested RoomBaseInfo at JCE tag 0 with a long unread count at tag 1 and an int flag at
 * tag 2. WriteTo, ReadFrom and Display each handle the three fields in that order; tBaseInfo has
 * no initializer and is null until assigned or decoded.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class UserRoomInfo : JceStruct
    {

        public UserRoomInfo()
        {
        }

        /// <summary>
        /// <para>房间基础信息</para>
        /// </summary>
        public RoomBaseInfo tBaseInfo { get; set; }

        private long _lUnreadMsgCount;
        /// <summary>
        /// <para>房间未读消息数</para>
        /// </summary>
        public long lUnreadMsgCount
        {
            get
            {
                return this._lUnreadMsgCount;
            }
            set
            {
                this._lUnreadMsgCount = value;
            }
        }

        /// <summary>
        /// An int rather than a bool, so values other than the documented two round-trip unchanged.
        /// </summary>
        private int _iMention;
        /// <summary>
        /// <para>是否提到自己了(0:没有1:有)</para>
        /// </summary>
        public int iMention
        {
            get
            {
                return this._iMention;
            }
            set
            {
                this._iMention = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tBaseInfo, 0);
            _os.Write(this.lUnreadMsgCount, 1);
            _os.Write(this.iMention, 2);
        }

        /// <summary>
        /// Read&lt;RoomBaseInfo&gt; names the type the decoder builds for the nested structure at
        /// tag 0.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tBaseInfo = _is.Read<RoomBaseInfo>(this.tBaseInfo, 0, false);
            this.lUnreadMsgCount = _is.Read(this.lUnreadMsgCount, 1, false);
            this.iMention = _is.Read(this.iMention, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display<RoomBaseInfo>(this.tBaseInfo, "tBaseInfo");
            _ds.Display(this.lUnreadMsgCount, "lUnreadMsgCount");
            _ds.Display(this.iMention, "iMention");
        }
    }
}
