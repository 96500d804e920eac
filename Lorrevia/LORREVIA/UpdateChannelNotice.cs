/*
 * Pairs a long room id at JCE tag 0 with a nested ChannelBaseInfo at tag 1. WriteTo writes both,
 * ReadFrom restores them and Display prints them, with the channel record serialized by its own
 * six-tag layout.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class UpdateChannelNotice : JceStruct
    {

        public UpdateChannelNotice()
        {
        }

        private long _lRoomId;
        /// <summary>
        /// <para>房间ID</para>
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

        /// <summary>
        /// <para>频道信息</para>
        /// </summary>
        public ChannelBaseInfo tChannelInfo { get; set; }

        /// <summary>
        /// The channel record goes out as a nested structure at tag 1, after the room id.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
            _os.Write(this.tChannelInfo, 1);
        }

        /// <summary>
        /// Read&lt;ChannelBaseInfo&gt; names the type the decoder creates for tag 1; tChannelInfo
        /// has no initializer, so it is null until assigned or read.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
            this.tChannelInfo = _is.Read<ChannelBaseInfo>(this.tChannelInfo, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display<ChannelBaseInfo>(this.tChannelInfo, "tChannelInfo");
        }
    }
}
