/*
 * Request struct with a UserId at tag 0, a room ID at tag 1 and a channel ID at tag 2, the same
 * layout as JoinMediaChannelReq. WriteTo and ReadFrom use matching tags and Display prints the
 * three fields, so any field added must go into all three methods under a new tag.
 */
using System.Text;
namespace LORREVIA
{
    /// <summary>
    /// RPC接口，都会有请求以及相应发生频率控制时的返回值，常用的错误码如下，可按需处理： KErrCodeReqSucc = 0，请求成功 KErrCodeReqBeLimit = 2001, 请求超过频控 KErrCodeReqContinue = 2004, 请求处理中（请通过长连推送接收处理结果）
    /// </summary>
    public sealed class OnMediaChannelHeartbeatReq : Wup.Jce.JceStruct
    {
        public UserId tId { get;set; }            /// <summary>
/// 房间ID
/// </summary>
        private long _lRoomId;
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
/// 语音频道ID
/// </summary>
        private long _lChannelId;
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
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.lChannelId, 2);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Reads are optional; absent tags leave tId, lRoomId and lChannelId at their prior
            // values.
            this.tId = _is.Read(this.tId, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.lChannelId = _is.Read(this.lChannelId, 2, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lRoomId, "lRoomId");
            _ds.Display(this.lChannelId, "lChannelId");

        }
    }

}
