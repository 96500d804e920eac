/*
 * Describes one chat message: sender id, message id, int type, raw content bytes, send time,
 * replied-to message id and int status, stored as JCE tags 0 to 6. WriteTo emits the seven values
 * in tag order, ReadFrom reads the same tags back into the same properties, and Display renders
 * each with its name. The content is a List<byte> without an initializer, so it is null until
 * assigned or decoded, unlike the value-type fields that start at 0.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class ChatMessageData : JceStruct
    {

        public ChatMessageData()
        {
        }

        private long _lSendUid;
        /// <summary>
        /// <para>发送用户ID</para>
        /// </summary>
        public long lSendUid
        {
            get
            {
                return this._lSendUid;
            }
            set
            {
                this._lSendUid = value;
            }
        }

        /// <summary>
        /// Tag 1; it shares the long type with the sender id at tag 0, so swapping the two tags
        /// would decode silently into the wrong properties.
        /// </summary>
        private long _lMsgId;
        /// <summary>
        /// <para>消息唯一ID</para>
        /// </summary>
        public long lMsgId
        {
            get
            {
                return this._lMsgId;
            }
            set
            {
                this._lMsgId = value;
            }
        }

        private int _iMsgType;
        /// <summary>
        /// <para>消息类型</para>
        /// </summary>
        public int iMsgType
        {
            get
            {
                return this._iMsgType;
            }
            set
            {
                this._iMsgType = value;
            }
        }

        /// <summary>
        /// <para>消息内容</para>
        /// </summary>
        public List<byte> vContent { get; set; }

        private long _lSendTime;
        /// <summary>
        /// <para>发送时间</para>
        /// </summary>
        public long lSendTime
        {
            get
            {
                return this._lSendTime;
            }
            set
            {
                this._lSendTime = value;
            }
        }

        /// <summary>
        /// Holds another message's id; it starts at 0 like every value-type field here.
        /// </summary>
        private long _lReplyMsgId;
        /// <summary>
        /// <para>回复的消息ID</para>
        /// </summary>
        public long lReplyMsgId
        {
            get
            {
                return this._lReplyMsgId;
            }
            set
            {
                this._lReplyMsgId = value;
            }
        }

        /// <summary>
        /// Kept as an int, so status codes beyond the documented ones pass through serialization
        /// unchanged.
        /// </summary>
        private int _iStatus;
        /// <summary>
        /// <para>消息状态 0.正常 2.违规</para>
        /// </summary>
        public int iStatus
        {
            get
            {
                return this._iStatus;
            }
            set
            {
                this._iStatus = value;
            }
        }

        /// <summary>
        /// The byte list sits at tag 3 between the message type and the send time; inserting a
        /// field means picking an unused tag rather than renumbering the later ones.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lSendUid, 0);
            _os.Write(this.lMsgId, 1);
            _os.Write(this.iMsgType, 2);
            _os.Write(this.vContent, 3);
            _os.Write(this.lSendTime, 4);
            _os.Write(this.lReplyMsgId, 5);
            _os.Write(this.iStatus, 6);
        }

        /// <summary>
        /// Each Read takes the current value, the tag and false so that an absent tag does not
        /// raise an error.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.lSendUid = _is.Read(this.lSendUid, 0, false);
            this.lMsgId = _is.Read(this.lMsgId, 1, false);
            this.iMsgType = _is.Read(this.iMsgType, 2, false);
            // The List<byte> type argument tells the decoder which container to build for tag 3;
            // changing the property's type requires changing this argument and the Display<byte>
            // call.
            this.vContent = _is.Read<List<byte>>(this.vContent, 3, false);
            this.lSendTime = _is.Read(this.lSendTime, 4, false);
            this.lReplyMsgId = _is.Read(this.lReplyMsgId, 5, false);
            this.iStatus = _is.Read(this.iStatus, 6, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lSendUid, "lSendUid");
            _ds.Display(this.lMsgId, "lMsgId");
            _ds.Display(this.iMsgType, "iMsgType");
            // The byte type argument selects the list overload of Display for the content.
            _ds.Display<byte>(this.vContent, "vContent");
            _ds.Display(this.lSendTime, "lSendTime");
            _ds.Display(this.lReplyMsgId, "lReplyMsgId");
            _ds.Display(this.iStatus, "iStatus");
        }
    }
}
