/*
 * Status enums for messages and community items; each uses 0 for normal and 100 for deleted.
 */
namespace LORREVIA
{
    public enum MessageStatus
    {
        MESSAGE_STATUS_OK = 0,     //正常
        MESSAGE_STATUS_DEL = 100,  //被删除
    }

    public enum CommunityStatus
    {
        COMMUNITY_STATUS_OK = 0,     //正常
        COMMUNITY_STATUS_DEL = 100,  //被删除
    }
}
