/*
 * Holds a room id and a channel id, both longs, moved through a Jce stream under tags 0 and 1 and
 * printed by name.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class DeleteChannelNotice : JceStruct
    {
        /// <summary>
        /// Both backing fields, _lRoomId and _lChannelId, start at zero, so an unset id is 0.
        /// </summary>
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
        /// WriteTo calls Write for both fields whatever their values, and ReadFrom takes them back
        /// from the same two tags.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.lChannelId, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.lChannelId = _is.Read(this.lChannelId, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");
        }

    }

}
