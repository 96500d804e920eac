/*
 * Carries a UserId, a sender id, a send time, raw content bytes, image strings, an extra string
 * and a list of VideoData through a Jce stream. WriteTo uses tags 0 to 4 and then 6 and 7, with no
 * field on tag 5. ReadFrom reads the same numbers, so the two methods must stay aligned. Display
 * prints the seven fields by name in write order.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CollectMessageReq : JceStruct
    {
        public UserId tId
        {
            get;
            set;
        }
        private long _lSendUid;

        public long lSendUid
        {
            get
            {
                return _lSendUid;
            }
            set
            {
                _lSendUid = value;
            }
        }
        private long _lSendTime;

        public long lSendTime
        {
            get
            {
                return _lSendTime;
            }
            set
            {
                _lSendTime = value;
            }
        }

        /// <summary>
        /// vContent travels as a list of bytes rather than a string. Like vImage and vVideo, it has
        /// no initializer and is null until assigned.
        /// </summary>
        public System.Collections.Generic.List<byte> vContent
        {
            get;
            set;
        }

        public System.Collections.Generic.List<string> vImage
        {
            get;
            set;
        }
        /// <summary>
        /// _sExtraInfo is the only string field and starts as "".
        /// </summary>
        private string _sExtraInfo = "";

        public string sExtraInfo
        {
            get
            {
                return _sExtraInfo;
            }
            set
            {
                _sExtraInfo = value;
            }
        }

        public System.Collections.Generic.List<VideoData> vVideo
        {
            get;
            set;
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.lSendUid, 1);
            _os.Write(this.lSendTime, 2);
            _os.Write(this.vContent, 3);
            _os.Write(this.vImage, 4);
            // Tag 5 is skipped: sExtraInfo goes out under 6, right after vImage under 4, and
            // ReadFrom reads it back from 6.
            _os.Write(this.sExtraInfo, 6);
            _os.Write(this.vVideo, 7);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            this.lSendUid = _is.Read(this.lSendUid, 1, false);
            this.lSendTime = _is.Read(this.lSendTime, 2, false);
            this.vContent = _is.Read(this.vContent, 3, false);
            this.vImage = _is.Read(this.vImage, 4, false);
            this.sExtraInfo = _is.Read(this.sExtraInfo, 6, false);
            this.vVideo = _is.Read(this.vVideo, 7, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.lSendUid, "lSendUid");
            _ds.Display(this.lSendTime, "lSendTime");
            _ds.Display(this.vContent, "vContent");
            _ds.Display(this.vImage, "vImage");
            _ds.Display(this.sExtraInfo, "sExtraInfo");
            _ds.Display(this.vVideo, "vVideo");
        }

    }

}
