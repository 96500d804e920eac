/*
 * Holds one stored message record: a collection id, a sender id and nickname, send and collect
 * times, byte content, image strings, an extra string and VideoData items. WriteTo writes them
 * under tags 0 through 6 and then 8 and 9, leaving tag 7 unused, and ReadFrom reads the identical
 * numbers. The payload fields match CollectMessageReq's, but from vContent on every tag here is
 * two higher. For example, vContent is 3 in the request and 5 here, so values cannot be matched
 * between the two structs by tag number.
 */
namespace LORREVIA
{
    using System.Text;
    using Wup.Jce;

    public sealed class CollectionMessage : JceStruct
    {
        private long _lCollectionId;

        public long lCollectionId
        {
            get
            {
                return _lCollectionId;
            }
            set
            {
                _lCollectionId = value;
            }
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
        /// <summary>
        /// _sNickName starts as "", as does _sExtraInfo, so neither string is null on a new record.
        /// </summary>
        private string _sNickName = "";

        public string sNickName
        {
            get
            {
                return _sNickName;
            }
            set
            {
                _sNickName = value;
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
        /// _lCollectTime is a second long timestamp, kept apart from _lSendTime and written under
        /// its own tag 4.
        /// </summary>
        private long _lCollectTime;

        public long lCollectTime
        {
            get
            {
                return _lCollectTime;
            }
            set
            {
                _lCollectTime = value;
            }
        }

        /// <summary>
        /// vContent, vImage and vVideo have no initializer and are null on a new record until set
        /// or read.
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
            _os.Write(this.lCollectionId, 0);
            _os.Write(this.lSendUid, 1);
            _os.Write(this.sNickName, 2);
            _os.Write(this.lSendTime, 3);
            _os.Write(this.lCollectTime, 4);
            _os.Write(this.vContent, 5);
            _os.Write(this.vImage, 6);
            // Tag 7 is left empty here: sExtraInfo is written under 8 and vVideo under 9.
            _os.Write(this.sExtraInfo, 8);
            _os.Write(this.vVideo, 9);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lCollectionId = _is.Read(this.lCollectionId, 0, false);
            this.lSendUid = _is.Read(this.lSendUid, 1, false);
            this.sNickName = _is.Read(this.sNickName, 2, false);
            this.lSendTime = _is.Read(this.lSendTime, 3, false);
            this.lCollectTime = _is.Read(this.lCollectTime, 4, false);
            this.vContent = _is.Read(this.vContent, 5, false);
            this.vImage = _is.Read(this.vImage, 6, false);
            // The read tags 8 and 9 mirror WriteTo, so the gap at 7 is kept on both sides.
            this.sExtraInfo = _is.Read(this.sExtraInfo, 8, false);
            this.vVideo = _is.Read(this.vVideo, 9, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            // Display prints in write order, so the fields appear in tag order even across the
            // gap.
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lCollectionId, "lCollectionId");
            _ds.Display(this.lSendUid, "lSendUid");
            _ds.Display(this.sNickName, "sNickName");
            _ds.Display(this.lSendTime, "lSendTime");
            _ds.Display(this.lCollectTime, "lCollectTime");
            _ds.Display(this.vContent, "vContent");
            _ds.Display(this.vImage, "vImage");
            _ds.Display(this.sExtraInfo, "sExtraInfo");
            _ds.Display(this.vVideo, "vVideo");
        }

    }

}
