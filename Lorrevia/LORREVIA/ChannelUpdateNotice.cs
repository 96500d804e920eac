/*
 * Wraps a single long room id at JCE tag 0, which WriteTo writes, ReadFrom restores and Display
 * prints.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class ChannelUpdateNotice : JceStruct
    {

        public ChannelUpdateNotice()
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
        /// A room id of 0, the default, is written like any other value at tag 0.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lRoomId, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lRoomId = _is.Read(this.lRoomId, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lRoomId, "lRoomId");
        }
    }
}
