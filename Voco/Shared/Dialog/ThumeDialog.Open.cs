using System.Collections.Generic;
using Voco.Models;

namespace Voco.Shared.Dialog
{
    public partial class VideoThumeDialog
    {
        /// <summary>
        /// Opens the shared viewer on the pictures and videos of a message list, at the clicked
        /// message; for a click on a picture or video of a chat view.
        /// </summary>
        public static void ShowMedia(IEnumerable<TRoomMsg> vMsg, TRoomMsg clicked)
        {
            var vThumbList = new List<MediaThumbItem>();
            int iIndex = 0;
            foreach (var msg in vMsg)
            {
                MediaThumbItem item = null;
                if (msg.ImageMsg != null && msg.iMsgType == (int)TMsgType.TextImg)
                {
                    item = new MediaThumbItem() { sThumbUrl = msg.ImageMsg.sPicture, bIsVideo = false };
                }
                else if (msg.VideoMsg != null && msg.iMsgType == (int)TMsgType.TextVideo)
                {
                    item = new MediaThumbItem() { sThumbUrl = msg.VideoMsg.sVideo, bIsVideo = true };
                }
                if (item == null)
                {
                    continue;
                }
                if (msg == clicked)
                {
                    iIndex = vThumbList.Count;
                }
                vThumbList.Add(item);
            }
            Instance.InitVideoThumeDialog(iIndex, vThumbList);
            Instance.Show();
        }
    }
}
