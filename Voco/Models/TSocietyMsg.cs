using System.Collections.Generic;
using LORREVIA;
using UICore;

namespace Voco.Models
{
    /// <summary>
    /// A picture or video of a post: its thumbnail and the full file.
    /// </summary>
    public class MediaData
    {
        public string sThumb { get; set; }
        public string sMediaUrl { get; set; }
    }

    /// <summary>
    /// One post of a community channel (TChannelSociety). Its counts follow the like and comment
    /// notices of other users.
    /// </summary>
    public class TSocietyMsg : ViewModelBase
    {
        private bool _bMyLike;
        private int _iShareCount;
        private int _iCommentCount;
        private int _iLikeCount;
        private string _sNick = "";
        private string _sAvatar = "";
        private int _iRoomLevel = -1;

        public long lPostId { get; set; }
        public long lUid { get; set; }
        public long lSendTime { get; set; }
        public string sContent { get; set; } = "";
        public List<MediaData> vPictures { get; set; }
        public MediaData VideoData { get; set; }
        public bool bMyLike { get => _bMyLike; set => SetProperty(ref _bMyLike, value); }
        public int iShareCount { get => _iShareCount; set => SetProperty(ref _iShareCount, value); }
        public int iCommentCount { get => _iCommentCount; set => SetProperty(ref _iCommentCount, value); }
        public int iLikeCount { get => _iLikeCount; set => SetProperty(ref _iLikeCount, value); }
        public string sNick { get => _sNick; set => SetProperty(ref _sNick, value); }
        public string sAvatar { get => _sAvatar; set => SetProperty(ref _sAvatar, value); }
        public int iRoomLevel { get => _iRoomLevel; set => SetProperty(ref _iRoomLevel, value); }

        public void AddComment(CommunityCommentNotice msg)
        {
            iCommentCount++;
        }

        public void RemoveComment(DeleteCommentNotice msg)
        {
            if (iCommentCount > 0)
                iCommentCount--;
        }

        /// <summary>
        /// Likes of the post itself (lCommentId 0) only. iOpType 0 is a like and 1 takes it back,
        /// as NetworkServer.SendLike sends them.
        /// </summary>
        public void PostLike(CommunityLikeNotice msg)
        {
            if (msg.lCommentId != 0)
                return;
            if (msg.iOpType == 0)
                iLikeCount++;
            else if (iLikeCount > 0)
                iLikeCount--;
        }
    }
}
