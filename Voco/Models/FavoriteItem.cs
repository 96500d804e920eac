/*
 * Bindable models for one saved favorite record and its attached pictures and videos. Each
 * property setter passes its own name as a string to the base Set method along with the backing
 * field, so the base class can store the value and report the change under that name. A
 * FavoriteItem holds the sender, the send and collect times, the text, lists of FavPictureModel
 * and FavVideoModel, a FavType and a copyable flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using UICore;

namespace Voco.Models {
    /// <summary>
    /// Each media entry pairs a thumbnail string with a URL string. Both start as empty strings
    /// rather than null.
    /// </summary>
    public class FavPictureModel : ViewModelBase {
        string _sThumb = "";
        public string sThumb { get => _sThumb; set => Set("sThumb", ref this._sThumb, value); }
        String _sUrl = "";
        public string sUrl { get => _sUrl; set => Set("sUrl", ref this._sUrl, value); }
    }
    public class FavVideoModel : ViewModelBase {
        string _sThumb = "";
        public string sThumb { get => _sThumb; set => Set("sThumb", ref this._sThumb, value); }
        String _sUrl = "";
        public string sUrl { get => _sUrl; set => Set("sUrl", ref this._sUrl, value); }
    }

    /// <summary>
    /// 收藏记录的item刻画
    /// </summary>
    public class FavoriteItem : ViewModelBase {
        /// <summary>
        /// The name strings passed to Set must match the property names exactly, so renaming a
        /// property means updating its string too.
        /// </summary>
        long _lCollectionId;
        public long lCollectionId { get => _lCollectionId; set => Set("lCollectionId", ref this._lCollectionId, value); }
        long _lSendUid;
        public long lSendUid { get => _lSendUid; set => Set("lSendUid", ref this._lSendUid, value); }
        string _sNickName = "";
        public string sNickName { get => _sNickName; set => Set("sNickName", ref this._sNickName, value); }
        long _lSendTime;
        public long lSendTime { get => _lSendTime; set => Set("lSendTime", ref this._lSendTime, value); }
        long _lCollectTime;
        public long lCollectTime { get => _lCollectTime; set => Set("lCollectTime", ref this._lCollectTime, value); }
        /// <summary>
        /// Unlike the nickname, sContent, vImage and vVideo have no initializer and stay null until
        /// they are assigned.
        /// </summary>
        string _sContent;
        public string sContent { get => _sContent; set => Set("sContent", ref this._sContent, value); }
        List<FavPictureModel> _vImage;
        public List<FavPictureModel> vImage { get => _vImage; set => Set("vImage", ref this._vImage, value); }
        List<FavVideoModel> _vVideo;
        public List<FavVideoModel> vVideo { get => _vVideo; set => Set("vVideo", ref this._vVideo, value); }
        FavType _iFavType;
        public FavType iFavType { get => _iFavType; set => Set("iFavType", ref this._iFavType, value); }
        bool _bCopyable;
        public bool bCopyable { get => _bCopyable; set => Set("bCopyable", ref this._bCopyable, value); }
    }
}
