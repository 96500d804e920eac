using System.Collections.Generic;
using LORREVIA;

namespace Voco.ViewModel.Externsions
{
    /// <summary>
    /// Looks up a sender in the uid maps that come with a page of messages or posts.
    /// </summary>
    public static class OperatorBase
    {
        /// <summary>
        /// "" when the map is null or does not hold the uid.
        /// </summary>
        public static string GetNickName(Dictionary<long, string> mpNickname, long uid)
        {
            if (mpNickname != null && mpNickname.TryGetValue(uid, out string sNick))
                return sNick;
            return "";
        }

        public static string GetAvatar(Dictionary<long, string> mpAvatar, long uid)
        {
            if (mpAvatar != null && mpAvatar.TryGetValue(uid, out string sAvatar))
                return sAvatar;
            return "";
        }

        /// <summary>
        /// -1 when there is no user info, as for a message without tUserInfo.
        /// </summary>
        public static int GetUserLevel(Dictionary<long, UserInfo> mpUserInfo, long uid)
        {
            if (mpUserInfo != null && mpUserInfo.TryGetValue(uid, out UserInfo info) && info != null)
                return info.iRoomLevel;
            return -1;
        }
    }
}
