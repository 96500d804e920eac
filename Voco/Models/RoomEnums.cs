using LORREVIA;

namespace Voco.ViewModel
{
    /// <summary>
    /// What the main window shows, as MainVM.iViewMode.
    /// </summary>
    public enum ViewModeType
    {
        NoneView = 0,
        RoomView = 1,
        IMView = 2,
    }

    /// <summary>
    /// The user's role in a room (EMemberRoleType); NoneRole: not a member.
    /// </summary>
    public enum UserRoomRole
    {
        NoneRole = (int)EMemberRoleType.MEMBER_ROLE_VISITOR,
    }

    /// <summary>
    /// RoomTicketInfo.iStatus of a share ticket that can still be used.
    /// </summary>
    public enum RoomTicketStaus
    {
        Ticket_Valid = 0,
    }
}

namespace Voco.Models
{
    /// <summary>
    /// TRoomData.iRoomRole (EMemberRoleType).
    /// </summary>
    public enum ERoomAuth
    {
        ERA_NOTIN = (int)EMemberRoleType.MEMBER_ROLE_VISITOR,
        ERA_FOUNDER = (int)EMemberRoleType.MEMBER_ROLE_OWNER,
        ERA_ADMIN = (int)EMemberRoleType.MEMBER_ROLE_ADMIN,
        ERA_NORMAL = (int)EMemberRoleType.MEMBER_ROLE_ORDINARY,
    }

    /// <summary>
    /// Room message types (EMessageType).
    /// </summary>
    public enum TMsgType
    {
        Text = (int)EMessageType.MESSAGE_TYPE_TEXT,
        TextImg = (int)EMessageType.MESSAGE_TYPE_IMAGE,
        TextVideo = (int)EMessageType.MESSAGE_TYPE_VIDEO,
        Ticket = (int)EMessageType.MESSAGE_TYPE_TICKET,
    }

    /// <summary>
    /// Private chat message types (EMessageType).
    /// </summary>
    public enum EMsgType
    {
        TEXT_MSG = (int)EMessageType.MESSAGE_TYPE_TEXT,
        IMAGE_MSG = (int)EMessageType.MESSAGE_TYPE_IMAGE,
        VIDEO_MSG = (int)EMessageType.MESSAGE_TYPE_VIDEO,
        ROOM_TICKET_MSG = (int)EMessageType.MESSAGE_TYPE_TICKET,
    }
}
