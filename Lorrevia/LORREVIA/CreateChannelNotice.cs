/*
 * Pairs a room id with a nested ChannelBaseInfo, writes them under tags 0 and 1, reads them from
 * the same tags and prints both by name.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CreateChannelNotice : JceStruct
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
        /// <summary>
        /// tChannelInfo has no initializer, so it is null on a new instance until it is set or
        /// read.
        /// </summary>
        public ChannelBaseInfo tChannelInfo
        {
            get;
            set;
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.tChannelInfo, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.tChannelInfo = _is.Read(this.tChannelInfo, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.tChannelInfo, "tChannelInfo");
        }

    }

}
