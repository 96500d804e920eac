using UICore;

namespace Voco.Models
{
    /// <summary>
    /// Carries room and channel details inside a message. All are plain auto-properties that bypass
    /// SetProperty.
    /// </summary>
    public class RoomTicketMessage : RoomMessageBase
    {
        public int iStatus { get; set; }

        public long lRoomId { get; set; }

        public string sRoomName { get; set; }

        public string sRoomImage { get; set; }

        public long lTotalMember { get; set; }

        public string sRoomDesc { get; set; }

        public string sOwnerAvastar { get; set; }

        public string sShareCode { get; set; }

        public int iChannelType { get; set; }

        public long lChannelID { get; set; }

        public string sChannelName { get; set; }
    }
}
