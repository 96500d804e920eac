/*
 * Numeric codes that identify kinds of pushed notice: new messages, withdrawals, channel and room
 * changes, media and room membership, community posts and likes, and friend updates. Each value is
 * set explicitly, so the declaration order has no effect on the numbers. The values fall into
 * ranges, such as 19000xx for message notices and 19001xx for channel and room edits.
 */
namespace DalraTra
{
    public enum EVocoSecPackType
    {
        kSecPackTypeNewRoomMessageNotice = 1900001,  // 新的房间消息
		kSecPackTypeChannelUpdateNotice = 1900002, // channel内容更新
		kSecPackTypeNewChatMessageNotice = 1900003, // 新的私聊消息
		kSecPackTypeNewFriendRequestNotice = 1900004, // 新的好友请求
		kSecPackTypeTemporaryMessageNotice = 1900005, // 临时消息通知
		kSecPackTypeRoomMessageWithdrawNotice = 1900006, // 房间消息撤回
		kSecPackTypeDeletePostNotice = 1900007, // frame通知删除帖子
		kSecPackTypeDeleteCommentNotice = 1900008, // frame通知删除评论
		kSecPackTypeMessageWithdrawNotice = 1900009, // 消息撤回

		kSecPackTypeCreateChannelNotice = 1900101, // 新建channel
		kSecPackTypeUpdateChannelNotice = 1900102, // 更新channel
		kSecPackTypeDeleteChannelNotice = 1900103, // 删除channel
		kSecPackTypeDismissRoomNotice = 1900104, // 解散房间
		kSecPackTypeUpdateRoomNotice = 1900105, // 更新房间

		kSecPackTypeJoinMediaChannelNotice = 1900201, // 加入媒体房间通知
		kSecPackTypeExitMediaChannelNotice = 1900202, // 退出媒体房间通知

		kSecPackTypeJoinRoomNotice = 1900251, // 加入房间
		kSecPackTypeExitRoomNotice = 1900252, // 退出房间
		kSecPackTypeRoomMemberRoleChangeNotice = 1900253, // 房间角色变化
		kSecPackTypeRoomMemberInfoChangeNotice = 1900254, // 更新用户信息

        /// <summary>
        /// Declared after the 19002xx group but numerically lower, so sorting members by value does
        /// not follow this source order.
        /// </summary>
        kSecPackTypeNewPostNotice = 1900051, // 新发帖
		kSecPackTypeNewCommentNotice = 1900052, // 新评论
		kSecPackTypeCommunityLikeNotice =1900053, // 点赞和踩通知


		kSecPackTypeFriendRequestChangeNotice = 1900021, // 好友请求更新
		kSecPackTypeFriendChangeNotice = 1900022, // 好友更新


		/// <summary>
		/// These three sit in a separate 1022005x range, apart from every 1900xxx notice above.
		/// </summary>
		kSecPackTypeELNOTIXNotify = 10220051, // UDB通知
		kSecPackTypeELNOTIXKickBan = 10220052, // 踢用户通知
		kSecPackTypeELNOTIXKickPasswordChange = 10220053, // 修改踢用户口令通知
    }
}
