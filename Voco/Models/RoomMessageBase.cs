/*
 * Base class for room messages. It carries the id, type, sender uid and details, send time, reply
 * target, completion and error state, and raw content bytes. TMsgText and TMsgImage derive from it
 * and add their own payload fields. Every property except the content pair sets its value through
 * SetProperty.
 */
using UICore;

namespace Voco.Models
{
    public class RoomMessageBase : ViewModelBase
    {
        private long _lMsgId = 0;
        private int _iMsgType = 0;
        private long _lUid = 0;
        private long _lSendTime = 0;
        private long _lReplyMsgId = 0;
        private string _sNick = "";
        private string _sAvatar;
        /// <summary>
        /// IsDone starts true, so a message counts as done unless something sets it to false.
        /// </summary>
        private bool _isDone = true;
        /// <summary>
        /// Null until assigned. sAvatar and sErrMsg also start null, while sNick starts empty.
        /// </summary>
        private TRoomUser _MemberInfo;
        private string _sErrMsg;

        public long lMsgId
        {
            get => _lMsgId;
            set => SetProperty(ref _lMsgId, value);
        }

        public int iMsgType
        {
            get => _iMsgType;
            set => SetProperty(ref _iMsgType, value);
        }
        public long lUid
        {
            get => _lUid;
            set => SetProperty(ref _lUid, value);
        }
        public long lSendTime
        {
            get => _lSendTime;
            set => SetProperty(ref _lSendTime, value);
        }

        public long lReplyMsgId
        {
            get => _lReplyMsgId;
            set => SetProperty(ref _lReplyMsgId, value);
        }
        public string sNick
        {
            get => _sNick;
            set => SetProperty(ref _sNick, value);
        }

        public string sAvatar
        {
            get => _sAvatar;
            set => SetProperty(ref _sAvatar, value);
        }

        public TRoomUser MemberInfo
        {
            get => _MemberInfo;
            set => SetProperty(ref _MemberInfo, value);
        }
        public bool IsDone
        {
            get => _isDone;
            set => SetProperty(ref _isDone, value);
        }

        public string sErrMsg
        {
            get => _sErrMsg;
            set => SetProperty(ref _sErrMsg, value);
        }

        /// <summary>
        /// Public backing store for vContent. Both names read and write the same list, and neither
        /// goes through SetProperty.
        /// </summary>
        public System.Collections.Generic.List<byte> _vContent { get; set; }
        public System.Collections.Generic.List<byte> vContent
        {
            get
            {
                return _vContent;
            }
            set
            {
                _vContent = value;
            }
        }
    }
}
