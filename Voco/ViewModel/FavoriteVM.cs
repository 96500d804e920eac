using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using LORREVIA;
using UICore;
using Voco.Models;

namespace Voco.ViewModel
{
    /// <summary>
    /// The user's collected messages (FavouriteView). The server gives the whole list; the view
    /// shows a screenful (vFavItems) and more as it scrolls to the end.
    /// </summary>
    public class FavoriteVM : ViewModelBase
    {
        private MainVM vm;

        /// <summary>
        /// Newest collected first; vFavItems is the part shown.
        /// </summary>
        private List<FavoriteItem> vAllFav = new List<FavoriteItem>();
        public ObservableCollection<FavoriteItem> vFavItems { get; } = new ObservableCollection<FavoriteItem>();

        /// <summary>
        /// How many rows fill the view (set by the view when its size changes).
        /// </summary>
        public int iOnScreenShowCount { get; set; }

        public Action UIActFavViewScrollToTop;

        public void Init(MainVM m)
        {
            vm = m;
        }

        /// <summary>
        /// Sign-in (uid) reads the list; sign-out (0) clears it.
        /// </summary>
        public void DoUserInit(long uid)
        {
            vAllFav.Clear();
            vFavItems.Clear();
            if (uid != 0)
            {
                ReqFavorite();
            }
        }

        /// <summary>
        /// Collects a message (one of text bytes, pictures or videos); the list is read again
        /// once the server took it.
        /// </summary>
        public void AddFavorite(long lSendUid, long lSendTime, List<byte> vContent, List<string> vImage, List<VideoData> vVideo, string sExtraInfo)
        {
            try
            {
                vm.NetworkServer.CollectMessage(lSendUid, lSendTime, vContent, vImage, vVideo, sExtraInfo, (CollectMessageRsp rsp) =>
                {
                    if (rsp == null)
                        return;
                    if (rsp.iRetCode != 0)
                    {
                        IMVM.InvokeOnUI(() => vm.MessageBox(rsp.sErrMsg, "提示"));
                        return;
                    }
                    ReqFavorite();
                });
            }
            catch { }
        }

        public void DelFavorite(long lCollectionId, FavoriteItem item)
        {
            try
            {
                vm.NetworkServer.CancelCollectMessage(lCollectionId, (CancelCollectMessageRsp rsp) =>
                {
                    if (rsp == null)
                        return;
                    IMVM.InvokeOnUI(() =>
                    {
                        if (rsp.iRetCode != 0)
                        {
                            vm.MessageBox(rsp.sErrMsg, "提示");
                            return;
                        }
                        vAllFav.Remove(item);
                        vFavItems.Remove(item);
                        FillUpScreenWithFavItems();
                    });
                });
            }
            catch { }
        }

        /// <summary>
        /// Shows rows until the view is full.
        /// </summary>
        public void FillUpScreenWithFavItems()
        {
            while (vFavItems.Count < iOnScreenShowCount && vFavItems.Count < vAllFav.Count)
            {
                vFavItems.Add(vAllFav[vFavItems.Count]);
            }
        }

        /// <summary>
        /// Another screenful below the rows shown (the view scrolled to the end).
        /// </summary>
        public void IncreaseFavorite()
        {
            int iEnd = Math.Min(vAllFav.Count, vFavItems.Count + Math.Max(iOnScreenShowCount, 1));
            while (vFavItems.Count < iEnd)
            {
                vFavItems.Add(vAllFav[vFavItems.Count]);
            }
        }

        private void ReqFavorite()
        {
            vm.NetworkServer.GetCollectMessage((GetCollectMessageRsp rsp) =>
            {
                if (rsp?.vMsg == null)
                    return;
                List<FavoriteItem> vList = rsp.vMsg.OrderByDescending(x => x.lCollectTime).Select(MakeItem).ToList();
                IMVM.InvokeOnUI(() =>
                {
                    vAllFav = vList;
                    vFavItems.Clear();
                    FillUpScreenWithFavItems();
                    UIActFavViewScrollToTop?.Invoke();
                });
            });
        }

        /// <summary>
        /// Text is the bytes the views collect (Encoding.Default); a picture shows as the same
        /// 320-pixel thumbnail the chat shows, a video as its cover.
        /// </summary>
        private static FavoriteItem MakeItem(CollectionMessage msg)
        {
            FavoriteItem item = new FavoriteItem()
            {
                lCollectionId = msg.lCollectionId,
                lSendUid = msg.lSendUid,
                sNickName = msg.sNickName,
                lSendTime = msg.lSendTime,
                lCollectTime = msg.lCollectTime,
                vImage = (msg.vImage ?? new List<string>()).Select(x => new FavPictureModel() { sUrl = x, sThumb = x + "?x-oss-process=image/resize,w_320/quality,q_100" }).ToList(),
                vVideo = (msg.vVideo ?? new List<VideoData>()).Select(x => new FavVideoModel() { sUrl = x.sUrl, sThumb = x.sCover }).ToList(),
            };
            if (item.vVideo.Count > 0)
            {
                item.iFavType = FavType.Video;
            }
            else if (item.vImage.Count > 0)
            {
                item.iFavType = FavType.Image;
            }
            else
            {
                item.iFavType = FavType.Text;
                item.sContent = Encoding.Default.GetString((msg.vContent ?? new List<byte>()).ToArray());
                item.bCopyable = true;
            }
            return item;
        }
    }
}
