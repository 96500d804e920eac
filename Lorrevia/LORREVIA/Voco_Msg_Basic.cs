/*
 * Shared enums for a chat and community protocol: error codes, user status, member roles, channel
 * and message kinds, room labels, reports, blacklists, and friend and chat settings. Most enums
 * start at 1, so default(T), which is 0, names no member for them.
 */
namespace LORREVIA
{
    public enum EWordErrorCode
    {
        EC_WORD_INVALID = 900,  //检查到非法字符
    }

    public enum ECommonErrorCode
    {
        /// <summary>
        /// The only negative code; success is 0 and the other failures are positive, with
        /// EC_PARAM_ERROR at 100 and the rest in the 900s.
        /// </summary>
        EC_SYSTEM_ERROR = -1    ,    //内部错误
        EC_SUCCESS = 0 ,           //成功
        EC_PARAM_ERROR = 100  ,      //参数错误
        EC_WAITING = 903 ,             //请求已提交
        EC_WRONG_TARGET  = 904 ,       //对象错误
        EC_NO_PRIVILEGE = 905 ,        //没有权限操作
        EC_OVER_LIMIT = 906,           //超过限制
        EC_ALWAYS_EXISTS = 910,        //重复操作
        EC_TARGET_NOT_FOUND = 913,     //对象不存在
        EC_AUDIT_FAIL = 924,     //审核失败
    }

    public enum EGender
    {
        /// <summary>
        /// Only two values exist; any other number cast to EGender matches no member.
        /// </summary>
        MALE = 0, //0是男性
        FEMALE = 1 //1是女性
    }

    public enum EUserOnlineStatus
    {
        /// <summary>
        /// Zero is offline, so an unset status field reads as offline.
        /// </summary>
        ONLINE_STATUS_OFFLINE = 0, //离线
        ONLINE_STATUS_ONLINE = 1, //在线
        ONLINE_STATUS_INVISIBLE = 2, //隐身
        ONLINE_STATUS_NO_DISTURB = 3, //勿扰;
    }

    public enum EMemberRoleType
    {
        /// <summary>
        /// Visitor is -1 and no role uses 0, so a default EMemberRoleType matches none of these.
        /// </summary>
        MEMBER_ROLE_VISITOR  = -1,       //访客
        MEMBER_ROLE_OWNER  = 1,          //owner
        MEMBER_ROLE_ADMIN  = 2,          //管理员
        MEMBER_ROLE_ORDINARY  = 3,       //普通
    }


    public enum EChannelType
    {
        CHANNEL_TYPE_TEXT = 1,  //文字
        CHANNEL_TYPE_VOICE = 2,  //语音
        CHANNEL_TYPE_COMMUNITY = 3,  //社区
    }

    public enum EMessageType
    {
        MESSAGE_TYPE_TEXT = 1,  //文字
        MESSAGE_TYPE_IMAGE = 2,  //图片
        MESSAGE_TYPE_VIDEO = 3,  //视频
        MESSAGE_TYPE_TICKET = 4,
    }

    public enum ERoomAccessType
    {
        ROOM_TYPE_PUBLIC = 1, //公开频道
        ROOM_TYPE_PRIVATE = 2, //私有频道
    }

    public enum ERoomLabelType
    {
        /// <summary>
        /// Zero is used for all labels, which makes it the default value; 5 and 8 to 99 are unused,
        /// and OTHER is 100.
        /// </summary>
        ROOM_LABEL_ALL = 0, // 全部
        ROOM_LABEL_GAME = 1, // 游戏
        ROOM_LABEL_PRESENTER = 2, // 主播
        ROOM_LABEL_FILM = 3, // 影视
        ROOM_LABEL_ENTERTAINMENT = 4, // 娱乐
        ROOM_LABEL_SPORT = 6, // 体育
        ROOM_LABEL_GUILD = 7, // 公会
        ROOM_LABEL_OTHER = 100, // 其他
    }


    public enum EManageRoomAdminType
    {
        /// <summary>
        /// Starts at 1, so a default value is neither add nor dismiss.
        /// </summary>
        MANAGE_ROOM_ADMIN_ADD = 1 , //授予管理员权限
            MANAGE_ROOM_ADMIN_DISMISS = 2 , //解除管理员权限

    }

    public enum EOnlineEventType
    {
        ONLINE_EVENT_ENTER = 1,   // 进入频道事件
        ONLINE_EVENT_HEARTBEAT = 2,   // 心跳事件
        ONLINE_EVENT_LEAVE = 3,   //退出频道
    }


    public enum EReportType
    {
        REPORT_TYPE_MSG = 1,            // 文字频道的消息
        REPORT_TYPE_POST = 2,           // 社区的帖子
        REPORT_TYPE_COMMENT = 3,        // 帖子评论
        REPORT_TYPE_MEDIA_MEMBER = 4,   // 媒体房间用户
        REPORT_TYPE_CHAT_MSG = 5,       // 私聊消息
        REPORT_TYPE_TEMPORARY_MSG = 6,  //临时消息
    }

    public enum EUserBlackType
    {
        /// <summary>
        /// Zero means the user is not blacklisted, so a default value reads as not blocked.
        /// </summary>
        BLACK_TYPE_NONE = 0, // 非黑名单
        BLACK_TYPE_PLATFORM = 1, // 平台关小黑屋
        BLACK_TYPE_ROOM = 2, // 频道关小黑屋
    }

    public enum EFriendRequestStatus
    {
        FRIEND_REQUEST_STATUS_WAITING = 1,  //等待处理
        FRIEND_REQUEST_STATUS_ACCEPTED = 2,  //接受
        FRIEND_REQUEST_STATUS_REFUSED = 3,  //拒绝
    }

    public enum EAddFriendSetting
    {
        /// <summary>
        /// Zero is the request setting, so an unset value requires a request.
        /// </summary>
        ADD_FRIEND_REQUEST = 0, //添加好友需申请
        ADD_FRIEND_NOT_ALLOWED = 1, //禁止添加好友
    }

    public enum EChatSetting
    {
        /// <summary>
        /// Zero allows everyone, so an unset chat setting is the open one.
        /// </summary>
        CHAT_SETTING_ALL = 0, //允许所有人聊天
        CHAT_SETTING_FRIEND = 1, //仅允许好友聊天
    }

    public enum EUserSettingType
    {
        USER_SETTING_ADD_FRIEND = 1,      // 添加好友方式
        USER_SETTING_CHAT = 2,      // 聊天设置
    }

    public enum ESettleUserRelationType
    {
        /// <summary>
        /// Values 1 to 6 come in pairs: add and delete friend, accept and refuse request, add and
        /// remove blacklist.
        /// </summary>
        SETTLE_RELATION_ADD_FRIEND = 1, // 发送好友申请
        SETTLE_RELATION_DEL_FRIEND = 2, // 删除好友
        SETTLE_RELATION_ACCEPT_FRIEND = 3, // 接受好友请求
        SETTLE_RELATION_REFUSE_FRIEND = 4, // 拒绝好友请求
        SETTLE_RELATION_ADD_BLACK = 5, // 加入黑名单
        SETTLE_RELATION_DEL_BLACK = 6, // 移除黑名单
    }
}
