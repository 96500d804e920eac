/*
 * Turns the room and channel details of a ticket into Jce bytes and back. WriteTo puts each
 * property under a numeric tag, and ReadFrom looks each one up by the same tag. The two methods
 * must use the same tag for each property, or values would land in the wrong fields after a round
 * trip.
 */
using UICore;

namespace Voco.Models
{
    /// <summary>
    /// Carries room and channel details inside a message. All are plain auto-properties that bypass
    /// SetProperty.
    /// A JCE struct (a reported ticket message is sent as its bytes), with the fields at tags 0 to
    /// 10 in the order below.
    /// </summary>
    public class TMsgTicket : Wup.Jce.JceStruct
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

        /// <summary>
        /// Each property goes out under its own tag number. The string properties have no
        /// initializer, so they are null until someone assigns them.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iStatus, 0);
            _os.Write(this.lRoomId, 1);
            _os.Write(this.sRoomName, 2);
            _os.Write(this.sRoomImage, 3);
            _os.Write(this.lTotalMember, 4);
            _os.Write(this.sRoomDesc, 5);
            _os.Write(this.sOwnerAvastar, 6);
            _os.Write(this.sShareCode, 7);
            _os.Write(this.iChannelType, 8);
            _os.Write(this.lChannelID, 9);
            _os.Write(this.sChannelName, 10);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Each Read gets the current property value, the tag and false. The false marks the
            // field as not required, so a tag missing from the input keeps that current value
            // instead of failing.
            this.iStatus = _is.Read(this.iStatus, 0, false);
            this.lRoomId = _is.Read(this.lRoomId, 1, false);
            this.sRoomName = _is.Read(this.sRoomName, 2, false);
            this.sRoomImage = _is.Read(this.sRoomImage, 3, false);
            this.lTotalMember = _is.Read(this.lTotalMember, 4, false);
            this.sRoomDesc = _is.Read(this.sRoomDesc, 5, false);
            this.sOwnerAvastar = _is.Read(this.sOwnerAvastar, 6, false);
            this.sShareCode = _is.Read(this.sShareCode, 7, false);
            this.iChannelType = _is.Read(this.iChannelType, 8, false);
            this.lChannelID = _is.Read(this.lChannelID, 9, false);
            this.sChannelName = _is.Read(this.sChannelName, 10, false);
        }
    }
}
