/*
 * Display models for the IM pages: friend entries, conversation-bar sessions, strangers with their
 * friend-request state, and blacklisted users. Most text and status properties raise change
 * notifications through SetProperty, which is called without a property name. Identifiers such as
 * lUid, the stranger's lTime and every property of IMBlackUserInfo are plain auto-properties, so
 * views do not refresh when they change. IMStrangerInfo implements IComparable so that a stranger
 * list can be sorted newest first by lTime.
 */
using System;
using System.Windows.Controls;
using UICore;

namespace Voco.Models
{
    /// <summary>
    /// IM页面好友/会话项显示模型
    /// </summary>
    public class IMFriendItemInfo : ViewModelBase
    {
        /// <summary>
        /// The backing field is named after the nickname, but it is exposed through the sNick
        /// property below.
        /// </summary>
        string _sNickName = "";
        /// <summary>
        /// A plain auto-property, so assigning a new uid raises no change notification.
        /// </summary>
        public long lUid { get; set; }
        public string sNick { get=> _sNickName; set => SetProperty(ref this._sNickName, value); }
        string _sAvatar = "";
        public string sAvatar { get => _sAvatar; set => SetProperty(ref this._sAvatar, value); }
        int _iOnline = 0;
        public int iOnline { get => _iOnline; set => SetProperty(ref this._iOnline, value); }

    }
    /// <summary>
    /// IM会话栏显示模型
    /// </summary>
    public class IMSessionInfo : ViewModelBase
    {
        long _lUid;
        public long lUid { get => _lUid; set => SetProperty(ref this._lUid, value); }
        string _sNick = "";
        public string sNick { get => _sNick; set => SetProperty(ref this._sNick, value); }
        string _sAvatar = "";
        public string sAvatar { get => _sAvatar; set => SetProperty(ref this._sAvatar, value); }
        int _iOnline = 0;
        public int iOnline { get => _iOnline; set => SetProperty(ref this._iOnline, value); }
        /// <summary>
        /// Flags whether the session has unread messages. It starts as false.
        /// </summary>
        bool _bUnread = false;
        public bool bUnread { get => _bUnread; set => SetProperty(ref this._bUnread, value); }

        /// <summary>
        /// 最后一条消息文本
        /// </summary>
        string _sMsgDescription = "";
        public string sMsgDescription { get => _sMsgDescription; set => SetProperty(ref this._sMsgDescription, value); }

        /// <summary>
        /// The time of the last message is a raw long, and its unit is not fixed here.
        /// </summary>
        long _lMsgSendTime = 0;
        public long lMsgSendTime { get => _lMsgSendTime; set => SetProperty(ref this._lMsgSendTime, value); }
    }

    /// <summary>
    /// 陌生人信息显示模型
    /// </summary>
    public class IMStrangerInfo : ViewModelBase, IComparable<IMStrangerInfo>
    {
        // 陌生人id
        public long lUid { get; set; }
        string _sNick = "";
        // 陌生人昵称
        public string sNick { get => _sNick; set => SetProperty(ref this._sNick, value); }
        string _sAvatar = "";
        // 陌生人头像
        public string sAvatar { get => _sAvatar; set => SetProperty(ref this._sAvatar, value); }
        int _iOnline = 0;
        // 是否在线， 1在线， 0隐身
        public int iOnline {get => _iOnline; set => SetProperty(ref this._iOnline, value); }

        /// <summary>
        /// Holds preformatted date text and message text for display. The numeric lTime beside them
        /// is the value that sorting uses.
        /// </summary>
        string _sDateTime = "";
        public string sDateTime {get => _sDateTime; set => SetProperty(ref this._sDateTime, value); }
        string _sMessage = "";
        public string sMessage {get => _sMessage; set => SetProperty(ref this._sMessage, value); }
        public long lTime { get; set; }

        // 0-待处理， 1-接受好友， 2-拒绝好友
        int _iRequestStatus = 0;
        /// <summary>
        /// Holds the request state as a bare int, following the 0/1/2 meanings in the comment
        /// above.
        /// </summary>
        public int iRequestStatus { get => _iRequestStatus; set => SetProperty(ref this._iRequestStatus, value); }

        // 排序函数， 有时间的优先
        public int CompareTo(IMStrangerInfo it)
        {
            // Sorts in descending time order. For example, with this.lTime = 200 and it.lTime =
            // 100 the result is -1, so the 200 entry sorts first, and equal times return 0.
            int ret = 1;
            try
            {
                if (this.lTime > it.lTime)
                {
                    ret = -1;
                }
                else if (this.lTime < it.lTime)
                    ret = 1;
                else
                    ret = 0;
            }
            catch { }
            // If it is null, reading it.lTime throws. The empty catch then leaves ret at its
            // initial 1, which places this item after the null one.
            return ret;
        }
    }

    /// <summary>
    /// 黑名单用户显示模型
    /// </summary>
    public class IMBlackUserInfo : ViewModelBase
    {
        // 用户id
        public long lUid { get; set; }
        // 用户昵称
        public string sNick { get; set; }
        // 用户头像
        public string sAvatar { get; set; }
    }
}
