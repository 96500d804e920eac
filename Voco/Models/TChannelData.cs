/*
 * Models one sub-channel of a room and, for community channels, the post feed behind it.
 * TChannelData holds the ids, type, name, flags, password state, unread count and last mention,
 * plus one detail object per channel kind. TChannelSociety keeps its posts twice: in vSocietyMsg
 * for order and in MapSociety keyed by post id, and each add or remove updates both. ReqMsg loads
 * the first page, IncreameMsg pages on from the returned cursor, and the notice handlers apply
 * single changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UICore;
using Voco.ViewModel;
using LORREVIA;

namespace Voco.Models
{
    public class TChannelData : ViewModelBase
    {
        /// <summary>
        /// Plain auto-property, so setting it bypasses the base class's helpers, unlike lChannelId
        /// below.
        /// </summary>
        public long lRoomId { get; set; }
        long _lChannelId = 0;
        public long lChannelId
        {
            get
            {
                return _lChannelId;
            }
            set
            {
                Set(nameof(lChannelId), ref _lChannelId, value);
            }
        }
        int _iChannelType = 0;
        /// <summary>
        /// 子频道类型
        /// 1:文字频道
        /// 2:语音频道
        /// 3:社区频道 (EChannelType)
        /// </summary>
        public int iChannelType
        {
            get => _iChannelType;
            set => Set(nameof(iChannelType), ref _iChannelType, value);
        }

        /// <summary>
        /// 额外其他模式
        /// 登录才能说话 reg
        /// </summary>
        public string sExtraMode { get; set; } = "";

        private string _sChannelName = "";
        public string sChannelName
        {
            get => _sChannelName;
            set => Set(nameof(sChannelName), ref _sChannelName, value);
        }

        bool _bForbidden = false;
        public bool bForbidden
        {
            get => _bForbidden;
            set => SetProperty(ref _bForbidden, value);
        }

        string _sPassword = "";
        public string sPassword
        {
            get => _sPassword;
            set
            {
                // IsHasPassword follows the value: null or empty sets it to false and anything
                // else sets it to true.
                SetProperty(ref _sPassword, value);
                if (string.IsNullOrEmpty(value))
                {
                    IsHasPassword = false;
                }
                else
                    IsHasPassword = true;
            }
        }
        bool _IsHasPassword = false;
        public bool IsHasPassword
        {
            get => _IsHasPassword;
            set => SetProperty(ref _IsHasPassword, value);
        }

        long _unRead = 0;
        public long Unreade
        {
            get => _unRead;
            set => SetProperty(ref _unRead, value);
        }

        long _lLastMentionMeMsgId = 0;

        /// <summary>
        /// 最后@我的消息
        /// </summary>
        public long lLastMentionMeMsgId
        {
            get => _lLastMentionMeMsgId;
            set => Set(nameof(lLastMentionMeMsgId), ref _lLastMentionMeMsgId, value);
        }

        public int iNeedZenterixFansLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Each detail object starts null and nothing in this class creates it, so readers must
        /// allow for null.
        /// </summary>
        TChannelText _tcText;

        public TChannelText TCText
        {
            get => _tcText;
            set => SetProperty(ref _tcText, value);
        }
        TChannelSociety _tcSociety;

        public TChannelSociety TCSociety
        {
            get => _tcSociety;
            set => SetProperty(ref _tcSociety, value);
        }
        TChannelVoice _tcVoice;

        public TChannelVoice TCVoice
        {
            get => _tcVoice;
            set => SetProperty(ref _tcVoice, value);
        }
    }

    /// <summary>
    /// Keeps a community channel's posts and paging state. MapSociety answers lookups by post id
    /// for incoming notices and keeps duplicates out, while vSocietyMsg holds the order.
    /// </summary>
    public class TChannelSociety : ViewModelBase
    {
        /// <summary>
        /// Set once the first page request starts. It stays true after a success, so later ReqMsg
        /// calls skip the network; only a failed response clears it so a retry can happen.
        /// </summary>
        public bool bInitReq
        {
            get;
            set;
        }
        private System.Collections.ObjectModel.ObservableCollection<TSocietyMsg> _vSocietyMsg = new System.Collections.ObjectModel.ObservableCollection<TSocietyMsg>();
        public System.Collections.ObjectModel.ObservableCollection<TSocietyMsg> vSocietyMsg
        {
            get => _vSocietyMsg;
            set => SetProperty(ref _vSocietyMsg, value);
        }
        /// <summary>
        /// Kept in step with vSocietyMsg: ReqMsg replaces both together, and every other method
        /// adds to or removes from both.
        /// </summary>
        public Dictionary<long, TSocietyMsg> MapSociety = new Dictionary<long, TSocietyMsg>();

        /// <summary>
        /// Paging state: bMsgIsEnd stops IncreameMsg once a response carries iEndFlag 1,
        /// lIncreameId is the next page's cursor, and lIncreameTime throttles IncreameMsg.
        /// </summary>
        bool bMsgIsEnd = false;
        long lIncreameId = 0;
        long lIncreameTime = 0;
        /// <summary>
        /// 请求消息列表
        /// </summary>
        public void ReqMsg(MainVM vm, long roomid, long channelid, long cursor, long count)
        {
            try
            {

                // Queued on every call, ahead of the bInitReq check, so the callback with 20 runs
                // even when no request is sent.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    vm.DataVM.NewSocietyMsgAction?.Invoke(20);
                });
                if (bInitReq)
                    return;
                bInitReq = true;

                vm.NetworkServer.QueryPost(roomid, channelid, cursor, count, (QueryPostRsp rsp) =>
                {
                    // A null response or a non-zero iRetCode clears bInitReq so the next ReqMsg
                    // can try again, and the current list is left unchanged.
                    if (rsp == null || rsp.iRetCode != 0)
                    {
                        bInitReq = false;
                        return;
                    }
                    // Only an iEndFlag of 1 marks the end. lPostCursor becomes the starting cursor
                    // for IncreameMsg.
                    bMsgIsEnd = rsp.iEndFlag == 1;
                    lIncreameId = rsp.lPostCursor;


                    ObservableCollection<TSocietyMsg> vTemp = new ObservableCollection<TSocietyMsg>();
                    Dictionary<long, TSocietyMsg> vMapTemp = new Dictionary<long, TSocietyMsg>();

                    foreach (var v in rsp.vPost)
                    {
                        // Deleted posts are left out here and in IncreameMsg.
                        if (v.iStatus == (int)CommunityStatus.COMMUNITY_STATUS_DEL)
                            continue;

                        // When a post id repeats within one response, only its first occurrence is
                        // kept.
                        if (!vMapTemp.ContainsKey(v.lPostId))
                        {
                            TSocietyMsg msg = MakeItem(v, rsp.mpNickname, rsp.mpAvatar, rsp.mpUserInfo);
                            vMapTemp.Add(v.lPostId, msg);
                            vTemp.Add(msg);
                        }
                    }

                    // Both assignments are queued together on the UI thread. vSocietyMsg gets a
                    // new instance rather than being refilled, which drops any posts shown before.
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        vSocietyMsg = vTemp;
                        MapSociety = vMapTemp;
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// 递增消息
        /// </summary>
        public void IncreameMsg(MainVM vm, long roomid, long channelid)
        {
            try
            {
                if (bMsgIsEnd)
                    return;

                // Throttle: 20000 * 600 = 12,000,000 ticks, which is 1.2 seconds at 10,000,000
                // ticks per second. The timestamp is taken before the request, so even a failed
                // request blocks calls for that long.
                if ((DateTime.Now.Ticks - lIncreameTime) < 20000 * 600)
                    return;
                lIncreameTime = DateTime.Now.Ticks;

                // Fetches 12 posts from the saved cursor. There is no in-flight flag here, so
                // overlapping requests are limited only by the time check.
                vm.NetworkServer.QueryPost(roomid, channelid, lIncreameId, 12, (QueryPostRsp rsp) =>
                {
                    // On failure the cursor and end flag stay as they are, so the next call asks
                    // for the same page.
                    if (rsp == null || rsp.iRetCode != 0)
                    {

                        return;
                    }
                    bMsgIsEnd = rsp.iEndFlag == 1;
                    lIncreameId = rsp.lPostCursor;

                    ObservableCollection<TSocietyMsg> vTemp = new ObservableCollection<TSocietyMsg>();
                    foreach (var v in rsp.vPost)
                    {
                        if (v.iStatus == (int)CommunityStatus.COMMUNITY_STATUS_DEL)
                            continue;
                        TSocietyMsg msg = MakeItem(v, rsp.mpNickname, rsp.mpAvatar, rsp.mpUserInfo);
                        vTemp.Add(msg);
                    }

                    if (vTemp.Count <= 0)
                        return;
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        foreach (TSocietyMsg tSPost in vTemp)
                        {
                            // Deduplication is done against the live map on the UI thread, so
                            // posts already added by ReqMsg or AddPost are not appended again. New
                            // posts go to the end.
                            if (!MapSociety.ContainsKey(tSPost.lPostId))
                            {
                                MapSociety.Add(tSPost.lPostId, tSPost);
                                vSocietyMsg.Add(tSPost);
                            }
                        }
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// This handler and the ones below change MapSociety and vSocietyMsg directly, without
        /// InvokeOnUIAsync, so they run on whatever thread the caller uses.
        /// </summary>
        public void RemovePost(DeletePostNotice msg)
        {
            try
            {

                // Unknown post ids are ignored. For a known id, both the map entry and the list
                // item are removed.
                if (MapSociety.ContainsKey(msg.lPostId))
                {
                    TSocietyMsg post = MapSociety[msg.lPostId];
                    MapSociety.Remove(msg.lPostId);
                    vSocietyMsg.Remove(post);
                }
            }
            catch { }
        }

        public void AddPost(CommunityPostNotice msg)
        {
            try
            {
                if (!MapSociety.ContainsKey(msg.tPost.lPostId))
                {

                    // Passes null lookup maps, then overwrites the nick and avatar with the
                    // notice's own values.
                    TSocietyMsg mS = MakeItem(msg.tPost, null, null, null);
                    mS.sNick = msg.sNickname;
                    mS.sAvatar = msg.sAvatar;
                    // Room level falls back to -1 when the notice has no user info.
                    mS.iRoomLevel = msg.tUserInfo == null ? -1 : msg.tUserInfo.iRoomLevel;
                    // New posts go to the top, while IncreameMsg appends at the bottom.
                    vSocietyMsg.Insert(0, mS);
                    MapSociety.Add(mS.lPostId, mS);
                }
            }
            catch { }
        }


        public void RemovePostComment(DeleteCommentNotice msg)
        {
            try
            {
                // Comment and like notices are forwarded only for posts already in the map.
                // Notices for posts that are not loaded are dropped.
                if (MapSociety.ContainsKey(msg.lPostId))
                {
                    MapSociety[msg.lPostId]?.RemoveComment(msg);
                }
            }
            catch { }
        }
        public void AddPostComment(CommunityCommentNotice msg)
        {
            try
            {
                if (MapSociety.ContainsKey(msg.lPostId))
                {
                    MapSociety[msg.lPostId].AddComment(msg);
                }
            }
            catch { }
        }

        public void PostLike(CommunityLikeNotice msg)
        {
            try
            {
                if (MapSociety.ContainsKey(msg.lPostId))
                {
                    MapSociety[msg.lPostId].PostLike(msg);
                }
            }
            catch { }
        }


        /// <summary>
        /// 创建条目
        /// </summary>
        TSocietyMsg MakeItem(PostData v, Dictionary<long, string> mpNickname, Dictionary<long, string> mpAvatar, Dictionary<long, UserInfo> mpUserinfo)
        {
            // Converts one PostData into a TSocietyMsg. Any exception during the copy makes it
            // return null.
            try
            {
                TSocietyMsg msg = new TSocietyMsg();
                msg.lPostId = v.lPostId;
                msg.lUid = v.lSendUid;
                msg.lSendTime = v.lSendTime;
                // Only an iMyLike of exactly 1 counts as liked.
                msg.bMyLike = v.iMyLike == 1;
                msg.iShareCount = v.iShareCount;
                msg.iCommentCount = v.iCommentCount;
                msg.iLikeCount = v.iLikeCount;
                msg.sNick = ViewModel.Externsions.OperatorBase.GetNickName(mpNickname, v.lSendUid);
                msg.sAvatar = ViewModel.Externsions.OperatorBase.GetAvatar(mpAvatar, v.lSendUid);
                msg.iRoomLevel = ViewModel.Externsions.OperatorBase.GetUserLevel(mpUserinfo, v.lSendUid);
                // Content bytes are decoded with Encoding.Default, so the text depends on the
                // platform's default encoding.
                msg.sContent = System.Text.Encoding.Default.GetString(v.vContent.ToArray());
                foreach (var image in v.vImage)
                {
                    // vPictures is created lazily, so it stays null when the post has no images.
                    if (msg.vPictures == null)
                        msg.vPictures = new List<MediaData>();
                    MediaData mDTemp = new MediaData();
                    mDTemp.sMediaUrl = image;
                    // Each image keeps its original URL as sMediaUrl and gets a thumbnail URL made
                    // by appending a fixed resize query.
                    mDTemp.sThumb = image + "?x-oss-process=image/resize,w_112/quality,q_100";
                    msg.vPictures.Add(mDTemp);
                }
                foreach (var video in v.vVideo)
                {
                    if (msg.VideoData == null)
                        msg.VideoData = new MediaData();
                    // Video thumbnail choice: a URL on the matching storage host (matched
                    // case-insensitively) gets a snapshot query appended. Otherwise the post's
                    // cover is used if it is non-empty, and failing that a bundled placeholder
                    // image.
                    if (video.ToLower().Contains("storage-voco.media.example"))
                    {
                        msg.VideoData.sThumb = video + "?x-oss-process=video/snapshot,t_500,f_jpg,w_320,m_fast,ar_auto";
                    }
                    else if (!string.IsNullOrEmpty(v.sCover))
                    {
                        msg.VideoData.sThumb = v.sCover;
                    }
                    else
                        msg.VideoData.sThumb = "/Voco;Component/Resources/Room/uploading_placeholder.png";
                    msg.VideoData.sMediaUrl = video;
                    // Only the first video is used; the break leaves out any others.
                    break;
                }
                return msg;
            }
            catch
            {
            }
            return null;
        }
    }
}
